/*
 * Triangulates a polygon with holes and returns its triangles as triples of vertex indexes. Split
 * sizes and zeroes one unmanaged block, and InitLinkCircle lays point, edge and loop records into
 * it, turning each boundary into a circular doubly linked ring of edge records.
 * CutOpenToBecomeSinglePolygon joins the rings through bridge edges that IsConnectable finds and
 * ConnectingBetween splices in. Snip then writes triangles from the joined ring, and Split copies
 * their point indexes out. Records refer to each other by raw pointer into the block, so none may
 * be used after the free in Split's finally.
 */
namespace Gartatec.Fep.FepModel3D.Geometry2D
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    public static partial class TriangulationHole2D
    {
        private struct TriangleTrace
        {
            public unsafe TriangulationHole2D.PointTrace* a;
            public unsafe TriangulationHole2D.PointTrace* b;
            public unsafe TriangulationHole2D.PointTrace* c;
            public override unsafe string ToString()
            {
                return string.Format("{0}, {1}, {2}", this.a->index.ToString(), this.b->index.ToString(), this.c->index.ToString());
            }
        }

        /// <summary>
        /// One boundary ring. linePtr is an edge record on it, and hasMergeToAnother is set once
        /// this ring has been spliced into another.
        /// </summary>
        private struct PolygonTrace
        {
            public unsafe TriangulationHole2D.LineTrace* linePtr;
            public bool hasMergeToAnother;
            public override unsafe string ToString()
            {
                // Counts records by following next until it reaches linePtr again. The visited set
                // ends the walk with "NA" if a record repeats before that.
                int count = 0;
                TriangulationHole2D.LineTrace* next = this.linePtr;
                HashSet<int> visited = new HashSet<int>();
                while (!visited.Contains((int)(void*)next))
                {
                    visited.Add((int)(void*)next);
                    count++;
                    if (next->next == this.linePtr)
                    {
                        return string.Format("Count = ({0})", count.ToString());
                    }
                    next = next->next;
                }
                return string.Format("Count = ({0})", "NA");
            }
        }

        private struct PointTrace
        {
            public Point2D pt;
            public int index;
            public override string ToString()
            {
                return string.Format("{0}({1})", this.index.ToString(), this.pt.ToString());
            }
        }

        /// <summary>
        /// The directed edge from ptPtr's point to next's point, linked both ways around its ring.
        /// Bridge records share point records with existing ones, so one point can appear twice in
        /// a ring.
        /// </summary>
        private struct LineTrace
        {
            public unsafe TriangulationHole2D.PointTrace* ptPtr;
            public unsafe TriangulationHole2D.LineTrace* next;
            public unsafe TriangulationHole2D.LineTrace* prev;
        }

        private static readonly int sizeof_TriangleTrace = Marshal.SizeOf(typeof(TriangulationHole2D.TriangleTrace));
        private static readonly int sizeof_PolygonTrace = Marshal.SizeOf(typeof(TriangulationHole2D.PolygonTrace));
        private static readonly int sizeof_LineTrace = Marshal.SizeOf(typeof(TriangulationHole2D.LineTrace));
        private static readonly int sizeof_PointTrace = Marshal.SizeOf(typeof(TriangulationHole2D.PointTrace));
        public static unsafe void Split(Point2D[] sp, Point2D[][] cp, LookDirection lookDirection, out int[] indexesOfTriangle)
        {
            int polygonCount = sp.Length + cp.Length;
            int pointCount = sp.Length;
            foreach (Point2D[] hole in cp)
            {
                pointCount += hole.Length;
            }
            // Each loop reserves its vertex count plus two triangles. A square outer boundary with
            // one triangular hole gives 6 + 5 = 11 triangle records and 1 + 22 = 23 edge records.
            int triangleCount = sp.Length + 2;
            foreach (Point2D[] hole in cp)
            {
                triangleCount += hole.Length + 2;
            }
            int lineCount = 1 + triangleCount * 2;
            int totalSize = TriangulationHole2D.sizeof_PointTrace * pointCount + TriangulationHole2D.sizeof_LineTrace * lineCount + TriangulationHole2D.sizeof_PolygonTrace * polygonCount + TriangulationHole2D.sizeof_TriangleTrace * triangleCount;
            IntPtr memory = IntPtr.Zero;
            try
            {
                memory = Marshal.AllocHGlobal(totalSize);
                byte* bytes = (byte*)memory.ToPointer();
                // Zeroing leaves unused edge records with null pointers. FindConvexCorner tests
                // for these before it follows ptPtr, next or prev.
                for (int k = 0; k < totalSize; k++)
                {
                    bytes[k] = 0;
                }
                TriangulationHole2D.PointTrace* pointHeader = (TriangulationHole2D.PointTrace*)memory.ToPointer();
                TriangulationHole2D.LineTrace* lineHeader = (TriangulationHole2D.LineTrace*)(pointHeader + pointCount);
                TriangulationHole2D.PolygonTrace* polygonHeader = (TriangulationHole2D.PolygonTrace*)(lineHeader + lineCount);
                TriangulationHole2D.TriangleTrace* triangleHeader = (TriangulationHole2D.TriangleTrace*)(polygonHeader + polygonCount);
                int index = 0;
                TriangulationHole2D.PointTrace* p = pointHeader;
                TriangulationHole2D.LineTrace* linePtr = lineHeader;
                TriangulationHole2D.PolygonTrace* polygonPtr = polygonHeader;
                // The cursors advance after each ring. The outer boundary therefore takes the
                // first point indexes and edge records, the holes follow in array order, and
                // polygonPtr ends one past the last loop record.
                TriangulationHole2D.InitLinkCircle(sp, ref index, ref p, ref linePtr, ref polygonPtr);
                foreach (Point2D[] pts in cp)
                {
                    TriangulationHole2D.InitLinkCircle(pts, ref index, ref p, ref linePtr, ref polygonPtr);
                }
                // The enum's integer value multiplies every orientation test, so its sign chooses
                // which winding counts as a convex turn. Zero would fail every such test.
                int lookAt = (int)lookDirection;
                TriangulationHole2D.CutOpenToBecomeSinglePolygon(lookAt, polygonHeader, polygonPtr, lineHeader, ref linePtr);
                TriangulationHole2D.TriangleTrace* triangleTrace = triangleHeader;
                // Snip starts at the first edge record, which belongs to the outer ring. It
                // advances triangleTrace past each triangle it writes.
                TriangulationHole2D.Snip(lookAt, lineHeader, ref triangleTrace);
                // The triangle count is the pointer distance Snip advanced. Each triangle adds
                // three consecutive indexes in a, b, c order.
                indexesOfTriangle = new int[(int)(triangleTrace - triangleHeader) * 3];
                for (TriangulationHole2D.TriangleTrace* triangle = triangleHeader; triangle < triangleTrace; triangle++)
                {
                    indexesOfTriangle[(triangle - triangleHeader) * 3] = triangle->a->index;
                    indexesOfTriangle[(triangle - triangleHeader) * 3 + 1] = triangle->b->index;
                    indexesOfTriangle[(triangle - triangleHeader) * 3 + 2] = triangle->c->index;
                }
            }
            finally
            {
                if (memory != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(memory);
                }
            }
        }

        /// <summary>
        /// Fills count point and edge records at p and linePtr, linking edge i to edges i-1 and i+1
        /// with wrap-around: for 4 points, edge 0's prev is edge 3 and edge 3's next is edge 0. It
        /// records a loop whose linePtr is the ring's first edge, read before the cursors advance
        /// at the end.
        /// </summary>
        private static unsafe void InitLinkCircle(Point2D[] pts, ref int index, ref TriangulationHole2D.PointTrace* p, ref TriangulationHole2D.LineTrace* linePtr, ref TriangulationHole2D.PolygonTrace* polygonPtr)
        {
            int count = pts.Length;
            int i = 0;
            foreach (Point2D pt in pts)
            {
                p[i].pt = pt;
                p[i].index = index + i;
                int prevIndex = (i > 0) ? (i - 1) : (count - 1);
                int nextIndex = (i < count - 1) ? (i + 1) : 0;
                linePtr[i].ptPtr = p + i;
                linePtr[i].prev = linePtr + prevIndex;
                linePtr[i].next = linePtr + nextIndex;
                i++;
            }
            *polygonPtr++ = new TriangulationHole2D.PolygonTrace
            {
                linePtr = linePtr,
                hasMergeToAnother = false
            };
            index += count;
            p += count;
            linePtr += count;
        }

        private static unsafe void CutOpenToBecomeSinglePolygon(int lookAt, TriangulationHole2D.PolygonTrace* polygonPtrHeader, TriangulationHole2D.PolygonTrace* polygonPtr, TriangulationHole2D.LineTrace* linePtrHeader, ref TriangulationHole2D.LineTrace* linePtr)
        {
            // Joining n rings needs n - 1 merges, so that many passes are made. Each pass rescans
            // from the start and does at most one merge, and a pass that finds no connectable pair
            // merges nothing.
            int mergeCount = (int)(polygonPtr - polygonPtrHeader) - 1;
            for (int i = 0; i < mergeCount; i++)
            {
                bool merged = false;
                TriangulationHole2D.PolygonTrace* first = polygonPtrHeader;
                while (first < polygonPtr)
                {
                    // Only rings not yet merged take part. The first ring of a joined pair keeps
                    // its flag clear and now carries the other ring's vertices, so later passes
                    // can bridge more holes onto it.
                    if (!first->hasMergeToAnother)
                    {
                        TriangulationHole2D.PolygonTrace* second = first + 1;
                        while (second < polygonPtr)
                        {
                            if (!second->hasMergeToAnother)
                            {
                                TriangulationHole2D.LineTrace* ln1;
                                TriangulationHole2D.LineTrace* ln2;
                                if (TriangulationHole2D.IsConnectable(lookAt, first, second, linePtrHeader, linePtr, out ln1, out ln2))
                                {
                                    TriangulationHole2D.ConnectingBetween(ln1, ln2, ref linePtr);
                                    second->hasMergeToAnother = true;
                                    merged = true;
                                    break;
                                }
                            }
                            second++;
                        }
                        if (merged)
                        {
                            break;
                        }
                    }
                    first++;
                }
            }
        }

        /// <summary>
        /// Tries every vertex pair (ln1 on p1, ln2 on p2). ln2's point must lie strictly on the
        /// lookAt side of both edges meeting at ln1. The segment between the two points must also
        /// not meet any edge record used so far, bridges included, apart from those touching either
        /// endpoint. Returns the first pair found, or false with both outputs null.
        /// </summary>
        private static unsafe bool IsConnectable(int lookAt, TriangulationHole2D.PolygonTrace* p1, TriangulationHole2D.PolygonTrace* p2, TriangulationHole2D.LineTrace* linePtrHeader, TriangulationHole2D.LineTrace* linePtr, out TriangulationHole2D.LineTrace* ln1, out TriangulationHole2D.LineTrace* ln2)
        {
            ln1 = p1->linePtr;
            do
            {
                ln2 = p2->linePtr;
                do
                {
                    if (TriangulationHole2D.Area(ref ln1->prev->ptPtr->pt, ref ln1->ptPtr->pt, ref ln2->ptPtr->pt) * (double)lookAt > 0.0 && TriangulationHole2D.Area(ref ln1->ptPtr->pt, ref ln1->next->ptPtr->pt, ref ln2->ptPtr->pt) * (double)lookAt > 0.0)
                    {
                        bool blocked = false;
                        for (TriangulationHole2D.LineTrace* edge = linePtrHeader; edge < linePtr; edge++)
                        {
                            TriangulationHole2D.PointTrace* start = edge->ptPtr;
                            TriangulationHole2D.PointTrace* end = edge->next->ptPtr;
                            if (start != ln1->ptPtr && end != ln1->ptPtr && start != ln2->ptPtr && end != ln2->ptPtr && TriangulationHole2D.Meet(ln1->ptPtr->pt, ln2->ptPtr->pt, start->pt, end->pt))
                            {
                                blocked = true;
                                break;
                            }
                        }
                        if (!blocked)
                        {
                            return true;
                        }
                    }
                    ln2 = ln2->next;
                }
                while (ln2 != p2->linePtr);
                ln1 = ln1->next;
            }
            while (ln1 != p1->linePtr);
            ln1 = null;
            ln2 = null;
            return false;
        }

        /// <summary>
        /// Adds two bridge records. first repeats p1's point and leads into p2, and second repeats
        /// p2's point and leads back to p1, so a walk from first goes all around p2's ring and
        /// returns through second. p1-&gt;prev and p2-&gt;prev are overwritten last because
        /// first-&gt;prev and second-&gt;prev must read their old values.
        /// </summary>
        private static unsafe void ConnectingBetween(TriangulationHole2D.LineTrace* p1, TriangulationHole2D.LineTrace* p2, ref TriangulationHole2D.LineTrace* linePtr)
        {
            TriangulationHole2D.LineTrace* first = linePtr++;
            first->ptPtr = p1->ptPtr;
            TriangulationHole2D.LineTrace* second = linePtr++;
            second->ptPtr = p2->ptPtr;
            first->prev = p1->prev;
            first->prev->next = first;
            second->prev = p2->prev;
            second->prev->next = second;
            first->next = p2;
            p2->prev = first;
            second->next = p1;
            p1->prev = second;
        }

        /// <summary>
        /// Returns the first ear found from linePtrHeader onward, or null. An ear's turn from prev
        /// to next is convex for lookAt, and no other ring point lies inside or on the triangle.
        /// Its diagonal from next to prev must also not meet a ring edge that avoids next's and
        /// prev's points, unless the two are collinear. The outer walk ends once corner-&gt;next is
        /// linePtrHeader, and the inner walks stop by setting their cursor to null there.
        /// </summary>
        private static unsafe TriangulationHole2D.LineTrace* FindConvexCorner(int lookAt, TriangulationHole2D.LineTrace* linePtrHeader)
        {
            TriangulationHole2D.LineTrace* corner = linePtrHeader;
            while (corner != null && corner->next != linePtrHeader)
            {
                if (corner != null && corner->next != null && corner->next->ptPtr != null && corner->prev != null && corner->prev->ptPtr != null && TriangulationHole2D.Area(ref corner->ptPtr->pt, ref corner->next->ptPtr->pt, ref corner->prev->ptPtr->pt) * (double)lookAt > 0.0)
                {
                    bool blocked = false;
                    TriangulationHole2D.LineTrace* other = linePtrHeader;
                    while (other != null)
                    {
                        if (other->ptPtr != null && other->ptPtr != corner->ptPtr && other->ptPtr != corner->next->ptPtr && other->ptPtr != corner->prev->ptPtr && TriangulationHole2D.PtInTriangle(ref corner->ptPtr->pt, ref corner->next->ptPtr->pt, ref corner->prev->ptPtr->pt, ref other->ptPtr->pt))
                        {
                            blocked = true;
                            break;
                        }
                        other = (other->next == linePtrHeader) ? null : other->next;
                    }
                    TriangulationHole2D.LineTrace* edge = linePtrHeader;
                    while (edge != null)
                    {
                        if (edge->ptPtr != null && edge->next != null && edge->next->ptPtr != null && edge->ptPtr != corner->next->ptPtr && edge->ptPtr != corner->prev->ptPtr && edge->next->ptPtr != corner->next->ptPtr && edge->next->ptPtr != corner->prev->ptPtr && TriangulationHole2D.Meet(corner->next->ptPtr->pt, corner->prev->ptPtr->pt, edge->ptPtr->pt, edge->next->ptPtr->pt) && !TriangulationHole2D.IsCollineation(ref corner->next->ptPtr->pt, ref corner->prev->ptPtr->pt, ref edge->ptPtr->pt, ref edge->next->ptPtr->pt))
                        {
                            blocked = true;
                            break;
                        }
                        edge = (edge->next == linePtrHeader) ? null : edge->next;
                    }
                    if (!blocked)
                    {
                        return corner;
                    }
                }
                corner = corner->next;
            }
            return null;
        }

        /// <summary>
        /// True when p is inside or on an edge of triangle abc in either winding, that is when no
        /// two of the three areas have opposite signs. For a(0,0), b(1,0), c(0,1) and p(0.25,0.25)
        /// the areas are 0.25, 0.5 and 0.25.
        /// </summary>
        private static bool PtInTriangle(ref Point2D a, ref Point2D b, ref Point2D c, ref Point2D p)
        {
            double areaAB = TriangulationHole2D.Area(ref a, ref b, ref p);
            double areaBC = TriangulationHole2D.Area(ref b, ref c, ref p);
            double areaCA = TriangulationHole2D.Area(ref c, ref a, ref p);
            return areaAB * areaBC >= 0.0 && areaBC * areaCA >= 0.0 && areaCA * areaAB >= 0.0;
        }

        /// <summary>
        /// True when p3 and p4 have the same signed area against line p1p2 to within 1E-12, meaning
        /// p3p4 is parallel to p1p2. After Meet has required those areas to have opposite or zero
        /// signs, only both zero is left, so all four points lie on one line.
        /// </summary>
        private static bool IsCollineation(ref Point2D p1, ref Point2D p2, ref Point2D p3, ref Point2D p4)
        {
            double area3 = TriangulationHole2D.Area(ref p1, ref p2, ref p3);
            double area4 = TriangulationHole2D.Area(ref p1, ref p2, ref p4);
            double difference = area3 - area4;
            return Math.Abs(difference) < 1E-12;
        }

        /// <summary>
        /// True when neither segment has both ends strictly on the same side of the other's line.
        /// Touching at an endpoint counts, and so do four collinear points, since every area is
        /// then zero.
        /// </summary>
        private static bool Meet(Point2D p1, Point2D p2, Point2D p3, Point2D p4)
        {
            return TriangulationHole2D.Area(ref p1, ref p2, ref p3) * TriangulationHole2D.Area(ref p1, ref p2, ref p4) <= 0.0 && TriangulationHole2D.Area(ref p3, ref p4, ref p1) * TriangulationHole2D.Area(ref p3, ref p4, ref p2) <= 0.0;
        }

        /// <summary>
        /// Twice the signed area of triangle p1 p2 p3, positive when p3 is left of the direction
        /// from p1 to p2 with y upward. For (0,0), (1,0), (0,1) it is 1, and swapping the last two
        /// points gives -1.
        /// </summary>
        private static double Area(ref Point2D p1, ref Point2D p2, ref Point2D p3)
        {
            return (p2.x - p1.x) * (p3.y - p1.y) - (p2.y - p1.y) * (p3.x - p1.x);
        }
    }
}
