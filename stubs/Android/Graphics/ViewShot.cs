// Stand-in for the Android host (not part of the Android API): the host's `shot ID FILE.png`, a view drawn
// through its own Draw/OnDraw on a bitmap and saved as PNG (transparent where nothing is drawn).
using System.IO;
using Android.Views;

namespace Android.Graphics
{
    public static class ViewShot
    {
        public static void Save(View view, string file)
        {
            var bitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888);
            view.Draw(new Canvas(bitmap));
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
            using (var stream = File.Create(file)) bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            bitmap.Recycle();
        }
    }
}
