// Stand-in for the Android host: Android.Graphics.PorterDuff modes, ColorFilter and PorterDuffColorFilter (SkiaSharp blend modes).
using SkiaSharp;

namespace Android.Graphics
{
    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            private Mode(SKBlendMode sk) { SK = sk; }

            internal SKBlendMode SK { get; }

            public static readonly Mode SrcAtop = new Mode(SKBlendMode.SrcATop);
            public static readonly Mode Overlay = new Mode(SKBlendMode.Overlay);
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
        internal SKColorFilter SK { get; private protected set; }
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            SK = SKColorFilter.CreateBlendMode(color.ToSK(), mode.SK);
        }
    }
}
