using System;
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs
{
    /// <summary>
    /// An axis-aligned rectangle given by its left-top corner and its size; Y grows downwards.
    /// </summary>
    public struct Rect
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public Rect(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Rect(Vector2 location, Size size) : this(location.X, location.Y, size.Width, size.Height) { }

        public float Left => X;
        public float Top => Y;
        public float Right => X + Width;
        public float Bottom => Y + Height;

        public Vector2 Location => new Vector2(X, Y);
        public Vector2 LeftTop => new Vector2(Left, Top);
        public Vector2 RightTop => new Vector2(Right, Top);
        public Vector2 RightBottom => new Vector2(Right, Bottom);
        public Vector2 LeftBottom => new Vector2(Left, Bottom);
        public Vector2 Center => new Vector2(X + Width / 2f, Y + Height / 2f);

        /// <summary>
        /// Edges count as inside.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            return Left <= point.X && point.X <= Right && Top <= point.Y && point.Y <= Bottom;
        }

        /// <summary>
        /// Grows each side by dx and dy; negative values shrink it.
        /// </summary>
        public Rect Inflate(float dx, float dy)
        {
            return new Rect(X - dx, Y - dy, Width + 2 * dx, Height + 2 * dy);
        }

        /// <summary>
        /// The smallest rect holding both.
        /// </summary>
        public Rect Union(Rect other)
        {
            return FromPoints(LeftTop, RightBottom, other.LeftTop, other.RightBottom);
        }

        /// <summary>
        /// The four corners from the left-top, clockwise, mapped through matrix.
        /// </summary>
        public Vector2[] GetPath(ref Matrix3x2 matrix)
        {
            return new[]
            {
                Vector2.Transform(LeftTop, matrix),
                Vector2.Transform(RightTop, matrix),
                Vector2.Transform(RightBottom, matrix),
                Vector2.Transform(LeftBottom, matrix)
            };
        }

        /// <summary>
        /// The smallest rect holding all the points.
        /// </summary>
        public static Rect FromPoints(params Vector2[] points)
        {
            var left = points.Min(p => p.X);
            var top = points.Min(p => p.Y);
            return new Rect(left, top, points.Max(p => p.X) - left, points.Max(p => p.Y) - top);
        }
    }
}
