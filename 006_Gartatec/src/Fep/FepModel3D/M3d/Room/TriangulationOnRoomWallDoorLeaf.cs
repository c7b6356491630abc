/*
 * Builds the 3D surfaces of a door leaf inside a wall opening from the opening's corner quad on
 * the inner face and its matching quad on the outer face. GetDoorLeaf chooses the style. A common
 * door yields one leaf as wide as the opening, and a French door yields a left and a right leaf,
 * each half as wide. A hidden leaf, or any other style, yields no surfaces. For each leaf,
 * GetDoorLeafByLengthScale picks the hinge edge and swing direction, lays the leaf rectangle out
 * in its own frame, and extrudes it into a slab of six surfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Toolkits;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    internal static class TriangulationOnRoomWallDoorLeaf
    {
        public static void GetDoorLeaf(M3dDoorLeaf doorLeaf,
            Coordinate3D innerCoord, Coordinate3D outerCoord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
             Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2, out Surface[] surfaces)
        {
            // Visibility and style must both match, so an invisible leaf falls to the else branch
            // whatever its style.
            if (doorLeaf.IsVisible && doorLeaf.OpenStyle == M3dDoorLeafOpenStyle.Common)
            {
                GetDoorLeafWithStyleCommon(doorLeaf, innerCoord, outerCoord, ptFrom1, ptTo1, ptTo2, ptFrom2, ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2, out surfaces);
            }
            else if (doorLeaf.IsVisible && doorLeaf.OpenStyle == M3dDoorLeafOpenStyle.French)
            {
                GetDoorLeafWithStyleFrench(doorLeaf, innerCoord, outerCoord, ptFrom1, ptTo1, ptTo2, ptFrom2, ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2, out surfaces);
            }
            else
            {
                surfaces = new Surface[0];
            }
        }

        static void GetDoorLeafWithStyleCommon(M3dDoorLeaf doorLeaf,
            Coordinate3D innerCoord, Coordinate3D outerCoord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
            Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2, out Surface[] surfaces)
        {
            // A scale of 1 makes the leaf as long as the whole opening width.
            double  scale = 1.0;
            GetDoorLeafByLengthScale(doorLeaf.OpenIO, doorLeaf.OpenHand, doorLeaf.DoorLeafTextureImage, scale, innerCoord, outerCoord, ptFrom1, ptTo1, ptTo2, ptFrom2, ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2, out surfaces);
        }

        static void GetDoorLeafWithStyleFrench(M3dDoorLeaf doorLeaf,
            Coordinate3D innerCoord, Coordinate3D outerCoord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
            Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2, out Surface[] surfaces)
        {
            // Both hands are generated whatever doorLeaf.OpenHand says, each at half width, so the
            // two leaves hinge on opposite sides of the opening. With six surfaces per leaf, the
            // result holds twelve.
            M3dDoorLeafOpenHand[] lefts = new M3dDoorLeafOpenHand[] { M3dDoorLeafOpenHand.Left, M3dDoorLeafOpenHand.Right };
            double scale = 0.5;
            List<Surface> lstSurfaces = new List<Surface>();
            foreach (M3dDoorLeafOpenHand left in lefts)
            {
                Surface[] ss;
                GetDoorLeafByLengthScale(doorLeaf.OpenIO, left, doorLeaf.DoorLeafTextureImage, scale, innerCoord, outerCoord, ptFrom1, ptTo1, ptTo2, ptFrom2, ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2, out ss);
                lstSurfaces.AddRange(ss);
            }
            surfaces = lstSurfaces.ToArray();
        }

        static void GetDoorLeafByLengthScale(M3dDoorLeafOpenIO openIO, M3dDoorLeafOpenHand openHand, M3dBackgroundImage backgroundImage, double doorLeafLengthScale,
            Coordinate3D innerCoord, Coordinate3D outerCoord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
            Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2, out Surface[] surfaces)
        {
            Point3D standLegBottom, standLegTop; Vector3D standLegDir;
            GetDoorStandLegAndOpenDir(openIO, openHand, innerCoord, outerCoord, ptFrom1, ptTo1, ptTo2, ptFrom2, ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2,
                out standLegBottom, out standLegTop, out standLegDir);
            // The leaf is as long as the opening's bottom edge times the scale, and as thick as
            // 0.4 of the distance between the inner and outer faces. For example, an opening 0.9
            // wide in a wall 0.24 thick gives a French leaf 0.45 long and 0.096 thick.
            double doorLeafLength = (ptTo1 - ptFrom1).Length * doorLeafLengthScale;
            double doorLeafThickness = (ptAnotherFrom1 - ptFrom1).Length * 0.4;

            Coordinate3D doorLeafCoord; Line2D[] doorLeafPolygon;
            GetDoorLeafContour(standLegBottom, standLegTop, standLegDir, doorLeafLength, out doorLeafCoord, out doorLeafPolygon);
            // The polygon is closed, so taking each edge's start point recovers the four corners
            // in order. ptss is empty because the leaf outline has no holes.
            Point2D[] pts = doorLeafPolygon.Select(ln => ln.From).ToArray();
            Point2D[][] ptss = new Point2D[0][];
            // The floor and ceiling are generated at heights -thickness and 0, so the slab is
            // exactly doorLeafThickness thick, with one face at the level of the contour.
            double height1 = doorLeafThickness * -1;
            double height2 = 0;

            List<Surface> lstSurfaces = new List<Surface>();
            SurfacePart sp1; TriangulationCube.GenerateFloor(doorLeafCoord, pts, ptss, height1, TriangulationCube.Style.Outer, out sp1);
            Surface floorSurface = new SurfaceLine(sp1, backgroundImage);
            SurfacePart sp2; TriangulationCube.GenerateCeiling(doorLeafCoord, pts, ptss, height2, TriangulationCube.Style.Outer, out sp2);
            Surface ceilingSurface = new SurfaceLine(sp2, backgroundImage);
            lstSurfaces.Add(floorSurface);
            lstSurfaces.Add(ceilingSurface);
            // Each of the four contour edges gets one side wall, giving six surfaces per leaf, all
            // carrying the same texture image.
            foreach (Line2D ln2D in doorLeafPolygon)
            {
                SurfacePart sp; TriangulationCube.GenerateWall(doorLeafCoord, ln2D, height1, height2, TriangulationCube.Style.Outer, 0, out sp);
                Surface s = new SurfaceLine(sp, backgroundImage);
                lstSurfaces.Add(s);
            }
            surfaces = lstSurfaces.ToArray();
        }

        static void GetDoorStandLegAndOpenDir(M3dDoorLeafOpenIO openIO, M3dDoorLeafOpenHand openHand,
            Coordinate3D innerCoord, Coordinate3D outerCoord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
            Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2, 
            out Point3D standLegBottom, out Point3D standLegTop, out Vector3D standLegDir)
        {
            // A leaf opening In hinges on a vertical edge of the inner-face quad and swings in the
            // inner frame. A leaf opening Out uses the outer-face quad and the outer frame. On
            // either face, Left picks the To edge and Right picks the From edge.
            bool isIn = openIO == M3dDoorLeafOpenIO.In;
            bool isLeft = openHand == M3dDoorLeafOpenHand.Left;
            Point3D doorLeafBottom, doorLeafTop; Vector3D doorLeafDir;
            if (isIn)
            {
                if (isLeft)
                {
                    doorLeafBottom = ptTo1;
                    doorLeafTop = ptTo2;
                    // The swing direction adds equal parts of the frame's Z and X axes, so the
                    // leaf stands diagonally between them (at 45 degrees when those axes are unit
                    // and perpendicular). The sign of X flips between the In and Out cases for the
                    // same hand.
                    doorLeafDir = innerCoord.AxisZ + innerCoord.AxisX * +1.0;
                    doorLeafDir.Normalize();
                }
                else
                {
                    doorLeafBottom = ptFrom1;
                    doorLeafTop = ptFrom2;
                    doorLeafDir = innerCoord.AxisZ + innerCoord.AxisX * -1.0;
                    doorLeafDir.Normalize();
                }
            }
            else
            {
                if (isLeft)
                {
                    doorLeafBottom = ptAnotherTo1;
                    doorLeafTop = ptAnotherTo2;
                    doorLeafDir = outerCoord.AxisZ + outerCoord.AxisX * -1.0;
                    doorLeafDir.Normalize();
                }
                else
                {
                    doorLeafBottom = ptAnotherFrom1;
                    doorLeafTop = ptAnotherFrom2;
                    doorLeafDir = outerCoord.AxisZ + outerCoord.AxisX * +1.0;
                    doorLeafDir.Normalize();
                }
            }
            standLegBottom = doorLeafBottom;
            standLegTop = doorLeafTop;
            standLegDir = doorLeafDir;
        }

        static void GetDoorLeafContour(Point3D standLegBottom, Point3D standLegTop, Vector3D standLegDir, double length,
            out Coordinate3D doorLeafCoord, out Line2D[] doorLeafPolygon)
        {
            // The corners run hinge bottom, swung bottom, swung top, hinge top. Because the
            // direction is normalized, the contour is the rectangle swept by moving the hinge edge
            // exactly length units along it.
            Point3D doorLeafBottom = standLegBottom;
            Point3D doorLeafBottomAnother = standLegBottom + standLegDir * length;
            Point3D doorLeafTopAnother = standLegTop + standLegDir * length;
            Point3D doorLeafTop = standLegTop;

            // The frame has its origin at the hinge bottom, X along the swing direction and Y
            // toward the hinge top. All four corners lie in that plane, so the Z weight from
            // GetWeight is dropped when projecting to 2D.
            Point3D originPt = doorLeafBottom;
            Vector3D vec1 = doorLeafBottomAnother - doorLeafBottom;
            vec1.Normalize();

            Vector3D vec2 = doorLeafTop - doorLeafBottom;
            vec2.Normalize();

            Vector3D vecNormal = Vector3D.Cross(vec1, vec2);
            vecNormal.Normalize();

            Coordinate3D coord = new Coordinate3D(originPt, vec1, vec2, vecNormal);
            Point2D[] pts = new Point3D[] { doorLeafBottom, doorLeafBottomAnother, doorLeafTopAnother, doorLeafTop }.Select(p3d =>
                    {
                        double x, y, z;
                        coord.GetWeight(p3d, out x, out y, out z);
                        return new Point2D(x, y);
                    }
                ).ToArray();

            // Each edge joins corner index to the next one, and the modulo closes corner 3 back to
            // corner 0.
            Line2D[] lns = pts.Select((pt, index) => new Line2D { From = pts[index], To = pts[(index + 1) % pts.Length] }).ToArray();

            doorLeafCoord = coord;
            doorLeafPolygon = lns;
        }

        #region hole and weight compute
        /// <summary>
        /// Triangulates a quad in the given frame and wraps the corners and the triangles in one
        /// SurfacePart.
        /// </summary>
        static SurfacePart GetSurface(Coordinate3D coord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2)
        {
            Point3D[] ptsRect = new Point3D[] { ptFrom1, ptTo1, ptTo2, ptFrom2 };
            Triangle3D[] tris;
            bool succ = TriangulationHole3D.Process(coord, ptsRect, out tris);
            return new SurfacePart(coord, ptsRect, tris);
        }
        #endregion
    }
}
