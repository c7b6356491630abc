// Stand-in for the Android host: Android.Graphics.RectF, a float rectangle (left, top, right, bottom).
namespace Android.Graphics
{
    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF() { }

        public RectF(float left, float top, float right, float bottom) { Set(left, top, right, bottom); }

        /// <summary>
        /// A null source throws NullReferenceException here, where Android gives an all-zero rect.
        /// </summary>
        public RectF(RectF r) : this(r.Left, r.Top, r.Right, r.Bottom) { }

        /// <summary>
        /// Likewise, a null Rect throws here instead of giving zeros as on Android.
        /// </summary>
        public RectF(Rect r) : this(r.Left, r.Top, r.Right, r.Bottom) { }

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;

        public float CenterX() => (Left + Right) * 0.5f;

        public float CenterY() => (Top + Bottom) * 0.5f;

        public void Set(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public bool Contains(float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;

        public void Inset(float dx, float dy)
        {
            Left += dx;
            Top += dy;
            Right -= dx;
            Bottom -= dy;
        }

        public void Union(RectF r)
        {
            if (r.Left >= r.Right || r.Top >= r.Bottom) return;
            if (Left < Right && Top < Bottom)
                Set(System.Math.Min(Left, r.Left), System.Math.Min(Top, r.Top), System.Math.Max(Right, r.Right), System.Math.Max(Bottom, r.Bottom));
            else
                Set(r.Left, r.Top, r.Right, r.Bottom);
        }

        public override string ToString() => "RectF(" + Left + ", " + Top + ", " + Right + ", " + Bottom + ")";

        internal SkiaSharp.SKRect ToSK() => new SkiaSharp.SKRect(Left, Top, Right, Bottom);

        internal void Set(SkiaSharp.SKRect r) => Set(r.Left, r.Top, r.Right, r.Bottom);
    }
}
