/*
 * Stores a 3D position in internal fields that other code in the assembly reads directly, with the
 * same point-vector arithmetic as Point2D but without equality operators of its own.
 */
namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    using System;
    /// <summary>
    /// A 3D point; the difference of two points is a Vector3D.
    /// </summary>
    [Serializable]
    public struct Point3D
    {
        internal double x;
        internal double y;
        internal double z;
        public Point3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double X { get { return this.x; } set { this.x = value; } }
        public double Y { get { return this.y; } set { this.y = value; } }
        public double Z { get { return this.z; } set { this.z = value; } }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", this.x, this.y, this.z);
        }

        /// <summary>
        /// Point minus point gives the Vector3D between them, as Coordinate3D.GetWeight uses it;
        /// example: (1, 2, 3) minus (1, 0, 0) is (0, 2, 3).
        /// </summary>
        public static Vector3D operator -(Point3D point1, Point3D point2)
        {
            return new Vector3D(point1.x - point2.x, point1.y - point2.y, point1.z - point2.z);
        }

        public static Point3D operator +(Point3D point, Vector3D vector)
        {
            return new Point3D(point.x + vector.x, point.y + vector.y, point.z + vector.z);
        }

        public static Point3D operator -(Point3D point, Vector3D vector)
        {
            return new Point3D(point.x - vector.x, point.y - vector.y, point.z - vector.z);
        }
    }
}
