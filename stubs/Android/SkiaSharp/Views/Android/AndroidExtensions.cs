// Stand-in for SkiaSharp.Views.Android's conversions between SkiaSharp and Android.Graphics, as the app calls them.
using SkiaSharp;

namespace SkiaSharp.Views.Android
{
    public static class AndroidExtensions
    {
        public static SKColor ToSKColor(this global::Android.Graphics.Color color) => color.ToSK();

        public static global::Android.Graphics.Bitmap ToBitmap(this SKBitmap skiaBitmap) => new global::Android.Graphics.Bitmap(Rgba(skiaBitmap));

        public static global::Android.Graphics.Bitmap ToBitmap(this SKImage skiaImage)
        {
            using var bitmap = SKBitmap.FromImage(skiaImage);
            return bitmap.ToBitmap();
        }

        public static SKImage ToSKImage(this global::Android.Graphics.Bitmap bitmap) => SKImage.FromBitmap(bitmap.SK);

        // A copy in the stand-in bitmaps' pixel format.
        private static SKBitmap Rgba(SKBitmap source)
        {
            var copy = new SKBitmap(new SKImageInfo(source.Width, source.Height, SKColorType.Rgba8888, SKAlphaType.Premul));
            using (var canvas = new SKCanvas(copy))
            {
                canvas.Clear(SKColors.Transparent);
                canvas.DrawBitmap(source, 0, 0);
            }
            return copy;
        }
    }
}
