// Stand-in for the Android host (not part of the Android API): the host's `shot ID FILE.png`, a view drawn
// through its own Draw/OnDraw on a SkiaSharp bitmap and saved as PNG.
using System.IO;
using Android.Views;
using SkiaSharp;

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
            using var bitmap = new SKBitmap(new SKImageInfo(view.Width, view.Height, SKColorType.Rgba8888, SKAlphaType.Premul));
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                view.Draw(new Canvas(canvas, view.Width, view.Height));
            }
            using var image = SKImage.FromBitmap(bitmap);
            using var data = image.Encode(SKEncodedImageFormat.Png, 100);
            using var stream = File.Create(file);
            data.SaveTo(stream);
        }
    }
}
