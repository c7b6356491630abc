// Stand-in for the Android host: Android.Graphics.Rect, an integer rectangle (left, top, right, bottom).
namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect() { }

        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }

        /// <summary>
        /// A null source throws NullReferenceException here, where Android gives an all-zero rect.
        /// </summary>
        public Rect(Rect r) : this(r.Left, r.Top, r.Right, r.Bottom) { }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public int CenterX() => (Left + Right) >> 1;

        public int CenterY() => (Top + Bottom) >> 1;

        public bool IsEmpty => Left >= Right || Top >= Bottom;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public void Union(Rect r)
        {
            if (r.IsEmpty) return;
            if (IsEmpty)
            {
                Set(r.Left, r.Top, r.Right, r.Bottom);
                return;
            }
            Set(System.Math.Min(Left, r.Left), System.Math.Min(Top, r.Top), System.Math.Max(Right, r.Right), System.Math.Max(Bottom, r.Bottom));
        }

        public static bool Intersects(Rect a, Rect b) => a.Left < b.Right && b.Left < a.Right && a.Top < b.Bottom && b.Top < a.Bottom;

        public override string ToString() => "Rect(" + Left + ", " + Top + " - " + Right + ", " + Bottom + ")";

        internal SkiaSharp.SKRect ToSK() => new SkiaSharp.SKRect(Left, Top, Right, Bottom);
    }
}
