// Stand-in for the Android host (not part of the Android API): the host's `shot ID FILE.png`, a view drawn
// through its own Draw/OnDraw on a bitmap and saved as PNG (transparent where nothing is drawn).
using System.IO;
using Android.Views;

namespace Android.Graphics
{
    public static class ViewShot
    {
        // A view that has not been laid out yet gets the screen's size first.
        public static void Save(View view, string file)
        {
            if (view.Width <= 0 || view.Height <= 0)
            {
                var metrics = view.Resources.DisplayMetrics;
                view.Measure(View.MeasureSpec.MakeMeasureSpec(metrics.WidthPixels, MeasureSpecMode.Exactly),
                    View.MeasureSpec.MakeMeasureSpec(metrics.HeightPixels, MeasureSpecMode.Exactly));
                view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);
            }
            var bitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888);
            view.Draw(new Canvas(bitmap));
            using (var stream = File.Create(file)) bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            bitmap.Recycle();
        }
    }
}
