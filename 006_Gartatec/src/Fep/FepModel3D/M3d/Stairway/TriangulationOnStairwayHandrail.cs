/*
 * Builds a handrail as a chain of straight bars, one for each pair of consecutive 3D points. Each
 * bar is a box with a square cross-section of side 2 × thickness, centred on its segment, with its
 * sides kept square to coord's Z axis. GetConnectionBodySurfaces computes the eight corners of a
 * bar, GetCubeSurfaces groups them into six quads, and GetSurface triangulates each quad in its
 * own frame. Every face gets the same texture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;


namespace Gartatec.Fep.FepModel3D.M3d.Stairway
{
    /// <summary>
    /// 階段の手すりの設定
    /// </summary>
    internal static class TriangulationOnStairwayHandrail
    {
        //ポリライン手すりを作成
        public static Surface[] GetHandrailSurfaces(Geometry3D.Coordinate3D coord, M3dBackgroundImage textureImage, Point3D[] pts, double thickness)
        {
            var list = new List<Surface>();
            // n points give n-1 bars, and fewer than two points give none. The modulo never wraps,
            // because i + 1 stays below pts.Length.
            for (int i = 0; i < pts.Length - 1; i++)
            {
                var current = pts[i];
                var next = pts[(i + 1) % pts.Length];

                //接合部分
                var connectionBodyParts = GetConnectionBodySurfaces(coord, thickness, current, next);
                Surface[] surfaces = connectionBodyParts.Select(part => new SurfaceLine(part, textureImage)).ToArray();
                list.AddRange(surfaces);
            }
            return list.ToArray();
        }

        //手すりの面を作成
        private static SurfacePart[] GetConnectionBodySurfaces(Coordinate3D coord, double thickness, Point3D pt1, Point3D pt2)
        {
            //カレントから次(Z軸を合わせて厚み保存した位置接合部)への差分を取得
            var vecZ = coord.AxisZ;

            var vecTo = pt2 - pt1;
            vecTo.Normalize();
            // vecN is sideways to the segment and square to Z. It is only defined when the segment
            // is not parallel to coord's Z axis.
            var vecN = Vector3D.Cross(vecZ, vecTo);
            vecN.Normalize();

            // The four corners at pt1 lie in the plane spanned by vecN and Z, so the end caps stay
            // vertical even on a sloping rail. For example, thickness 0.02 puts each corner 0.02
            // sideways and 0.02 up or down.
            var from1 = pt1 - vecN * thickness - vecZ * thickness;
            var to1 = pt1 + vecN * thickness - vecZ * thickness;
            var to2 = pt1 + vecN * thickness + vecZ * thickness;
            var from2 = pt1 - vecN * thickness + vecZ * thickness;

            var anotherFrom1 = pt2 - vecN * thickness - vecZ * thickness;
            var anotherTo1 = pt2 + vecN * thickness - vecZ * thickness;
            var anotherTo2 = pt2 + vecN * thickness + vecZ * thickness;
            var anotherFrom2 = pt2 - vecN * thickness + vecZ * thickness;

            var surfaces = GetCubeSurfaces(from1, to1, to2, from2, anotherFrom1, anotherTo1, anotherTo2, anotherFrom2);
            return surfaces;
        }

        private static SurfacePart[] GetCubeSurfaces(Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
                                                     Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2)
        {
            var pts = new Point3D[] { ptFrom1, ptTo1, ptTo2, ptFrom2 };
            var anotherPts = new Point3D[] { ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2 };

            var listPTs = new List<SurfacePart>();

            //左面
            var leftSurface = GetSurface(ptTo1, ptFrom1, ptFrom2, ptTo2);
            // The corners of the pt1 cap are listed in the reverse order of the pt2 cap, so the
            // two caps wind in opposite directions.
            listPTs.Add(leftSurface);

            //右面
            var rightSurface = GetSurface(ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2);
            listPTs.Add(rightSurface);

            // Each side face joins edge i→i+1 of the pt1 ring to the same edge of the pt2 ring,
            // taken back in reverse. This gives four sides and six faces in all.
            for (int i = 0; i < pts.Length; i++)
            {
                var prev1 = i;
                var next1 = (i + 1) % pts.Length;

                var prev1Pt = pts[prev1];
                var next1Pt = pts[next1];

                var prev2Pt = anotherPts[next1];
                var next2Pt = anotherPts[prev1];
                var surface = GetSurface(prev1Pt, next1Pt, prev2Pt, next2Pt);
                listPTs.Add(surface);

            }

            return listPTs.ToArray();
        }

        private static SurfacePart GetSurface(Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2)
        {
            //軸付け
            Point3D surfaceOriginPT = ptFrom1;
            // The frame's X runs along the first edge and its Y toward ptFrom2; these are
            // perpendicular for the rectangular quads built here, and Z is their normal.
            Vector3D vecTo = ptTo1 - ptFrom1;
            vecTo.Normalize();
            Vector3D vecZ = ptFrom2 - ptFrom1;
            vecZ.Normalize();
            Vector3D surfaceCrossVec = Vector3D.Cross(vecTo, vecZ);
            surfaceCrossVec.Normalize();
            Geometry3D.Coordinate3D surfaceCoord = new Coordinate3D(surfaceOriginPT, vecTo, vecZ, surfaceCrossVec);

            Point3D[] surfacePTs = new Point3D[] { ptFrom1, ptTo1, ptTo2, ptFrom2 };
            Triangle3D[] ct;
            // The quad's triangles come from TriangulationHole3D.Process in this frame, and they
            // are stored together with the frame and the corners.
            bool dmmy = TriangulationHole3D.Process(surfaceCoord, surfacePTs, out ct);
            return new SurfacePart(surfaceCoord, surfacePTs, ct);
        }
    }
}
