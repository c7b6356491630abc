// Stand-in for the Android host: Android.Graphics.Bitmap, pixels held in a SkiaSharp SKBitmap (always 32-bit RGBA).
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        internal SKBitmap SK { get; private set; }

        private readonly Config config;

        internal Bitmap(SKBitmap sk, Config config = null)
        {
            SK = sk;
            this.config = config ?? Config.Argb8888;
        }

        public int Width => SK.Width;

        public int Height => SK.Height;

        public int ByteCount => SK.ByteCount;

        public bool IsRecycled => SK == null;

        public void Recycle()
        {
            SK?.Dispose();
            SK = null;
        }

        public Config GetConfig() => config;

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            // Pixels are always 8-bit RGBA; the config is only kept for GetConfig, so Argb4444 is
            // reported back as asked, while Android since KitKat creates such bitmaps as
            // ARGB_8888.
            var sk = new SKBitmap(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul));
            sk.Erase(SKColors.Transparent);
            return new Bitmap(sk, config);
        }

        public static Bitmap CreateBitmap(Bitmap src) => new Bitmap(src.SK.Copy(), src.config);

        // The part (x, y, width, height) of src, transformed by m; the result holds the transformed part's bounds.
        public static Bitmap CreateBitmap(Bitmap src, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var part = new SKRect(0, 0, width, height);
            var bounds = m == null ? part : m.M.MapRect(part);
            var result = CreateBitmap((int)System.Math.Round(bounds.Width), (int)System.Math.Round(bounds.Height), src.config);
            using (var canvas = new SKCanvas(result.SK))
            using (var paint = new SKPaint { FilterQuality = filter ? SKFilterQuality.Medium : SKFilterQuality.None, IsAntialias = filter })
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                if (m != null) canvas.Concat(ref m.M);
                canvas.DrawBitmap(src.SK, new SKRect(x, y, x + width, y + height), part, paint);
            }
            return result;
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var info = new SKImageInfo(dstWidth, dstHeight, SKColorType.Rgba8888, SKAlphaType.Premul);
            return new Bitmap(src.SK.Resize(info, filter ? SKFilterQuality.Medium : SKFilterQuality.None), src.config);
        }

        // Colours as Android ints (0xAARRGGBB, not premultiplied), row by row.
        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (int row = 0; row < height; row++)
                for (int col = 0; col < width; col++)
                    pixels[offset + row * stride + col] = (int)(uint)SK.GetPixel(x + col, y + row);
        }

        // The buffer's bytes are the pixels as they lie in memory: R, G, B, A for each pixel.
        public void CopyPixelsFromBuffer(Java.Nio.Buffer src)
        {
            var bytes = src.ToByteArray();
            // A buffer shorter than the pixels fills only part of them here; Android throws when
            // the buffer is not large enough.
            System.Runtime.InteropServices.Marshal.Copy(bytes, 0, SK.GetPixels(), System.Math.Min(bytes.Length, SK.ByteCount));
            SK.NotifyPixelsChanged();
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using var image = SKImage.FromBitmap(SK);
            using var data = image.Encode(format.SK, quality);
            if (data == null) return false;
            data.SaveTo(stream);
            return true;
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config() { }

            public static readonly Config Argb8888 = new Config();
            public static readonly Config Argb4444 = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat(SKEncodedImageFormat sk) { SK = sk; }

            internal SKEncodedImageFormat SK { get; }

            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);
        }
    }
}
