using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry2D;

namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    /// <summary>
    /// Triangulates a flat contour with holes lying in the XY plane of a frame. The points are
    /// read as their X and Y weights in the frame, split by TriangulationHole2D, and the triangles
    /// are made of the given 3D points, winding as the contour does.
    /// </summary>
    public static class TriangulationHole3D
    {
        public static bool Process(Coordinate3D coord, Point3D[] pts, out Triangle3D[] triangles)
        {
            return Process(coord, pts, new Point3D[0][], out triangles);
        }

        /// <summary>
        /// Returns true when the contour runs clockwise in the frame. A hole running the same way
        /// as the contour is taken reversed.
        /// </summary>
        public static bool Process(Coordinate3D coord, Point3D[] pts, Point3D[][] holes, out Triangle3D[] triangles)
        {
            Point2D[] sp = ToLocal(coord, pts);
            bool isClockwise = SignedArea(sp) < 0;
            if (pts.Length < 3)
            {
                triangles = new Triangle3D[0];
                return isClockwise;
            }

            var all = new List<Point3D>(pts);
            var cp = new List<Point2D[]>();
            foreach (Point3D[] hole in holes)
            {
                if (hole.Length < 3)
                    continue;
                Point3D[] hole3D = hole;
                Point2D[] hole2D = ToLocal(coord, hole);
                if ((SignedArea(hole2D) < 0) == isClockwise)
                {
                    hole3D = hole.Reverse().ToArray();
                    hole2D = hole2D.Reverse().ToArray();
                }
                all.AddRange(hole3D);
                cp.Add(hole2D);
            }

            int[] indexes;
            TriangulationHole2D.Split(sp, cp.ToArray(), isClockwise ? LookDirection.Backward : LookDirection.Forward, out indexes);
            triangles = new Triangle3D[indexes.Length / 3];
            for (int i = 0; i < triangles.Length; i++)
                triangles[i] = new Triangle3D(all[indexes[3 * i]], all[indexes[3 * i + 1]], all[indexes[3 * i + 2]]);
            return isClockwise;
        }

        private static Point2D[] ToLocal(Coordinate3D coord, Point3D[] pts)
        {
            return pts.Select(pt =>
            {
                double x, y, z;
                coord.GetWeight(pt, out x, out y, out z);
                return new Point2D(x, y);
            }).ToArray();
        }

        /// <summary>
        /// Twice the signed area, positive for a counterclockwise ring.
        /// </summary>
        private static double SignedArea(Point2D[] pts)
        {
            double area = 0;
            for (int i = 0; i < pts.Length; i++)
            {
                Point2D a = pts[i];
                Point2D b = pts[(i + 1) % pts.Length];
                area += a.x * b.y - b.x * a.y;
            }
            return area;
        }
    }
}
