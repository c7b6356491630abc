// Stand-in for the Android host: Android.Graphics.BitmapFactory, decoding images (PNG, JPEG, ...) with SkiaSharp.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds;
            public int InSampleSize;
            public int OutWidth;
            public int OutHeight;
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName)) return null;
            using var stream = File.OpenRead(pathName);
            return Decode(stream, opts);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            using var stream = new MemoryStream(data, offset, length);
            return Decode(stream, opts);
        }

        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts) => stream == null ? null : Decode(stream, opts);

        // Drawables are blank placeholders here: a resource decodes to a transparent 1x1 bitmap.
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888);

        private static Bitmap Decode(Stream stream, Options opts)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            using var codec = SKCodec.Create(copy);
            if (codec == null)
            {
                if (opts != null) opts.OutWidth = opts.OutHeight = -1;
                return null;
            }
            var size = codec.Info.Size;
            if (opts != null)
            {
                // These stay the full image size even when InSampleSize shrinks the result;
                // Android reports the sampled size unless only bounds are decoded.
                opts.OutWidth = size.Width;
                opts.OutHeight = size.Height;
                if (opts.InJustDecodeBounds) return null;
            }
            var sk = SKBitmap.Decode(codec, new SKImageInfo(size.Width, size.Height, SKColorType.Rgba8888, SKAlphaType.Premul));
            // As on Android, the sample size is rounded down to a power of two.
            int sample = opts == null || opts.InSampleSize <= 1 ? 1 : 1 << System.Numerics.BitOperations.Log2((uint)opts.InSampleSize);
            if (sample > 1)
            {
                var scaled = sk.Resize(new SKImageInfo(System.Math.Max(1, size.Width / sample), System.Math.Max(1, size.Height / sample),
                    SKColorType.Rgba8888, SKAlphaType.Premul), SKFilterQuality.Medium);
                sk.Dispose();
                sk = scaled;
            }
            return new Bitmap(sk);
        }
    }
}
