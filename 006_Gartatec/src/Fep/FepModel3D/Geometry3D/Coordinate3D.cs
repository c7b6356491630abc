namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    /// <summary>
    /// A local frame: an origin and three unit axes. GetPoint takes local weights to a point;
    /// GetWeight takes a point back to its weights along the axes.
    /// </summary>
    public sealed class Coordinate3D
    {
        private readonly Point3D originPT;
        private readonly Vector3D axisX;
        private readonly Vector3D axisY;
        private readonly Vector3D axisZ;

        public Coordinate3D(Point3D originPT, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
        {
            this.originPT = originPT;
            this.axisX = axisX;
            this.axisY = axisY;
            this.axisZ = axisZ;
        }

        public Point3D OriginPT { get { return originPT; } }
        public Vector3D AxisX { get { return axisX; } }
        public Vector3D AxisY { get { return axisY; } }
        public Vector3D AxisZ { get { return axisZ; } }

        public Point3D GetPoint(double x, double y, double z)
        {
            return originPT + axisX * x + axisY * y + axisZ * z;
        }

        public void GetWeight(Point3D pt, out double x, out double y, out double z)
        {
            Vector3D v = pt - originPT;
            x = Vector3D.Dot(v, axisX);
            y = Vector3D.Dot(v, axisY);
            z = Vector3D.Dot(v, axisZ);
        }
    }
}
