/*
 * Builds the side faces that join a rectangle on one wall face to the matching rectangle on the
 * other face. Each of the four edges of the first quad gets its own local frame, in which
 * GetSurface triangulates the whole side strip and its two halves. The four resulting parts are
 * handed to WallCutSection in a fixed, reordered sequence.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Toolkits;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    static class TriangulationOnRoomWallCut
    {
        public static WallCutSection GetRectCutSection(Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2,
            Point3D ptAnotherFrom1, Point3D ptAnotherTo1, Point3D ptAnotherTo2, Point3D ptAnotherFrom2)
        {
            Point3D[] pts1 = new Point3D[] { ptFrom1, ptTo1, ptTo2, ptFrom2 };
            Point3D[] pts2 = new Point3D[] { ptAnotherFrom1, ptAnotherTo1, ptAnotherTo2, ptAnotherFrom2 };
            List<WallCutSectionPart> lstParts = new List<WallCutSectionPart>();
            for (int i = 0; i < pts1.Length; i++)
            {
                int index1 = i;
                // Edge i runs from corner i to corner i+1, and the modulo closes the loop, so for
                // i = 3 the edge joins corner 3 back to corner 0. Both quads are read with the
                // same indices, so corner k of the first quad must match corner k of the second.
                int index2 = (i + 1) % pts1.Length;
                Point3D p1_1 = pts1[index2];
                Point3D p1_2 = pts1[index1];

                Point3D p2_2 = pts2[index1];
                Point3D p2_1 = pts2[index2];

                // The frame's origin is the edge's second corner. X points back along the edge, Y
                // points across to the matching corner on the other quad, and Z is their cross
                // product.
                Point3D originPt = p1_1;
                Vector3D vec1 = p1_2 - p1_1;
                vec1.Normalize();

                Vector3D vec2 = p2_1 - p1_1;
                vec2.Normalize();

                Vector3D vecNormal = Vector3D.Cross(vec1, vec2);
                vecNormal.Normalize();

                Coordinate3D coord = new Coordinate3D(originPt, vec1, vec2, vecNormal);

                // Midpoints of the two connecting edges split the side into a half touching the
                // first quad (surface2) and a half touching the second (surface3). Both are kept
                // next to the undivided side (surface1).
                Point3D ptCenter1 = p1_1 + (p2_1 - p1_1) * 0.5;
                Point3D ptCenter2 = p1_2 + (p2_2 - p1_2) * 0.5;
                SurfacePart surface1 = GetSurface(coord, p1_1, p1_2, p2_2, p2_1);
                SurfacePart surface2 = GetSurface(coord, p1_1, p1_2, ptCenter2, ptCenter1);
                SurfacePart surface3 = GetSurface(coord, ptCenter1, ptCenter2, p2_2, p2_1);
                lstParts.Add(new WallCutSectionPart(surface1, surface2, surface3));
            }
            WallCutSectionPart part0 = lstParts[0];
            WallCutSectionPart part1 = lstParts[1];
            WallCutSectionPart part2 = lstParts[2];
            WallCutSectionPart part3 = lstParts[3];
            // Parts are passed in edge order 1, 3, 2, 0, not in the order they were built.
            return new WallCutSection(part1, part3, part2, part0);
        }

        #region hole and weight compute
        /// <summary>
        /// Triangulates the quad in the given frame and wraps the corners and the triangles in one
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
