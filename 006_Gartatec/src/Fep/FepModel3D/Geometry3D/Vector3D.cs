/*
 * Holds a 3D direction or offset with its length, dot and cross products, scaling and normalizing;
 * Triangle3D builds its face normal from Cross and Normalize, and Coordinate3D projects onto its
 * axes with Dot.
 */
namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    using System;
    [Serializable]
    public struct Vector3D
    {
        internal double x;
        internal double y;
        internal double z;
        public Vector3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double X { get { return this.x; } set { this.x = value; } }
        public double Y { get { return this.y; } set { this.y = value; } }
        public double Z { get { return this.z; } set { this.z = value; } }

        public double Length
        {
            get
            {
                return Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
            }
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", this.x, this.y, this.z);
        }

        /// <summary>
        /// Scales to length 1, dividing by the largest component first as Vector2D does. A zero
        /// vector produces NaN.
        /// </summary>
        public void Normalize()
        {
            double max = Math.Max(Math.Abs(this.x), Math.Max(Math.Abs(this.y), Math.Abs(this.z)));
            // Dividing by the largest component first keeps the squares in Length from overflowing
            // or underflowing; example: (3, 0, 4) becomes (0.75, 0, 1), Length 1.25, then (0.6, 0,
            // 0.8).
            this /= max;
            this /= this.Length;
        }

        public static double Dot(Vector3D v1, Vector3D v2)
        {
            return v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
        }

        public static Vector3D Cross(Vector3D v1, Vector3D v2)
        {
            // Right-handed: the cross product of the X and Y unit vectors is the Z unit vector,
            // and swapping the arguments flips the sign.
            return new Vector3D(v1.y * v2.z - v1.z * v2.y, v1.z * v2.x - v1.x * v2.z, v1.x * v2.y - v1.y * v2.x);
        }

        public static Vector3D operator +(Vector3D vector1, Vector3D vector2)
        {
            return new Vector3D(vector1.x + vector2.x, vector1.y + vector2.y, vector1.z + vector2.z);
        }

        public static Vector3D operator *(Vector3D vector, double scale)
        {
            return new Vector3D(vector.x * scale, vector.y * scale, vector.z * scale);
        }

        public static Vector3D operator /(Vector3D vector, double scale)
        {
            // Division multiplies by the reciprocal, so a zero scale gives infinite or NaN
            // components.
            return vector * (1.0 / scale);
        }
    }
}
