/*
 * Works out which run of a polygon's boundary closes a line drawn between the first and last
 * click. Both clicks are hit-tested against every polygon edge. For the first start/end pair on
 * the same polygon, LinesSplitAPI cuts that polygon's edges at both points into two runs. Each run
 * is joined with the drawn lines into a trial polygon, and the run enclosing the smaller area is
 * returned. The floor and elevation managers call LinesSplitAPI directly and choose by segment
 * count instead.
 */
using Gartatec.GeometryLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.AutoClose
{
    internal static class AutoCloseAPI
    {
        /// <summary>
        /// True only when a run was found; the hit edges are returned either way, and implements is
        /// an empty array, not null, on failure.
        /// </summary>
        public static bool DetectLineImplement(IEnumerable<Polygon2dObj> polygons,
                                               IEnumerable<Point2d> ptClicks,
                                               IEnumerable<Line2dObj> drawnLines,
                                               out Line2dObj[] hitStarts, out Line2dObj[] hitEnds, out Line2dObj[] implements)
        {
            HitIndex[] hitPs, hitPe;
            HitTestStartAndEnd(polygons, ptClicks, out hitPs, out hitPe);
            Line2dObj[] newLines;
            bool got = TryGetImplements(polygons, drawnLines, hitPs, hitPe, out newLines);
            hitStarts = hitPs.Select(index => index.Line).ToArray();
            hitEnds = hitPe.Select(index => index.Line).ToArray();
            implements = got ? newLines : new Line2dObj[0];
            return got;
        }

        //找出起始点和结束点击中的polygon线
        private static void HitTestStartAndEnd(IEnumerable<Polygon2dObj> polygons, IEnumerable<Point2d> ptClicks,
                                               out HitIndex[] starts, out HitIndex[] ends)
        {
            List<HitIndex> startList = new List<HitIndex>();
            List<HitIndex> endList = new List<HitIndex>();
            //测试起始点
            if (ptClicks.Count() >= 1)
            {
                var hitLines = HitTestLines(polygons, ptClicks.First());
                startList.AddRange(hitLines);
            }
            //测试终止点
            if (ptClicks.Count() >= 2)
            {
                var hitLines = HitTestLines(polygons, ptClicks.Last());
                endList.AddRange(hitLines);
            }

            starts = startList.ToArray();
            ends = endList.ToArray();
        }

        //存储polygon相应的segment索引
        private class HitIndex
        {
            /// <summary>
            /// The polygon index is the position in the polygons sequence and is later passed to
            /// ElementAt, so the sequence must yield the same order each time it is walked.
            /// </summary>
            private readonly Point2d _hitPt;
            private readonly Line2dObj _line;
            private readonly int _polygonIndex;

            public HitIndex(Point2d hitPt, Line2dObj line, int polygonIndex)
            {
                _hitPt = hitPt;
                _line = line;
                _polygonIndex = polygonIndex;
            }

            public Point2d HitPt { get { return _hitPt; } }
            public Line2dObj Line { get { return _line; } }
            public int PolygonIndex { get { return _polygonIndex; } }
        }

        //点击点，and polygon中的一点，startandEnd
        private static HitIndex[] HitTestLines(IEnumerable<Polygon2dObj> polygons, Point2d hitPt)
        {
            // Every edge within tolerance is kept, so a click near a vertex or a shared edge
            // yields several hits.
            List<HitIndex> hitLines = new List<HitIndex>();
            for (int i = 0; i < polygons.Count(); i++)
            {
                var plgn = polygons.ElementAt(i);
                foreach (var line in plgn.Lines)
                {
                    if (line.DistanceSqr(hitPt) < GeoMath.GEO_LEN_TOLERANCE_SQR)
                    {
                        hitLines.Add(new HitIndex(hitPt, line, i));
                    }
                }
            }
            return hitLines.ToArray();
        }

        private static bool TryGetImplements(IEnumerable<Polygon2dObj> polygons, IEnumerable<Line2dObj> drawnLines,
                                             HitIndex[] starts, HitIndex[] ends, out Line2dObj[] implements)
        {
            bool implementGot = false;
            List<Line2dObj> implementLines = new List<Line2dObj>();
            // Pairs are tried start-major; the first same-polygon pair whose split succeeds wins,
            // and no later pair is tried.
            foreach (HitIndex index1 in starts)
            {
                foreach (HitIndex index2 in ends)
                {
                    if (index1.PolygonIndex == index2.PolygonIndex)
                    {
                        //尝试切割polygon
                        var currentPolygon = polygons.ElementAt(index1.PolygonIndex);
                        Line2dObj[] addLines;
                        if (TryGetMiniSizeArea(drawnLines, currentPolygon, index1.HitPt, index2.HitPt, out addLines))
                        {
                            implementGot = true;
                            implementLines.AddRange(addLines);
                            break;
                        }
                    }
                }
                // The inner break only leaves the end loop; this stops the outer one too.
                if (implementGot)
                {
                    break;
                }
            }
            implements = implementLines.ToArray();
            return implementGot;
        }

        //检测是否可以切割面积最小的一块区域
        private static bool TryGetMiniSizeArea(IEnumerable<Line2dObj> drawnLines, Polygon2dObj currentPolygon,
                                               Point2d ptFrom, Point2d ptTo, out Line2dObj[] implements)
        {
            // ptTo is passed as GetSplitTwo's first point, so both runs are anchored at the edge
            // that starts at the end click, one walking forward and one backward in edge order.
            bool implementGot = false;
            List<Line2dObj> implementLines = new List<Line2dObj>();
            Line2dObj[] one, two;
            if (LinesSplitAPI.GetSplitTwo(currentPolygon.Lines, ptTo, ptFrom, out one, out two))
            {
                Polygon2d clone = new Polygon2d();

                List<Line2dObj> tempOne = new List<Line2dObj>();
                tempOne.AddRange(drawnLines);
                tempOne.AddRange(one);
                //未显示的线段不用考虑，因为不属于围成的plgn的一部分
                clone.CreateDirect(tempOne);
                // The absolute signed area is used, so the winding of the trial loop does not
                // matter.
                double areaOne = Math.Abs(clone.SignedArea);

                List<Line2dObj> tempTwo = new List<Line2dObj>();
                tempTwo.AddRange(drawnLines);
                tempTwo.AddRange(two);
                clone = new Polygon2d();
                clone.CreateDirect(tempTwo);
                //未显示的线段不用考虑，因为不属于围成的plgn的一部分
                double areaTwo = Math.Abs(clone.SignedArea);

                // Equal areas choose run two; once the split succeeds a run is always picked, so
                // the result equals GetSplitTwo's.
                if (areaOne < areaTwo)
                {
                    implementGot = true;
                    implementLines.AddRange(one);
                }
                else
                {
                    implementGot = true;
                    implementLines.AddRange(two);
                }
            }
            implements = implementLines.ToArray();
            return implementGot;
        }
    }

    internal static class LinesSplitAPI
    {
        public static bool GetSplitTwo(IList<Line2dObj> lines, Point2d ptFrom, Point2d ptTo,
                                       out Line2dObj[] clockwise, out Line2dObj[] anticlockwise)
        {
            // A new list leaves lines unchanged but holds the same edge objects, which is why
            // edges are cloned before being reversed below.
            List<Line2dObj> copy = new List<Line2dObj>(lines);

            //先来分割传进来的LINE
            foreach (var pt in new[] { ptFrom, ptTo })
            {
                // Only the first containing edge is split per point; ptTo is searched after
                // ptFrom's split, so if both lie on one edge the second cut falls in a sub-line.
                for (int i = 0; i < copy.Count; i++)
                {
                    if (LineContains(copy[i], pt))
                    {
                        List<Point2d> pts = new List<Point2d> { pt };
                        List<Line2dObj> subLines = new List<Line2dObj>();
                        copy[i].GetSubLines(pts, subLines, false, false);
                        if (subLines.Count > 0)
                        {
                            copy.RemoveAt(i);
                            copy.InsertRange(i, subLines);
                            break;
                        }
                    }
                }
            }

            int index1 = copy.FindIndex(l => l.From == ptFrom);
            int index2 = copy.FindIndex(l => l.From == ptTo);

            // Both runs are anchored on edges whose From equals a point; if either is missing,
            // both outputs are null.
            if (index1 == -1 || index2 == -1)
            {
                clockwise = null;
                anticlockwise = null;
                return false;
            }

            int len = copy.Count;
            int a = index1;
            // With 6 edges, index1 = 4 and index2 = 1 give b = 7, so the forward run takes k = 4,
            // 5, 0.
            int b = index2 >= index1 ? index2 : index2 + len;
            List<Line2dObj> clockwiseLines = new List<Line2dObj>();

            int c = index1;
            // With 6 edges, index1 = 1 and index2 = 4 give d = -2, so the backward run takes k =
            // 0, 5, 4. Equal indexes give two empty runs yet true.
            int d = index2 <= index1 ? index2 : index2 - len;
            List<Line2dObj> anticlockwiseLines = new List<Line2dObj>();

            for (int i = a; i < b; i++)
            {
                int k = i % copy.Count;
                Line2dObj cloneOne = GeoApiLine.CloneAsLine2dArc2d(copy[k]);
                clockwiseLines.Add(cloneOne);
            }

            for (int i = c - 1; i >= d; i--)
            {
                // Adding copy.Count keeps k non-negative for negative i; each clone is reversed so
                // its direction matches the backward walk.
                int k = ((i + copy.Count) % copy.Count);
                Line2dObj cloneTwo = GeoApiLine.CloneAsLine2dArc2d(copy[k]);
                cloneTwo.ReverseDirection();
                anticlockwiseLines.Add(cloneTwo);
            }

            clockwise = clockwiseLines.ToArray();
            anticlockwise = anticlockwiseLines.ToArray();
            return true;
        }

        private static bool LineContains(Line2dObj line, Point2d pt)
        {
            // Both the comparer's Contains test and the squared-distance tolerance used in hit
            // testing must pass.
            GeoApiLine.Point2dOnLine2dObjOrderCompare comparer = new GeoApiLine.Point2dOnLine2dObjOrderCompare(false);
            comparer.LineObj = line;
            return comparer.Contains(pt, true) && line.DistanceSqr(pt) < GeoMath.GEO_LEN_TOLERANCE_SQR;
        }
    }
}
