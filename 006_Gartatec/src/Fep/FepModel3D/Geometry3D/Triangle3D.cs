namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    /// <summary>
    /// A triangle with a normal at each corner. A new triangle takes its face normal, by the
    /// right-hand rule over A, B, C, at all three.
    /// </summary>
    public struct Triangle3D
    {
        public Triangle3D(Point3D a, Point3D b, Point3D c) : this()
        {
            A = a;
            B = b;
            C = c;
            Vector3D normal = Vector3D.Cross(b - a, c - a);
            normal.Normalize();
            NormalA = NormalB = NormalC = normal;
        }

        public Point3D A { get; set; }
        public Point3D B { get; set; }
        public Point3D C { get; set; }
        public Vector3D NormalA { get; set; }
        public Vector3D NormalB { get; set; }
        public Vector3D NormalC { get; set; }
    }
}
