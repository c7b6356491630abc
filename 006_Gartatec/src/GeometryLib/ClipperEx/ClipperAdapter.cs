/*
 * Runs a Clipper boolean operation between two Poly2dInfo shapes and turns the PolyTree result
 * back into Polygon2dObj polygons and regions, carrying each source line's Data onto the output
 * edges. Arc edges are first replaced by inscribed line segments tagged with their source arc.
 * Vertices are then scaled to integer IntPoints and numbered per operand. After clipping, each
 * output edge is matched back to a source line through those numbers, with on-segment tests as
 * fallbacks, and runs of segments from one source arc are merged back into arcs. Source-line
 * matching keeps per-thread scratch state in s_lineInfos, which is cleared at the start of every
 * edge lookup.
 */
using System;
using System.Collections.Generic;
using ClipperLib;

namespace Gartatec.GeometryLib.ClipperEx
{
    public static class ClipperAdapter
    {
        /// <summary>
        /// Largest distance, in scaled integer units, at which a point still counts as lying on a
        /// source segment when no exact hit is found; with the default scale of 1000 it equals
        /// 0.001 source units.
        /// </summary>
        private static readonly long s_onpath_tor = 1;

        /// <summary>
        /// Settings passed by reference into to_inscribed; copyLineData decides whether source Data
        /// is kept on inscribed segments.
        /// </summary>
        private struct ClipOptions
        {
            public bool copyLineData;
        }

        /// <summary>
        /// Clips lhs against rhs and returns the resulting polygons, or null when Clipper throws or
        /// the result is empty. The inside flags pick the operation: both true gives intersection,
        /// neither gives union, only rhsInside gives lhs minus rhs, and only lhsInside swaps the
        /// operands so the result is rhs minus lhs. scale multiplies coordinates before integer
        /// conversion and divides them afterwards; null leaves them unscaled. Both operands use the
        /// even-odd fill rule.
        /// </summary>
        public static List<Polygon2dObj> polygon_clip(Poly2dInfo lhs, Poly2dInfo rhs,
            bool lhsInside, bool rhsInside, bool copyLineData = true, double? scale = 1000)
        {
            ClipOptions option;
            option.copyLineData = copyLineData;

            ClipType clipType;
            if (lhsInside)
            {
                if (rhsInside)
                    clipType = ClipType.ctIntersection;
                else
                {
                    // use difference to speed up.
                    var temp = lhs;
                    // After the swap the original rhs is the subject, so the difference keeps the
                    // part of rhs outside lhs.
                    lhs = rhs;
                    rhs = temp;
                    clipType = ClipType.ctDifference;
                }
            }
            else
            {
                if (rhsInside)
                    clipType = ClipType.ctDifference;
                else
                    clipType = ClipType.ctUnion;
            }

            int ie = 2;
            if (option.copyLineData)
                ie |= 4;

            var clipper = new Clipper(ie);
            Poly2dInfo ins_lhs = lhs, ins_rhs = rhs;
            ins_lhs = to_inscribed(ins_lhs, ref option);
            ins_rhs = to_inscribed(ins_rhs, ref option);
            // to_inscribed returns its argument unchanged when it has no arcs, so a changed
            // reference means at least one operand had arcs replaced by segments.
            bool hasArc = ins_lhs != lhs || ins_rhs != rhs;

            // Vertex numbering is needed either to copy line data or to find which segments came
            // from an arc; the subject's points are numbered through S1 and the clip's through C1,
            // while null turns numbering off.
            clipper.UsingIndexes = option.copyLineData | hasArc;
            var subjPts = to_paths(ins_lhs, scale, clipper.UsingIndexes ? (bool?)true : null);
            clipper.AddPaths(subjPts, ClipperLib.PolyType.ptSubject, true);
            var clipPts = to_paths(ins_rhs, scale, clipper.UsingIndexes ? (bool?)false : null);
            clipper.AddPaths(clipPts, ClipperLib.PolyType.ptClip, true);
            var solution = new PolyTree();

            try
            {
                clipper.Execute(clipType, solution, PolyFillType.pftEvenOdd);
            }
            catch (Exception ex)
            {
                // Any exception from Execute is logged and becomes a null result instead of
                // propagating.
                LogGeo.LogFatal("clipper_polygon_clip Error", ex);
                return null;
            }

            // Without numbering the source shapes are not passed on, so get_source_line returns
            // null and output edges get no Data.
            if (clipper.UsingIndexes)
                return to_geolib(solution, scale,
                    ins_lhs, subjPts, ins_rhs, clipPts, hasArc);
            else
                return to_geolib(solution, scale,
                    null, null, null, null, false);
        }

        /// <summary>
        /// Lazy read-only view of a polygon as a Clipper path: each indexer read converts the start
        /// point of line index to an IntPoint and, when numbering is on, stamps it with startIndex
        /// plus index. Only the indexer getter and Count do work; Add, Clear, Contains, CopyTo,
        /// both enumerators, IndexOf, Insert, Remove and RemoveAt throw NotImplementedException, so
        /// the path must be read by index.
        /// </summary>
        private class Poly2ClipperPtList : IList<IntPoint>
        {
            IList<Line2dObj> _lines;
            double? _scale;
            int _startIndex;
            bool? _subjectIndex;
            public Poly2ClipperPtList(Polygon2dObj poly, double? scale, int startIndex, bool? subjectIndex)
            {
                _lines = poly.Lines;
                _scale = scale;
                _startIndex = startIndex;
                _subjectIndex = subjectIndex;
            }
            public IntPoint this[int index]
            {
                get
                {
                    // Nothing is cached; the point is converted again on every read.
                    var pt = to_intpoint(_lines[index].From, _scale);
                    // true stamps the number into S1 as a subject point, false into C1 as a clip
                    // point; example: startIndex 5 and index 2 write 7.
                    if (_subjectIndex.HasValue)
                    {
                        if (_subjectIndex.Value)
                            pt.S1 = _startIndex + index;
                        else
                            pt.C1 = _startIndex + index;
                    }
                    return pt;
                }
                set { new NotImplementedException(); }
            }

            public int Count
            {
                get { return _lines.Count; }
            }

            public bool IsReadOnly
            {
                get { return true; }
            }

            public void Add(IntPoint item)
            {
                throw new NotImplementedException();
            }

            public void Clear()
            {
                throw new NotImplementedException();
            }

            public bool Contains(IntPoint item)
            {
                throw new NotImplementedException();
            }

            public void CopyTo(IntPoint[] array, int arrayIndex)
            {
                throw new NotImplementedException();
            }

            public IEnumerator<IntPoint> GetEnumerator()
            {
                throw new NotImplementedException();
            }

            public int IndexOf(IntPoint item)
            {
                throw new NotImplementedException();
            }

            public void Insert(int index, IntPoint item)
            {
                throw new NotImplementedException();
            }

            public bool Remove(IntPoint item)
            {
                throw new NotImplementedException();
            }

            public void RemoveAt(int index)
            {
                throw new NotImplementedException();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds one path per non-empty ring of the shape: for a region its frame and then its
        /// holes in order, otherwise the polygon itself. A null shape gives an empty list.
        /// Numbering starts at 1 and runs on across every ring, so with rings of 4 and 3 lines the
        /// first gets 1 to 4 and the second 5 to 7; empty rings are skipped and use no numbers.
        /// </summary>
        private static List<IList<IntPoint>> to_paths(
            Poly2dInfo info, double? scale, bool? subjectIndex)
        {
            var paths = new List<IList<IntPoint>>();
            if (info == null)
                return paths;
            int curPtIndex = 1;
            foreach (var poly in info.SourcePolygon2dObjs)
            {
                var reg = poly as Region2dObj;
                if (reg != null)
                {
                    if (!reg.Frame.IsEmpty)
                    {
                        var path = new Poly2ClipperPtList(reg.Frame,
                            scale, curPtIndex, subjectIndex);
                        paths.Add(path);
                        curPtIndex += path.Count;
                    }
                    for (int i = 0; i < reg.HoleCount; i++)
                    {
                        var holePoly = reg.GetHole(i);
                        if (!holePoly.IsEmpty)
                        {
                            var path = new Poly2ClipperPtList(holePoly,
                                scale, curPtIndex, subjectIndex);
                            paths.Add(path);
                            curPtIndex += path.Count;
                        }
                    }
                }
                else
                {
                    if (!poly.IsEmpty)
                    {
                        var path = new Poly2ClipperPtList(poly,
                            scale, curPtIndex, subjectIndex);
                        paths.Add(path);
                        curPtIndex += path.Count;
                    }
                }
            }

            return paths;
        }

        /// <summary>
        /// Multiplies by scale, if given, before IntPoint's double constructor makes integer
        /// coordinates; example: (1.5, 2.25) at scale 1000 becomes (1500, 2250).
        /// </summary>
        private static IntPoint to_intpoint(Point2d pt, double? scale)
        {
            return new IntPoint(
                !scale.HasValue ? pt.X : pt.X * scale.Value,
                !scale.HasValue ? pt.Y : pt.Y * scale.Value);
        }

        /// <summary>
        /// Turns each outer node of the tree into a polygon or region. Islands nested inside a hole
        /// are appended to the worklist and come out as separate top-level entries, which is why
        /// the loop indexes a list that grows while it runs. Returns null for a missing or empty
        /// tree.
        /// </summary>
        private static List<Polygon2dObj> to_geolib(
            PolyTree pTree, double? scale,
            Poly2dInfo subj, IList<IList<IntPoint>> subjPts,
            Poly2dInfo clip, IList<IList<IntPoint>> clipPts,
            bool hasArc)
        {
            if (pTree == null || pTree.ChildCount == 0)
                return null;

            var polyList = new List<Polygon2dObj>();
            var nodes = new List<PolyNode>(pTree.Childs);
            for (int k = 0; k < nodes.Count; k++)
            {
                var child = nodes[k];
                var region = to_geolib(child,
                        scale, subj, subjPts, clip, clipPts, hasArc);
                polyList.Add(region);
                foreach (var holeNode in child.Childs)
                    nodes.AddRange(holeNode.Childs);
            }

            return polyList;
        }

        /// <summary>
        /// Converts an outer node to a plain polygon, or to a region whose holes are its child
        /// nodes; the holes' own children are left to the caller's worklist.
        /// </summary>
        private static Polygon2dObj to_geolib(PolyNode node,
            double? scale, Poly2dInfo subj, IList<IList<IntPoint>> subjPts,
            Poly2dInfo clip, IList<IList<IntPoint>> clipPts,
            bool hasArc)
        {
            var frame = to_geolib(node.m_polygon,
                        scale, subj, subjPts, clip, clipPts, hasArc);

            if (node.ChildCount > 0)
            {
                var region = Region2d.CreateDirect(frame);
                foreach (var child in node.Childs)
                {
                    var hole = to_geolib(child.m_polygon,
                        scale, subj, subjPts, clip, clipPts, hasArc);
                    region.AddHole(hole, false);
                }

                return region;
            }

            return frame;
        }

        /// <summary>
        /// Converts flat paths to polygons, then lets GeoApiPoly sort them into frames and holes
        /// with zero tolerance and attach the holes to their frames. Returns null when there are no
        /// paths.
        /// </summary>
        private static List<Polygon2dObj> to_geolib(List<List<IntPoint>> paths,
            double? scale, Poly2dInfo subj, IList<IList<IntPoint>> subjPts,
            Poly2dInfo clip, IList<IList<IntPoint>> clipPts, bool hasArc)
        {
            if (paths == null || paths.Count == 0)
                return null; // no polygon

            var polys = new List<Polygon2d>();
            foreach (var path in paths)
            {
                var poly = to_geolib(path, scale, subj, subjPts, clip, clipPts, hasArc);
                polys.Add(poly);
            }

            var frames = new List<Polygon2d>();
            var holes = new List<Polygon2d>();
            GeoApiPoly.DetectHoleFrame(polys, frames, holes, 0.0);
            var polyObjs = new List<Polygon2dObj>();
            GeoApiPoly.AddHolesToFrames(frames, holes, polyObjs);
            return polyObjs;
        }

        /// <summary>
        /// Inverse of to_intpoint: divides by scale when one is given, so 1500 at scale 1000 gives
        /// 1.5.
        /// </summary>
        private static Point2d to_geopoint(IntPoint p, double? scale)
        {
            return new Point2d(
                !scale.HasValue ? p.X : p.X / scale.Value,
                !scale.HasValue ? p.Y : p.Y / scale.Value);
        }

        /// <summary>
        /// Builds a closed polygon from one output path: edge i runs from vertex i to vertex i+1,
        /// and the last edge wraps to vertex 0. Each edge takes the Data of its matched source
        /// line, if any. Arc restoration must come after this because RestoreArcs reads the
        /// InscribedDataObj tags that arrive with that Data.
        /// </summary>
        private static Polygon2d to_geolib(List<IntPoint> path,
                double? scale, Poly2dInfo subj, IList<IList<IntPoint>> subjPts,
                Poly2dInfo clip, IList<IList<IntPoint>> clipPts, bool hasArc)
        {
            var lines = new List<Line2dObj>();
            for (int i = 0; i < path.Count; i++)
            {
                int j = i + 1;
                if (j == path.Count)
                    j = 0;

                var pti = path[i];
                var ptj = path[j];
                var line = new Line2d(to_geopoint(pti, scale), to_geopoint(ptj, scale));
                var source = get_source_line(pti, ptj, subj, subjPts, clip, clipPts);
                if (source != null)
                    line.Data = source.Data;

                lines.Add(line);
            }
            if (hasArc)
                RestoreArcs(lines);

            var poly = new Polygon2d();
            poly.CreateDirect(lines);
            return poly;
        }
        /// <summary>
        /// Data placed on a segment that approximates an arc: the arc it came from, plus that arc's
        /// own Data (null when line data is not copied), to restore later.
        /// </summary>
        private class InscribedDataObj
        {
            private Arc2dAbs _arc;
            private object _data;
            public InscribedDataObj(Arc2dAbs arc, object data)
            {
                _arc = arc;
                _data = data;
            }
            public Arc2dAbs SourceArc
            {
                get { return _arc; }
            }
            public object Data
            {
                get { return _data; }
            }
        }
        // 恢复外接多边形对应的弧线
        private static int RestoreArcs(List<Line2dObj> lines)
        {
            // Works in passes. Each pass takes the source arc of the first tagged line and
            // replaces every run of consecutive lines tagged with that arc by one rebuilt arc. A
            // run that cannot be rebuilt gets the arc's Data in place of the tag. The return value
            // counts rebuilt arcs, less one for each wrap-around merge.
            int arcMerges = 0;
            var inds = new List<int>();
            while (true)
            {
                int ind;
                var arcData = _first(lines, out ind);
                if (arcData == null)
                {
                    break;
                }

                // 归组内接多边形线段
                inds.Clear();
                // inds holds runs as from/to pairs; _addIndex extends the last pair when the next
                // index follows it, so tagged indices 2, 3, 4 and 7 give [2, 4, 7, 7].
                _addIndex(inds, ind);

                var arc = arcData.SourceArc;
                // Only lines after ind need scanning, since _first returned the lowest tagged
                // index.
                for (int i = ind + 1; i < lines.Count; i++)
                {
                    var data = lines[i].Data as InscribedDataObj;
                    if (data != null && data.SourceArc == arc)
                    {
                        _addIndex(inds, i);
                    }
                }

                // 分段恢复弧线
                var isCloseLoop = (inds[0] == 0 && inds[inds.Count - 1] == lines.Count - 1);
                // ([f0, f1], [t0, t1]...)
                for (int i = inds.Count - 1; i >= 0; i -= 2)
                {
                    // Pairs are handled from last to first so that removing the lines of a later
                    // run does not shift the indices of runs still waiting.
                    var iF = inds[i - 1];
                    var iT = inds[i];
                    // A run of several segments uses the end point of its middle segment as the
                    // arc's middle point. A single segment has no inner point, so the
                    // three-argument overload projects its chord midpoint onto the source circle
                    // instead.
                    var arc2 = iT > iF
                        ? to_arc2d(lines[iF].From, lines[iT].To, lines[(iF + iT) / 2].To, arc)
                        : to_arc2d(lines[iF].From, lines[iT].To, arc);
                    if (arc2 == null)
                    {
                        // Note：内接多边形线段与源线段可能失之交臂，最好还原源线段。
                        for (int j = iF; j <= iT; j++)
                        {
                            // Giving these segments the arc's Data replaces their tag, so later
                            // passes do not pick them up again.
                            lines[j].Data = arcData.Data;
                        }
                    }
                    else
                    {
                        arcMerges++;
                        arc2.Data = arcData.Data;
                        // Lines iF+1 to iT are removed from the end down and iF is overwritten, so
                        // the run becomes one arc; example: run 3..5 leaves the arc at 3 and
                        // shifts later lines back by two.
                        for (int j = iT; j > iF; j--)
                        {
                            lines.RemoveAt(j);
                        }
                        lines[iF] = arc2;
                    }
                }

                // 最后合并首尾的弧
                if (isCloseLoop
                    && lines.Count > 1
                    && lines[0] is Arc2dAbs
                    && lines[lines.Count - 1] is Arc2dAbs)
                {
                    var arc2 = to_arc2d(lines[lines.Count - 1].From, lines[0].To, lines[0].From, arc);
                    if (arc2 != null)
                    {
                        // One arc replaces two, so the count drops by one.
                        arcMerges--; arc2.Data = arcData.Data;
                        lines.RemoveAt(lines.Count - 1);
                        lines[0] = arc2;
                    }
                }
            }
            return arcMerges;
        }
        /// <summary>
        /// Finds the source line that the output edge from pt1 to pt2 lies on. It first gathers
        /// candidates from the numbers stamped on the two points, subject before clip, and returns
        /// a line as soon as both ends agree on it. Next it tests the gathered candidates
        /// geometrically, and last it scans every source line of both shapes. Returns null when the
        /// shapes or paths were not supplied, or when nothing fits within s_onpath_tor.
        /// </summary>
        private static Line2dObj get_source_line(IntPoint pt1, IntPoint pt2,
            Poly2dInfo subj, IList<IList<IntPoint>> subjPts,
            Poly2dInfo clip, IList<IList<IntPoint>> clipPts)
        {
            if (subj == null || clip == null || subjPts == null || clipPts == null)
                return null;

            // s_lineInfos is per-thread scratch for one edge; it is cleared here but not between
            // the subject and clip passes, so CheckOnLine sees candidates from both.
            if (s_lineInfos == null)
                s_lineInfos = new List<LineInfo>();
            else
                s_lineInfos.Clear();

            // put it on the front.
            InitSourceLine(subj, subjPts, pt1.SInd1, pt1.SInd2, true);
            InitSourceLine(subj, subjPts, pt1.SInd3, pt1.SInd4, true);
            // pt1's candidates are recorded with lhs true and pt2's with false; a line settled
            // from both sides is returned at once.
            var line = InitSourceLine(subj, subjPts, pt2.SInd1, pt2.SInd2, false)
                ?? InitSourceLine(subj, subjPts, pt2.SInd3, pt2.SInd4, false);
            if (line != null)
                return line;

            InitSourceLine(clip, clipPts, pt1.CInd1, pt1.CInd2, true);
            InitSourceLine(clip, clipPts, pt1.CInd3, pt1.CInd4, true);
            line = InitSourceLine(clip, clipPts, pt2.CInd1, pt2.CInd2, false)
                ?? InitSourceLine(clip, clipPts, pt2.CInd3, pt2.CInd4, false);
            if (line != null)
                return line;

            // This process is prepared for failures.
            line = CheckOnLine(pt1, pt2);
            if (line != null)
                return line;

            System.Diagnostics.Trace.WriteLine("Failed to find source line by indexes.");
            // brute force
            line = BruteForceFindOnLine(subj, subjPts, pt1, pt2)
                ?? BruteForceFindOnLine(clip, clipPts, pt1, pt2);

            if (line != null)
                return line;

            return null;
        }

        /// <summary>
        /// Scans every line of poly and returns the first whose segment, read from the flattened
        /// paths, contains both points exactly. Failing that, it returns the closest line if its
        /// larger point distance is within s_onpath_tor, else null.
        /// </summary>
        private static Line2dObj BruteForceFindOnLine(Poly2dInfo poly,
            IList<IList<IntPoint>> paths, IntPoint pt1, IntPoint pt2)
        {
            long miniDisAbs = long.MaxValue;
            Line2dObj line = null;

            int poly_count = poly.PolyLineCount;
            for (int i = 0; i < poly_count; i++)
            {
                long deltaLine;
                if (is_onpath(poly, paths, i, pt1, pt2, out deltaLine))
                {
                    return poly.PolyLines[i];
                }
                else if (deltaLine < miniDisAbs)
                {
                    miniDisAbs = deltaLine;
                    line = poly.PolyLines[i];
                }
            }

            if (miniDisAbs <= s_onpath_tor)
            {
                return line;
            }
            return null;
        }

        /// <summary>
        /// Candidate source line for the current edge. It records where its segment sits in the
        /// paths and which end of the edge first named it (IsLhs for pt1). It also records whether
        /// it was named as a settled line (IsSettled) and how many later calls named it again
        /// (Times).
        /// </summary>
        private struct LineInfo
        {
            public Line2dObj Line;
            public Poly2dInfo Poly;
            public IList<IList<IntPoint>> Paths;
            public int Index;
            public bool IsLhs;
            public bool IsSettled;
            public int Times;
        }

        /// <summary>
        /// ThreadStatic gives each thread its own list, so clips running on different threads do
        /// not share candidates; it is created on first use in get_source_line.
        /// </summary>
        [ThreadStatic]
        static List<LineInfo> s_lineInfos;

        /// <summary>
        /// Orders candidates settled first and then by Times from high to low, and tests each one
        /// against the end of the edge that did not name it. Returns the first exact hit, or else
        /// the closest candidate within s_onpath_tor, or null.
        /// </summary>
        private static Line2dObj CheckOnLine(IntPoint pt1, IntPoint pt2)
        {
            s_lineInfos.Sort((LineInfo l, LineInfo r) =>
            {
                if (l.IsSettled != r.IsSettled)
                    return l.IsSettled ? -1 : 1;
                // r minus l puts higher counts first.
                return r.Times - l.Times;
            });

            long miniDisAbs = long.MaxValue;
            Line2dObj line = null;
            for (int i = 0; i < s_lineInfos.Count; i++)
            {
                var lineInfo = s_lineInfos[i];

                long deltaLine;
                if (is_onpath(lineInfo.Poly, lineInfo.Paths, lineInfo.Index, lineInfo.IsLhs ? pt2 : pt1, out deltaLine))
                {
                    return lineInfo.Line;
                }
                else if (deltaLine < miniDisAbs)
                {
                    miniDisAbs = deltaLine;
                    line = lineInfo.Line;
                }
            }

            if (miniDisAbs <= s_onpath_tor)
            {
                return line;
            }
            return null;
        }

        /// <summary>
        /// Records candidate source lines for one pair of stamped numbers; negative numbers are
        /// ignored, and two negatives record nothing. With both valid and adjacent lines in a shape
        /// of more than three lines, the edge is pinned to one line and recorded as settled.
        /// Otherwise the lines at both numbers and their predecessors are recorded unsettled and
        /// null is returned. With one valid number, that line and its predecessor are recorded as
        /// settled.
        /// </summary>
        private static Line2dObj InitSourceLine(
            Poly2dInfo poly, IList<IList<IntPoint>> paths, int indf, int indt, bool lhs)
        {
            if (indf >= 0 && indt >= 0)
            {
                if (poly.PolyLineCount > 3)
                {
                    if (poly.GetNextLineIndex(indf) == indt)
                        return InitSourceLine(poly, paths, indf, lhs, true);
                    else if (poly.GetNextLineIndex(indt) == indf)
                        return InitSourceLine(poly, paths, indt, lhs, true);
                }

                // 0，以近似形式做细致检查
                InitSourceLine(poly, paths, indf, lhs, false);
                InitSourceLine(poly, paths, poly.GetPrevLineIndex(indf), lhs, false);
                InitSourceLine(poly, paths, indt, lhs, false);
                InitSourceLine(poly, paths, poly.GetPrevLineIndex(indt), lhs, false);
                return null;
            }
            else if (indf >= 0)
            {
                // A line comes back only when the inner overload finds it already settled from the
                // other end of the edge.
                return InitSourceLine(poly, paths, indf, lhs, true)
                    ?? InitSourceLine(poly, paths, poly.GetPrevLineIndex(indf), lhs, true);
            }
            else if (indt >= 0)
            {
                return InitSourceLine(poly, paths, indt, lhs, true)
                    ?? InitSourceLine(poly, paths, poly.GetPrevLineIndex(indt), lhs, true);
            }

            return null; // hatch a new line.
        }

        /// <summary>
        /// Adds line ind to s_lineInfos or updates its entry. It returns the line only when the
        /// line is already settled from the other end and this call is settled too. An unsettled
        /// call demotes an existing entry, and each repeat raises Times.
        /// </summary>
        private static Line2dObj InitSourceLine(Poly2dInfo poly,
            IList<IList<IntPoint>> paths, int ind, bool lhs, bool settled)
        {
            var line = poly.PolyLines[ind];
            bool found = false;
            for (int i = 0; i < s_lineInfos.Count; i++)
            {
                var temp = s_lineInfos[i];
                if (temp.Line == line)
                {
                    found = true;
                    if (temp.IsSettled && settled && temp.IsLhs != lhs)
                        return line;// identity the source line.
                    if (!settled)
                        temp.IsSettled = false;
                    temp.Times++;
                    // LineInfo is a struct, so the changed copy must be written back or the update
                    // is lost.
                    s_lineInfos[i] = temp; // index accessing.
                    break;
                }
            }

            // A repeat never adds a second entry, so each line appears at most once in the list.
            if (found)
                return null;

            LineInfo info = new LineInfo();
            info.Line = line;
            info.Poly = poly;
            info.Paths = paths;
            info.Index = ind;
            info.IsLhs = lhs;
            info.IsSettled = settled;

            s_lineInfos.Add(info);
            return null;
        }

        /// <summary>
        /// Looks up vertex ind counting through all paths in order, subtracting each path's length;
        /// example: with paths of 4 and 3 points, ind 5 gives the second path's point 1 and ind 7
        /// gives false.
        /// </summary>
        private static bool get_point(IList<IList<IntPoint>> paths, int ind, out IntPoint pt)
        {
            if (paths == null || paths.Count == 0 || ind < 0)
            {
                pt = new IntPoint();
                return false;
            }

            foreach (var path in paths)
            {
                if (ind < path.Count)
                {
                    pt = path[ind];
                    return true;
                }
                else
                    ind -= path.Count;
            }

            pt = new IntPoint();
            return false;
        }

        /// <summary>
        /// Tests pt against the segment from vertex ind to the vertex of the next line index, both
        /// read from the flattened paths; a missing vertex gives false with delta long.MaxValue.
        /// </summary>
        private static bool is_onpath(Poly2dInfo poly,
            IList<IList<IntPoint>> paths, int ind, IntPoint pt, out long delta)
        {
            IntPoint from, to;
            if (!get_point(paths, ind, out from)
                || !get_point(paths, poly.GetNextLineIndex(ind), out to))
            {
                delta = long.MaxValue;
                return false;
            }

            return is_onpath(from, to, pt, out delta);
        }

        /// <summary>
        /// Measures how far pt is from the segment along the minor axis. The segment is ordered
        /// along its major axis, points outside that span get long.MaxValue, and the minor
        /// coordinate is interpolated and rounded. Example: from (0,0) to (10,4) with pt (5,2)
        /// gives 5/10*4 = 2 and delta 0, so true; pt (5,3) gives delta 1, which is false but within
        /// s_onpath_tor.
        /// </summary>
        private static bool is_onpath(IntPoint from, IntPoint to, IntPoint pt, out long delta)
        {
            if (pt == from || pt == to)
            {
                delta = 0;
                return true;
            }

            var x0 = from.X;
            var y0 = from.Y;
            var x1 = to.X;
            var y1 = to.Y;

            // The axis with the larger extent is the major one; ties go to y.
            var xMajor = Math.Abs(x1 - x0) > Math.Abs(y1 - y0);
            if ((xMajor && x0 > x1) || (!xMajor && y0 > y1))
            {
                x0 = to.X; y0 = to.Y;
                x1 = from.X; y1 = from.Y;
            }

            if ((xMajor && (pt.X < x0 || pt.X > x1)) || (!xMajor && (pt.Y < y0 || pt.Y > y1)))
            {
                delta = long.MaxValue;
                return false;
            }

            var deltaMajor = xMajor ? x1 - x0 : y1 - y0;
            var valueMajor = xMajor ? pt.X - x0 : pt.Y - y0;
            if (deltaMajor == 0)
            {
                if (valueMajor != 0)
                {
                    delta = long.MaxValue;
                    return false;
                }
                delta = 0;
                return true;
            }
            var valueMinor = Clipper.Round((double)valueMajor / deltaMajor * (xMajor ? y1 - y0 : x1 - x0));
            delta = Math.Abs(xMajor ? y0 + valueMinor - pt.Y : x0 + valueMinor - pt.X);

            return delta == 0;
        }

        /// <summary>
        /// Returns true only when both points lie exactly on the segment; delta is the larger of
        /// the two distances. If pt1 alone is beyond s_onpath_tor, the second test is skipped and
        /// pt1's delta is returned.
        /// </summary>
        private static bool is_onpath(Poly2dInfo poly,
            IList<IList<IntPoint>> paths, int ind, IntPoint pt1, IntPoint pt2, out long delta)
        {
            IntPoint from, to;
            if (!get_point(paths, ind, out from)
                || !get_point(paths, poly.GetNextLineIndex(ind), out to))
            {
                delta = long.MaxValue;
                return false;
            }

            long delta1;
            bool result1 = is_onpath(from, to, pt1, out delta1);
            if (!result1 && delta1 > s_onpath_tor)
            {
                delta = delta1;
                return false;
            }

            long delta2;
            bool result2 = is_onpath(from, to, pt2, out delta2);

            delta = Math.Max(delta1, delta2);

            return result1 && result2;
        }

        /// <summary>
        /// Returns p itself when it has no arc lines, which lets polygon_clip detect arcs by
        /// reference. Otherwise it builds an inscribed version while StoreAndClearListData holds
        /// the source lines' data, and reads each new segment's Data as its source line. Segments
        /// from a valid arc get an InscribedDataObj with that arc and, if copying, its Data; other
        /// segments get the source line's Data or null.
        /// </summary>
        private static Poly2dInfo to_inscribed(Poly2dInfo p, ref ClipOptions options)
        {
            if (!p.HasArcLines(true))
                return p;

            Poly2dInfo inscribed;
            using (ObjDataStore.StoreAndClearListData(p.PolyLines, true))
            {
                inscribed = p.GetInscribedInfo(true, 0.05235987755982988);
            }

            foreach (var ln in inscribed.PolyLines)
            {
                var lnSrc = ln.Data as Line2dObj;
                if (lnSrc.IsValidArc)
                {
                    ln.Data = new InscribedDataObj(lnSrc as Arc2dAbs,
                        options.copyLineData ? lnSrc.Data : null);
                }
                else
                    ln.Data = options.copyLineData ? lnSrc.Data : null;
            }

            return inscribed;
        }
        /// <summary>
        /// Returns the first line tagged with an InscribedDataObj, with its index; when there is
        /// none it returns null with index equal to the list count.
        /// </summary>
        private static InscribedDataObj _first(List<Line2dObj> lns, out int index)
        {
            for (index = 0; index < lns.Count; index++)
            {
                var arcData = lns[index].Data as InscribedDataObj;
                if (arcData != null)
                    return arcData;
            }
            return null;
        }
        /// <summary>
        /// Keeps inds as from/to pairs of consecutive indices: an index right after the last pair's
        /// end extends that pair, and any other index starts a new one-line pair. Indices must
        /// arrive in rising order.
        /// </summary>
        internal static void _addIndex(List<int> inds, int index)
        {
            if (inds.Count == 0 || inds[inds.Count - 1] != index - 1)
            {
                inds.Add(index);
                inds.Add(index);
            }
            else
            {
                inds[inds.Count - 1] = index;
            }
        }
        /// <summary>
        /// Rebuilds an arc from f to t on the source arc's circle, using the chord midpoint pushed
        /// out to the radius as the middle point. Example: centre (0,0), radius 1, f (1,0) and t
        /// (0,1) give a middle point of about (0.707, 0.707). Returns null when the chord midpoint
        /// is the centre, so no direction exists, or when the arc is not valid.
        /// </summary>
        internal static Arc2d to_arc2d(Point2d f, Point2d t, Arc2dAbs sa)
        {
            var mpt = f + (t - f) / 2.0;
            var dir = mpt - sa.Center;
            if (!dir.Normalize())
                return null;

            var arc = new Arc2d(f, t, sa.Center + dir * sa.Radius);
            if (arc.IsValidArc)
                return arc;

            return null;
        }

        /// <summary>
        /// Same, but projects the given point m onto the source circle as the middle point, so it
        /// still works when the chord passes through the centre, as long as m is off the centre.
        /// </summary>
        private static Arc2d to_arc2d(Point2d f, Point2d t, Point2d m, Arc2dAbs sa)
        {
            var dir = m - sa.Center;
            if (!dir.Normalize())
                return null;

            var arc = new Arc2d(f, t, sa.Center + dir * sa.Radius);
            return arc.IsValidArc ? arc : null;
        }
    }
}
