/*
 * Builds triangulated surfaces for an extruded block from 2D outlines placed in a 3D coordinate
 * frame. A straight edge becomes a vertical rectangle between minZ and maxZ, optionally pushed
 * along its own normal. An arc edge becomes one such rectangle per sub-line, with texture X spans
 * taken from each piece's share of the arc length and normals reset to point toward or away from
 * the arc centre. Floors and ceilings lift the contour and holes to one height and triangulate
 * them. Style picks which side each surface faces by reversing point order and flipping the frame,
 * and a ceiling faces opposite to a floor of the same style.
 */
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.M3d;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.FepModel3D.Toolkits
{
    /// <summary>
    /// FepModel剖分立体体块
    /// </summary>
    public static class TriangulationCube
    {
        /// <summary>
        /// 生成面的方向
        /// </summary>
        public enum Style
        {
            Inner,
            Outer,
        }

        /// <summary>
        /// 生成墙
        /// </summary>
        public static void GenerateWall(Coordinate3D coord, M3dEdgeLine edgeLine, double minZ, double maxZ, Style style, double zOffsetValue, out SurfacePart wall)
        {
            // Only the edge's Part is used, so the result is exactly what the Line2D overload
            // builds for that line.
            Line2D ln = edgeLine.Part;
            GenerateWall(coord, ln, minZ, maxZ, style, zOffsetValue, out wall);
        }

        /// <summary>
        /// 墙弧形
        /// </summary>
        public static void GenerateWall(Coordinate3D coord, M3dEdgeArc edgeArc, double minZ, double maxZ, Style style, double zOffsetValue, out SurfacePart[] wall)
        {
            // The centre is placed at local height 0; with a unit AxisZ, FixEdgeArcNormal keeps
            // only the part of centre minus point that lies across AxisZ, so this height does not
            // change the normals.
            Point3D center = coord.GetPoint(edgeArc.Center.X, edgeArc.Center.Y, 0);

            //单块弧形墙剖分成数块直线墙
            double total = edgeArc.Parts.Sum(ln => ln.Length);
            // start accumulates the arc length covered so far, and each piece's span is that
            // running length divided by total. For example, parts of length 2, 3 and 5 give spans
            // 0–0.2, 0.2–0.5 and 0.5–1.
            double start = 0;
            List<SurfacePart> walls = new List<SurfacePart>();
            // An arc with no parts skips the loop and yields an empty array.
            foreach (var ln in edgeArc.Parts)
            {
                //切割弧形墙
                double newStart = start;
                double newEnd = start + ln.Length;
                start = newEnd;
                newStart = newStart / total;
                newEnd = newEnd / total;

                //弧形墙小片段
                SurfacePart wall2;
                // Each piece is built by the Line2D overload, which already swaps the endpoints
                // for Inner; only the texture span and the normals are changed afterwards.
                GenerateWall(coord, ln, minZ, maxZ, style, zOffsetValue, out wall2);

                //调整贴图坐标
                if (style == Style.Inner)
                {
                    // Inner pieces run the other way (their endpoints are swapped), so the span is
                    // mirrored: 0.2–0.5 becomes 0.5–0.8.
                    wall2.TextureXMin = 1 - newEnd;
                    wall2.TextureXMax = 1 - newStart;
                    //调整内外墙面的方向
                    for (int i = 0; i < wall2.Triangles.Length; i++)
                    {
                        var t = wall2.Triangles[i];
                        t.NormalA = FixEdgeArcNormal(t.A, center, coord.AxisZ);
                        t.NormalB = FixEdgeArcNormal(t.B, center, coord.AxisZ);
                        t.NormalC = FixEdgeArcNormal(t.C, center, coord.AxisZ);
                        // The triangle is read into a local, changed and stored back, so the new
                        // normals reach the array even if Triangle3D is a value type.
                        wall2.Triangles[i] = t;
                    }
                }
                else
                {
                    // Outer pieces run along the arc, so the span is used as is. Normals are
                    // negated to point away from the center.
                    wall2.TextureXMin = newStart;
                    wall2.TextureXMax = newEnd;
                    //调整内外墙面的方向
                    for (int i = 0; i < wall2.Triangles.Length; i++)
                    {
                        var t = wall2.Triangles[i];
                        t.NormalA = FixEdgeArcNormal(t.A, center, coord.AxisZ) * -1;
                        t.NormalB = FixEdgeArcNormal(t.B, center, coord.AxisZ) * -1;
                        t.NormalC = FixEdgeArcNormal(t.C, center, coord.AxisZ) * -1;
                        wall2.Triangles[i] = t;
                    }
                }
                walls.Add(wall2);
            }
            wall = walls.ToArray();
        }

        /// <summary>
        /// 生成墙
        /// </summary>
        public static void GenerateWall(Coordinate3D coord, Line2D line, double minZ, double maxZ, Style style, double zOffsetValue, out SurfacePart wall)
        {
            // For Inner the endpoints are swapped, which reverses the rectangle's winding and so
            // the side its local Z axis faces.
            Point2D ptFrom = (style == Style.Inner) ? line.To : line.From;
            Point2D ptTo = (style == Style.Inner) ? line.From : line.To;
            //常规矩形墙
            Point3D p1 = coord.GetPoint(ptFrom.X, ptFrom.Y, minZ);
            // The corners go bottom-from, bottom-to, top-to, top-from, a loop around the rectangle
            // that Process receives in this order.
            Point3D p2 = coord.GetPoint(ptTo.X, ptTo.Y, minZ);
            Point3D p3 = coord.GetPoint(ptTo.X, ptTo.Y, maxZ);
            Point3D p4 = coord.GetPoint(ptFrom.X, ptFrom.Y, maxZ);

            //生成新的偏离内墙，点p1偏移
            Point3D origin = p1;
            // The local frame has X along the base, Y up the wall and Z as their cross product,
            // which is the side the wall faces.
            Vector3D axisX = p2 - p1; axisX.Normalize();
            Vector3D axisY = p4 - p1; axisY.Normalize();
            Vector3D axisZ = Vector3D.Cross(axisX, axisY); axisZ.Normalize();
            // All four corners shift by zOffsetValue along that normal; origin was taken from p1
            // before the shift.
            p1 += axisZ * zOffsetValue; p2 += axisZ * zOffsetValue; p3 += axisZ * zOffsetValue; p4 += axisZ * zOffsetValue;

            //coord参数
            Coordinate3D coord2 = new Coordinate3D(origin, axisX, axisY, axisZ);
            Point3D[] ptsOut = new Point3D[] { p1, p2, p3, p4 };
            Triangle3D[] triangles;
            bool isClockwise = TriangulationHole3D.Process(coord2, ptsOut, out triangles);
            wall = new SurfacePart(coord2, ptsOut, triangles);
        }

        /// <summary>
        /// 生成底面
        /// </summary>
        public static void GenerateFloor(Coordinate3D coord, Point2D[] contour, Point2D[][] holes, double zmin, Style style, out SurfacePart floor)
        {
            GenerateUpDownSurface(coord, contour, holes, zmin, style, out floor);
        }

        /// <summary>
        /// 生成天棚
        /// </summary>
        public static void GenerateCeiling(Coordinate3D coord, Point2D[] contour, Point2D[][] holes, double zmax, Style style, out SurfacePart ceiling)
        {
            // With the flipped style, an Inner floor keeps coord's Z direction while an Inner
            // ceiling gets the reverse, so the two face opposite ways.
            style = (style == Style.Outer) ? Style.Inner : Style.Outer; //反转方向
            GenerateUpDownSurface(coord, contour, holes, zmax, style, out ceiling);
        }

        /// <summary>
        /// 底面和天棚是一样的
        /// </summary>
        private static void GenerateUpDownSurface(Coordinate3D coord, Point2D[] contour, Point2D[][] holes, double z, Style style, out SurfacePart surface)
        {
            // For Outer, the point order of the contour and of each hole is reversed, which turns
            // the winding around so the triangles face the other way.
            Point3D[] contourPts = contour.Select(pt => coord.GetPoint(pt.X, pt.Y, z)).ReverseWhere(style == Style.Outer).ToArray();
            Point3D[][] holePts = holes.Select(hole => hole.Select(pt => coord.GetPoint(pt.X, pt.Y, z)).ReverseWhere(style == Style.Outer).ToArray()).ToArray();
            Coordinate3D coord2;
            if (style == Style.Outer)
            {
                // Negating Y and Z together is a half turn about X, so the frame stays
                // right-handed and its Z now points opposite to coord's.
                coord2 = new Coordinate3D(coord.OriginPT, coord.AxisX, coord.AxisY * -1, coord.AxisZ * -1);
            }
            else
            {
                coord2 = coord;
            }
            Triangle3D[] triangles;
            // Holes go to the triangulator, but the SurfacePart keeps only the outer contour
            // points.
            bool isClockwise = TriangulationHole3D.Process(coord2, contourPts, holePts, out triangles);
            surface = new SurfacePart(coord2, contourPts, triangles);
        }

        /// <summary>
        /// 矫正弧形墙的边缘点的法线方向
        /// </summary>
        private static Vector3D FixEdgeArcNormal(Point3D pt, Point3D center, Vector3D floorAxisZ)
        {
            //垂直到地面上的点
            double zdistance = Vector3D.Dot(center - pt, floorAxisZ);
            // pt is moved along floorAxisZ to the centre's height, so the returned vector is the
            // direction from pt toward the centre measured across that axis.
            Point3D ptInFloor = pt + floorAxisZ * zdistance;
            Vector3D ret = center - ptInFloor; ret.Normalize();
            return ret;
        }

        private static IEnumerable<T> ReverseWhere<T>(this IEnumerable<T> source, bool isNeedReverse)
        {
            // Reverse is deferred like the Select it wraps, so nothing is evaluated until the
            // caller's ToArray.
            if (isNeedReverse) return source.Reverse();
            return source;
        }
    }
}
