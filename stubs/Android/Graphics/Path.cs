// Stand-in for the Android host: Android.Graphics.Path, a geometric path held as a SkiaSharp SKPath.
using SkiaSharp;

namespace Android.Graphics
{
    public class Path : Java.Lang.Object
    {
        internal readonly SKPath SK = new SKPath();

        public Path() { }

        public void MoveTo(float x, float y) => SK.MoveTo(x, y);

        public void LineTo(float x, float y) => SK.LineTo(x, y);

        public void QuadTo(float x1, float y1, float x2, float y2) => SK.QuadTo(x1, y1, x2, y2);

        public void ArcTo(RectF oval, float startAngle, float sweepAngle) => SK.ArcTo(oval.ToSK(), startAngle, sweepAngle, false);

        public void ArcTo(RectF oval, float startAngle, float sweepAngle, bool forceMoveTo) => SK.ArcTo(oval.ToSK(), startAngle, sweepAngle, forceMoveTo);

        public void AddArc(RectF oval, float startAngle, float sweepAngle) => SK.AddArc(oval.ToSK(), startAngle, sweepAngle);

        public void Close() => SK.Close();

        public void Reset() => SK.Reset();

        /// <summary>
        /// Any type but EvenOdd, null included, gives winding fill here, where Android throws on
        /// null.
        /// </summary>
        public void SetFillType(FillType ft) => SK.FillType = ft == FillType.EvenOdd ? SKPathFillType.EvenOdd : SKPathFillType.Winding;

        public sealed class FillType : Java.Lang.Object
        {
            private FillType() { }
            public static readonly FillType EvenOdd = new FillType();
        }
    }
}
