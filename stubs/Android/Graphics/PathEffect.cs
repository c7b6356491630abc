// Stand-in for the Android host: Android.Graphics.PathEffect and DashPathEffect, held as a SkiaSharp SKPathEffect.
using SkiaSharp;

namespace Android.Graphics
{
    public class PathEffect : Java.Lang.Object
    {
        internal SKPathEffect SK { get; private protected set; }
    }

    public class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase) { SK = SKPathEffect.CreateDash(intervals, phase); }
    }
}
