/*
 * A 2D vector with in-place rotations and normalization, static dot, cross and signed-angle
 * helpers, and arithmetic operators. Being a struct, it is copied on assignment, so the mutating
 * methods change only the variable they are called on.
 */
namespace Gartatec.Fep.FepModel3D.Geometry2D
{
    using System;
    [Serializable]
    public struct Vector2D
    {
        internal double x;
        internal double y;
        public Vector2D(double x, double y)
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
        public double Length
        {
            get
            {
                return Math.Sqrt(this.x * this.x + this.y * this.y);
            }
        }
        public double LengthSquared
        {
            get
            {
                return this.x * this.x + this.y * this.y;
            }
        }
        public override string ToString()
        {
            return string.Format("{0}, {1}", this.x, this.y);
        }

        /// <summary>
        /// Rotates 90 degrees counterclockwise in place: (1, 0) becomes (0, 1).
        /// </summary>
        public void TurnLeft()
        {
            double oldX = this.x;
            this.x = this.y * -1.0;
            this.y = oldX;
        }

        /// <summary>
        /// Rotates 90 degrees clockwise in place: (1, 0) becomes (0, -1).
        /// </summary>
        public void TurnRight()
        {
            double oldX = this.x;
            this.x = this.y;
            this.y = oldX * -1.0;
        }

        /// <summary>
        /// First divides by the larger absolute component so the squares cannot overflow or
        /// underflow, then divides by the length. For (3, 4) this gives (0.75, 1), then length 1.25
        /// gives (0.6, 0.8). A zero vector divides 0 by 0 and becomes NaN.
        /// </summary>
        public void Normalize()
        {
            double max = Math.Max(Math.Abs(this.x), Math.Abs(this.y));
            this.x /= max;
            this.y /= max;
            double length = Math.Sqrt(this.x * this.x + this.y * this.y);
            this /= length;
        }

        public static double Dot(Vector2D v1, Vector2D v2)
        {
            return Vector2D.Dot(ref v1, ref v2);
        }

        private static double Dot(ref Vector2D v1, ref Vector2D v2)
        {
            return v1.x * v2.x + v1.y * v2.y;
        }

        /// <summary>
        /// The z component of the 3D cross product, positive when v2 lies counterclockwise of v1.
        /// </summary>
        public static double Cross(Vector2D v1, Vector2D v2)
        {
            double result;
            Vector2D.Cross(ref v1, ref v2, out result);
            return result;
        }

        private static void Cross(ref Vector2D v1, ref Vector2D v2, out double result)
        {
            result = v1.x * v2.y - v1.y * v2.x;
        }

        /// <summary>
        /// Signed angle in radians from v1 to v2, between -pi and pi and positive counterclockwise.
        /// (1, 0) to (0, 1) gives pi/2. Vector lengths cancel inside Atan2.
        /// </summary>
        public static double AngleBetween(Vector2D v1, Vector2D v2)
        {
            double sin = v1.x * v2.y - v2.x * v1.y;
            double cos = v1.x * v2.x + v1.y * v2.y;
            return Math.Atan2(sin, cos);
        }

        public static Vector2D operator +(Vector2D vector1, Vector2D vector2)
        {
            return new Vector2D(vector1.x + vector2.x, vector1.y + vector2.y);
        }

        public static Vector2D operator -(Vector2D vector1, Vector2D vector2)
        {
            return new Vector2D(vector1.x - vector2.x, vector1.y - vector2.y);
        }

        public static Vector2D operator *(Vector2D vector, double scale)
        {
            return new Vector2D(vector.x * scale, vector.y * scale);
        }

        public static Vector2D operator *(double scale, Vector2D vector)
        {
            return new Vector2D(vector.x * scale, vector.y * scale);
        }

        /// <summary>
        /// Multiplies by the reciprocal, so a scale of zero gives infinite or NaN components
        /// instead of throwing.
        /// </summary>
        public static Vector2D operator /(Vector2D vector, double scale)
        {
            return vector * (1.0 / scale);
        }
    }
}
