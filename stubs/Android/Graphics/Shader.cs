// Stand-in for the Android host: Android.Graphics.Shader and BitmapShader, held as a SkiaSharp SKShader.
using SkiaSharp;

namespace Android.Graphics
{
    public class Shader : Java.Lang.Object
    {
        internal SKShader SK { get; private protected set; }

        public sealed class TileMode : Java.Lang.Object
        {
            private TileMode(SKShaderTileMode sk) { SK = sk; }

            internal SKShaderTileMode SK { get; }

            public static readonly TileMode Clamp = new TileMode(SKShaderTileMode.Clamp);
            public static readonly TileMode Repeat = new TileMode(SKShaderTileMode.Repeat);
        }
    }

    public class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY)
        {
            SK = SKShader.CreateBitmap(bitmap.SK, tileX.SK, tileY.SK);
        }
    }
}
