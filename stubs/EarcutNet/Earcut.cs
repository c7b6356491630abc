// Replacement for the EarcutNet triangulator: ear clipping of a polygon with holes. Each hole is joined
// to the outline by a bridge to a vertex it can see, then ears are cut from the one ring left.
using System;
using System.Collections.Generic;

namespace EarcutNet
{
    public static class Earcut
    {
        /// <summary>
        /// data holds x, y pairs: the outline, then each hole; holeIndices are the vertex indexes where the
        /// holes start. Returns vertex indexes, three per triangle; empty when nothing can be cut.
        /// </summary>
        public static List<int> Tessellate(IList<double> data, IList<int> holeIndices)
        {
            var result = new List<int>();
            int count = data.Count / 2;
            int outerEnd = holeIndices != null && holeIndices.Count > 0 ? holeIndices[0] : count;
            var ring = MakeRing(data, 0, outerEnd, true);
            if (ring.Count < 3)
                return result;

            var holes = new List<List<int>>();
            for (int h = 0; holeIndices != null && h < holeIndices.Count; h++)
            {
                int end = h + 1 < holeIndices.Count ? holeIndices[h + 1] : count;
                var hole = MakeRing(data, holeIndices[h], end, false);
                if (hole.Count >= 3)
                    holes.Add(hole);
            }
            // Rightmost holes first, so a later bridge never has to cross an earlier hole.
            holes.Sort((a, b) => MaxX(data, b).CompareTo(MaxX(data, a)));
            foreach (var hole in holes)
                Bridge(data, ring, hole, holes);

            CutEars(data, ring, result);
            return result;
        }

        static double X(IList<double> d, int i) { return d[2 * i]; }
        static double Y(IList<double> d, int i) { return d[2 * i + 1]; }

        static double Cross(IList<double> d, int a, int b, int c)
        {
            return (X(d, b) - X(d, a)) * (Y(d, c) - Y(d, a)) - (Y(d, b) - Y(d, a)) * (X(d, c) - X(d, a));
        }

        /// <summary>The vertexes from start to end, counterclockwise for an outline, clockwise for a hole.</summary>
        static List<int> MakeRing(IList<double> d, int start, int end, bool ccw)
        {
            var ring = new List<int>();
            double area = 0;
            for (int i = start; i < end; i++)
            {
                int j = i + 1 < end ? i + 1 : start;
                area += X(d, i) * Y(d, j) - X(d, j) * Y(d, i);
                if (ring.Count == 0 || !SamePoint(d, ring[ring.Count - 1], i))
                    ring.Add(i);
            }
            if (ring.Count > 1 && SamePoint(d, ring[0], ring[ring.Count - 1]))
                ring.RemoveAt(ring.Count - 1);
            if ((area > 0) != ccw)
                ring.Reverse();
            return ring;
        }

        static bool SamePoint(IList<double> d, int a, int b)
        {
            return X(d, a) == X(d, b) && Y(d, a) == Y(d, b);
        }

        static double MaxX(IList<double> d, List<int> ring)
        {
            double max = double.MinValue;
            foreach (int i in ring)
                max = Math.Max(max, X(d, i));
            return max;
        }

        /// <summary>
        /// Joins the hole into the ring through its rightmost vertex and the nearest ring vertex whose
        /// segment to it crosses no edge; the bridge is walked both ways, so both ends appear twice.
        /// </summary>
        static void Bridge(IList<double> d, List<int> ring, List<int> hole, List<List<int>> holes)
        {
            int m = 0;
            for (int i = 1; i < hole.Count; i++)
                if (X(d, hole[i]) > X(d, hole[m]))
                    m = i;
            int hm = hole[m];

            int best = -1;
            double bestDist = double.MaxValue;
            for (int i = 0; i < ring.Count; i++)
            {
                int p = ring[i];
                double dx = X(d, p) - X(d, hm), dy = Y(d, p) - Y(d, hm);
                double dist = dx * dx + dy * dy;
                if (dist >= bestDist || !IsInCone(d, ring, i, hm))
                    continue;
                if (CrossesAny(d, ring, hm, p) || CrossesAnyHole(d, holes, hm, p))
                    continue;
                best = i;
                bestDist = dist;
            }
            if (best < 0)
                return;

            var joined = new List<int>(hole.Count + 2);
            for (int k = 0; k <= hole.Count; k++)
                joined.Add(hole[(m + k) % hole.Count]);
            joined.Add(ring[best]);
            ring.InsertRange(best + 1, joined);
        }

        /// <summary>Whether the point lies inside the interior angle of the ring at vertex i.</summary>
        static bool IsInCone(IList<double> d, List<int> ring, int i, int pt)
        {
            int prev = ring[(i + ring.Count - 1) % ring.Count], cur = ring[i], next = ring[(i + 1) % ring.Count];
            if (Cross(d, prev, cur, next) >= 0)
                return Cross(d, cur, next, pt) >= 0 && Cross(d, prev, cur, pt) >= 0;
            return Cross(d, cur, next, pt) >= 0 || Cross(d, prev, cur, pt) >= 0;
        }

        static bool CrossesAny(IList<double> d, List<int> ring, int a, int b)
        {
            for (int i = 0; i < ring.Count; i++)
                if (SegmentsCross(d, a, b, ring[i], ring[(i + 1) % ring.Count]))
                    return true;
            return false;
        }

        static bool CrossesAnyHole(IList<double> d, List<List<int>> holes, int a, int b)
        {
            foreach (var hole in holes)
                if (CrossesAny(d, hole, a, b))
                    return true;
            return false;
        }

        /// <summary>A proper crossing; segments that only share an end point do not cross.</summary>
        static bool SegmentsCross(IList<double> d, int a, int b, int c, int e)
        {
            if (SamePoint(d, a, c) || SamePoint(d, a, e) || SamePoint(d, b, c) || SamePoint(d, b, e))
                return false;
            double d1 = Cross(d, a, b, c), d2 = Cross(d, a, b, e), d3 = Cross(d, c, e, a), d4 = Cross(d, c, e, b);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        static void CutEars(IList<double> d, List<int> ring, List<int> result)
        {
            int stall = 0;
            int i = 0;
            while (ring.Count > 3 && stall < ring.Count)
            {
                int n = ring.Count;
                int prev = ring[(i + n - 1) % n], cur = ring[i % n], next = ring[(i + 1) % n];
                if (IsEar(d, ring, prev, cur, next))
                {
                    result.Add(prev);
                    result.Add(cur);
                    result.Add(next);
                    ring.RemoveAt(i % n);
                    stall = 0;
                    i = Math.Max(0, (i % n) - 1);
                }
                else if (Cross(d, prev, cur, next) == 0 && ring.Count > 3 && (SamePoint(d, prev, cur) || SamePoint(d, cur, next)))
                {
                    ring.RemoveAt(i % n);
                }
                else
                {
                    i = (i + 1) % n;
                    stall++;
                }
            }
            if (ring.Count == 3 && Cross(d, ring[0], ring[1], ring[2]) > 0)
                result.AddRange(ring);
        }

        /// <summary>A convex corner whose triangle holds no other ring vertex.</summary>
        static bool IsEar(IList<double> d, List<int> ring, int a, int b, int c)
        {
            if (Cross(d, a, b, c) <= 0)
                return false;
            foreach (int p in ring)
            {
                if (p == a || p == b || p == c || SamePoint(d, p, a) || SamePoint(d, p, b) || SamePoint(d, p, c))
                    continue;
                if (Cross(d, a, b, p) >= 0 && Cross(d, b, c, p) >= 0 && Cross(d, c, a, p) >= 0)
                    return false;
            }
            return true;
        }
    }
}
