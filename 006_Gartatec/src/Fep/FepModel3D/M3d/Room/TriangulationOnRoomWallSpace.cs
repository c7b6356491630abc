/*
 * Triangulates one straight wall section with wall units cut into it, producing inner and outer
 * face meshes and one cut section per unit. SplitWallSpace clips the units to the wall rectangle
 * and covers the rest of the wall with free rectangles. Each free rectangle becomes two triangles
 * on each face, and each clipped unit rectangle becomes a WallCutSection through
 * TriangulationOnRoomWallCut. ComputeMappedPoints turns any rectangle in wall coordinates into
 * matching corners on both faces; on the outer face, x runs the other way and is stretched to the
 * outer length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Geometry2D;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    internal static class TriangulationOnRoomWallSpace
    {
        /// <summary>
        /// Axis-aligned rectangle in wall coordinates, with x along the wall and y up from the wall
        /// bottom.
        /// </summary>
        private sealed class Rect
        {
            public double xmin;
            public double xmax;
            public double ymin;
            public double ymax;
        }
        
        public static void GetWallPartSpace(Coordinate3D innerCoord, Point3D[] innerPTs, Coordinate3D outerCoord, Point3D[] outerPTs,
            double xmin, double xmax, M3dRoom room, double wallHeight, M3dWallSectionPart part, WallUnit[] wallUnits,
            out SurfacePart wallInner, out SurfacePart wallOuter,
            out Dictionary<int, WallCutSection> wallCutSections)
        {
            // The wall spans xmin..xmax and heights 0..wallHeight, and unit positions are compared
            // against these same x values.
            Rect rcWall = new Rect { xmin = xmin, xmax = xmax, ymin = 0, ymax = wallHeight };

            Dictionary<int, Rect> rcWallUnitParts; Rect[] rcFreeSpace;
            SplitWallSpace(rcWall, wallUnits, out rcWallUnitParts, out rcFreeSpace);

            double innerOriginLength = part.Inner.Length;
            double outerOriginLength = part.Outer.Length;

            List<Triangle3D> lstInnerTriangles = new List<Triangle3D>();
            List<Triangle3D> lstOuterTriangles = new List<Triangle3D>();

            foreach (Rect rc in rcFreeSpace)
            {
                Point3D ptFrom1, ptTo1, ptTo2, ptFrom2, ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2;
                ComputeMappedPoints(rc, rcWall, room, innerCoord, outerCoord, innerOriginLength, outerOriginLength,
                    out ptFrom1, out ptTo1, out ptTo2, out ptFrom2, out ptAnotherFrom1, out ptAnotherTo1, out ptAnotherTo2, out ptAnotherFrom2);

                Point3D[] innerPTs2 = new Point3D[] { ptFrom1, ptTo1, ptTo2, ptFrom2 };
                Point3D[] outerPTs2 = new Point3D[] { ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2 };
                // Inner triangles use corners 0-1-2 and 0-2-3, while outer ones use 0-2-1 and
                // 0-3-2, so the outer face has the opposite winding to the inner face.
                lstInnerTriangles.Add(new Triangle3D(innerPTs2[0], innerPTs2[1], innerPTs2[2]));
                lstInnerTriangles.Add(new Triangle3D(innerPTs2[0], innerPTs2[2], innerPTs2[3]));
                lstOuterTriangles.Add(new Triangle3D(outerPTs2[0], outerPTs2[2], outerPTs2[1]));
                lstOuterTriangles.Add(new Triangle3D(outerPTs2[0], outerPTs2[3], outerPTs2[2]));
            }
            {
                // ComputeMappedPoints raises outer-face heights by the floor thickness. This extra
                // quad therefore fills the band from 0 to FloorThickness along the whole outer
                // length.
                double inner_x0 = 0.0; double inner_x1 = outerOriginLength; double inner_y0 = 0.0; double inner_y1 = room.Floor.FloorThickness;
                Point3D inner_pt0 = outerCoord.GetPoint(inner_x0, inner_y0, 0); Point3D inner_pt1 = outerCoord.GetPoint(inner_x1, inner_y0, 0);
                Point3D inner_pt2 = outerCoord.GetPoint(inner_x1, inner_y1, 0); Point3D inner_pt3 = outerCoord.GetPoint(inner_x0, inner_y1, 0);
                lstOuterTriangles.Add(new Triangle3D(inner_pt0, inner_pt1, inner_pt2));
                lstOuterTriangles.Add(new Triangle3D(inner_pt0, inner_pt2, inner_pt3));
            }

            Dictionary<int, WallCutSection> dicUnitParts = new Dictionary<int, WallCutSection>();
            foreach (KeyValuePair<int, Rect> kvp in rcWallUnitParts)
            {
                int index = kvp.Key; Rect rc = kvp.Value;
                Point3D ptFrom1, ptTo1, ptTo2, ptFrom2, ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2;
                ComputeMappedPoints(rc, rcWall, room, innerCoord, outerCoord, innerOriginLength, outerOriginLength,
                    out ptFrom1, out ptTo1, out ptTo2, out ptFrom2, out ptAnotherFrom1, out ptAnotherTo1, out ptAnotherTo2, out ptAnotherFrom2);
                // From and To are swapped on both faces, so the edges walked by GetRectCutSection
                // start from the xmax side. Each section is stored under its unit's index in
                // wallUnits.
                WallCutSection p = TriangulationOnRoomWallCut.GetRectCutSection(ptTo1, ptFrom1, ptFrom2, ptTo2, ptAnotherTo1, ptAnotherFrom1, ptAnotherFrom2, ptAnotherTo2);
                dicUnitParts[index] = p;
            }

            // The face outlines come from the caller's innerPTs and outerPTs. The triangles cover
            // only the free rectangles plus the outer floor band, leaving the unit areas open.
            wallInner = new SurfacePart(innerCoord, innerPTs, lstInnerTriangles.ToArray());
            wallOuter = new SurfacePart(outerCoord, outerPTs, lstOuterTriangles.ToArray());
            wallCutSections = dicUnitParts;
        }

        static void SplitWallSpace(Rect rcWall, WallUnit[] wallUnits, out Dictionary<int, Rect> rcWallUnitParts, out Rect[] rcFreeSpaces)
        {
            Dictionary<int, Rect> rcUnitParts = new Dictionary<int, Rect>();
            for (int i = 0; i < wallUnits.Length; i++)
            {
                WallUnit wu = wallUnits[i];
                // Each unit is clipped to the wall, and one left with no area, such as a unit
                // wholly beyond the wall, is dropped. Keys stay the original indices and may
                // therefore have gaps.
                double xmin = Math.Max(rcWall.xmin, wu.Position);
                double xmax = Math.Min(rcWall.xmax, wu.Position + wu.Width);
                double ymin = Math.Max(rcWall.ymin, wu.AltitudeHeight);
                double ymax = Math.Min(rcWall.ymax, wu.AltitudeHeight + wu.Height);
                if (xmin < xmax && ymin < ymax)
                {
                    rcUnitParts.Add(i, new Rect { xmin = xmin, xmax = xmax, ymin = ymin, ymax = ymax });
                }
            }

            List<Rect> lstRc1 = new List<Rect>();
            // Zero-width sentinels at both wall ends let the loop below emit the gaps before the
            // first unit and after the last one. Their y values stay 0 but are never read, because
            // of the width check.
            lstRc1.Add(new Rect { xmin = rcWall.xmin, xmax = rcWall.xmin });
            lstRc1.AddRange(rcUnitParts.Values.OrderBy(rc => rc.xmin));
            lstRc1.Add(new Rect { xmin = rcWall.xmax, xmax = rcWall.xmax });
            List<Rect> lstRc2 = new List<Rect>();
            for (int i = 0; i < lstRc1.Count - 1; i++)
            {
                Rect rcUnitLeft = lstRc1[i];
                Rect rcUnitRight = lstRc1[i + 1];
                // For a real unit, the strips below and above it across its own width are free
                // space, and any gap before the next rectangle starts is a full-height free strip.
                // Example: a wall 0..5 wide and 3 high with one unit at x 1..2, y 1..2 yields
                // [0,1]x[0,3], [1,2]x[0,1], [1,2]x[2,3] and [2,5]x[0,3].
                if (rcUnitLeft.xmin < rcUnitLeft.xmax)
                {
                    if (rcUnitLeft.ymin > rcWall.ymin)
                    {
                        lstRc2.Add(new Rect { xmin = rcUnitLeft.xmin, xmax = rcUnitLeft.xmax, ymin = rcWall.ymin, ymax = rcUnitLeft.ymin });
                    }
                    if (rcUnitLeft.ymax < rcWall.ymax)
                    {
                        lstRc2.Add(new Rect { xmin = rcUnitLeft.xmin, xmax = rcUnitLeft.xmax, ymin = rcUnitLeft.ymax, ymax = rcWall.ymax });
                    }
                }
                if (rcUnitLeft.xmax < rcUnitRight.xmin)
                {
                    lstRc2.Add(new Rect { xmin = rcUnitLeft.xmax, xmax = rcUnitRight.xmin, ymin = rcWall.ymin, ymax = rcWall.ymax });
                }
            }
            rcWallUnitParts = rcUnitParts;
            rcFreeSpaces = lstRc2.ToArray();
        }

        static void ComputeMappedPoints(Rect rc, Rect rcWall, M3dRoom room, Coordinate3D innerCoord, Coordinate3D outerCoord, double innerLen, double outerLen,
                out Point3D ptFrom1, out Point3D ptTo1, out Point3D ptTo2, out Point3D ptFrom2,
                out Point3D ptAnotherFrom1, out Point3D ptAnotherTo1, out Point3D ptAnotherTo2, out Point3D ptAnotherFrom2)
        {
            // Inner corners take x relative to the wall start and the rectangle's own y.
            double xmin = rc.xmin - rcWall.xmin; double xmax = rc.xmax - rcWall.xmin; double ymin = rc.ymin; double ymax = rc.ymax;
            ptFrom1 = innerCoord.GetPoint(xmin, ymin, 0);
            ptTo1 = innerCoord.GetPoint(xmax, ymin, 0);
            ptTo2 = innerCoord.GetPoint(xmax, ymax, 0);
            ptFrom2 = innerCoord.GetPoint(xmin, ymax, 0);
            // Outer x is mirrored and rescaled from the inner length to the outer length, so xmax
            // maps to the smaller outer x. For example, innerLen 4, outerLen 4.5 and x 1..2 give
            // outer x 2.25..3.375. Outer y is raised by the floor thickness.
            double xml_2 = (innerLen - xmax) / innerLen * outerLen;
            double xmr_2 = (innerLen - xmin) / innerLen * outerLen;
            double yml_2 = rc.ymin + room.Floor.FloorThickness;
            double ymr_2 = rc.ymax + room.Floor.FloorThickness;

            ptAnotherFrom1 = outerCoord.GetPoint(xmr_2, yml_2, 0);
            ptAnotherTo1 = outerCoord.GetPoint(xml_2, yml_2, 0);
            ptAnotherTo2 = outerCoord.GetPoint(xml_2, ymr_2, 0);
            ptAnotherFrom2 = outerCoord.GetPoint(xmr_2, ymr_2, 0);
        }
    }
}
