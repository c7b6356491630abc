namespace Gartatec.Fep.FepModel3D.Geometry2D
{
    public static partial class TriangulationHole2D
    {
        /// <summary>
        /// Cuts ears off the single loop that starts at lineHeader until three nodes are left, and
        /// writes each as a triangle prev, corner, next, so triangles wind as the loop does. Stops
        /// early when no ear can be found.
        /// </summary>
        private static unsafe void Snip(int lookAt, TriangulationHole2D.LineTrace* lineHeader, ref TriangulationHole2D.TriangleTrace* triangleTrace)
        {
            TriangulationHole2D.LineTrace* header = lineHeader;
            int count = 0;
            TriangulationHole2D.LineTrace* node = header;
            do
            {
                count++;
                node = node->next;
            }
            while (node != header);

            while (count > 3)
            {
                TriangulationHole2D.LineTrace* corner = TriangulationHole2D.FindConvexCorner(lookAt, header);
                if (corner == null)
                {
                    return;
                }
                triangleTrace->a = corner->prev->ptPtr;
                triangleTrace->b = corner->ptPtr;
                triangleTrace->c = corner->next->ptPtr;
                triangleTrace++;
                corner->prev->next = corner->next;
                corner->next->prev = corner->prev;
                if (corner == header)
                {
                    header = corner->next;
                }
                count--;
            }
            if (count == 3 && TriangulationHole2D.Area(ref header->prev->ptPtr->pt, ref header->ptPtr->pt, ref header->next->ptPtr->pt) * (double)lookAt > 0.0)
            {
                triangleTrace->a = header->prev->ptPtr;
                triangleTrace->b = header->ptPtr;
                triangleTrace->c = header->next->ptPtr;
                triangleTrace++;
            }
        }
    }
}
