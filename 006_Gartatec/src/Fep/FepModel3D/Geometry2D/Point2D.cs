/*
 * Stores a 2D position in internal fields, which other code in the assembly reads directly, and
 * gives it value equality and point-vector arithmetic.
 */
namespace Gartatec.Fep.FepModel3D.Geometry2D
{
    using System;
    /// <summary>
    /// A 2D point; the difference of two points is a Vector2D.
    /// </summary>
    [Serializable]
    public struct Point2D
    {
        internal double x;
        internal double y;
        public Point2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }
        public double Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }
        public override string ToString()
        {
            return string.Format("{0}, {1}", this.x, this.y);
        }

        public static bool operator ==(Point2D point1, Point2D point2)
        {
            // Coordinates are compared exactly, so points that differ only by rounding are
            // unequal, and a NaN coordinate makes a point unequal even to itself.
            return point1.x == point2.x && point1.y == point2.y;
        }

        public static bool operator !=(Point2D point1, Point2D point2)
        {
            return !(point1 == point2);
        }

        public override bool Equals(object o)
        {
            // Anything that is not a boxed Point2D, null included, is unequal.
            return o is Point2D && this == (Point2D)o;
        }

        public override int GetHashCode()
        {
            return this.x.GetHashCode() ^ this.y.GetHashCode();
        }

        /// <summary>
        /// Example: (3, 4) minus (1, 1) is the vector (2, 3); adding that vector back to (1, 1)
        /// gives (3, 4).
        /// </summary>
        public static Vector2D operator -(Point2D point1, Point2D point2)
        {
            return new Vector2D(point1.x - point2.x, point1.y - point2.y);
        }

        public static Point2D operator +(Point2D point, Vector2D vector)
        {
            return new Point2D(point.x + vector.x, point.y + vector.y);
        }

        public static Point2D operator -(Point2D point, Vector2D vector)
        {
            return new Point2D(point.x - vector.x, point.y - vector.y);
        }
    }
}
