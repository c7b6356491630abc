using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry3D;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    /// <summary>
    /// Models a window leaf as a pane across the opening, halfway through the wall thickness,
    /// with one face toward each side of the wall.
    /// </summary>
    internal static class TriangulationOnRoomWallWindowLeaf
    {
        /// <summary>
        /// The corners come as for a door leaf: bottom-right, bottom-left, top-left, top-right on
        /// the inner face, then their images on the outer face. A hidden leaf gives no surfaces.
        /// </summary>
        public static void GetWindowLeaf(M3dWindowLeaf windowLeaf,
            Coordinate3D innerCoord, Coordinate3D outerCoord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
            Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2, out Surface[] surfaces)
        {
            if (!windowLeaf.IsVisible)
            {
                surfaces = new Surface[0];
                return;
            }

            // Midpoints across the thickness, ordered to run counterclockwise seen from inside.
            Point3D[] pts = new Point3D[] {
                ptTo1 + (ptAnotherTo1 - ptTo1) * 0.5,
                ptFrom1 + (ptAnotherFrom1 - ptFrom1) * 0.5,
                ptFrom2 + (ptAnotherFrom2 - ptFrom2) * 0.5,
                ptTo2 + (ptAnotherTo2 - ptTo2) * 0.5,
            };
            Coordinate3D front = new Coordinate3D(pts[0], innerCoord.AxisX, innerCoord.AxisY, innerCoord.AxisZ);
            // Mirrored X and Z keep the frame right-handed and turn the back face outward.
            Coordinate3D back = new Coordinate3D(pts[0], innerCoord.AxisX * -1, innerCoord.AxisY, innerCoord.AxisZ * -1);
            Point3D[] backPts = pts.Reverse().ToArray();

            Triangle3D[] frontTriangles, backTriangles;
            TriangulationHole3D.Process(front, pts, out frontTriangles);
            TriangulationHole3D.Process(back, backPts, out backTriangles);
            surfaces = new Surface[] {
                new SurfaceLine(new SurfacePart(front, pts, frontTriangles), windowLeaf.WindowLeafTextureImage),
                new SurfaceLine(new SurfacePart(back, backPts, backTriangles), windowLeaf.WindowLeafTextureImage),
            };
        }
    }
}
