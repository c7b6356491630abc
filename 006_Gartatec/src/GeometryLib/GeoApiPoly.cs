/*
 * Polygon containment, boolean operations and tools built on them for Poly2dInfo outlines.
 * ContainsPoint classifies a point by the parity of crossings along a ray, and aims the ray again
 * when it hits a vertex. Containment of lines and polygons reduces to that test or to a boolean.
 * GetBoolean cuts both outlines at their intersections with GetRoutes, keeps the pieces on the
 * requested side of the other outline, joins them into closed loops in MergeJoining and sorts the
 * loops into frames and holes; when loops cannot be closed it falls back to Clipper and then GPC.
 * Placement, region splitting, self-intersection division, relative coordinates on vertical scan
 * lines, similarity and normalization all call back into these routes and booleans, and several
 * steps reuse Line2dObj.Data as scratch storage inside ObjDataStore scopes or change the length
 * tolerance inside GeoMath scopes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using Gartatec.GeometryLib.GPC;
using Gartatec.GeometryLib.ClipperEx;
using Debug = System.Diagnostics.Debug;


namespace Gartatec.GeometryLib
{
    /// <summary>
    /// Holds no state apart from the thread-static loop counter further down. Entry points work on
    /// the Poly2dInfo and list arguments they are given, and several of them move those arguments
    /// with Offset or reorder the lists in place.
    /// </summary>
    public static class GeoApiPoly
    {
        #region ContainsPoint
        // ret: 0 -> boundary, 1 -> inside, -1 -> outside
        public static int ContainsPoint(Poly2dInfo polyInfo, Point2d pt)
        {
            // A point outside the bounding rectangle is reported outside without any ray test. A
            // point on the rectangle's edge (cmp 0) still gets the full test, because it may lie
            // on the outline or just beside it.
            Rect2d rc = polyInfo.BoundingRect;
            int cmp = rc.Contains(pt);
            if (cmp < 0) return -1;

            // First probe is a ray from pt heading right, lifted by 0.001 over a run of rc.Width +
            // 1 so it is not exactly horizontal. The run is longer than the rectangle is wide, so
            // the far end always lies right of the polygon's bounding rectangle.
            Line2d ln = new Line2d(pt, pt + new Vector2d(rc.Width + 1, 0.001));
            int ret = 0;
            // ContainsTestByLine returns false only when the ray passes through a polygon vertex,
            // where parity counting is ambiguous; only then is a second direction computed.
            if (ContainsTestByLine(polyInfo, pt, ln, out ret)) return ret;

            // 从预定方向开始找，依次顺时针转动 1/2 的扇形上方方向，
            // 与半径射线相切的线段不产生相交交点，与半经射线相交的线段产生一个相交交点，
            // 这样的好处是不容易出现与 polyline 顶点互相关联的 特殊相交交点，减少了 special case 的复杂度
            List<Angle> angs = new List<Angle>();
            // Candidate directions are limited to the quadrant between Right and Up: both bounds,
            // plus the direction from pt to every vertex that falls strictly inside that quadrant.
            angs.Add(Angle.Right);
            for (int i = 0; i < polyInfo.PolyLines.Count; i++)
            {
                Angle ang = new Angle(pt, polyInfo.PolyLines[i].From);
                if (ang > Angle.Right && ang < Angle.Up) angs.Add(ang);
            }
            angs.Add(Angle.Up);
            // After sorting, consecutive angles bound sectors that hold no vertex direction, and
            // the loop keeps the widest one. Example: vertices seen at 30° and 40° give the list
            // 0°, 30°, 40°, 90°, with gaps of 30°, 10° and 50°, so angIndex becomes 2 and the new
            // ray points at 40° + 25° = 65°.
            angs.Sort(Angle.Compare);
            int angIndex = 0;
            Angle angDiff = Angle.Right;
            for (int i = 0; i < angs.Count-1; i++)
            {
                Angle angBetween = angs[i + 1] - angs[i];
                if (angBetween > angDiff)
                {
                    angDiff = angBetween;
                    angIndex = i;
                }
            }
            // The new ray bisects the widest vertex-free sector, so within this quadrant it stays
            // as far as possible from every vertex direction. Its length, rc.Width + rc.Height, is
            // at least the rectangle's diagonal, so it reaches past the rectangle from any point
            // inside it.
            Angle angCur = angs[angIndex] + angDiff.Halve;
            ln.To = ln.From + (Vector2d)angCur * (rc.Width + rc.Height);

            bool hasCollided = ContainsTestByLine(polyInfo, pt, ln, out ret);
            // If the second ray also meets a vertex, only a warning is logged. ret keeps the 0
            // that ContainsTestByLine set, so the point is reported as on the boundary.
            if (!hasCollided) LogGeo.LogWarn("GeoApiPoly.ContainsPoint noCollide abnormal");

            return ret;
        }

        /// <summary>
        /// Counts proper crossings of ln with the outline. It returns true with ret decided: 1
        /// (inside) for an odd count, -1 (outside) for an even count, 0 when pt is on an edge. It
        /// returns false with ret 0 when a crossing falls on a polygon vertex and the count cannot
        /// be trusted. Example: three non-tangent crossings give ret 1.
        /// </summary>
        private static bool ContainsTestByLine(Poly2dInfo polyInfo, Point2d pt, Line2dAbs ln, out int ret)
        {
            List<Intersection2d> intersections = new List<Intersection2d>();
            // OnFrom | InLine on both sides reports a hit at a line's start but not at its end, so
            // a crossing at a shared vertex is seen once. A false result from the call is treated
            // as no crossing at all, which means outside.
            if (! GeoApiLineSet.GetIntersectionsWithLine(polyInfo.PolyLines, ln, intersections, polyInfo.BoundingRect, LinePart.OnFrom | LinePart.InLine, LinePart.OnFrom | LinePart.InLine))
            {
                ret = -1;
                return true;
            }

            int collideCount = 0;
            GeoApiLine.Point2dOnLine2dObjOrderCompare ptCmper = null;
            for (int i = 0; i < intersections.Count; i++)
            {
                Intersection2d inter = intersections[i];
                // The ray starts at pt, so a hit at the ray's From means pt itself lies on an
                // edge.
                if (inter.cross.IsOnRhsFrom)
                {
                    ret = 0;
                    return true;
                }
                // A collinear overlap with a polygon edge. If pt lies on that edge, pt is on the
                // boundary; otherwise the overlap falls through to the checks below. The comparer
                // is created on first use and pointed at each overlapping edge in turn.
                if (inter.cross.IsCollided)
                {
                    if (ptCmper == null) ptCmper = new GeoApiLine.Point2dOnLine2dObjOrderCompare(false);
                    ptCmper.LineObj = polyInfo.PolyLines[inter.indexLhs] as Line2dAbs;
                    if (ptCmper.Contains(pt, true))
                    {
                        ret = 0;
                        return true;
                    }
                }
                // A hit at an edge's From is a hit at a vertex. The method gives up with false so
                // that the caller retries in another direction.
                if (inter.cross.IsOnLhsFrom)
                {
                    ret = 0;
                    return false;
                }

                // A tangent touch leaves the ray on the same side of the outline, so only real
                // crossings change the parity.
                if (!inter.cross.IsTangent) collideCount++;
            }
            ret = ((collideCount & 1) != 0) ? 1 : -1;
            return true;
        }
        #endregion

        #region ContainsWholeLine
        // 1 -> inside, -1 -> outside, 0 -> boundary
        public static int ContainsWholeLine(Poly2dInfo polyInfo, Line2dObj ln)
        {
            // If the line's bounding rectangle is not contained in the polygon's, part of the line
            // lies outside the polygon, so the result is -1 at once.
            if (polyInfo.BoundingRect.Contains(ln.BoundingRect) < 0) return - 1;

            List<Intersection2d> intersections = new List<Intersection2d>();
            // Hits are counted anywhere on the polygon edges but only strictly inside ln. With no
            // hit, ln lies wholly in one region and its midpoint decides.
            if (!GeoApiLineSet.GetIntersectionsWithLine(polyInfo.PolyLines, ln, intersections, polyInfo.BoundingRect, LinePart.OnLine, LinePart.InLine)) 
                return ContainsPoint(polyInfo, ln.MidPoint);

            List<Point2d> pts = new List<Point2d>();
            foreach (Intersection2d i in intersections) pts.Add((Point2d)i);

            List<Line2dObj> subLines = new List<Line2dObj>();
            // Splits ln at the crossing points. Each sub-line then lies wholly inside, outside or
            // along the outline, and its midpoint classifies it.
            ln.GetSubLines(pts, subLines, true, false);
            int countPos = 0;
            foreach (Line2dObj sub in subLines)
            {
                int cnt = ContainsPoint(polyInfo, sub.MidPoint);

                // Any outside piece makes the whole line outside. Otherwise countPos adds 1 for
                // each inside piece and 0 for each boundary piece: pieces 0, 1, 0 give 1 (inside),
                // and all-boundary pieces give 0. With no sub-lines countPos stays 0 and 0 is
                // returned.
                if (cnt < 0) return -1;
                countPos += cnt;
            }
            return countPos > 0 ? 1 : countPos;
        }
        #endregion

        #region ContainsWholePoly
        /// <summary>
        /// Returns 1 when lhs strictly contains rhs, 0 when neither has area outside the other, and
        /// -1 when rhs reaches outside lhs or either outline is empty. Both tests call GetBoolean
        /// with lhsInside false and rhsInside true, which yields the first operand minus the
        /// second.
        /// </summary>
        public static int ContainsWholePoly(Poly2dInfo lhs, Poly2dInfo rhs)
        {
            if (rhs.PolyLines.Count == 0 || lhs.PolyLines.Count == 0 ) return -1;

            // rhs cannot fit if its bounding rectangle pokes out of the rectangle of lhs.
            if (lhs.BoundingRect.Contains(rhs.BoundingRect) < 0) return -1;

            List<Polygon2dObj> remainedPolys = new List<Polygon2dObj>();
            List<Polygon2dObj> newPolys = new List<Polygon2dObj>();
            // Computes rhs minus lhs. Any leftover, whether a newly cut piece or a whole polygon
            // returned untouched, means part of rhs is outside lhs. The same lists are reused by
            // the next call, which is reached only when both came back empty.
            GetBoolean(rhs, lhs, remainedPolys, newPolys, false, true, false, false, true);
            if (newPolys.Count > 0 || remainedPolys.Count > 0) return -1;

            // Computes lhs minus rhs. Leftover area means lhs is strictly larger than rhs; none
            // means the two cover the same area.
            GetBoolean(lhs, rhs, remainedPolys, newPolys, false, true, false, false, true);
            if (newPolys.Count > 0 || remainedPolys.Count > 0) return 1;

            return 0;
        }
        #endregion

        #region GetLineRoutes
        /// <summary>
        /// Cuts a single line with container and appends to routes the pieces inside it (lineIn
        /// true) or outside it (lineIn false). It returns false for null arguments, and also when
        /// GetRoutes finds nothing to work with, for example when the line neither crosses the
        /// container nor starts inside it.
        /// </summary>
        public static bool GetLineRoutes(Line2dObj ln, Poly2dInfo container, bool lineIn, List<Line2dObj> routes)
        {
            if (ln == null || container == null|| routes == null) return false;
            List<Line2dObj> poly = new List<Line2dObj>();
            poly.Add(ln);
            ConnectedLinesPoly2dInfo info = new ConnectedLinesPoly2dInfo(poly);

            List<List<Line2dObj>> lhs = new List<List<Line2dObj>>();
            List<List<Line2dObj>> rhs = new List<List<Line2dObj>>();
            // Data of the info's lines is stored and cleared while the routes are built.
            // copyLineData is true and useSourceLine is false, so the pieces are new line objects.
            // Before the lhs routes are flattened into the result list, they pass through the
            // info's RemoveCloseLineFromRoute.
            using (ObjDataStore.StoreAndClearListData(info.PolyLines))
            {
                if (! GetRoutes(info, container, lineIn, true, lhs, rhs, true, false)) return false;
                info.RemoveCloseLineFromRoute(lhs);
                foreach (List<Line2dObj> route in lhs) routes.AddRange(route);
            }
            return true;
        }
        #endregion

        #region GetRoutes From Poly2dInfo
        /// <summary>
        /// Overload for callers that do not need the intersected flag.
        /// </summary>
        public static bool GetRoutes(Poly2dInfo lhsPoly, Poly2dInfo rhsPoly, bool lhsInside, bool rhsInside, List<List<Line2dObj>> lhsRoutes, List<List<Line2dObj>> rhsRoutes, bool copyLineData, bool useSourceLine)
        {
            bool tmp;
            return GetRoutesInner(out tmp, lhsPoly, rhsPoly, lhsInside, rhsInside, lhsRoutes, rhsRoutes, copyLineData, useSourceLine);
        }

        public static bool GetRoutes(out bool intersected, Poly2dInfo lhsPoly, Poly2dInfo rhsPoly, bool lhsInside, bool rhsInside, List<List<Line2dObj>> lhsRoutes, List<List<Line2dObj>> rhsRoutes, bool copyLineData, bool useSourceLine)
        {
            return GetRoutesInner(out intersected, lhsPoly, rhsPoly, lhsInside, rhsInside, lhsRoutes, rhsRoutes, copyLineData, useSourceLine);
        }

        /// <summary>
        /// Cuts both outlines at their mutual intersections. To lhsRoutes it appends the pieces of
        /// lhs lying inside rhs (lhsInside true) or outside it; to rhsRoutes it appends the
        /// matching pieces of rhs. It returns false, with nothing appended, when the rectangles do
        /// not overlap, either outline is empty, or the outlines neither cross nor start inside
        /// each other. intersected reports whether any hit survived de-duplication.
        /// </summary>
        internal static bool GetRoutesInner(out bool intersected, Poly2dInfo lhsPoly, Poly2dInfo rhsPoly, bool lhsInside, bool rhsInside, List<List<Line2dObj>> lhsRoutes, List<List<Line2dObj>> rhsRoutes, bool copyLineData, bool useSourceLine)
        {
            intersected = false;

            if (! lhsPoly.BoundingRect.Overlaps(rhsPoly.BoundingRect)) return false;

            IList<Line2dObj> lhsLines = lhsPoly.PolyLines;
            IList<Line2dObj> rhsLines = rhsPoly.PolyLines;
            if (lhsLines.Count == 0 || rhsLines.Count == 0) return false;

            // The containment (1, 0 or -1) of each outline's first vertex in the other outline
            // seeds the walk state of GetRoutes below, and detects nesting when nothing crosses.
            int lhsFirstInRhs = rhsPoly.Contains(lhsLines[0].From);
            int rhsFirstInLhs = lhsPoly.Contains(rhsLines[0].From);

            List<Intersection2d> inters = new List<Intersection2d>();
            // Hits are requested at line starts and interiors. Any that still come back at a
            // line's To, next to a hit at the following line's From, are dropped by
            // RemoveDuplicationByOnFrom.
            GeoApiLineSet.GetIntersectionsWithLineSet(lhsLines, rhsLines
                , inters
                , lhsPoly.BoundingRect, rhsPoly.BoundingRect
                , LinePart.OnFrom | LinePart.InLine, LinePart.OnFrom | LinePart.InLine
                , true, true
                , true, true);
            RemoveDuplicationByOnFrom(inters, lhsPoly, rhsPoly);

            intersected = (inters.Count != 0);
            // Disjoint outlines: no hit, and neither first vertex lies inside or on the other
            // outline. A first vertex on the other's boundary (0) does not take this exit.
            if (!intersected && lhsFirstInRhs < 0 && rhsFirstInLhs < 0) return false;

            // collidedFlag for the lhs walk is 1 when both sides keep the same side (intersection
            // or union) and -1 for a difference. The rhs walk gets 0, and ShouldLineBeAdded never
            // keeps a boundary piece with flag 0, so stretches where the outlines overlap are
            // taken from the lhs walk only.
            int startInteractive = 0;
            if (lhsInside == rhsInside) startInteractive = 1;
            else startInteractive = -1;
            // Each call sorts inters by its own side's line index. The two calls must therefore
            // run one after the other, since both reorder the same list.
            GetRoutes(lhsPoly, rhsPoly, inters, lhsRoutes, lhsFirstInRhs, lhsInside, true, startInteractive, copyLineData, useSourceLine);
            GetRoutes(rhsPoly, lhsPoly, inters, rhsRoutes, rhsFirstInLhs, rhsInside, false, 0, copyLineData, useSourceLine);
            // For a difference, the kept pieces of the subtracted outline run against the
            // direction of the kept outline. That side's routes are reversed so they chain into
            // closed loops: rhs when lhs is outside and rhs inside, lhs in the opposite case.
            if (!lhsInside & rhsInside) ReverseRoutes(rhsRoutes);
            else if (lhsInside && !rhsInside) ReverseRoutes(lhsRoutes);
            return true;
        }

        private static void RemoveDuplicationByOnFrom(List<Intersection2d> inters, Poly2dInfo lhsPoly, Poly2dInfo rhsPoly)
        {
            RemoveDuplicationByOnFrom(inters, true, lhsPoly);
            RemoveDuplicationByOnFrom(inters, false, rhsPoly);
        }
        private static void RemoveDuplicationByOnFrom(List<Intersection2d> inters, bool lhs, Poly2dInfo polyInfo)
        {
            if (inters == null || inters.Count <= 1 || polyInfo.PolyLineCount <= 1) return;
            if (lhs) inters.Sort(Intersection2d.CompareInterByLhsIndex);
            else inters.Sort(Intersection2d.CompareInterByRhsIndex);
            for (int i = 0; i < inters.Count; )
            {
                Intersection2d inter = inters[i];
                if (lhs ? inter.cross.IsOnLhsTo : inter.cross.IsOnRhsTo)
                {
                    Intersection2d nextInter = inters[(i + 1) % inters.Count];
                    int indexTo = lhs ? inter.indexLhs : inter.indexRhs;
                    int indexFrom = lhs ? nextInter.indexLhs : nextInter.indexRhs;
                    if (indexFrom == polyInfo.GetNextLineIndex(indexTo))
                    {
                        bool bFrom = lhs ? nextInter.cross.IsOnLhsFrom : nextInter.cross.IsOnRhsFrom;
                        if (bFrom)
                        {
                            // RemoveAt, then i-- followed by the shared i++, leaves i on the entry
                            // that slid into this slot.
                            inters.RemoveAt(i);
                            i--;
                        }
                    }   
                }
                i++;
            }
        }
        private static void ReverseRoutes(List<List<Line2dObj>> routes)
        {
            for (int i = 0; i < routes.Count; i++)
            {
                List<Line2dObj> route = routes[i];
                GeoApiLineSet.ReverseDirection(route);
            }
        }

        /// <summary>
        /// Walks poly line by line, splits each line at its hits with otherPoly, and appends to
        /// routes the pieces on the wanted side. inside holds the state at the current position: 1
        /// inside, -1 outside, 0 on the boundary or unknown; startInOther seeds it. Consecutive
        /// kept pieces form one LinkLines; a rejected piece or a change of sub-polygon starts a new
        /// one. useLhsIndex selects which index and flags of each Intersection2d belong to poly.
        /// </summary>
        internal static void GetRoutes(Poly2dInfo poly, Poly2dInfo otherPoly, List<Intersection2d> inters, List<List<Line2dObj>> routes, int startInOther, bool routesInside, bool useLhsIndex, int collidedFlag, bool copyLineData, bool useSourceLine)
        {
            if (poly.PolyLines.Count == 0) return;

            // Sorting groups the hits by this outline's line index, so the lineStart cursor can
            // consume them in step with i. This reorders the caller's list.
            if (useLhsIndex) inters.Sort(Intersection2d.CompareInterByLhsIndex);
            else inters.Sort(Intersection2d.CompareInterByRhsIndex);

            int inside = startInOther;
            bool newRoute = true;
            List<Intersection2d> lineInters = new List<Intersection2d>();
            List<Line2dObj> collidedLines = new List<Line2dObj>();
            GeoApiLine.Intersection2dOnLine2dObjOrderCompare interOnLineCmper = new GeoApiLine.Intersection2dOnLine2dObjOrderCompare(false);
            int lineStart = 0;
            int lineCount = poly.PolyLineCount;
            Polygon2dObj curParent = null;
            // GetPolyLine also reports the sub-polygon (frame, hole or separate loop) that owns
            // the line. The walk uses it below to notice when it jumps to another loop.
            poly.GetPolyLine(0, ref curParent);
            for (int i = 0; i < lineCount; i++)
            {

                lineInters.Clear();
                collidedLines.Clear();

                Polygon2dObj subParent = null;
                Line2dObj curLine = poly.GetPolyLine(i, ref subParent);
                // bOnFrom means the state at this line's start cannot be carried over and must be
                // found again by a containment test on the piece.
                bool bOnFrom = (inside == 0);
                // Lines of another sub-polygon do not connect to the previous line, so the state
                // is re-evaluated and a new route begins.
                if (subParent != curParent)
                {
                    bOnFrom |= true;
                    newRoute = true;
                    curParent = subParent;
                }

                while (lineStart < inters.Count)
                {
                    Intersection2d inter = inters[lineStart];
                    int indexLine = (useLhsIndex ? inter.indexLhs : inter.indexRhs);
                    if (indexLine != i) break;

                    // A hit at this line's own start adds no split point; it only makes the
                    // starting state uncertain.
                    bool bOnOwnFrom = (useLhsIndex ? inter.cross.IsOnLhsFrom : inter.cross.IsOnRhsFrom);
                    if (bOnOwnFrom)
                    {
                        bOnFrom = true;
                        lineStart++;
                        continue;
                    }
                    // A hit at a vertex of the other outline may be a touch rather than a
                    // crossing, so a flip of the state there cannot be trusted.
                    bool bOnOtherFrom = (useLhsIndex ? inter.cross.IsOnRhsFrom : inter.cross.IsOnLhsFrom);
                    bOnFrom |= bOnOtherFrom;
                    // Overlapping collinear lines. The other line is remembered in collidedLines.
                    // Each of its endpoints is passed by ref to
                    // Line2dObj_Infinite_Point_DistanceSqr and becomes a split point when the
                    // comparer finds it on the current line. The overlapping stretch thus becomes
                    // a piece of its own, which the midpoint checks below treat as boundary.
                    if (inter.cross.IsCollided)
                    {
                        // special case as tangency
                        int indexCollided = useLhsIndex ? inter.indexRhs : inter.indexLhs;
                        Line2dObj collidedLine = otherPoly.PolyLines[indexCollided];
                        collidedLines.Add(collidedLine);
                        #region process Tangency
                        bOnFrom = true;
                        interOnLineCmper.LineObj = curLine;
                        Point2d pt = collidedLine.From;
                        GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(curLine, ref pt);
                        if (interOnLineCmper.Contains(pt, true))
                        {
                            Intersection2d interCollided = new Intersection2d();
                            interCollided.cross.point = pt;
                            interCollided.indexLhs = useLhsIndex ? indexLine : indexCollided;
                            interCollided.indexRhs = useLhsIndex ? indexCollided : indexLine;

                            // The added hit uses the same index layout as the real ones and is
                            // flagged OnFrom on the other side, as if it sat on a vertex of
                            // otherPoly.
                            if (useLhsIndex) interCollided.cross.RhsLinePart = LinePart.OnFrom;
                            else interCollided.cross.LhsLinePart = LinePart.OnFrom;
                            lineInters.Add(interCollided);
                        }
                        pt = collidedLine.To;
                        GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(curLine, ref pt);
                        if (interOnLineCmper.Contains(pt, true))
                        {
                            Intersection2d interCollided = new Intersection2d();
                            interCollided.cross.point = pt;
                            interCollided.indexLhs = useLhsIndex ? indexLine : indexCollided;
                            interCollided.indexRhs = useLhsIndex ? indexCollided : indexLine;

                            if (useLhsIndex) interCollided.cross.RhsLinePart = LinePart.OnFrom;
                            else interCollided.cross.LhsLinePart = LinePart.OnFrom;
                            lineInters.Add(interCollided);

                        }
                        #endregion // process Tangency
                    }
                    else
                    {
                        // A tangent hit still splits the line, but it does not flip the state, so
                        // the state is re-evaluated.
                        if (inter.cross.IsTangent)
                        {
                            lineInters.Add(inter);
                            bOnFrom = true;
                        }
                        else
                        {
                            lineInters.Add(inter);
                        }
                    }
                    lineStart++;
                }
                // Orders the split points along curLine, from From to To.
                if (lineInters.Count > 1)
                {
                    interOnLineCmper.LineObj = curLine;
                    lineInters.Sort(interOnLineCmper);
                }

                bool bOnTo = false;
                // Scans backward so that RemoveAt never shifts an entry not yet visited. Split
                // points at the line's From or To are dropped, since they create no piece, and
                // they mark the state next to them as uncertain. Of two equal points only the
                // earlier one is kept, and bOnFrom is set.
                for (int j = lineInters.Count - 1; j >= 0; )
                {
                    Intersection2d curInter = lineInters[j];
                    if ((useLhsIndex ? curInter.cross.IsOnLhsFrom : curInter.cross.IsOnRhsFrom) || (Point2d)curInter == curLine.From)
                    {
                        lineInters.RemoveAt(j);
                        j--;
                        bOnFrom = true;
                        continue;
                    }
                    if ((useLhsIndex ? curInter.cross.IsOnLhsTo : curInter.cross.IsOnRhsTo) || (Point2d)curInter == curLine.To)
                    {
                        lineInters.RemoveAt(j);
                        j--;
                        bOnTo = true;
                        continue;
                    }
                    if (j > 0 && curInter.cross.point == lineInters[j - 1].cross.point)
                    {
                        lineInters.RemoveAt(j);
                        bOnFrom = true;
                    }
                    j--;
                }
                // n split points give n + 1 pieces. Piece j runs from split j - 1 (curLine.From
                // for j = 0) to split j (curLine.To for j = n).
                if (lineInters.Count > 0)
                {
                    // 所处区域
                    bool bContinuous = false;
                    for (int j = 0; j <= lineInters.Count; j++)
                    {
                        Intersection2d? intersectionFrom = null;
                        Intersection2d? intersectionTo = null;
                        if (j != 0) intersectionFrom = lineInters[j - 1];
                        if (j != lineInters.Count) intersectionTo = lineInters[j];
                        Line2dObj subLine = GeoApiLine.GetSubRoute(curLine
                            , intersectionFrom.HasValue ? intersectionFrom.Value.cross.point : curLine.From
                            , intersectionTo.HasValue ? intersectionTo.Value.cross.point : curLine.To
                            );
                        // bOnFrom is never reset inside this loop, so once the state is uncertain
                        // every piece of this line is classified separately. A piece whose
                        // midpoint lies strictly within a remembered overlapping line is boundary;
                        // any other piece is classified by Contains on its midpoint with the
                        // length tolerance set to 0.
                        if (bOnFrom)
                        {
                            bool bOnCollided = false;

                            Point2d pt = subLine.MidPoint;
                            for (int k = 0; k < collidedLines.Count; k++)
                            {
                                Line2dObj collidedLine = collidedLines[k];
                                interOnLineCmper.LineObj = collidedLine;
                                if (interOnLineCmper.Compare(pt, collidedLine.From) > 0 
                                    && interOnLineCmper.Compare(pt, collidedLine.To) < 0)
                                {
                                    bOnCollided = true;
                                    break;
                                }           
                            }
                            if (bOnCollided) inside = 0;   
                            else
                            {
                                using (GeoMath.AlterLenTolerance(0))
                                {
                                inside = otherPoly.Contains(subLine.MidPoint);
                                }
                            }
                        }
                        bool addToRoute = ShouldLineBeAdded(inside, collidedFlag, collidedLines, subLine, routesInside, interOnLineCmper.InnerCmper);
                        if (addToRoute)
                        {
                            // A kept piece extends the open route. The first kept piece after a
                            // gap opens a new LinkLines.
                            if (newRoute)
                            {
                                routes.Add(new LinkLines());
                                newRoute = false;
                            }
                            if (copyLineData) subLine.Data = curLine.Data;
                            // bContinuous is true from the second consecutive kept piece of the
                            // same line onward. AddSubLine can then fuse the piece with the
                            // previous one instead of leaving a break at the split point.
                            AddSubLine(routes[routes.Count - 1] as LinkLines, subLine, intersectionFrom, intersectionTo, bContinuous);
                            bContinuous = true;
                        }
                        else
                        {
                            newRoute = true;
                            bContinuous = false;
                        }
                        // Across a proper crossing the state flips: a line that starts inside and
                        // has two crossings gives pieces 1, -1, 1. When bOnFrom is set, the next
                        // piece's re-evaluation overwrites the flip.
                        if (j < lineInters.Count) inside = - inside;
                    }
                }
                else
                {
                    // A line with no split points is one piece. It is classified the same way, and
                    // any overlap makes it boundary.
                    if (bOnFrom)
                    {
                        if (collidedLines.Count > 0)
                        {
                            inside = 0;
                        }
                        else
                        {
                            using (GeoMath.AlterLenTolerance(0))
                            {
                            inside = otherPoly.Contains(curLine.MidPoint);
                            }
                        }
                    }
                    bool addToRoute = ShouldLineBeAdded(inside, collidedFlag, collidedLines, curLine, routesInside, interOnLineCmper.InnerCmper);
                    if (addToRoute)
                    {
                        if (newRoute)
                        {
                            routes.Add(new LinkLines());
                            newRoute = false;
                        }
                        // useSourceLine appends the original line object itself. Otherwise a clone
                        // is appended, and only the clone needs Data copied.
                        Line2dObj addedLine = useSourceLine ? curLine : GeoApiLine.CloneAsLine2dArc2d(curLine);
                        if (copyLineData && ! useSourceLine)
                            addedLine.Data = curLine.Data;
                        AddSubLine(routes[routes.Count - 1] as LinkLines, addedLine, null, null, false);
                    }
                    else newRoute = true;
                }

                // A hit at the line's end leaves the next line's starting state unknown.
                if (bOnTo) inside = 0;
            }
        }

        /// <summary>
        /// Appends subLine and keeps the route's end indices for MergeJoining. The first piece
        /// starting at a hit sets LhsFrom/RhsFrom, and every piece ending at a hit overwrites
        /// LhsTo/RhsTo. With checkContinuous, a piece that starts where the last one ends and
        /// carries the same Data is fused into it. A straight line just moves its To; an arc is
        /// rebuilt through its From, its old MidPoint and the new To. A gap or different Data logs
        /// a warning and the piece is appended instead.
        /// </summary>
        private static void AddSubLine(LinkLines route, Line2dObj subLine, Intersection2d? interFrom, Intersection2d? interTo, bool checkContinuous)
        {
            if (route.Count == 0 && interFrom.HasValue)
            {
                route.LhsFrom = interFrom.Value.indexLhs;
                route.RhsFrom = interFrom.Value.indexRhs;
            }
            if (interTo.HasValue)
            {
                route.LhsTo = interTo.Value.indexLhs;
                route.RhsTo = interTo.Value.indexRhs;
            }
            if (! checkContinuous || route.Count == 0)
            {
                route.Add(subLine);
            }
            else if (route[route.Count - 1].To != subLine.From || route[route.Count - 1].Data != subLine.Data)
            {
                LogGeo.LogWarn("GeoApiPoly.AddSubLine abnormal");
                route.Add(subLine);
            }
            else if (! route[route.Count - 1].IsValidArc)
            {
                route[route.Count - 1].To = subLine.To;
            }
            else
            {
                Arc2dAbs arc = route[route.Count - 1] as Arc2dAbs;
                arc.Set(arc.From, subLine.To, arc.MidPoint);
            }
        }

        /// <summary>
        /// Decides whether a piece is kept. For a boundary piece (inside 0) with a nonzero
        /// collidedFlag, each remembered overlapping line whose span strictly contains the piece's
        /// midpoint votes: +1 if it runs the same way as the piece, -1 if not. Flag 1 keeps the
        /// piece when the total is positive; flag -1 keeps it when the total is 0 or less. Any
        /// other piece is kept when its side matches routesInside. A boundary piece with flag 0 is
        /// never kept.
        /// </summary>
        private static bool ShouldLineBeAdded(int inside, int collidedFlag, List<Line2dObj> collidedLines, Line2dObj line, bool routesInside, GeoApiLine.Point2dOnLine2dObjOrderCompare onLineCmper)
        {
            bool addToRoute = false;
            if (inside == 0 && collidedFlag != 0)
            {
                int counter = 0;
                Point2d pt = line.MidPoint;
                for (int i = 0; i < collidedLines.Count; i++)
                {
                    Line2dObj ln = collidedLines[i];
                    onLineCmper.LineObj = ln;
                    if (onLineCmper.Compare(pt, ln.From) > 0 
                        && onLineCmper.Compare(pt, ln.To) < 0)
                    {
                        if (GeoApiLine.AreCollidedLineSameDirection(ln, line)) counter++;
                        else counter--;
                    }
                }
                // in case of collided parallel lines and counter == 0 as boundaries
                if (collidedFlag > 0 == counter > 0) addToRoute = true;
            }
            else if (inside != 0 && inside > 0 == routesInside)
            {
                addToRoute = true;
            }
            return addToRoute;
        }




        #endregion

        #region GetBoolean
        /// <summary>
        /// Boolean chosen by the two flags: both inside is the intersection, both outside the
        /// union, lhs outside with rhs inside is lhs minus rhs, and the reverse is rhs minus lhs.
        /// Polygons returned whole because the outlines do not interact go to remainedPolys, and
        /// built ones go to newPolys. When the route method cannot close its routes, both lists are
        /// cleared and the Clipper adapter (passed 1000) fills newPolys; GPC does so when Clipper
        /// returns null.
        /// </summary>
        public static void GetBoolean(
            out bool intersected, Poly2dInfo lhs, Poly2dInfo rhs
            , List<Polygon2dObj> remainedPolys, List<Polygon2dObj> newPolys
            , bool lhsInside, bool rhsInside
            , bool copyLineData = true, bool useSourceLine = false, bool remove0Lines = true)
        {
            if (GetBooleanInner(out intersected, lhs, rhs, remainedPolys, newPolys, lhsInside, rhsInside, copyLineData, useSourceLine, remove0Lines)) return;

            remainedPolys.Clear();
            newPolys.Clear();
            List<Polygon2dObj> res = ClipperAdapter.polygon_clip(lhs, rhs, lhsInside, rhsInside, copyLineData, 1000);
            if (res != null)
            {
                newPolys.AddRange(res);
            }
            else
            {
                List<Polygon2dObj> re = GPCS.polygon_clip(lhs, rhs, lhsInside, rhsInside);
                if (re != null)
                {
                    newPolys.AddRange(re);
                }
            }
        }

        /// <summary>
        /// Route-based boolean: collect the pieces of both outlines, join them into closed loops,
        /// split the loops by orientation into frames and holes, then place the holes in frames. It
        /// returns true when nothing needs joining, and false only when MergeJoining leaves open
        /// routes.
        /// </summary>
        private static bool GetBooleanInner(
            out bool intersected, Poly2dInfo lhs, Poly2dInfo rhs
            , List<Polygon2dObj> remainedPolys, List<Polygon2dObj> newPolys
            , bool lhsInside, bool rhsInside
            , bool copyLineData = true, bool useSourceLine = false, bool remove0Lines = true)
        {
            List<List<Line2dObj>> lhsRoutesAll = new List<List<Line2dObj>>();
            // Routes of both outlines end up in lhsRoutesAll. Whole polygons for the
            // non-interacting case go straight to remainedPolys.
            intersected = GetRoutes(lhs, rhs, remainedPolys, lhsInside, rhsInside, copyLineData, useSourceLine, lhsRoutesAll);
            if (lhsRoutesAll.Count == 0) return true;

            if (! MergeJoining(lhsRoutesAll, lhs, rhs, lhsInside, rhsInside, remove0Lines, true)) return false;

            List<Polygon2d> frames = new List<Polygon2d>();
            List<Polygon2d> holes = new List<Polygon2d>();
            ConvertRoutesToPolys(lhsRoutesAll, frames, holes);
            AddHolesToFrames(frames, holes, newPolys);
            return true;
        }

        /// <summary>
        /// Point equality while joining uses a length tolerance of 1e-05 for the duration of the
        /// scope. The list of routes is viewed as IList&lt;LinkLines&gt; through ListConverter;
        /// GetRoutes creates each route as a LinkLines.
        /// </summary>
        private static bool MergeJoining(List<List<Line2dObj>> linesSet, Poly2dInfo lhs, Poly2dInfo rhs, bool lhsInside, bool rhsInside, bool remove0Lines, bool checkAllUsed = true)
        {
            using (GeoMath.AlterLenTolerance(1e-05))
            {
                return MergeJoining(new ListConverter<LinkLines, List<Line2dObj>>(linesSet, false), lhs, rhs, lhsInside, rhsInside, remove0Lines, checkAllUsed);
            }
        }

        /// <summary>
        /// Turns open routes into closed loops. Empty routes are dropped and already-closed ones
        /// set aside first. Routes are then joined end to end, first only where IsConnectedTo
        /// confirms the recorded indices, then by end points alone; each successful merge restarts
        /// the scan because the indices shift. When remove0Lines is set, near-zero lines are
        /// removed from the loops, and every loop is passed to LinkStartEnd. Routes still open make
        /// the result false.
        /// </summary>
        internal static bool MergeJoining(IList<LinkLines> linesSet, Poly2dInfo lhs, Poly2dInfo rhs, bool lhsInside, bool rhsInside, bool remove0Lines, bool checkAllUsed = true)
        {
            List<LinkLines> closeds = new List<LinkLines>();

            for (int i = linesSet.Count - 1; i >= 0; i--)
            {
                LinkLines route = linesSet[i];
                if (route.Count == 0)
                {
                    linesSet.RemoveAt(i);
                    continue;
                }
                if (GeoApiLineSet.DetectIsClosed(route, true))
                {
                    closeds.Add(route);
                    linesSet.RemoveAt(i);
                    continue;
                }
            }

            bool bContinue;
            do
            {
                bContinue = false;
                for (int i = linesSet.Count - 1; i > 0; i--)
                {
                    // Index-checked joining runs first, so where several routes meet at one point,
                    // a route that starts on the edge matching another's end is joined to it
                    // before any joining by position alone.
                    if (MergeToPrevious(linesSet, lhs, rhs, lhsInside, rhsInside, i, closeds, true))
                    {
                        bContinue = true;
                        break;
                    }
                }
            }
            while (bContinue);

            do
            {
                bContinue = false;
                for (int i = linesSet.Count - 1; i > 0; i--)
                {
                    if (MergeToPrevious(linesSet, lhs, rhs, lhsInside, rhsInside, i, closeds, false))
                    {
                        bContinue = true;
                        break;
                    }
                }
            }
            while (bContinue);

            if (remove0Lines)
            {
                for (int i = 0; i < closeds.Count; i++)
                    GeoApiLineSet.Remove0Lines(closeds[i], GeoMath.GEO_LEN_TOLERANCE * 1.4142135623731);
            }

            for (int i = 0; i < closeds.Count; i++)
                GeoApiLineSet.LinkStartEnd(closeds[i], GeoMath.GEO_ROUTE_LINK_TOLERANCE);

            bool noUsed = false;
            if (checkAllUsed)
            {
                // Leftover open routes mean the pieces did not pair up. They are dropped, and the
                // false result makes GetBoolean fall back to the external clippers.
                noUsed = (linesSet.Count != 0);
                linesSet.Clear();
            }
            foreach (LinkLines closed in closeds) linesSet.Add(closed);
            return !noUsed;
        }

        /// <summary>
        /// Tries to join route indCur to an earlier route: it is appended when the earlier route
        /// ends where it starts, and prepended when it ends where the earlier route starts. Every
        /// earlier route visited is also passed to ExtractClosed. A route that turns wholly into a
        /// loop is removed from the list, with indCur shifted so it still points at the same route.
        /// Returns true after the first merge.
        /// </summary>
        private static bool MergeToPrevious(IList<LinkLines> linesSet, Poly2dInfo lhs, Poly2dInfo rhs, bool lhsInside, bool rhsInside, int indCur, List<LinkLines> closeds, bool checkFromTo)
        {
            if (indCur <= 0 || indCur >= linesSet.Count) return false;
            LinkLines lines = linesSet[indCur];
            Point2d ptFrom = lines[0].From;
            Point2d ptTo = lines[lines.Count - 1].To;
            for (int i = indCur - 1; i >= 0; i--)
            {
                LinkLines linesPrev = linesSet[i];
                Point2d ptFromPrev = linesPrev[0].From;
                Point2d ptToPrev = linesPrev[linesPrev.Count - 1].To;
                bool bMerged = false;
                if (ptToPrev == ptFrom && (!checkFromTo || linesPrev.IsConnectedTo(lines, lhs, rhs, lhsInside, rhsInside) ))
                {
                    bMerged = true;
                    linesSet.RemoveAt(indCur);
                    linesPrev.AddRange(lines);
                }
                else if (ptTo == ptFromPrev && (!checkFromTo || lines.IsConnectedTo(linesPrev, lhs, rhs, lhsInside, rhsInside)))
                {
                    bMerged = true;
                    linesSet.RemoveAt(indCur);
                    linesPrev.InsertRange(0, lines);
                }
                if (ExtractClosed(linesPrev, closeds) && linesPrev.Count == 0)
                {
                    linesSet.RemoveAt(i);
                    indCur--;
                }

                if (bMerged)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool ExtractClosed(LinkLines route, List<LinkLines> closeds)
        {
            if (route == null) return false;
            if (route.Count < 2) return false;
            Line2dObj lnFirst = route[0];
            Line2dObj lnLast = route[route.Count - 1];
            for (int i = 0; i < route.Count - 1; i++)
            {
                if (route[i].From == lnLast.To)
                {
                    closeds.Add(new LinkLines(route.GetRange(i, route.Count - i)));
                    route.RemoveRange(i, route.Count - i);
                    // The remaining part no longer ends at the recorded hit. Its To indices become
                    // -1, so IsConnectedTo refuses index-based joins at that end.
                    route.LhsTo = -1;
                    route.RhsTo = -1;
                    return true;
                }
            }
            for (int i = route.Count - 1; i > 0; i--)
            {
                if (route[i].To == lnFirst.From)
                {
                    closeds.Add(new LinkLines(route.GetRange(0, i + 1)));
                    route.RemoveRange(0, i + 1);
                    route.LhsFrom = -1;
                    route.RhsFrom = -1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs GetRoutesInner and moves the rhs routes into lhsRoutes. When the outlines do not
        /// interact, the result is whole source polygons added to remainedPolys: nothing for an
        /// intersection, rhs for rhs minus lhs, lhs for lhs minus rhs, and both for a union.
        /// </summary>
        private static bool GetRoutes(Poly2dInfo lhs, Poly2dInfo rhs, List<Polygon2dObj> remainedPolys, bool lhsInside, bool rhsInside, bool copyLineData, bool useSourceLine, List<List<Line2dObj>> lhsRoutes)
        {
            bool intersected;
            List<List<Line2dObj>> rhsRoutes = new List<List<Line2dObj>>();
            if (!GetRoutes(out intersected, lhs, rhs, lhsInside, rhsInside, lhsRoutes, rhsRoutes, copyLineData, useSourceLine))
            {
                if (lhsInside)
                {
                    if (!rhsInside)
                    {
                        rhs.GetSourcePolygon2dObjs(remainedPolys);
                    }
                }
                else
                {
                    if (rhsInside)
                    {
                        lhs.GetSourcePolygon2dObjs(remainedPolys);
                    }
                    else
                    {
                        rhs.GetSourcePolygon2dObjs(remainedPolys);
                        lhs.GetSourcePolygon2dObjs(remainedPolys);
                    }
                }
            }
            for (int j = 0; j < rhsRoutes.Count; j++) lhsRoutes.Add(rhsRoutes[j]);
            rhsRoutes.Clear();
            return intersected;
        }

        public static void GetBoolean(
            Poly2dInfo lhs, Poly2dInfo rhs
            , List<Polygon2dObj> remainedPolys, List<Polygon2dObj> newPolys
            , bool lhsInside, bool rhsInside
            , bool copyLineData = true, bool useSourceLine = false, bool remove0Lines = true)
        {
            bool intersected;
            GetBoolean(out intersected, lhs, rhs, remainedPolys, newPolys, lhsInside, rhsInside, copyLineData, useSourceLine, remove0Lines);
        }
        #endregion

        #region polygons merge, overlap
        /// <summary>
        /// Returns false when the rectangles do not overlap or, with tolarenceArea, when their
        /// overlap area is no larger than it. Otherwise the intersection is computed: any resulting
        /// polygon counts, or with tolarenceArea only a total signed area above it.
        /// </summary>
        public static bool IsOverlapping(Poly2dInfo lhs, Poly2dInfo rhs, double? tolarenceArea = null)
        {
            if(lhs == null || rhs == null) return false;
            Rect2d rcOverlap = new Rect2d();
            if (! lhs.BoundingRect.Intersect(rhs.BoundingRect, ref rcOverlap) 
                || (tolarenceArea != null && rcOverlap.Width * rcOverlap.Height <= tolarenceArea)
                ) 
                return false;

            List<Polygon2dObj> localLeft = new List<Polygon2dObj>();
            List<Polygon2dObj> localRight = new List<Polygon2dObj>();
            GetBoolean(lhs, rhs, localLeft, localRight, true, true, false, false, true);
            if (tolarenceArea == null) return localRight.Count != 0;
            return IsTotalAreaGreater(localRight, tolarenceArea.Value);
        }

        /// <summary>
        /// Sums signed areas and returns as soon as the running total exceeds rhs. Negative-area
        /// entries lower the total.
        /// </summary>
        public static bool IsTotalAreaGreater(IList<Polygon2dObj> polys, double rhs)
        {
            if (polys == null || polys.Count == 0) return false;
            double area = 0;
            for (int i = 0; i < polys.Count; i++)
            {
                area += polys[i].SignedArea;
                if (area > rhs) return true;
            }
            return false;
        }

        public static double GetTotalArea(IList<Polygon2dObj> polys)
        {
            if (polys == null || polys.Count == 0) return 0;
            double area = 0;
            for (int i = 0; i < polys.Count; i++)
            {
                area += polys[i].SignedArea;
            }
            return area;
        }

        /// <summary>
        /// Unions a list by always merging the two outlines with the fewest lines. The merged
        /// result goes back at its sorted position; BinarySearch returns the bitwise complement of
        /// the insertion index when no entry is equal. Example: with counts 4, 6 and 10, the
        /// outlines with 4 and 6 lines merge, and a result with 8 lines goes before 10. The input
        /// list is copied, so the caller's order is untouched.
        /// </summary>
        public static Poly2dInfo MergePoly2dInfos(List<Poly2dInfo> args, bool copyLineData = true, bool useSourceLine = false, bool remove0Lines = true)
        {
            if (args == null || args.Count == 0) return null;
            List<Poly2dInfo> polys = new List<Poly2dInfo>(args);
            polys.Sort(Poly2dInfoLineCountComparer.Instance);
            List<Polygon2dObj> localRes = new List<Polygon2dObj>();
            while (polys.Count > 1)
            {
                int indMin = 0;
                int indToMerge = 1;
                Poly2dInfo polyMin = polys[indMin];
                Poly2dInfo polyToMerge = polys[indToMerge];
                localRes.Clear();

                #region MergeTwo
                // Both output lists are the same list. Polygons returned whole (disjoint inputs)
                // and newly built ones therefore end up together in the merged info.
                GetBoolean(polyMin, polyToMerge, localRes, localRes, false, false, copyLineData, useSourceLine, remove0Lines);
                #endregion

                Poly2dInfo polyMerged = Poly2dInfo.GetPolyInfo(localRes);
                polys.RemoveAt(indToMerge);
                polys.RemoveAt(indMin);
                int indNextInsert = polys.BinarySearch(polyMerged, Poly2dInfoLineCountComparer.Instance);
                if (indNextInsert < 0) indNextInsert = ~indNextInsert;
                polys.Insert(indNextInsert, polyMerged);
            }
            return polys[0];
        }

        /// <summary>
        /// Returns an empty list for null or empty input; otherwise it returns the source polygons
        /// of the union.
        /// </summary>
        public static List<Polygon2dObj> MergePolygons<T>(IList<T> polys, bool copyLineData = true, bool useSourceLine = false, bool remove0Lines = true) where T : Polygon2dObj
        {
            List<Polygon2dObj> newPolys = new List<Polygon2dObj>();
            if (polys == null || polys.Count == 0) return newPolys;

            List<Poly2dInfo> polyInfos = new List<Poly2dInfo>();
            foreach (T poly in polys)
            {
                Polygon2dObj polyObj = poly;
                polyInfos.Add(polyObj.PolyInfo);
            }

            Poly2dInfo polyInfoMerged = MergePoly2dInfos(polyInfos, copyLineData, useSourceLine, remove0Lines);

            polyInfoMerged.GetSourcePolygon2dObjs(newPolys);

            return newPolys;
        }

        /// <summary>
        /// Orders Poly2dInfo by PolyLineCount, ascending. A single shared instance is created once.
        /// </summary>
        private class Poly2dInfoLineCountComparer : IComparer<Poly2dInfo>
        {
            public static IComparer<Poly2dInfo> Instance { get { return _instance; } }
            private Poly2dInfoLineCountComparer() { }
            public int Compare(Poly2dInfo lhs, Poly2dInfo rhs)
            {
                int lhsCount = lhs.PolyLineCount;
                int rhsCount = rhs.PolyLineCount;
                if (lhsCount < rhsCount) return -1;
                else if (lhsCount > rhsCount) return 1;
                else return 0;
            }

            static Poly2dInfoLineCountComparer _instance = new Poly2dInfoLineCountComparer();
        }

        #endregion


        #region place bottom left
        /// <summary>
        /// Moves placeInfo in place, with Offset, to a position inside containerInfo that is as far
        /// left and as low as the searches find. Shapes wider, taller or larger in area than the
        /// container are rejected at once. With equal heights only sliding along X is possible, and
        /// with equal widths only along Y; those slides are tried first from the container's
        /// bottom-left. Otherwise, or if they fail, the search over container edges runs.
        /// </summary>
        public static bool PlaceBottomLeft(this Poly2dInfo placeInfo, Poly2dInfo containerInfo, double? makeOverlap=null, double? torleranceXYCmper = null)
        {
            if (GeoMath.AreGeoGreater(placeInfo.BoundingRect.Width, containerInfo.BoundingRect.Width, torleranceXYCmper)
                || GeoMath.AreGeoGreater(placeInfo.BoundingRect.Height, containerInfo.BoundingRect.Height, torleranceXYCmper)
                || GeoMath.AreGeoGreater(Math.Abs(placeInfo.SignedArea), Math.Abs(containerInfo.SignedArea), torleranceXYCmper)
                ) return false;

            if (GeoMath.AreGeoEqual(placeInfo.BoundingRect.Height, containerInfo.BoundingRect.Height))
            {
                placeInfo.Offset(containerInfo.BoundingRect.BottomLeft - placeInfo.BoundingRect.BottomLeft);
                if (PlacePolyOnBottomAloneXYAxis(placeInfo, containerInfo, false, null, makeOverlap, torleranceXYCmper)) return true;
            }
            if (GeoMath.AreGeoEqual(placeInfo.BoundingRect.Width, containerInfo.BoundingRect.Width))
            {
                placeInfo.Offset(containerInfo.BoundingRect.BottomLeft - placeInfo.BoundingRect.BottomLeft);
                if (PlacePolyOnBottomAloneXYAxis(placeInfo, containerInfo, true, null, makeOverlap, torleranceXYCmper)) return true;
            }

            return PlaceBottomLeftTouchRhsLines(placeInfo, containerInfo, makeOverlap, torleranceXYCmper);
        }

        /// <summary>
        /// General search. Each container edge, taken from left to right, is rotated to point
        /// straight up or down. Every vertex of lhs that is a local extreme in X in that rotated
        /// frame is put on the edge's start and slid along the edge. Successful positions become
        /// offsets in the original frame; otherConstraint keeps the leftmost, then lowest, and that
        /// offset is applied to lhsInfo at the end.
        /// </summary>
        private static bool PlaceBottomLeftTouchRhsLines(Poly2dInfo lhsInfo, Poly2dInfo rhsInfo, double? makeOverlap, double? torleranceXYCmper)
        {
            lhsInfo.Offset(rhsInfo.BoundingRect.BottomLeft - lhsInfo.BoundingRect.BottomLeft);

            if (PlacePolyOnBottomAloneXYAxis(lhsInfo, rhsInfo, true, null, makeOverlap, torleranceXYCmper)) return true;

            // Tolerance for position comparisons: the caller's value, or ten times the default
            // length tolerance.
            double xyCmper = torleranceXYCmper == null ? GeoMath.GEO_LEN_TOLERANCE * 10 : torleranceXYCmper.Value;

            List<Polygon2dObj> polysLeft = new List<Polygon2dObj>();
            lhsInfo.GetSourcePolygon2dObjs(polysLeft);
            List<Polygon2dObj> polysRight = new List<Polygon2dObj>();
            rhsInfo.GetSourcePolygon2dObjs(polysRight);

            Vector2d? otherConstraint = null;
            List<Line2dObj> linesRight = new List<Line2dObj>(rhsInfo.PolyLines);
            linesRight.Sort(CompareLinePosX);
            for (int iRhs = 0; iRhs < linesRight.Count; iRhs++)
            {
                
                Line2dObj lineRight = linesRight[iRhs];
                Rect2d rcLine = lineRight.BoundingRect;
                // otherConstraint.I is the best X offset so far. An edge that starts right of
                // lhs's right side plus that offset cannot give a position further left.
                if (otherConstraint.HasValue && GeoMath.AreGeoGreater(rcLine.Left, lhsInfo.BoundingRect.Right + otherConstraint.Value.I))
                    continue;
                Line2dObj alignedLine = GeoApiLine.CloneAsLine2dArc2d(lineRight);
                Angle ang = (alignedLine.To - alignedLine.From).Angle;
                // Edges whose chord has no valid angle are skipped.
                if (!ang.IsValid) continue; // Arc2d

                // Edges running leftward (downward when vertical) are turned to point Down, the
                // others Up. angToAlign is the rotation that does it; it is applied to clones of
                // both shapes, so the originals stay where they are.
                bool bAlign2Down = GeoMath.AreGeoEqual(alignedLine.From.X, alignedLine.To.X) ? alignedLine.To.Y < alignedLine.From.Y : alignedLine.To.X < alignedLine.From.X;
                Angle angToAlign = (bAlign2Down ? Angle.Down - ang : Angle.Up - ang);
                alignedLine.Rotate(angToAlign);

                List<Polygon2dObj> alignedPolysLhs = new List<Polygon2dObj>();
                foreach (Polygon2dObj polyLhs in polysLeft)
                {
                    Polygon2dObj alignedPoly = ClonePolygonOrRegion(polyLhs, false);
                    alignedPoly.Rotate(angToAlign);
                    alignedPolysLhs.Add(alignedPoly);
                }
                List<Polygon2dObj> alignedPolysRhs = new List<Polygon2dObj>();
                foreach (Polygon2dObj polyRhs in polysRight)
                {
                    Polygon2dObj alignedPoly = ClonePolygonOrRegion(polyRhs, false);
                    alignedPoly.Rotate(angToAlign);
                    alignedPolysRhs.Add(alignedPoly);
                }
                Poly2dInfo lhs;
                if (alignedPolysLhs.Count == 1) lhs = alignedPolysLhs[0].PolyInfo;
                else lhs = Poly2dInfo.GetPolyInfo(alignedPolysLhs);
                Poly2dInfo rhs;
                if (alignedPolysRhs.Count == 1) rhs = alignedPolysRhs[0].PolyInfo;
                else rhs = Poly2dInfo.GetPolyInfo(alignedPolysRhs);

                // Reference corner of the rotated lhs. Each vertex trial starts from it, so
                // earlier trials do not accumulate.
                Point2d basisBottomLeft = lhs.BoundingRect.BottomLeft;

                for (int i = 0; i < lhs.PolyLineCount; i++)
                {
                    Polygon2dObj parent = null;
                    Line2dObj curLine = lhs.GetPolyLine(i, ref parent);
                    if (! alignedPolysLhs.Contains(parent)) continue;
                    #region neighbour lines in align direction parallel
                    // Keeps only vertices that are locally leftmost in X for a Down edge, or
                    // locally rightmost for an Up edge. This is judged within xyCmper from the
                    // directions of the outgoing line and of the previous line.
                    if (bAlign2Down
                        ? GeoMath.AreGeoLess(curLine.To.X, curLine.From.X, xyCmper)
                        : GeoMath.AreGeoGreater(curLine.To.X, curLine.From.X, xyCmper)
                        ) continue;

                    Line2dObj prevLine = lhs.PolyLines[lhs.GetPrevLineIndex(i)];
                    if (bAlign2Down
                        ? GeoMath.AreGeoLess(prevLine.From.X, prevLine.To.X, xyCmper)
                        : GeoMath.AreGeoGreater(prevLine.From.X, prevLine.To.X, xyCmper)
                        ) continue;
                    #endregion

                    lhs.Offset(basisBottomLeft - lhs.BoundingRect.BottomLeft);
                    // The slide range is the edge's length, negative for a Down edge. vector moves
                    // the chosen vertex onto the edge's start.
                    Interval step = bAlign2Down ? new Interval(-alignedLine.Length, 0) : new Interval(0, alignedLine.Length);
                    Vector2d vector = alignedLine.From - curLine.From;

                    #region limit neighbour lines in align direction vertical far-off
                    // Both positions of the vertex on this edge, turned back to the original
                    // frame, lie right of the best X found so far, so the trial is skipped.
                    if (otherConstraint.HasValue)
                    {
                        Vector2d transVecFrom = vector;
                        transVecFrom.Rotate(- angToAlign);
                        Vector2d transVecTo = alignedLine.To - curLine.From;
                        transVecTo.Rotate(- angToAlign);

                        if (GeoMath.AreGeoGreater(transVecFrom.I, otherConstraint.Value.I, xyCmper) 
                            && GeoMath.AreGeoGreater(transVecTo.I, otherConstraint.Value.I, xyCmper)
                            ) continue;
                    }
                    #endregion 

                    lhs.Offset(vector);
                    
                    // Moves lhs to the lowest valid offset within step. When it cannot, lhs is not
                    // left at any tried candidate.
                    bool success = PlacePolyOnBottomAloneXYAxis(lhs, rhs, true, step, null, torleranceXYCmper);

                    if (!success) continue;

                    Vector2d offsetVec = lhs.BoundingRect.BottomLeft - basisBottomLeft;
                    offsetVec.Rotate(- angToAlign);

                    if (!otherConstraint.HasValue)
                    {
                        otherConstraint = offsetVec;
                    }
                    else
                    {
                        // Keeps the smaller X. For equal X within xyCmper, a Y lower by more than
                        // xyCmper wins.
                        if (GeoMath.AreGeoEqual(offsetVec.I, otherConstraint.Value.I, xyCmper))
                        {
                            if (offsetVec.J + xyCmper < otherConstraint.Value.J) otherConstraint = offsetVec;
                        }
                        else if (offsetVec.I < otherConstraint.Value.I) 
                        {
                            otherConstraint = offsetVec;
                        }
                    }
                }
            }
            if (otherConstraint.HasValue)
            {
                Vector2d vec = otherConstraint.Value;
                MakeOverlap(ref vec, makeOverlap);
                lhsInfo.Offset(vec);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shifts the offset left by makeOverlap. A missing or non-positive value leaves it
        /// unchanged.
        /// </summary>
        private static void MakeOverlap(ref Vector2d vt, double? makeOverlap)
        {
            if (! makeOverlap.HasValue || makeOverlap.Value <= 0) return;
            vt.I -= makeOverlap.Value;
        }

        /// <summary>
        /// Orders lines by the left edge of their bounding rectangle, then by the right edge, both
        /// ascending.
        /// </summary>
        private static int CompareLinePosX(Line2dObj lhs, Line2dObj rhs)
        {
            Rect2d rc1 = lhs.BoundingRect;
            Rect2d rc2 = rhs.BoundingRect;
            if (rc1.Left > rc2.Left) return 1;
            if (rc1.Left < rc2.Left) return -1;
            if (rc1.Right > rc2.Right) return 1;
            if (rc1.Right < rc2.Right) return -1;
            return 0;
        }

        /// <summary>
        /// Slides lhs along one axis (Y when aloneYAxis, X otherwise) to the lowest offset at which
        /// it fits inside rhs, moving lhs in place. lhs must already lie within rhs's range on the
        /// other axis and be no longer than rhs along the slide axis. These checks run under the
        /// tolerance torleranceXYCmper.
        /// </summary>
        public static bool PlacePolyOnBottomAloneXYAxis(this Poly2dInfo lhs, Poly2dInfo rhs, bool aloneYAxis, Interval? limiation = null, double? makeOverlap = null, double? torleranceXYCmper = null)
        {
            Interval interval;
            using (GeoMath.AlterLenTolerance(torleranceXYCmper))
            {
                if (aloneYAxis)
                {
                    if (rhs.BoundingRect.XInterval.Contains(lhs.BoundingRect.XInterval) < 0 || GeoMath.AreGeoLess(rhs.BoundingRect.Height, lhs.BoundingRect.Height))
                        return false;
                }
                else
                {
                    if (rhs.BoundingRect.YInterval.Contains(lhs.BoundingRect.YInterval) < 0 || GeoMath.AreGeoLess(rhs.BoundingRect.Width, lhs.BoundingRect.Width))
                        return false;
                }

                // Offsets that keep lhs's rectangle inside rhs's along the slide axis. Example:
                // rhs has bottom 0 and height 10, lhs has bottom 3 and height 4, so l1 = -3 and
                // the range is [-3, 3]. A given limitation narrows the range; if the two do not
                // overlap, the call fails.
                double l1 = aloneYAxis ? rhs.BoundingRect.Bottom - lhs.BoundingRect.Bottom : rhs.BoundingRect.Left - lhs.BoundingRect.Left;
                Interval stepLimition = aloneYAxis ? new Interval(l1, l1 + (rhs.BoundingRect.Height - lhs.BoundingRect.Height)) : new Interval(l1, l1 + (rhs.BoundingRect.Width - lhs.BoundingRect.Width));
                interval = stepLimition;
                if (limiation.HasValue && !interval.Intersect(limiation.Value, ref interval)) return false;
            }


            List<Interval> intervalsAll = new List<Interval>();
            List<Interval> intervalsRhs = new List<Interval>();
            // Offsets at which every scan-line piece of lhs lies inside a piece of rhs.
            GetAllPointInRhsInterval(lhs, rhs, aloneYAxis, true, interval, intervalsRhs);
            if (intervalsRhs.Count == 0) return false;

            List<Interval> intervalsLhs = new List<Interval>();
            // Offsets at which rhs's outline keeps out of lhs. They are computed by moving rhs the
            // opposite way, hence -interval, and negated back. The overlap of both sets gives the
            // candidate intervals.
            GetAllPointInRhsInterval(rhs, lhs, aloneYAxis, false, -interval, intervalsLhs);
            if (intervalsLhs.Count == 0) return false;

            for (int i = 0; i < intervalsLhs.Count; i++) intervalsAll.Add(-intervalsLhs[i]);

            Interval.GetOverlaps(intervalsAll, intervalsRhs, intervalsAll);
            if (intervalsAll.Count == 0) return false;

            Point2d ptBasis = lhs.BoundingRect.BottomLeft;
            for (int i = 0; i < intervalsAll.Count; i++)
            {
                Interval interv = intervalsAll[i];
                // Each candidate starts from the original position and is moved to its lowest
                // offset, and further left with makeOverlap. AdjustPolyPos then checks it and may
                // push it along the axis by up to the candidate's length. If no candidate
                // succeeds, lhs is put back.
                if (i != 0) lhs.Offset(ptBasis - lhs.BoundingRect.BottomLeft);
                Vector2d v = aloneYAxis ? new Vector2d(0, interv.Min) : new Vector2d(interv.Min, 0);
                MakeOverlap(ref v, makeOverlap);
                lhs.Offset(v);
                if (AdjustPolyPos(lhs, rhs, aloneYAxis, interv.Length, makeOverlap)) return true;
            }
            lhs.Offset(ptBasis - lhs.BoundingRect.BottomLeft);
            return false;
        }

        /// <summary>
        /// Checks lhs inside rhs by computing lhs minus rhs. A whole lhs returned in remained means
        /// lhs is outside rhs; nothing left means it fits. Otherwise the tallest protruding stretch
        /// along the slide axis is measured. If that stretch is longer than maxOffsetDown the check
        /// fails; else lhs moves forward by it and is checked again, and it is accepted when the
        /// leftover area is below 10.
        /// </summary>
        private static bool AdjustPolyPos(Poly2dInfo lhs, Poly2dInfo rhs, bool aloneYAxis, double maxOffsetDown, double? makeOverlap)
        {
            List<Polygon2dObj> remained = new List<Polygon2dObj>();
            List<Polygon2dObj> newPolys = new List<Polygon2dObj>();
            GetBoolean(lhs, rhs, remained, newPolys, false, true, false, false, true);
            if (remained.Count != 0) return false;
            if (newPolys.Count == 0) return true;
            double offset = GetMaxScanHeight(newPolys, aloneYAxis);
            // GetMaxScanHeight returns -1 when no scan line crosses the protruding pieces, and
            // that case is accepted as a fit.
            if (offset < 0) return true;
            if (GeoMath.AreGeoGreater(offset, maxOffsetDown)) return false;
            Vector2d vec = aloneYAxis ? new Vector2d(0, offset) : new Vector2d(offset, 0);
            lhs.Offset(vec);

            remained.Clear();
            newPolys.Clear();
            GetBoolean(lhs, rhs, remained, newPolys, false, true, false, false, true);
            if (remained.Count + newPolys.Count == 0) return true;

            double newArea = 0;
            foreach (Polygon2dObj poly in remained) newArea += poly.SignedArea;
            foreach (Polygon2dObj poly in newPolys) newArea += poly.SignedArea;
            return newArea < 10;
        }

        private static double GetMaxScanHeight(IList<Polygon2dObj> newPolys, bool aloneYAxis)
        {
            double maxHeight = -1;
            List<double> poses = new List<double>();
            List<Line2dObj> lines = new List<Line2dObj>();
            List<Intersection2d> inters = new List<Intersection2d>();
            Dictionary<int, Vector2d> widths = new Dictionary<int, Vector2d>();
            foreach (Polygon2dObj poly in newPolys)
            {
                poses.Clear();
                lines.Clear();
                inters.Clear();
                widths.Clear();

                Poly2dInfo info = poly.PolyInfo;
                foreach (Line2dObj vt in info.PolyLines) poses.Add(aloneYAxis ? vt.From.X : vt.From.Y);
                GeoMath.SortAndUnique(poses);
                if (poses.Count == 0) continue;

                double r1 = aloneYAxis ? info.BoundingRect.Bottom - 1 : info.BoundingRect.Left - 1;
                double r2 = aloneYAxis ? info.BoundingRect.Top + 1 : info.BoundingRect.Right + 1;

                Rect2d rcInter = new Rect2d();
                for (int i = 0; i < poses.Count; i++)
                {
                    double to = poses[i];
                    Point2d p1 = aloneYAxis ? new Point2d(to, r1) : new Point2d(r1, to);
                    Point2d p2 = aloneYAxis ? new Point2d(to, r2) : new Point2d(r2, to);
                    Line2d ln = new Line2d(p1, p2);

                    lines.Add(ln);

                    if (i == 0) rcInter = ln.BoundingRect;
                    else ln.ExpandRectToInclude(ref rcInter);
                }
                GeoApiLineSet.GetIntersectionsWithLineSet(lines, info.PolyLines, inters, rcInter, info.BoundingRect, LinePart.InLine, LinePart.OnFrom | LinePart.InLine, false, false, false, true);
                for (int i = 0; i < inters.Count; i++)
                {
                    Intersection2d inter = inters[i];
                    int lineIndex = inter.indexLhs;
                    Vector2d minMax;
                    if (!widths.TryGetValue(lineIndex, out minMax))
                    {
                        minMax = new Vector2d(double.MaxValue, double.MinValue);
                        widths[lineIndex] = minMax;
                    }
                    double pos = aloneYAxis ? inter.cross.point.Y : inter.cross.point.X;
                    bool bChanged = false;
                    if (minMax.I > pos)
                    {
                        minMax.I = pos;
                        bChanged = true;
                    }
                    if (minMax.J < pos)
                    {
                        minMax.J = pos;
                        bChanged = true;
                    }
                    if (bChanged) widths[lineIndex] = minMax;
                }

                foreach (KeyValuePair<int, Vector2d> pair in widths)
                {
                    double maxWidth = pair.Value.J - pair.Value.I;
                    maxHeight = Math.Max(maxWidth, maxHeight);
                }
            }
            return maxHeight;
        }
        #endregion


        #region extract whole range of ContainsPoint(true)
        /// <summary>
        /// Finds the offsets along the slide axis, within limitation, at which lhs fits. On every
        /// scan line through lhs, each lhs piece must fit in one rhs piece: rhs's inside pieces
        /// when inside is true, rhs's outside pieces when inside is false, where lhs is represented
        /// only by its crossings. With no scan positions, an outside test accepts the whole
        /// limitation and an inside test accepts nothing. The results of the scan lines are
        /// intersected, and the search stops once the set is empty.
        /// </summary>
        private static void GetAllPointInRhsInterval(Poly2dInfo lhs, Poly2dInfo rhs, bool aloneYAxis, bool inside, Interval limitation, List<Interval> intervals)
        {
            intervals.Clear();

            List<double> poses = new List<double>();
            // Scan positions sit just off lhs's vertex coordinates and within rhs's range on the
            // other axis.
            GetPoses(lhs, poses, aloneYAxis ? rhs.BoundingRect.XInterval : rhs.BoundingRect.YInterval, aloneYAxis);
            if (poses.Count == 0)
            {
                if (! inside) intervals.Add(limitation);
                return;
            }
            GeoMath.SortAndUnique(poses);

            #region create scanPoly
            Rect2d rcScan;
            // The scan rectangle starts at the first scan position and covers both shapes. It is
            // then inflated along the scan direction by more than its own size, so every scan line
            // passes fully through both outlines.
            if (aloneYAxis)
            {
                double left = poses[0];
                double right = Math.Max(lhs.BoundingRect.Right, rhs.BoundingRect.Right) + 1;
                double bottom = Math.Min(lhs.BoundingRect.Bottom, rhs.BoundingRect.Bottom);
                double top = Math.Max(lhs.BoundingRect.Top, rhs.BoundingRect.Top);
                rcScan = new Rect2d(left, top, right, bottom);
                rcScan.Inflate(0, rcScan.Height + 1);
            }
            else
            {
                double left = Math.Min(lhs.BoundingRect.Left, rhs.BoundingRect.Left);
                double right = Math.Max(lhs.BoundingRect.Right, rhs.BoundingRect.Right);
                double bottom = poses[0];
                double top = Math.Max(lhs.BoundingRect.Top, rhs.BoundingRect.Top) + 1;
                rcScan = new Rect2d(left, top, right, bottom);
                rcScan.Inflate(rcScan.Width + 1, 0);
            }

            Polygon2d scanPoly = GetScanPoly(poses, rcScan, aloneYAxis);
            #endregion

            Dictionary<Line2dObj, List<KeyValuePair<Interval, int>>> lhsIntervals = new Dictionary<Line2dObj, List<KeyValuePair<Interval, int>>>();
            Dictionary<Line2dObj, List<KeyValuePair<Interval, int>>> rhsIntervals = new Dictionary<Line2dObj, List<KeyValuePair<Interval, int>>>();
            // Keys of both dictionaries are scan lines. lhs entries hold lhs's inside pieces, or
            // only its crossings when testing outside; rhs entries hold rhs's inside or outside
            // pieces. Each entry is an interval along the scan line paired with a side type.
            GetLineRouteInterval(lhs, scanPoly, true, !inside, aloneYAxis, lhsIntervals);
            GetLineRouteInterval(rhs, scanPoly, inside, false, aloneYAxis, rhsIntervals);

            if (rhsIntervals.Count == 0) return;
            bool bFisrtLine = true;
            List<Interval> intervalsCur = new List<Interval>();
            foreach (KeyValuePair<Line2dObj, List<KeyValuePair<Interval, int>>> pairLhs in lhsIntervals)
            {
                if (pairLhs.Value.Count == 0) continue;

                List<KeyValuePair<Interval, int>> intervalsRhs;
                // A scan line carrying lhs pieces but no rhs entry is logged as abnormal and
                // skipped; it does not end the search.
                if (!rhsIntervals.TryGetValue(pairLhs.Key, out intervalsRhs) || intervalsRhs == null || intervalsRhs.Count == 0)
                {
                    LogGeo.LogWarn("GeoApiPoly.GetAllPointInRhsInterval abnormal");
                    continue;
                }
                if (bFisrtLine)
                {
                    GetPlaceInterval(pairLhs.Value, intervalsRhs, limitation, intervals);
                    bFisrtLine = false;
                }
                else
                {
                    intervalsCur.Clear();
                    GetPlaceInterval(pairLhs.Value, intervalsRhs, limitation, intervalsCur);
                    Interval.GetOverlaps(intervalsCur, intervals, intervals);
                }
                if (intervals.Count == 0) return;
            }
        }

        /// <summary>
        /// Offsets that fit every place piece on one scan line: the options GetPlaceInterval1InMany
        /// gives for each piece are intersected. Empty place data or a null container list throws
        /// ArgumentException.
        /// </summary>
        private static void GetPlaceInterval(List<KeyValuePair<Interval, int>> placeIntervals, List<KeyValuePair<Interval, int>> containerIntervals, Interval limitation, List<Interval> intervals)
        {
            if (placeIntervals == null || placeIntervals.Count == 0 || containerIntervals == null) throw new ArgumentException();

            intervals.Clear();
            GetPlaceInterval1InMany(placeIntervals[0], containerIntervals, limitation, intervals);
            if (intervals.Count == 0) return;
            List<Interval> newIntervals = new List<Interval>();
            for (int i = 1; i < placeIntervals.Count; i++)
            {
                GetPlaceInterval1InMany(placeIntervals[i], containerIntervals, limitation, newIntervals);
                Interval.GetOverlaps(intervals, newIntervals, intervals);
                if (intervals.Count == 0) return;
            }
        }

        private static void GetPlaceInterval1InMany(KeyValuePair<Interval, int> placeInterval, List<KeyValuePair<Interval, int>> containerIntervals, Interval limitation, List<Interval> intervals)
        {
            if (containerIntervals == null) throw new ArgumentException();
            intervals.Clear();
            for (int i = 0; i < containerIntervals.Count; i++)
            {
                Interval? interv = GetPlaceInterval1In1(placeInterval, containerIntervals[i], limitation);
                if (interv.HasValue) intervals.Add(interv.Value);
            }
        }

        /// <summary>
        /// Offsets that slide one place piece inside one container piece. The container must be at
        /// least as long, and its type must be 0 or equal to the piece's type. Example: piece [2,
        /// 5] in container [0, 10] gives min 0 - 2 = -2 and max -2 + 10 - 3 = 5, so offsets [-2,
        /// 5], then clipped by limitation.
        /// </summary>
        private static Interval? GetPlaceInterval1In1(KeyValuePair<Interval, int> placeInterval, KeyValuePair<Interval, int> containerInterval, Interval limitation)
        {
            double length = placeInterval.Key.Length;
            double lengthContainer = containerInterval.Key.Length;
            if (GeoMath.AreGeoLess(lengthContainer, length)) return null;
            if (containerInterval.Value != 0 && containerInterval.Value != placeInterval.Value) return null;

            double min = containerInterval.Key.Min - placeInterval.Key.Min;
            double max = min + lengthContainer - length;
            Interval interv = new Interval(min, max);
            if (limitation.Intersect(interv, ref interv)) return interv;
            return null;
        }

        /// <summary>
        /// Fills scanIntervals per scan line of scanPoly. Unless onlyIntersection is set, it
        /// records the stretches lying inside poly (routesInside) or outside it. It also records
        /// point or overlap entries for poly's crossings, overlapping edges and vertices on the
        /// scan line. Positions are measured along each scan line from its bottom end when the
        /// lines are vertical, or its left end when horizontal.
        /// </summary>
        private static void GetLineRouteInterval(Poly2dInfo poly, Polygon2d scanPoly, bool routesInside, bool onlyIntersection, bool sortByX, Dictionary<Line2dObj, List<KeyValuePair<Interval, int>>> scanIntervals)
        {
            Poly2dInfo sp = scanPoly.PolyInfo;
            if (!poly.BoundingRect.Overlaps(sp.BoundingRect)) return;
            IList<Line2dObj> polyLines = poly.PolyLines;
            IList<Line2dObj> rhsLines = sp.PolyLines;
            if (polyLines.Count == 0 || rhsLines.Count == 0) return;

            int rhsFirstInLhs = poly.Contains(rhsLines[0].From);

            List<Intersection2d> intersections = new List<Intersection2d>();
            GeoApiLineSet.GetIntersectionsWithLineSet(polyLines, rhsLines, intersections
                , poly.BoundingRect, scanPoly.BoundingRect
                , LinePart.OnFrom | LinePart.InLine, LinePart.OnFrom | LinePart.InLine
                , true, true, true, sortByX);
            if (intersections.Count == 0 && rhsFirstInLhs < 0) return;

            if (! onlyIntersection)
            {
                List<List<Line2dObj>> routes = new List<List<Line2dObj>>();
                // Inside these scopes the scan lines' Data is the stored source, so each cut
                // piece's Data refers to the scan line it came from; poly's lines have Data
                // cleared. The lookup below relies on this.
                using (ObjDataStore.StoreAndClearListData(rhsLines, true))
                using (ObjDataStore.StoreAndClearListData(polyLines))
                {
                    GetRoutes(sp, poly, intersections, routes, rhsFirstInLhs, routesInside, false, 0, true, false);
                } 

                for (int i = 0; i < routes.Count; i++)
                {
                    List<Line2dObj> route = routes[i];
                    for (int j = 0; j < route.Count; j++)
                    {
                        Line2dObj routeLine = route[j];
                        Line2dAbs rhsLine = routeLine.Data as Line2dAbs;
                        if (rhsLine.Data == scanPoly) continue; // end line of scanPoly
                        
                        List<KeyValuePair<Interval, int>> rhsIntervals;
                        if (! scanIntervals.TryGetValue(rhsLine, out rhsIntervals))
                        {
                            rhsIntervals = new List<KeyValuePair<Interval, int>>();
                            scanIntervals[rhsLine] = rhsIntervals;
                        }
                        // In inside mode, a piece reaching outside poly's rectangle is logged and
                        // skipped.
                        if (routesInside && poly.BoundingRect.Contains(routeLine.BoundingRect) < 0)
                        {
                            LogGeo.LogWarn("GeoApiPoly.GetAllPointInRhsInterval abnormal.");
                            continue; 
                        }
                        // Lines with Data null are measured from their From along their direction.
                        // Reversed lines, whose Data GetScanPoly set to themselves, are measured
                        // from their To backward, so every scan line is measured from the same
                        // side.
                        Interval interv;
                        if (rhsLine.Data == null) interv = routeLine.Project(rhsLine.From, rhsLine.Vector.Angle);
                        else interv = routeLine.Project(rhsLine.To, rhsLine.Vector.Angle.Reverse);
                        AddInteval(rhsIntervals, new KeyValuePair<Interval, int>(interv, 0));
                    }
                }
            }

            for (int i = 0; i < intersections.Count; i++)
            {
                Intersection2d intersection = intersections[i];
                // Overlap with one of poly's edges: the edge is projected onto the scan line and
                // clipped to the line's length. It is typed +1 or -1 by whether the two run the
                // same way, with the sign flipped on reversed scan lines.
                if (intersection.cross.IsCollided)
                {
                    Line2dAbs lineRhs = rhsLines[intersection.indexRhs] as Line2dAbs;

                    List<KeyValuePair<Interval, int>> rhsIntervals;
                    if (!scanIntervals.TryGetValue(lineRhs, out rhsIntervals))
                    {
                        rhsIntervals = new List<KeyValuePair<Interval, int>>();
                        scanIntervals[lineRhs] = rhsIntervals;
                    }
                    Line2dObj lineLhs = polyLines[intersection.indexLhs];
                    Interval interv;

                    if (lineRhs.Data == null) interv = lineLhs.Project(lineRhs.From, lineRhs.Vector.Angle);
                    else interv = lineLhs.Project(lineRhs.To, lineRhs.Vector.Angle.Reverse);
                    Interval i2 = new Interval(0, lineRhs.Length);
                    interv.Intersect(i2, ref interv);

                    int type;
                    if (lineRhs.Data == null)
                        type = (GeoApiLine.AreCollidedLineSameDirection(lineRhs, lineLhs) ? 1 : -1) ;
                    else
                        type = (GeoApiLine.AreCollidedLineSameDirection(lineRhs, lineLhs) ? -1 : 1);

                    AddInteval(rhsIntervals, new KeyValuePair<Interval, int>(interv, type));
                    continue;
                }

                // A vertex of poly on the scan line gives a point interval. Its type is 0 when the
                // neighbouring vertices lie on opposite sides of the scan line (a crossing);
                // otherwise it is +1 or -1 for the side touched, flipped on reversed lines.
                if (intersection.cross.IsOnLhsFrom)
                {
                    Line2dAbs lineRhs = rhsLines[intersection.indexRhs] as Line2dAbs;

                    List<KeyValuePair<Interval, int>> rhsIntervals;
                    if (!scanIntervals.TryGetValue(lineRhs, out rhsIntervals))
                    {
                        rhsIntervals = new List<KeyValuePair<Interval, int>>();
                        scanIntervals[lineRhs] = rhsIntervals;
                    }
                    Interval interv;
                    if (lineRhs.Data == null) interv = new Interval(intersection.cross.point.Project(lineRhs.From, lineRhs.Vector.Angle));
                    else interv = new Interval(intersection.cross.point.Project(lineRhs.To, lineRhs.Vector.Angle.Reverse));
                    Vector2d vecLane = lineRhs.Vector;
                    Line2dObj lineLhs = polyLines[intersection.indexLhs];
                    bool lhsP1OnTheRight = vecLane.Cross(lineLhs.To - lineRhs.From) > 0;
                    Line2dObj lineLhsPrev = polyLines[poly.GetPrevLineIndex(intersection.indexLhs)];
                    bool lhsP2OnTheRight = vecLane.Cross(lineLhsPrev.From - lineRhs.From) > 0;
                    int type = (lhsP1OnTheRight != lhsP2OnTheRight) ? 0 : 
                        (lineRhs.Data == null) ? (lhsP1OnTheRight ? 1 : -1) : (lhsP1OnTheRight ? -1 : 1);
                    AddInteval(rhsIntervals, new KeyValuePair<Interval, int>(interv, type));
                    continue;
                }

                // In crossing-only mode, each remaining hit adds a type-0 point interval.
                if (onlyIntersection)
                {
                    Line2dAbs lineRhs = rhsLines[intersection.indexRhs] as Line2dAbs;

                    List<KeyValuePair<Interval, int>> rhsIntervals;
                    if (!scanIntervals.TryGetValue(lineRhs, out rhsIntervals))
                    {
                        rhsIntervals = new List<KeyValuePair<Interval, int>>();
                        scanIntervals[lineRhs] = rhsIntervals;
                    }
                    Interval interv;
                    if (lineRhs.Data == null) interv = new Interval(intersection.cross.point.Project(lineRhs.From, lineRhs.Vector.Angle));
                    else interv = new Interval(intersection.cross.point.Project(lineRhs.To, lineRhs.Vector.Angle.Reverse));

                    AddInteval(rhsIntervals, new KeyValuePair<Interval, int>(interv, 0));
                }
            }
        }

        /// <summary>
        /// Merges interv into the first stored interval of the same type that it intersects,
        /// widening that interval to cover both. Otherwise interv is inserted before the first
        /// entry with a larger Min, or appended.
        /// </summary>
        private static void AddInteval(List<KeyValuePair<Interval, int>> intervals, KeyValuePair<Interval, int> interv)
        {
            for (int i = 0; i < intervals.Count; i++)
            {
                KeyValuePair<Interval, int> cur = intervals[i];
                if (interv.Value == cur.Value && interv.Key.IsIntersect(cur.Key))
                {
                    Interval newInterv = new Interval(Math.Min(interv.Key.Min, cur.Key.Min), Math.Max (interv.Key.Max, cur.Key.Max));
                    cur = new KeyValuePair<Interval, int>(newInterv, cur.Value);
                    intervals[i] = cur;
                    return;
                }
                if (cur.Key.Min > interv.Key.Min)
                {
                    intervals.Insert(i, interv);
                    return;
                }
            }
            intervals.Add(interv);
        }

        /// <summary>
        /// Builds a closed comb polygon: one full-length line per position (vertical when
        /// aloneYAxis, horizontal otherwise), alternating in direction, joined end to end by
        /// connector lines and closed by a final line. Odd-indexed lines are reversed and get Data
        /// set to themselves; connectors get Data set to the polygon, which is how
        /// GetLineRouteInterval tells them apart. An odd position count is padded with the
        /// rectangle's right (or top) edge.
        /// </summary>
        private static Polygon2d GetScanPoly(List<double> poses, Rect2d rcScan, bool aloneYAxis)
        {
            Polygon2d poly = new Polygon2d();
            List<Line2dObj> lines = new List<Line2dObj>();

            if (poses.Count % 2 != 0) poses.Add(aloneYAxis ? rcScan.Right : rcScan.Top);
            GeoMath.SortAndUnique(poses);
            // For vertical scan lines, the positions run from right to left.
            if (aloneYAxis) poses.Reverse();    // revert lines
            for (int i = 0; i < poses.Count; i++ )
            {
                double to = poses[i];
                Point2d p1;
                if (i == 0 || i == poses.Count - 1)
                    p1 = aloneYAxis ? new Point2d(to, rcScan.Bottom) : new Point2d(rcScan.Left, to);
                else
                    p1 = aloneYAxis ? new Point2d(to, rcScan.Bottom) : new Point2d(rcScan.Left, to);
                Point2d p2 = aloneYAxis ? new Point2d(to, rcScan.Top) : new Point2d(rcScan.Right, to);
                Line2d ln = new Line2d(p1, p2);
                if (i % 2 != 0) 
                {
                    ln.ReverseDirection();
                    ln.Data = ln;   // dummy
                }
                if (lines.Count != 0)
                {
                    Line2d connLine = new Line2d(lines[lines.Count - 1].To, ln.From);
                    connLine.Data = poly;
                    lines.Add(connLine);
                }
                lines.Add(ln);
            }
            // bottom line
            Line2d closingLine = new Line2d(lines[lines.Count - 1].To, lines[0].From);
            closingLine.Data = poly;
            lines.Add(closingLine);
            poly.CreateDirect(lines);
            return poly;
        }

        /// <summary>
        /// For each lhs line, picks a scan coordinate a little past the line's start toward its end
        /// (ten times the length tolerance), so scan lines avoid running exactly through vertices.
        /// If the line barely moves across the scan direction, or that spot is outside limitation,
        /// both sides of the start are tried. The start itself is used when none is in range.
        /// </summary>
        private static void GetPoses(Poly2dInfo lhs, List<double> poses, Interval limitation, bool aloneYAxis)
        {
            double lenTolerance = GeoMath.GEO_LEN_TOLERANCE * 10;
            foreach (Line2dObj ln in lhs.PolyLines)
            {
                double dPosFrom = aloneYAxis ? ln.From.X : ln.From.Y;
                double dPosTo = aloneYAxis ? ln.To.X : ln.To.Y;
                bool added = false;
                if (Math.Abs(dPosFrom - dPosTo) > lenTolerance)
                {
                    double dPos = (dPosTo > dPosFrom) ? dPosFrom + lenTolerance : dPosFrom - lenTolerance;
                    if (limitation.Contains(dPos) >= 0)
                    {
                        poses.Add(dPos);
                        added = true;
                    }
                }
                if (! added)
                {
                    if (limitation.Contains(dPosFrom - lenTolerance) >= 0)
                    {
                        poses.Add(dPosFrom - lenTolerance);
                        added = true;
                    }
                    if (limitation.Contains(dPosFrom + lenTolerance) >= 0)
                    {
                        poses.Add(dPosFrom + lenTolerance);
                        added = true;
                    }
                }

                if (! added) poses.Add(dPosFrom);
            }
        }
        #endregion

        #region place bottom left, brutal method
        /// <summary>
        /// Brute-force placement. It tries stepCount heights, evenly spaced from the container's
        /// bottom, slides placeInfo rightward at each with BrutalPlaceLeft, and keeps the smallest
        /// X offset; an offset of 0 returns at once. Example: container height 100, shape height
        /// 40, paceSpace 7 give stepCount = (int)(60 / 7) = 8 and rows at 0, 7.5, ... 52.5.
        /// paceSpace must be positive.
        /// </summary>
        public static bool BrutalPlaceBottomLeft(Poly2dInfo placeInfo, Poly2dInfo containerInfo, double paceSpace)
        {
            double maxOverlap = 0;
            if (GeoMath.AreGeoLessOrEqual(paceSpace, maxOverlap)) return false;
            if (GeoMath.AreGeoGreater(placeInfo.BoundingRect.Width, containerInfo.BoundingRect.Width)
                || GeoMath.AreGeoGreater(placeInfo.BoundingRect.Height, containerInfo.BoundingRect.Height)
                || GeoMath.AreGeoGreater(Math.Abs(placeInfo.SignedArea), Math.Abs(containerInfo.SignedArea))
                ) return false;

            Rect2d rcContainer = containerInfo.BoundingRect;
            placeInfo.Offset(rcContainer.BottomLeft - placeInfo.BoundingRect.BottomLeft);

            double bestResult = double.MaxValue;
            Vector2d? bestOffsetVec = null;
            int stepCount = Math.Max(1, (int)((rcContainer.Height - placeInfo.BoundingRect.Height) / paceSpace));
            double offsetY = (rcContainer.Height - placeInfo.BoundingRect.Height) / stepCount;
            for (int i = 0; i < stepCount; i++)
            {
                Vector2d offsetVec = rcContainer.BottomLeft - placeInfo.BoundingRect.BottomLeft;
                offsetVec += new Vector2d(0, i * offsetY);
                placeInfo.Offset(offsetVec);

                if (!BrutalPlaceLeft(placeInfo, containerInfo, paceSpace)) continue;

                offsetVec = placeInfo.BoundingRect.BottomLeft - rcContainer.BottomLeft;
                if (GeoMath.AreGeoEqual(offsetVec.I, 0)) return true;

                if (offsetVec.I < bestResult)
                {
                    bestResult = offsetVec.I;
                    bestOffsetVec = offsetVec;
                }
            }

            // Each row trial leaves placeInfo elsewhere, so the final move first goes back to the
            // container's bottom-left and then applies the best offset.
            if (!bestOffsetVec.HasValue) return false;

            Vector2d finalVec = rcContainer.BottomLeft - placeInfo.BoundingRect.BottomLeft;
            finalVec += bestOffsetVec.Value;
            placeInfo.Offset(finalVec);

            return true;
        }

        /// <summary>
        /// Slides placeInfo rightward from the container's left edge, moving it in place. Each step
        /// computes the intersection. It succeeds when the outlines do not cross and the
        /// intersection reproduces every source polygon, or when the intersection area is short of
        /// placeInfo's by at most 100. Otherwise placeInfo moves right by the missing area divided
        /// by its height, or by a full width when nothing crosses, and at least by paceSpace.
        /// Example: area 400, overlap 300, height 20 give a step of 5.
        /// </summary>
        public static bool BrutalPlaceLeft(Poly2dInfo placeInfo, Poly2dInfo containerInfo, double paceSpace)
        {
            Rect2d rcContainer = containerInfo.BoundingRect;
            if (rcContainer.YInterval.Contains(placeInfo.BoundingRect.YInterval) < 0) return false;
            // Zero height is rejected, as the step size divides by the height.
            if (GeoMath.AreGeoEqual(placeInfo.BoundingRect.Height, 0)) return false;

            placeInfo.Offset(new Vector2d(containerInfo.BoundingRect.Left - placeInfo.BoundingRect.Left, 0));
            List<Polygon2dObj> remained = null;
            List<Polygon2dObj> newPolys = null;
            int? sourcePolyCount = null;
            while(containerInfo.BoundingRect.XInterval.Contains(placeInfo.BoundingRect.XInterval) >= 0)
            {
                if (remained == null) remained = new List<Polygon2dObj>();
                else remained.Clear();
                if (newPolys == null) newPolys = new List<Polygon2dObj>();
                else newPolys.Clear();
                bool intersected = false;
                GetBoolean(out intersected, placeInfo, containerInfo, remained, newPolys, true, true, true, false, true);
                if (!intersected)
                {
                    if (!sourcePolyCount.HasValue)
                    {
                        List<Polygon2dObj> origPolys = new List<Polygon2dObj>();
                        placeInfo.GetSourcePolygon2dObjs(origPolys);
                        sourcePolyCount = origPolys.Count;
                    }
                    if (newPolys.Count == sourcePolyCount.Value) return true;
                }

                Poly2dInfo remainedPoly = Poly2dInfo.GetPolyInfo(newPolys);
                if (GeoMath.AreGeoLessOrEqual(placeInfo.SignedArea, remainedPoly.SignedArea, 100))
                    return true;

                double offset;
                if (intersected) offset = (placeInfo.SignedArea - remainedPoly.SignedArea) / placeInfo.BoundingRect.Height;
                else offset = placeInfo.BoundingRect.Width;
                offset = Math.Max(offset, paceSpace);
                placeInfo.Offset(new Vector2d(offset, 0));
            }
            return false;
        }
        #endregion




        /// <summary>
        /// Turns a closed route into a Polygon2d. A route of one line gives null; a route that is
        /// not closed only logs a warning. Two-piece routes become three edges by splitting an arc
        /// at its midpoint: a line plus an arc gives the line and two half arcs, and two arcs are
        /// kept only when the absolute area is above 0.01. Two straight lines give null with a
        /// warning.
        /// </summary>
        internal static Polygon2d ConverRouteToPoly(List<Line2dObj> route)
        {
            if (!(route.Count > 1))
            {
                LogGeo.LogWarn("GeoApiPoly.ConverRouteToPoly route.Count <= 1");
                return null;
            }
            if (!GeoApiLineSet.DetectIsClosed(route, true))
            {
                LogGeo.LogWarn("GeoApiPoly.ConverRouteToPoly route not closed");
            }

            if (route.Count == 2)
            {
                Line2dObj first = route[0];
                Line2dObj second = route[1];
                bool isFirstArc = first.IsValidArc;
                bool isSecondArc = second.IsValidArc;
                if (isFirstArc != isSecondArc)
                {
                    Arc2dAbs arc = isFirstArc ? first as Arc2dAbs : second as Arc2dAbs;
                    Line2dObj line = isFirstArc ? second : first;
                    Polygon2d poly = new Polygon2d();
                    poly.Lines.Add(line);
                    Line2dObj line1 = GeoApiLine.GetSubRoute(arc, arc.From, arc.MidPoint);
                    line1.Data = arc.Data;
                    poly.Lines.Add(line1);
                    Line2dObj line2 = GeoApiLine.GetSubRoute(arc, arc.MidPoint, arc.To);
                    line2.Data = arc.Data;
                    poly.Lines.Add(line2);
                    return poly;
                }
                if (isFirstArc)
                {
                    Arc2dAbs arc1 = first as Arc2dAbs;
                    Arc2dAbs arc2 = second as Arc2dAbs;
                    Polygon2d poly = new Polygon2d();
                    poly.Lines.Add(arc1);
                    Line2dObj line1 = GeoApiLine.GetSubRoute(arc2, arc2.From, arc2.MidPoint);
                    line1.Data = arc2.Data;
                    poly.Lines.Add(line1);
                    Line2dObj line2 = GeoApiLine.GetSubRoute(arc2, arc2.MidPoint, arc2.To);
                    line2.Data = arc2.Data;
                    poly.Lines.Add(line2);
                    if (Math.Abs(poly.SignedArea) > 0.01) return poly;
                    else return null;
                }
                LogGeo.LogWarn("GeoApiPoly.ConverRouteToPoly with 2 lineAbs");
                return null;
            }
            Polygon2d p = new Polygon2d();
            p.CreateDirect(route);
            return p;
        }

        /// <summary>
        /// Converts routes in reverse order and skips those that give null.
        /// </summary>
        internal static void ConvertRoutesToPolys(List<List<Line2dObj>> routes, List<Polygon2d> polys)
        {
            for (int i = routes.Count - 1; i >= 0; i--)
            {
                List<Line2dObj> route = routes[i];
                Polygon2d poly = ConverRouteToPoly(route);
                if (poly != null) polys.Add(poly);
            }
        }

        /// <summary>
        /// Converts routes and sorts the results into frames and holes. remove0Area (default 0)
        /// drops polygons whose absolute area is within tolerance of that value; null keeps all of
        /// them.
        /// </summary>
        internal static void ConvertRoutesToPolys(List<List<Line2dObj>> routes, List<Polygon2d> frames, List<Polygon2d> holes, double? remove0Area = 0)
        {
            if (routes.Count == 0) return;

            List<Polygon2d> polys = new List<Polygon2d>();
            ConvertRoutesToPolys(routes, polys);
            DetectHoleFrame(polys, frames, holes, remove0Area);
        }

        /// <summary>
        /// Sorts by absolute area, largest first. While the scope is open, each polygon's Data
        /// holds its absolute area, which is where PolyAreaCompareDescending reads it from.
        /// </summary>
        public static void SortbyAreaAbsDesc<T>(List<T> polys) where T : Polygon2dObj
        {
            if (polys.Count <= 1) return;
            using (ObjDataStore.StoreAndClearListData(polys, false))
            {
                for (int i = 0; i < polys.Count; i++)
                {
                    Polygon2dObj poly = polys[i];
                    double area = poly.SignedArea;
                    poly.Data = Math.Abs(area);
                }
                polys.Sort(PolyAreaCompareDescending);
            }
        }

        /// <summary>
        /// A positive signed area makes a frame and a negative one a hole. Both lists come out
        /// sorted by absolute area, largest first. Near-zero polygons are also removed from polys,
        /// and Data carries the absolute area for the comparer inside the scope.
        /// </summary>
        public static void DetectHoleFrame(List<Polygon2d> polys, List<Polygon2d> frames, List<Polygon2d> holes, double? remove0Area = 0)
        {
            using (ObjDataStore.StoreAndClearListData(polys, false))
            {
                for (int i = 0; i < polys.Count; i++)
                {
                    Polygon2d poly = polys[i];
                    double area = poly.SignedArea;
                    if (remove0Area != null && GeoMath.AreGeoLessOrEqual(Math.Abs(area), remove0Area.Value))
                    {
                        polys.RemoveAt(i);
                        i--;
                        continue;
                    }
                    if (area < 0) holes.Add(poly);
                    else frames.Add(poly);
                    poly.Data = Math.Abs(area);
                }
                holes.Sort(PolyAreaCompareDescending);
                frames.Sort(PolyAreaCompareDescending);
            }
        }

        /// <summary>
        /// Union of all frames minus union of all holes. Holes are reversed first so they can be
        /// unioned like frames.
        /// </summary>
        private static void MergeFramesAndHoles(List<Polygon2d> frames, List<Polygon2d> holes, List<Polygon2dObj> mergedPolys)
        {
            List<Polygon2dObj> frames1 = MergePolygons(frames, true, true, true);
            foreach (Polygon2d hole in holes) hole.ReverseDirection();
            List<Polygon2dObj> holes1 = MergePolygons(holes, true, true, true);

            Poly2dInfo merged = Poly2dInfo.GetPolyInfo(frames1) - Poly2dInfo.GetPolyInfo(holes1);
            merged.GetSourcePolygon2dObjs(mergedPolys);
        }

        /// <summary>
        /// Appends the frames to newPolys, then gives each hole to the first appended frame that
        /// strictly contains the midpoint of the hole's first line; frames are taken largest first.
        /// A plain Polygon2d becomes a Region2d when it gets its first hole. Holes are taken from
        /// the end of the list, so the smallest goes first. A hole inside no frame is dropped, and
        /// entries already in newPolys are not considered.
        /// </summary>
        public static void AddHolesToFrames(List<Polygon2d> frames, List<Polygon2d> holes, List<Polygon2dObj> newPolys)
        {
            if (frames.Count == 0) return;
            int startCount = newPolys.Count;
            for (int i = 0; i < frames.Count; i++ )
            {
                newPolys.Add(frames[i]);
            }
            while (holes.Count != 0)
            {
                Polygon2d hole = holes[holes.Count - 1];
                holes.RemoveAt(holes.Count - 1);
                if (hole.Lines.Count == 0) continue;
                for (int i = startCount; i < newPolys.Count; i++)
                {
                    Polygon2dObj baseObj = newPolys[i];
                    if (baseObj.Contains(hole.Lines[0].MidPoint) > 0)
                    {
                        Region2dObj rgn = baseObj as Region2dObj;
                        if (rgn == null)
                        {
                            rgn = Region2d.CreateDirect(baseObj as Polygon2d);
                            newPolys[i] = rgn;
                        }
                        rgn.AddHole(hole, false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Descending by the double stored in Data. Data must hold a boxed double, as set by
        /// SortbyAreaAbsDesc and DetectHoleFrame.
        /// </summary>
        internal static int PolyAreaCompareDescending(Polygon2dObj lhs, Polygon2dObj rhs)
        {
            double areaL = (double)lhs.Data;
            double areaR = (double)rhs.Data;
            if (areaL > areaR) return -1;
            else if (areaL < areaR) return 1;
            else return 0;
        }

        #region divide self-intersection

        /// <summary>
        /// Splits a self-intersecting outline into simple loops: build the intersection graph, then
        /// trace loops through it. Returns null when there is nothing to split or no loop is found.
        /// </summary>
        internal static List<List<Line2dObj>> DivideSelfIntersectionIntoRoutes(Poly2dInfo poly, bool divideCollide, bool copyLineData, bool useSourceLine)
        {
            List<IntersectionVertex> ivAll = null;
            if (!GetSelfIntersectionMap(poly, ref ivAll, divideCollide, useSourceLine)) return null;

            return DivideSelfIntersectionMap(poly, ivAll, copyLineData);
        }

        /// <summary>
        /// Builds the graph for DivideSelfIntersectionMap. ivAll starts with one vertex per polygon
        /// vertex: entry i is the From of line i, shared by lines i - 1 and i. Crossing vertices
        /// follow, and for overlapping lines, vertices at the overlap ends. Coinciding vertices
        /// along each line are merged, then each line gets directed paths between consecutive
        /// distinct vertices. Returns false for three or fewer lines or when there is no
        /// self-intersection.
        /// </summary>
        internal static bool GetSelfIntersectionMap(Poly2dInfo poly, ref List<IntersectionVertex> ivAll, bool divideCollide, bool useSourceLine)
        {
            // degenerated polygon
            if (poly.PolyLines.Count <= 3) return false;
            
            #region Create IntersectionVertex ivAll
            List<Intersection2d> intersections = new List<Intersection2d>();
            GeoApiLineSet.GetSelfIntersections(poly.PolyLines, intersections, LinePart.OnFrom | LinePart.InLine, divideCollide, divideCollide);
            if (intersections.Count == 0) return false;

            int cntVertex = poly.PolyLines.Count;   // vertex count == line seg count of polygon
            ivAll = new List<IntersectionVertex>(intersections.Count + cntVertex);

            // add polygon vertex
            for (int i = 0; i < poly.PolyLines.Count; i++)
            {
                Line2dObj line = poly.PolyLines[i];
                int prevLineIndex = poly.GetPrevLineIndex(i);
                IntersectionVertex iv = new IntersectionVertex();
                iv.sharedPoint = line.From;
                iv.sharedLines.Add(prevLineIndex);
                iv.sharedLines.Add(i);
                ivAll.Add(iv);
            }
            GeoApiLine.Point2dOnLine2dObjOrderCompare ptCmper = new GeoApiLine.Point2dOnLine2dObjOrderCompare(false);
            for (int i = 0; i < intersections.Count; i++)
            {
                Intersection2d inter = intersections[i];
                if (!inter.cross.IsCollided)
                {
                    IntersectionVertex iv = new IntersectionVertex();
                    iv.sharedPoint = inter.cross.point;
                    iv.sharedLines.Add(inter.indexLhs);
                    iv.sharedLines.Add(inter.indexRhs);
                    ivAll.Add(iv);
                }
                else
                {
                    Line2dObj lineLhs = poly.PolyLines[inter.indexLhs];
                    Line2dObj lineRhs = poly.PolyLines[inter.indexRhs];
                    ptCmper.LineObj = lineRhs;
                    // For an overlap, each line's start that lies on the other line becomes a
                    // vertex shared by both.
                    if (ptCmper.Contains(lineLhs.From, true))
                    {
                        IntersectionVertex iv1 = new IntersectionVertex();
                        iv1.sharedPoint = lineLhs.From;
                        iv1.sharedLines.Add(inter.indexLhs);
                        iv1.sharedLines.Add(inter.indexRhs);
                        ivAll.Add(iv1);
                    }
                    ptCmper.LineObj = lineLhs;
                    if (ptCmper.Contains(lineRhs.From, true))
                    {
                        IntersectionVertex iv2 = new IntersectionVertex();
                        iv2.sharedPoint = lineRhs.From;
                        iv2.sharedLines.Add(inter.indexLhs);
                        iv2.sharedLines.Add(inter.indexRhs);
                        ivAll.Add(iv2);
                    }
                }
            }

            List<IntersectionVertex> vertexOnLh = new List<IntersectionVertex>();
            IntersectionVertexOnLineBase2dOrderCompare ivCmper = new IntersectionVertexOnLineBase2dOrderCompare();
            // merge duplicated vertex
            for (int i = 0; i < poly.PolyLines.Count; i++)
            {
                // line i and line i + 1
                vertexOnLh.Clear();
                // Merging pass. The crossing vertices on line i are put in order along it, between
                // the line's start and end vertices; neighbours at the same point are merged into
                // the earlier one, and j-- checks the pair again after a removal.
                for (int j = cntVertex; j < ivAll.Count; j++) // skip polygon vertex
                {
                    IntersectionVertex iv = ivAll[j].MergedVertex;
                    if (iv.sharedLines.IndexOf(i) < 0) continue;
                    vertexOnLh.Add(iv);
                }
                if (vertexOnLh.Count > 1)
                {
                    Line2dObj lineLh = poly.PolyLines[i];
                    ivCmper.LineBase = lineLh;
                    vertexOnLh.Sort(ivCmper);
                }
                vertexOnLh.Insert(0, ivAll[i]);
                int i2 = poly.GetNextLineIndex(i);
                vertexOnLh.Add(ivAll[i2]);
                for (int j = 0; j < vertexOnLh.Count - 1; j++)
                {
                    int k = j + 1;
                    IntersectionVertex ivPrev = vertexOnLh[j];
                    IntersectionVertex ivTo = vertexOnLh[k];
                    if (ivPrev.sharedPoint == ivTo.sharedPoint)
                    {
                        ivTo.MergedVertex = ivPrev;
                        vertexOnLh.RemoveAt(k);
                        j--;
                    }
                }
            }
            #endregion
            #region Create IntersectionPath
            // Path pass. The distinct merged vertices on line i, including its end vertices, are
            // sorted along the line, and each is linked to the next by a path labelled with line
            // i. A line with no crossing has a single path, which reuses the source line when
            // useSourceLine is set.
            for (int i = 0; i < poly.PolyLines.Count; i++)
            {
                // line i and line i + 1
                vertexOnLh.Clear();
                for (int j = cntVertex; j < ivAll.Count; j++) // skip polygon vertex
                {
                    IntersectionVertex iv = ivAll[j].MergedVertex;
                    if (iv.sharedLines.IndexOf(i) >= 0 && vertexOnLh.IndexOf(iv) < 0)
                    {
                        vertexOnLh.Add(iv);
                    }
                }
                IntersectionVertex ivFirst = ivAll[i].MergedVertex;
                if (vertexOnLh.IndexOf(ivFirst) < 0) vertexOnLh.Insert(0, ivFirst);
                int i2 = poly.GetNextLineIndex(i);
                IntersectionVertex ivSecond = ivAll[i2].MergedVertex;
                if (vertexOnLh.IndexOf(ivSecond) < 0) vertexOnLh.Add(ivSecond);
                Line2dObj line = poly.PolyLines[i];
                if (vertexOnLh.Count > 2)
                {
                    ivCmper.LineBase = line;
                    vertexOnLh.Sort(ivCmper);
                }
                if (vertexOnLh.Count == 2)
                {
                    IntersectionVertex ivFrom = vertexOnLh[0];
                    IntersectionVertex ivTo = vertexOnLh[1];
                    IntersectionPath ip = new IntersectionPath();
                    ip.nextVertex = ivTo;
                    ip.onPolyLine = i;
                    if (useSourceLine) ip.subLine = line;
                    ivFrom.AddPath(ip);
                }
                else
                {
                    for (int j = 0; j < vertexOnLh.Count - 1; j++)
                    {
                        int k = j + 1;
                        IntersectionVertex ivPrev = vertexOnLh[j];
                        IntersectionVertex ivTo = vertexOnLh[k];
                        IntersectionPath ip = new IntersectionPath();
                        ip.nextVertex = ivTo;
                        ip.onPolyLine = i;

                        ivPrev.AddPath(ip);
                    }
                }
            }
            #endregion
            return true;
        }

        public static bool DivideSelfIntersection(Poly2dInfo poly, List<Polygon2d> frames, List<Polygon2d> holes, bool divideCollide, bool copyLineData = true, bool useSourceLine = false)
        {
            List<List<Line2dObj>> routes = DivideSelfIntersectionIntoRoutes(poly, divideCollide, copyLineData, useSourceLine);
            if (routes == null) return false;
            if (frames != null && holes != null) ConvertRoutesToPolys(routes, frames, holes);
            return true;
        }

        /// <summary>
        /// Divides a self-intersecting outline. With mergeFrames it merges the frames and subtracts
        /// the holes; otherwise it places the holes in the frames. It succeeds only when the total
        /// signed area in mergedPolys is within 1 of the original's, and polygons already in the
        /// list count toward that total.
        /// </summary>
        public static bool DivideSelfIntersection(Poly2dInfo poly, List<Polygon2dObj> mergedPolys, bool mergeFrames, bool divideCollide, bool copyLineData = true, bool useSourceLine = false)
        {
            List<Polygon2d> frames = new List<Polygon2d>();
            List<Polygon2d> holes = new List<Polygon2d>();
            if (!DivideSelfIntersection(poly, frames, holes, divideCollide, copyLineData, useSourceLine)) return false;
            if (frames.Count == 0) return false;

            if (mergeFrames)
            {
                MergeFramesAndHoles(frames, holes, mergedPolys);
            }
            else
            {
                AddHolesToFrames(frames, holes, mergedPolys);
            }

            double areaMerged = 0;
            foreach (Polygon2dObj poly1 in mergedPolys) areaMerged += poly1.SignedArea;
            return Math.Abs(poly.SignedArea - areaMerged) < 1;
        }

        /// <summary>
        /// Tries to trace one loop from every vertex in ivAll. Paths already used by a loop are
        /// skipped, so each directed path ends up in at most one route. Routes of fewer than two
        /// lines are discarded.
        /// </summary>
        internal static List<List<Line2dObj>> DivideSelfIntersectionMap(Poly2dInfo poly, List<IntersectionVertex> ivAll, bool copyLineData)
        {
            List<List<Line2dObj>> routes = null;
            #region Create OutBoundRoutes
            for (int i = 0; i < ivAll.Count; i++)
            {
                List<Line2dObj> route = new List<Line2dObj>();
                IntersectionVertex iv = ivAll[i];
                // The guard counter starts again from zero for each start vertex.
                CountAddSubLineToRoute = 0;
                if (!AddSubLineToRoute(poly, iv, iv, null, -1, route, copyLineData)) continue;

                // route count 0 or 1(invalid self intersection) continue
                if (route.Count < 2) continue;

                if (routes == null) routes = new List<List<Line2dObj>>();
                routes.Add(route);
            }
            #endregion

            return routes;
        }

        /// <summary>
        /// Per-thread count of AddSubLineToRoute calls for the current start vertex. The trace
        /// gives up after PolyLineCount × 1000 calls.
        /// </summary>
        [ThreadStatic]
        internal static long CountAddSubLineToRoute;// to avoid infinite loop
        /// <summary>
        /// Depth-first trace of a loop back to ivStart. Called with pathToAdd null, it expands
        /// ivFrom: the processing flag blocks vertices already on the current path, and unused
        /// outgoing paths are tried, with the path that continues along the line just arrived on
        /// kept for last. Called with a path, it appends that path's sub-line (built once and
        /// cached on the path), marks the path used and goes on from its end, undoing both on
        /// failure.
        /// </summary>
        internal static bool AddSubLineToRoute(Poly2dInfo poly, IntersectionVertex ivStart, IntersectionVertex ivFrom, IntersectionPath pathToAdd, int prevAddedLine, List<Line2dObj> route, bool copyLineData)
        {
            CountAddSubLineToRoute++;
            if (CountAddSubLineToRoute > poly.PolyLineCount * 1000) return false;

            if (pathToAdd == null)
            {
                if (ivFrom.processing) return false;
                ivFrom.processing = true;

                IntersectionPath pathAsIs = null;
                for (int i = 0; ivFrom.Pathes != null && i < ivFrom.Pathes.Count; i++)
                {
                    IntersectionPath path = ivFrom.Pathes[i];
                    if (path.inRouteFrom != null) continue;

                    // skip going a wrong route
                    // (等于是精细化的轮廓线串联)
                    if (path.onPolyLine == prevAddedLine)
                    {
                        // 如果所有路径都不走则需走此路径，这样兼容多重相交的情况
                        pathAsIs = path;
                        continue;
                    }

                    if (AddSubLineToRoute(poly, ivStart, ivFrom, path, prevAddedLine, route, copyLineData))
                    {
                        ivFrom.processing = false;
                        return true;
                    }
                }
                if (pathAsIs != null)
                {
                    if (AddSubLineToRoute(poly, ivStart, ivFrom, pathAsIs, prevAddedLine, route, copyLineData))
                    {
                        ivFrom.processing = false;
                        return true;
                    }
                }

                ivFrom.processing = false;
                return false;
            }


            Line2dObj subline = pathToAdd.subLine;
            if (subline == null)
            {
                Line2dObj line = poly.PolyLines[pathToAdd.onPolyLine];
                subline = GeoApiLine.GetSubRoute(line
                    , ivFrom.sharedPoint
                    , pathToAdd.nextVertex.sharedPoint);
                if (copyLineData) subline.Data = line.Data;
                pathToAdd.subLine = subline;
            }
            route.Add(subline);
            pathToAdd.inRouteFrom = ivStart;

            // if end Vertex equal to start Vertex then return true
            if (pathToAdd.nextVertex == ivStart) return true;

            if (AddSubLineToRoute(poly, ivStart, pathToAdd.nextVertex, null, pathToAdd.onPolyLine, route, copyLineData)) 
            {
                return true;
            }
            pathToAdd.inRouteFrom = null;
            route.RemoveAt(route.Count - 1);
            return false;
        }

        /// <summary>
        /// Graph vertex. MergedVertex follows _mergedVertex links to the representative, and Pathes
        /// and AddPath always use the representative's list. Setting MergedVertex links this
        /// vertex's representative to the value's representative. It also moves sharedLines there
        /// without duplicates and clears the old list.
        /// </summary>
        internal class IntersectionVertex
        {
            public Point2d sharedPoint;
            private List<IntersectionPath> _pathes = null;

            public List<IntersectionPath> Pathes { get { return MergedVertex._pathes; } }

            public void AddPath(IntersectionPath path)
            {
                IntersectionVertex iv = MergedVertex;
                if (iv._pathes == null) iv._pathes = new List<IntersectionPath>();
                iv._pathes.Add(path);
            }

            private IntersectionVertex _mergedVertex = null;
            public IntersectionVertex MergedVertex
            {
                get { return _mergedVertex == null ? this : _mergedVertex.MergedVertex; }
                set
                {
                    IntersectionVertex newOne = value.MergedVertex;
                    IntersectionVertex thisOne = MergedVertex;
                    if (newOne == thisOne) return;

                    thisOne._mergedVertex = newOne;
                    for (int i = 0; i < thisOne.sharedLines.Count; i++)
                    {
                        int lineIndex = thisOne.sharedLines[i];
                        if (newOne.sharedLines.IndexOf(lineIndex) < 0) newOne.sharedLines.Add(lineIndex);
                    }
                    thisOne.sharedLines.Clear();
                }
            }
            /// <summary>
            /// Indices of the polygon lines passing through sharedPoint.
            /// </summary>
            public List<int> sharedLines = new List<int>();
            public bool processing = false;
        }

        /// <summary>
        /// Directed edge of the graph, running along polygon line onPolyLine to nextVertex.
        /// inRouteFrom is the start vertex of the loop that uses it, and null while the edge is
        /// free. subLine caches its geometry.
        /// </summary>
        internal class IntersectionPath
        {
            public IntersectionVertex nextVertex = null;
            public IntersectionVertex inRouteFrom = null;
            public Line2dObj subLine = null;
            public int onPolyLine = -1;
        }

        /// <summary>
        /// Orders vertices by the position of sharedPoint along LineBase; LineBase must be set
        /// before sorting.
        /// </summary>
        internal class IntersectionVertexOnLineBase2dOrderCompare : IComparer<IntersectionVertex>
        {
            public Line2dObj LineBase
            {
                set
                {
                    _ptCmper.LineObj = value;
                }
            }

            public int Compare(IntersectionVertex vertex1, IntersectionVertex vertex2)
            {
                return _ptCmper.Compare(vertex1.sharedPoint, vertex2.sharedPoint);
            }
            private GeoApiLine.Point2dOnLine2dObjOrderCompare _ptCmper = new GeoApiLine.Point2dOnLine2dObjOrderCompare(false);
        }
        #endregion


        #region polygon clone 
        public static Polygon2d ClonePolygon(this Polygon2dObj poly, bool copyLineData = false)
        {
            return new Polygon2d(poly, copyLineData);
        }

        public static Region2d CloneRegion(Region2dObj rgn, bool copyLineData)
        {
            Region2d ret = new Region2d(new Polygon2d(rgn.Frame, copyLineData), true);
            for (int i = 0; i < rgn.HoleCount; i++)
            {
                ret.AddHole(new Polygon2d(rgn.GetHole(i), copyLineData), false);
            }
            return ret;
        }

        /// <summary>
        /// Solid polygons are cloned as Polygon2d. Any other type is cloned as a region, frame and
        /// holes.
        /// </summary>
        public static Polygon2dObj ClonePolygonOrRegion(this Polygon2dObj poly, bool copyLineData = false)
        {
            if (poly.PolyType == PolyType.Solid)
            {
                return ClonePolygon(poly, copyLineData);
            }
            return CloneRegion(poly as Region2dObj, copyLineData);
        }
        #endregion
        #region divide polygon or region into 2

        /// <summary>
        /// Cuts rgn with a line through pt in direction ang. poly2 is set only when the cut-off
        /// part is a single polygon.
        /// </summary>
        public static bool GetSplittedRegion(this Polygon2dObj rgn, Point2d pt, Angle ang, out Polygon2dObj poly1, out Polygon2dObj poly2, IList<IList<Line2dObj>> divideRoutes)
        {
            poly2 = null;
            Poly2dInfo poly2Info = null;
            if (!GetDivideRegion(rgn, pt, ang, out poly1, out poly2Info, divideRoutes)) return false;
            
            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            poly2Info.GetSourcePolygon2dObjs(polys);
            if (polys.Count != 1) return false;
            poly2 = polys[0];

            return true;
        }

        /// <summary>
        /// Builds a test line in direction ang through pt, spanning rgn's projection on ang plus 1
        /// at each end. It clips the line to the frame (holes ignored) and divides rgn with the
        /// clipped piece that contains pt, found by comparing positions along the test line.
        /// </summary>
        public static bool GetDivideRegion(this Polygon2dObj rgn, Point2d pt, Angle ang, out Polygon2dObj poly1, out Poly2dInfo poly2, IList<IList<Line2dObj>> divideRoutes)
        {
            poly1 = null;
            poly2 = null;
            divideRoutes.Clear();
            if (rgn == null) return false;

            Angle angUp = ang;
            Angle angLeft = angUp.LeftAngle;
            Vector2d vecUp = (Vector2d)angUp;
            Vector2d vecLeft = (Vector2d)angLeft;
            Interval up = rgn.Project(angUp);
            double left = pt.Project(angLeft);

            // ptBottom combines a coordinate along ang, 1 below the region's extent, with pt's
            // coordinate across ang. The test line therefore passes through pt and starts below
            // the region.
            Point2d ptBottom = new Point2d();
            ptBottom += vecUp * (up.Min - 1);
            ptBottom += vecLeft * left;

            Point2d ptTop = ptBottom;
            ptTop += vecUp * (up.Length + 1);

            Line2d testLine = new Line2d(ptBottom, ptTop);
            List<IList<Line2dObj>> basisRoutes = new List<IList<Line2dObj>>();
            List<Line2dObj> basisLines = new List<Line2dObj>();
            basisLines.Add(testLine);
            basisRoutes.Add(basisLines);

            List<IList<Line2dObj>> retRoutes = new List<IList<Line2dObj>>();
            Polygon2dObj outline = rgn;
            if (rgn is Region2dObj) outline = (rgn as Region2dObj).Frame;
            GetSplitRoutesInRgn(outline, basisRoutes, retRoutes, false);
            if (retRoutes.Count == 0) return false;

            Line2dObj key = null;
            GeoApiLine.Point2dOnLine2dObjOrderCompare ptOnLineCmper = new GeoApiLine.Point2dOnLine2dObjOrderCompare(true);
            ptOnLineCmper.LineObj = testLine;
            foreach (IList<Line2dObj> lines in retRoutes)
            {
                foreach (Line2dObj line in lines)
                {
                    if (ptOnLineCmper.Compare(pt, line.From) >= 0 && ptOnLineCmper.Compare(pt, line.To) <= 0)
                    {
                        key = line;
                        break;
                    }
                }
                if (key != null) break;
            }
            if (key == null) return false;


            List<Line2dObj> splitRoute = new List<Line2dObj>();
            splitRoute.Add(key);
            List<IList<Line2dObj>> splitRoutes = new List<IList<Line2dObj>>();
            splitRoutes.Add(splitRoute);
            return GetDivideRegion(rgn, splitRoutes, false, out poly1, out poly2, divideRoutes);
        }

        public static bool GetSplittedRegion(this Polygon2dObj rgn, IList<IList<Line2dObj>> splitRoutes, bool copyLineData, out Polygon2dObj poly1, out Polygon2dObj poly2)
        {
            poly2 = null;
            Poly2dInfo poly2Info = null;
            if (!GetDivideRegion(rgn, splitRoutes, copyLineData, out poly1, out poly2Info)) return false;

            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            poly2Info.GetSourcePolygon2dObjs(polys);
            if (polys.Count != 1) return false;
            poly2 = polys[0];

            return true;
        }

        /// <summary>
        /// Wrapper that discards the divide routes.
        /// </summary>
        public static bool GetDivideRegion(this Polygon2dObj rgn, IList<IList<Line2dObj>> splitRoutes, bool copyLineData, out Polygon2dObj poly1, out Poly2dInfo poly2, bool allowSelfSplit = false)
        {
            List<IList<Line2dObj>> divideRoutes = new List<IList<Line2dObj>>();
            return GetDivideRegion(rgn, splitRoutes, copyLineData, out poly1, out poly2, divideRoutes, allowSelfSplit);
        }

        public static bool GetSplittedRegion(this Polygon2dObj rgn, IList<IList<Line2dObj>> splitRoutes, bool copyLineData, out Polygon2dObj poly1, out Polygon2dObj poly2, IList<IList<Line2dObj>> divideRoutes)
        {
            poly2 = null;
            Poly2dInfo poly2Info = null;
            if (!GetDivideRegion(rgn, splitRoutes, copyLineData, out poly1, out poly2Info, divideRoutes)) return false;

            List<Polygon2dObj> polys = new List<Polygon2dObj>();
            poly2Info.GetSourcePolygon2dObjs(polys);
            if (polys.Count != 1) return false;
            poly2 = polys[0];

            return true;
        }

        /// <summary>
        /// lots of logic things depend on that (poly1 != poly2) <-> (poly1.SignedArea * poly2.SignedArea >= 0)
        /// </summary>
        public static bool GetDivideRegion(this Polygon2dObj rgn, IList<IList<Line2dObj>> splitRoutes, bool copyLineData, out Polygon2dObj poly1, out Poly2dInfo poly2, IList<IList<Line2dObj>> divideRoutes, bool allowSelfSplit = false)
        {
            poly1 = null;
            poly2 = null;
            divideRoutes.Clear();
            if (rgn == null || splitRoutes == null || splitRoutes.Count == 0) return false;

            List<IList<Line2dObj>> splitRoutesInRgn = new List<IList<Line2dObj>>();
            GetSplitRoutesInRgn(rgn, splitRoutes, splitRoutesInRgn, copyLineData);
            if (splitRoutesInRgn.Count == 0) return false;

            List<Polygon2dObj> splitPolysLeft = new List<Polygon2dObj>();
            Polygon2dObj pieceToCut = rgn;
            for (int i = 0; i < splitRoutesInRgn.Count; i++)
            {
                Polygon2dObj ret1, ret2;
                List<Line2dObj> divide;
                if (!GetSplittedRegion(pieceToCut, splitRoutesInRgn[i], copyLineData, out divide, out ret1, out ret2)) continue;
                divideRoutes.Add(divide);
                pieceToCut = ret1;
                poly1 = ret1;
                if (ret1 != ret2 && ret2 != null) splitPolysLeft.Add(ret2);
            }

            if (poly1 == null) return false;
            if (splitPolysLeft.Count == 0 && ! allowSelfSplit) return false;

            if (splitPolysLeft.Count == 1) poly2 = splitPolysLeft[0].PolyInfo;
            else
            {
                poly2 = Poly2dInfo.GetPolyInfo(splitPolysLeft);
                double areaBasic = rgn.SignedArea;
                double areaSum = poly1.SignedArea + poly2.SignedArea;
                if (!GeoMath.AreGeoEqual(areaBasic, areaSum, Math.Max(areaBasic, areaSum) / 20)) return false;
            }
            return true;
        }
 
        /// <summary>
        /// Cuts rgn with one route whose first line has its midpoint strictly inside. A closed
        /// route is handled by booleans. Otherwise the route is extended to the boundary at both
        /// ends and trimmed to divideRoute between the exits. If both exits lie on the same loop of
        /// rgn, two outlines result: the cut plus the boundary from the second exit back to the
        /// first, and the reversed cut plus the boundary the other way. If the exits lie on
        /// different loops, the cut joins them into one outline.
        /// </summary>
        public static bool GetSplittedRegion(this Polygon2dObj rgn, IList<Line2dObj> splitRoute, bool copyLineData, out List<Line2dObj> divideRoute, out Polygon2dObj lhs, out Polygon2dObj rhs)
        {
            divideRoute = null;
            lhs = null;
            rhs = null;

            if (rgn == null || splitRoute == null || splitRoute.Count == 0) return false;
            Poly2dInfo rgnInfo = rgn.PolyInfo;
            if (ContainsPoint(rgnInfo, splitRoute[0].MidPoint) <= 0)
                return false;

            if (GeoApiLineSet.DetectIsClosed(splitRoute))
                return GetSplitedRegionForClosedLines(rgn, splitRoute, out lhs, out rhs, copyLineData);

            Intersection2d inter0, inter1;
            if (! GetBreakOutPoints(rgnInfo, splitRoute, out inter0, out inter1))
            {
                LogGeo.LogWarn("GeoApiPoly.GetSplitedRegion failed to GetBreakOutPoints");
                return false;
            }

            List<Line2dObj> routeTotal = new List<Line2dObj>();

            divideRoute = GetSplitLineRoute(rgnInfo, splitRoute, ref inter0, ref inter1, copyLineData);
            routeTotal.AddRange(divideRoute);

            Polygon2dObj poly0 = null;
            Polygon2dObj poly1 = null;
            Line2dObj line0 = rgnInfo.GetPolyLine(inter0.indexLhs, ref poly0);
            Line2dObj line1 = rgnInfo.GetPolyLine(inter1.indexLhs, ref poly1);
            if (poly0 == poly1)
            {
                List<Line2dObj> route1 = new List<Line2dObj>(routeTotal.Count);
                foreach (Line2dObj line in routeTotal)
                {
                    Line2dObj ln = GeoApiLine.CloneAsLine2dArc2d(line);
                    ln.Data = line.Data;
                    route1.Add(ln);
                }
                GeoApiLineSet.ReverseDirection(route1);
                routeTotal.AddRange(GetRgnLineSplitRoute(rgnInfo, inter1, inter0, false, copyLineData));
                GeoApiLineSet.Remove0Lines(routeTotal, GeoMath.GEO_LEN_TOLERANCE);

                route1.AddRange(GetRgnLineSplitRoute(rgnInfo, inter0, inter1, true, copyLineData));
                GeoApiLineSet.Remove0Lines(route1, GeoMath.GEO_LEN_TOLERANCE);

                // An outline that crosses itself rejects the cut.
                if (GeoApiLineSet.GetSelfIntersections(routeTotal, null, LinePart.InLine, false, false)) return false;
                lhs = GetSplitedRgnFromConnectedLines(rgn, poly0, poly1, routeTotal, copyLineData);
                rhs = GetSplitedRgnFromConnectedLines(rgn, poly0, poly1, route1, copyLineData);
            }
            else
            {
                // Different loops, such as the frame and a hole: the outline is the cut, the loop
                // at the second exit, the reversed cut, then the loop at the first exit. lhs and
                // rhs are the same object.
                List<Line2dObj> tmp = GetRgnLineSplitRoute(rgnInfo, inter1, copyLineData);
                routeTotal.AddRange(tmp);

                List<Line2dObj> divideRouteReverted = GeoApiLineSet.CloneAsLine2dArc2d(divideRoute, false);
                GeoApiLineSet.ReverseDirection(divideRouteReverted);
                routeTotal.AddRange(divideRouteReverted);

                tmp = GetRgnLineSplitRoute(rgnInfo, inter0, copyLineData);
                routeTotal.AddRange(tmp);
                if (GeoApiLineSet.GetSelfIntersections(routeTotal, null, LinePart.InLine, false, false)) return false;

                lhs = GetSplitedRgnFromConnectedLines(rgn, poly0, poly1, routeTotal, copyLineData);
                rhs = lhs;
            }

            if (lhs == null || rhs == null) return false;

            bool outerChanged = false;
            // Inside this scope the cut's lines have Data referring to themselves. After hole
            // subtraction, the new outline's lines that come from the cut can be recognised, and
            // divideRoute is rebuilt from them with their own Data.
            using (ObjDataStore.StoreAndClearListData(divideRoute, true))
            {
                // frame contains holes, need to remove overlapped parts
                bool bSamePoly = (lhs == rhs);
                // Holes of rgn not touched by the cut are subtracted from each part. If the outer
                // part's outline changes, divideRoute is rebuilt.
                Polygon2dObj newLhs = SubtractHolesFromSplittedRegion(
                    rgn as Region2dObj, lhs, poly0, poly1, true);
                if (newLhs != lhs)
                {
                    lhs = newLhs;
                    outerChanged = true;
                }
                if (! bSamePoly)
                    rhs = SubtractHolesFromSplittedRegion((rgn as Region2dObj), rhs, poly0, poly1, true);
                else
                    rhs = lhs;
            }
            if (outerChanged)
            {
                List<Line2dObj> newLines = new List<Line2dObj>();
                foreach (Line2dObj line in lhs.PolyInfo.PolyLines)
                {
                    Line2dObj cacheLine = line.Data as Line2dObj;
                    if (cacheLine != null && divideRoute.Contains(cacheLine))
                    {
                        line.Data = cacheLine.Data;
                        newLines.Add(line);
                    }
                }
                divideRoute.Clear();
                divideRoute.AddRange(newLines);
            }
            // Distinct parts must not overlap: an intersection area above 5 rejects both.
            if (lhs != rhs)
            {
                List<Polygon2dObj> overlaps = GPCS.polygon_clip(lhs.PolyInfo, rhs.PolyInfo, true, true);
                if (overlaps != null)
                {
                    double localTotalArea = 0;
                    foreach (Polygon2dObj poly in overlaps) localTotalArea += poly.SignedArea;
                    if (localTotalArea > 5)
                    {
                        lhs = null;
                        rhs = null;
                    }
                }
            }
            return lhs != null && rhs != null;
        }

        #region subtract divided region with additional holes from src rgn
        /// <summary>
        /// Subtracts from splitted every hole of srcRgn other than the loops the cut ran between,
        /// using an anticlockwise clone of the hole. A subtraction is taken only when it gives
        /// exactly one polygon.
        /// </summary>
        private static Polygon2dObj SubtractHolesFromSplittedRegion(Region2dObj srcRgn, Polygon2dObj splitted, Polygon2dObj srcPoly1, Polygon2dObj srcPoly2, bool copyLineData)
        {
            if (srcRgn == null || splitted == null) return splitted;

            List<Polygon2dObj> remained = new List<Polygon2dObj>();
            List<Polygon2dObj> newPolys = new List<Polygon2dObj>();
            for (int i = 0; i < srcRgn.HoleCount; i++)
            {
                Polygon2dObj hole = srcRgn.GetHole(i);
                if (srcPoly1 != null && srcPoly1 == hole
                    || srcPoly2 != null && srcPoly2 == hole
                    ) continue;
                remained.Clear();
                newPolys.Clear();
                Polygon2dObj holeClone = ClonePolygon(hole, copyLineData);
                holeClone.MakeAntiClockwise();
                GetBoolean(splitted.PolyInfo, holeClone.PolyInfo, remained, newPolys, false, true, copyLineData, false);
                if (newPolys.Count == 1)
                    splitted = newPolys[0];
            }
            return splitted;
        }
        #endregion

        /// <summary>
        /// Keeps the pieces of each continuous route that lie inside rgn and appends them as
        /// separate routes; routes that are not continuous are skipped. Without copyLineData, the
        /// pieces' Data is cleared.
        /// </summary>
        private static void GetSplitRoutesInRgn(Polygon2dObj rgn, IList<IList<Line2dObj>> srcRoutes, IList<IList<Line2dObj>> splitRoutes, bool copyLineData)
        {
            Poly2dInfo rgnInfo = rgn.PolyInfo;
            foreach (IList<Line2dObj> basisRoute in srcRoutes)
            {
                if (!GeoApiLineSet.DetectIsContinuous(basisRoute)) continue;
                // use connected line to calc if the region is split.
                ConnectedLinesPoly2dInfo basisPoly = new ConnectedLinesPoly2dInfo(basisRoute);
                List<List<Line2dObj>> lhs = new List<List<Line2dObj>>();
                List<List<Line2dObj>> piecesInRgn = new List<List<Line2dObj>>();
                using (ObjDataStore.StoreAndClearListData(basisPoly.PolyLines, true)) // each piece's Data is the route line it comes from
                {
                    GetRoutes(rgnInfo, basisPoly, true, true, lhs, piecesInRgn, true, false);
                    basisPoly.RemoveCloseLineFromRoute(piecesInRgn);
                }
                
                foreach (List<Line2dObj> piece in piecesInRgn)
                {
                    if (!copyLineData)
                    {
                        foreach (Line2dObj ln in piece) ln.Data = null;
                    }
                    splitRoutes.Add(piece);
                }
            }
        }

        /// <summary>
        /// Leaves retRgn unchanged when every self-intersection is at the ends of both lines.
        /// Otherwise it divides retRgn and picks one piece. With copyLineData, that is the piece
        /// holding the most lines whose Data matches Data in lines, with ties going to the larger
        /// signed area; without, it is the largest by absolute area. Returns null when the division
        /// gives nothing.
        /// </summary>
        private static Polygon2dObj ProcessSelfIntersect(Polygon2dObj retRgn, IList<Line2dObj> lines, bool divideCollide, bool copyLineData)
        {
            List<Intersection2d> inters = new List<Intersection2d>();
            if (!GeoApiLineSet.GetSelfIntersections(retRgn.PolyInfo.PolyLines, inters, LinePart.OnLine, divideCollide, divideCollide)) return retRgn;

            bool validSelfIntersection = true;
            foreach (Intersection2d inter in inters)
            {
                if (!(inter.cross.IsOnLhsEnd && inter.cross.IsOnRhsEnd))
                {
                    validSelfIntersection = false;
                    break;
                }
            }
            if (validSelfIntersection) return retRgn;

            List<Polygon2dObj> localRes = new List<Polygon2dObj>();
            DivideSelfIntersection(retRgn.PolyInfo, localRes, false, false, true);

            if (localRes.Count == 0)
            {
                LogGeo.LogWarn("GeoApiPoly.ProcessSelfIntersect divide failed.");
                return null;
            }

            if (copyLineData)
            {
                Dictionary<object, object> linesData = new Dictionary<object, object>();
                foreach (Line2dObj ln in lines) if (ln.Data != null) linesData[ln.Data] = null;
                int linesInPolys = 0;
                double area = 0;
                Polygon2dObj resPoly = null;
                foreach (Polygon2dObj poly in localRes)
                {
                    int linesInPoly = 0;
                    foreach (Line2dObj ln in poly.PolyInfo.PolyLines)
                        if (ln.Data != null && linesData.ContainsKey(ln.Data))
                            linesInPoly++;
                    if (linesInPoly > linesInPolys)
                    {
                        resPoly = poly;
                        linesInPolys = linesInPoly;
                        area = poly.SignedArea;
                    }
                    else if (linesInPoly == linesInPolys)
                    {
                        double areaCur = poly.SignedArea;
                        if (areaCur > area)
                        {
                            area = areaCur;
                            resPoly = poly;
                        }
                    }
                }
                return resPoly;
            }

            SortbyAreaAbsDesc(localRes);
            return localRes[0];
        }

        /// <summary>
        /// Closed cut: the loop is made anticlockwise, then rgn intersected with the loop and rgn
        /// minus the loop must each be one polygon. A clockwise input swaps which result becomes
        /// lhs, so the loop's orientation chooses the side.
        /// </summary>
        private static bool GetSplitedRegionForClosedLines(Polygon2dObj rgn, IList<Line2dObj> lines, out Polygon2dObj lhs, out Polygon2dObj rhs, bool copyLineData)
        {
            lhs = null;
            rhs = null;
            Polygon2d split = new Polygon2d();
            split.CreateDirect(lines);
            bool bCw = split.IsClockwise;
            List<Polygon2dObj> localRes0 = new List<Polygon2dObj>();
            List<Polygon2dObj> localRes1 = new List<Polygon2dObj>();
            if (bCw)
            {
                split.ReverseDirection();
            }
            Poly2dInfo splitPoly = split.PolyInfo;
            GetBoolean(rgn.PolyInfo, splitPoly, localRes0, localRes1, true, true, copyLineData);
            if (localRes1.Count != 1) return false;
            Polygon2dObj clonedRes0 = localRes1[0];
            localRes0.Clear();
            localRes1.Clear();
            GetBoolean(rgn.PolyInfo, splitPoly, localRes0, localRes1, false, true, copyLineData);
            if (localRes1.Count != 1) return false;
            Polygon2dObj clonedRes1 = localRes1[0];
            if (bCw)
            {
                lhs = clonedRes1;
                rhs = clonedRes0;
            }
            else
            {
                lhs = clonedRes0;
                rhs = clonedRes1;
            }
            return true;
        }

        /// <summary>
        /// Finds where the route leaves the region at each end: backward from the first line's
        /// start and forward from the last line's end. indexLhs is the region line hit and indexRhs
        /// the route line. The two hits are ordered by route line, so inter0 belongs to the start;
        /// for a one-line route both indices are 0 and the order is kept.
        /// </summary>
        public static bool GetBreakOutPoints(Poly2dInfo info, IList<Line2dObj> lines, out Intersection2d inter0, out Intersection2d inter1)
        {
            inter0 = new Intersection2d();
            inter1 = new Intersection2d();

            if (!(info != null && info.PolyLineCount != 0 && lines != null && lines.Count != 0))
                return false;

            List<Intersection2d> basisInters = new List<Intersection2d>();
            Intersection2d inter;
            Line2dObj line = lines[0];
            if (GetBreakOutIntersection(info, line, true, out inter))
            {
                inter.indexRhs = 0;
                basisInters.Insert(0, inter);
            }
            line = lines[lines.Count - 1];
            if (GetBreakOutIntersection(info, line, false, out inter))
            {
                inter.indexRhs = lines.Count - 1;
                basisInters.Add(inter);
            }
            if (basisInters.Count == 2)
            {
                if (basisInters[0].indexRhs != basisInters[1].indexRhs) 
                    basisInters.Sort(Intersection2d.CompareInterByRhsIndex);
                inter0 = basisInters[0];
                inter1 = basisInters[1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// The end must be inside or on the boundary. Candidates are hits between the region's
        /// lines and the route line's end or its extension beyond it. The one closest to that end
        /// wins; for the start a reversed clone is used, so the order runs outward. For two
        /// candidates at one point on different region lines, the boundary stretches between them
        /// are compared, and the candidate is taken when its stretch's rectangle strictly contains
        /// the other's.
        /// </summary>
        private static bool GetBreakOutIntersection(Poly2dInfo info, Line2dObj rhsLine, bool rhsReverse, out Intersection2d inter)
        {
            inter = new Intersection2d();

            if ((rhsReverse && info.Contains(rhsLine.From) < 0) ||
                (!rhsReverse && info.Contains(rhsLine.To) < 0))
                return false;

            List<Intersection2d> inters = new List<Intersection2d>();

            LinePart otherPart = rhsReverse ? LinePart.OnFrom | LinePart.ReversedExt : LinePart.OnTo | LinePart.Extension;
            IList<Line2dObj> lines = info.PolyLines;
            List<CrossPoint2d> crosses = new List<CrossPoint2d>();
            for (int i = 0; i < lines.Count; i++)
            {
                Line2dObj line = lines[i];
                line.Crosses(rhsLine, crosses, LinePart.OnLine, otherPart);
                while (crosses.Count > 0)
                {
                    Intersection2d newInter = new Intersection2d();
                    newInter.cross = crosses[crosses.Count - 1];
                    newInter.indexLhs = i;
                    newInter.indexRhs = 0;
                    inters.Add(newInter);
                    crosses.RemoveAt(crosses.Count - 1);
                }
            }

            if (inters.Count == 0) return false;

            GeoApiLine.Point2dOnLine2dObjOrderCompare comp = new GeoApiLine.Point2dOnLine2dObjOrderCompare(false);
            Line2dObj newline;
            if (rhsReverse)
            {
                newline = GeoApiLine.CloneAsLine2dArc2d(rhsLine);
                newline.ReverseDirection();
                comp.LineObj = newline;
            }
            else
            {
                comp.LineObj = rhsLine;
            }
            Intersection2d result = inters[0];
            for (int i = 1; i < inters.Count; i++)
            {
                Intersection2d curInter = inters[i];
                int cmp = comp.Compare(curInter.cross.point, result.cross.point);

                if (cmp > 0) continue;

                if (cmp < 0)
                {
                    result = curInter;
                    continue;
                }
                // two intersection at the same position, compare their range
                if (curInter.indexLhs == result.indexLhs) continue;

                List<Line2dObj> route1 = GetRgnLineSplitRoute(info, curInter, result, false, false);
                List<Line2dObj> route2 = GetRgnLineSplitRoute(info, result, curInter, false, false);
                if (route1.Count == 0 || route2.Count == 0) continue;

                Rect2d rc1 = route1[0].BoundingRect;
                foreach (Line2dObj ln in route1) rc1.ExpandToInclude(ln.BoundingRect);
                Rect2d rc2 = route2[0].BoundingRect;
                foreach (Line2dObj ln in route2) rc2.ExpandToInclude(ln.BoundingRect);
                if (rc1.Contains(rc2) > 0)
                    result = curInter;
            }
            inter = result;
            return true;
        }

        /// <summary>
        /// The part of the route between the two exits. For a single line it is the sub-route
        /// between the points. Otherwise it is the tail of the first line from inter0, clones of
        /// the lines in between, and the head of the last line up to inter1, each with its source
        /// Data when copyLineData is set.
        /// </summary>
        private static List<Line2dObj> GetSplitLineRoute(Poly2dInfo info, IList<Line2dObj> lines, ref Intersection2d inter0, ref Intersection2d inter1, bool copyLineData)
        {
            List<Line2dObj> ret = new List<Line2dObj>();
            if (inter0.indexRhs == inter1.indexRhs)
            {
                // 单折线情况
                Line2dObj ln = lines[inter0.indexRhs];
                Point2d pt1 = inter0.cross.point;
                Point2d pt2 = inter1.cross.point;
                Line2dObj newline = GeoApiLine.GetSubRoute(ln, pt1, pt2);
                if (copyLineData) newline.Data = lines[inter0.indexRhs].Data;
                ret.Add(newline);
                return ret;
            }

            Line2dObj line = lines[inter0.indexRhs];
            line = GeoApiLine.GetSubLine(line, inter0.cross.point, line.To);
            if (copyLineData) line.Data = lines[inter0.indexRhs].Data;
            ret.Add(line);
            for (int j = inter0.indexRhs + 1; j < inter1.indexRhs; j++ )
            {
                line = GeoApiLine.CloneAsLine2dArc2d(lines[j]);
                if (copyLineData) line.Data = lines[j].Data;
                ret.Add(line);
            }
            line = lines[inter1.indexRhs];
            line = GeoApiLine.GetSubLine(line, line.From, inter1.cross.point);
            if (copyLineData) line.Data = lines[inter1.indexRhs].Data;
            ret.Add(line);
            return ret;
        }

        /// <summary>
        /// Boundary from one exit to the other in the region's line order. If both lie on one line
        /// and the sub-route between them runs with that line, or the points coincide and revert is
        /// false, that sub-line alone is returned. Otherwise the result is the rest of the from
        /// line, whole lines around the loop, and the start of the to line up to its point; lines
        /// of other loops are skipped, because indices span every loop of the info.
        /// </summary>
        private static List<Line2dObj> GetRgnLineSplitRoute(Poly2dInfo info, Intersection2d from, Intersection2d to, bool revert, bool copyLineData)
        {
            #region same line as Collided with from intersection
            List<Line2dObj> ret = new List<Line2dObj>();
            if (from.indexLhs == to.indexLhs)
            {
                bool collideAtBoth = (from.cross.point == to.cross.point && !revert);
                Polygon2dObj polyTmp = null;
                Line2dObj line = info.GetPolyLine(from.indexLhs, ref polyTmp);
                Line2dObj subline = GeoApiLine.GetSubRoute(line, from.cross.point, to.cross.point);
                if (collideAtBoth || GeoApiLine.AreCollidedLineSameDirection(subline, line))
                {
                    if (copyLineData) subline.Data = line.Data;
                    ret.Add(subline);
                    return ret;
                }
            }
            #endregion

            #region Not Collided with from intersection

            Polygon2dObj parent = null;
            Line2dObj ln = info.GetPolyLine(from.indexLhs, ref parent);
            Line2dObj ln0 = GeoApiLine.GetSubLine(ln, from.cross.point, ln.To);
            if (copyLineData) ln0.Data = ln.Data;
            ret.Add(ln0);
            for (int i = (from.indexLhs + 1) % info.PolyLineCount;
                i != to.indexLhs;
                i = ((++i) < info.PolyLineCount) ? i : 0
                )
            {
                Polygon2dObj tmp = null;
                ln = info.GetPolyLine(i, ref tmp);
                if (parent != tmp) continue;
                
                ln0 = GeoApiLine.CloneAsLine2dArc2d(ln);
                if (copyLineData) ln0.Data = ln.Data;
                ret.Add(ln0);
            }
            // get required sub-line from from to next border or any valid end point
            ln = info.GetPolyLine(to.indexLhs, ref parent);
            ln0 = GeoApiLine.GetSubLine(ln, ln.From, to.cross.point);
            if (copyLineData) ln0.Data = ln.Data;
            ret.Add(ln0);

            return ret;
            #endregion
        }

        /// <summary>
        /// The whole loop, starting and ending at from: the rest of its line, every other line of
        /// the same loop, then that line's start up to the point.
        /// </summary>
        private static List<Line2dObj> GetRgnLineSplitRoute(Poly2dInfo info, Intersection2d from, bool copyLineData)
        {
            List<Line2dObj> ret = new List<Line2dObj>();

            #region Not Collided with from intersection

            Polygon2dObj parent = null;
            Line2dObj ln = info.GetPolyLine(from.indexLhs, ref parent);
            Line2dObj ln0 = GeoApiLine.GetSubLine(ln, from.cross.point, ln.To);
            if (copyLineData) ln0.Data = ln.Data;
            ret.Add(ln0);
            for (int i = (from.indexLhs + 1) % info.PolyLineCount;
                i != from.indexLhs;
                i = ((++i) < info.PolyLineCount) ? i : 0
                )
            {
                Polygon2dObj tmp = null;
                Line2dObj lnCur = info.GetPolyLine(i, ref tmp);
                if (parent != tmp) continue;
                
                ln0 = GeoApiLine.CloneAsLine2dArc2d(lnCur);
                if (copyLineData) ln0.Data = lnCur.Data;
                ret.Add(ln0);
            }
            // get required sub-line from from to next border or any valid end point
            ln0 = GeoApiLine.GetSubLine(ln, ln.From, from.cross.point);
            if (copyLineData) ln0.Data = ln.Data;
            ret.Add(ln0);

            return ret;
            #endregion
        }

        /// <summary>
        /// Turns a closed outline into a result part. An anticlockwise outline is a frame, and
        /// rgn's holes that it wholly contains, other than the cut loops, are added to it. A
        /// clockwise outline is a hole cut into rgn's frame; this requires rgn to be a region whose
        /// frame was not one of the cut loops, and the remaining contained holes are added as well.
        /// </summary>
        private static Polygon2dObj GetSplitedRgnFromConnectedLines(Polygon2dObj rgn, Polygon2dObj poly0, Polygon2dObj poly1, List<Line2dObj> connectedLines, bool copyLineData)
        {
            if (! GeoApiLineSet.DetectIsClosed(connectedLines, false) || connectedLines.Count < 3) 
            {
                LogGeo.LogWarn("GeoApiPoly.GetSplitedRgnFromConnectedLines abnormal connectedLines.");
                return null;
            }

            Polygon2d splittedPadding = new Polygon2d();
            splittedPadding.CreateDirect(connectedLines);
            Region2dObj rgnCast = rgn as Region2dObj;
            if (splittedPadding.IsAntiClockwise)
            {
                if (rgnCast == null) return splittedPadding;

                Region2d ret = Region2d.CreateDirect(splittedPadding);
                for (int i = 0; i < rgnCast.HoleCount; i++)
                {
                    Polygon2dObj hole = rgnCast.GetHole(i);
                    if (hole == poly0 || hole == poly1) continue;
                    if (ContainsWholePoly(ret.PolyInfo, hole.PolyInfo) <= 0) continue;
                    ret.AddHole(new Polygon2d(hole, copyLineData), false);
                }
                if (ret.HoleCount > 0) return ret;
                else return splittedPadding;
            }
            else
            {
                if (rgnCast == null || poly0 == rgn || poly1 == rgn)
                {
                    LogGeo.LogWarn("GeoApiPoly.GetSplitedRgnFromConnectedLines abnormal.");
                    return null;
                }
                Region2d ret = new Region2d(rgnCast.Frame, copyLineData);
                ret.AddHole(splittedPadding, false);
                for (int i = 0; i < rgnCast.HoleCount; i++)
                {
                    Polygon2dObj hole = rgnCast.GetHole(i);
                    if (hole == poly0 || hole == poly1) continue;
                    if (ContainsWholePoly(ret.PolyInfo, hole.PolyInfo) <= 0) continue;
                    ret.AddHole(new Polygon2d(hole, copyLineData), false);
                }
                return ret;
            }
        }
        #endregion

        #region 预定位置分布
        /// <summary>
        /// Picks a point well inside poly: grid points from scan lines, visited from the centre
        /// outward, keeping the one farthest from the boundary. A scan piece's ends are on the
        /// boundary, so a point nearer to them than the best distance so far cannot win, and the
        /// costlier DistanceSqr is skipped for it. With no scan lines or no points, the rectangle
        /// centre is returned.
        /// </summary>
        public static Point2d GetPointInPoly(Polygon2dObj poly, int cntScanLine)
        {
            Poly2dInfo info = poly.PolyInfo;
            if (cntScanLine <= 0) return info.BoundingRect.Center;

            List<Point2d> pts = new List<Point2d>();
            List<Line2dObj> lines = new List<Line2dObj>();
            GetPointsInPoly(info, cntScanLine, pts, lines);
            if (pts.Count == 0) return info.BoundingRect.Center;

            Point2d retPt = pts[0];
            double retDistSqr = poly.DistanceSqr(retPt);
            double retDisTolerance = 0.1;
            for (int i = 1; i < pts.Count; i++)
            {
                Point2d pt = pts[i];
                Line2dObj line = lines[i];
                // considering the area of stretch deformation of text
                double distEdgeSqr = Math.Min(pt.DistanceSqr(line.From), pt.DistanceSqr(line.To));
                if (GeoMath.AreGeoLess(distEdgeSqr, retDistSqr, retDisTolerance)) 
                    continue;

                double distPolySqr = poly.DistanceSqr(pt);
                if (GeoMath.AreGeoGreater(distPolySqr, retDistSqr, retDisTolerance))
                {
                    retDistSqr = distPolySqr;
                    retPt = pt;
                }
            }
            return retPt;
        }

        /// <summary>
        /// Grid of cntScanLine by cntScanLine candidates. x lies at (k + 1) / (cntScanLine + 1) of
        /// the rectangle width; y lies at the same fraction of the total inside length of that
        /// vertical. Example with 3: fractions 0.25, 0.5 and 0.75, visited in index order 1, 0, 2
        /// for X and 1, 2, 0 for Y. pts and onLines are filled in step.
        /// </summary>
        public static void GetPointsInPoly(Poly2dInfo info, int cntScanLine, List<Point2d> pts, List<Line2dObj> onLines)
        {
            List<int> indX = new List<int>();
            List<int> indY = new List<int>();
            for (int i = 0; i < cntScanLine; i++)
            {
                indX.Add(i);
                indY.Add(i);
            }
            indX.Sort(new RelCmper(cntScanLine, true));
            indY.Sort(new RelCmper(cntScanLine, false));

            for (int i = 0; i < indX.Count; i++)
            {
                double xRatio = ((double)(indX[i] + 1) / (cntScanLine + 1));

                List<Line2dObj> res = new List<Line2dObj>();
                GetVerticalScanLines(info, xRatio, res);

                for (int j = 0; j < indY.Count; j++)
                {
                    double yRatio = ((double)(indY[j] + 1) / (cntScanLine + 1));
    
                    Line2dObj onLine;
                    double? datum = GetAbsoluteY(yRatio, res, out onLine);
                    if (! datum.HasValue) continue;

                    double x = info.BoundingRect.Left + info.BoundingRect.Width * xRatio;
                    Point2d pt = new Point2d(x, datum.Value);

                    pts.Add(pt);
                    onLines.Add(onLine);
                }
            }
        }
        private static int CompareLineYPosAsc(Line2dObj lhs, Line2dObj rhs)
        {
            if (lhs.From.Y > rhs.From.Y) return 1;
            if (lhs.From.Y < rhs.From.Y) return -1;
            return 0;
        }

        /// <summary>
        /// 计算参考坐标
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="absPos"></param>
        /// <returns>不在边界内，为null</returns>
        public static Point2d? GetRelativePos(Poly2dInfo poly, Point2d absPos)
        {
            List<double> baseLines = new List<double>();
            baseLines.Add(absPos.X);
            Rect2d rcContain = poly.BoundingRect;
            Rect2d rcScan = rcContain;
            rcScan.Inflate(2);
            Polygon2d scan = GetScanPoly(baseLines, rcScan, true);

            List<List<Line2dObj>> lhs = new List<List<Line2dObj>>();
            List<List<Line2dObj>> rhs = new List<List<Line2dObj>>();
            GetRoutes(scan.PolyInfo, poly, true, true, lhs, rhs, false, false);

            List<Line2dObj> validScanLines = new List<Line2dObj>();
            for (int i = 0; i < lhs.Count; i++) validScanLines.AddRange(lhs[i]);

            if (validScanLines.Count == 0) return null;
            // Pieces are turned to point upward, judged by the first one, then sorted by start
            // height.
            if (validScanLines[0].From.Y > validScanLines[0].To.Y) 
                GeoApiLineSet.ReverseDirection(validScanLines);
            validScanLines.Sort(CompareLineYPosAsc);

            if (GeoMath.AreGeoLess(absPos.Y, validScanLines[0].From.Y)
            || GeoMath.AreGeoGreater(absPos.Y, validScanLines[validScanLines.Count - 1].To.Y)) return null;

            double lengthBelow = 0;
            double totalLength = 0;
            for (int i = 0; i < validScanLines.Count; i++)
            {
                Line2dObj ln = validScanLines[i];
                totalLength += ln.Length;
                if (GeoMath.AreGeoLess(ln.To.Y, absPos.Y))
                {
                    lengthBelow += ln.Length;
                }
                else if (GeoMath.AreGeoLess(ln.From.Y, absPos.Y))
                {
                    lengthBelow += absPos.Y - ln.From.Y;
                }
            }

            double relPosX = (absPos.X - rcContain.Left) / rcContain.Width;
            double relPosY = lengthBelow / totalLength;
            if (GeoMath.AreGeoLess(relPosX, 0) || GeoMath.AreGeoGreater(relPosX, 1) || !GeoMath.IsFinite(relPosX) || GeoMath.AreGeoLess(relPosY, 0) || GeoMath.AreGeoGreater(relPosY, 1) || !GeoMath.IsFinite(relPosY)) 
                return null;
            return new Point2d(relPosX, relPosY);
        }

        /// <summary>
        /// Inverse of GetRelativePos: take the vertical at relPos.X, then the height at relPos.Y of
        /// its inside length. Returns null for ratios outside [0, 1] or results outside the
        /// rectangle.
        /// </summary>
        public static Point2d? GetAbsolutePos(this Poly2dInfo poly, Point2d relPos)
        {
            if (GeoMath.AreGeoLess(relPos.X, 0) || GeoMath.AreGeoGreater(relPos.X, 1) || !GeoMath.IsFinite(relPos.X)
                || GeoMath.AreGeoLess(relPos.Y, 0) || GeoMath.AreGeoGreater(relPos.Y, 1) || !GeoMath.IsFinite(relPos.Y))
                return null;

            List<Line2dObj> scanLines = new List<Line2dObj>();
            GetVerticalScanLines(poly, relPos.X, scanLines);

            Line2dObj ln;
            double? datum = GetAbsoluteY(relPos.Y, scanLines, out ln);
            if (datum == null) return null;

            Rect2d rcContain = poly.BoundingRect;
            double posX = rcContain.Left + rcContain.Width * relPos.X;
            if (GeoMath.AreGeoLess(posX, rcContain.Left) || GeoMath.AreGeoGreater(posX, rcContain.Right) || !GeoMath.IsFinite(posX)
                || GeoMath.AreGeoLess(datum.Value, rcContain.Bottom) || GeoMath.AreGeoGreater(datum.Value, rcContain.Top) || !GeoMath.IsFinite(datum.Value)
                ) return null;
            return new Point2d(posX, datum.Value);
        }

        /// <summary>
        /// Walks the pieces from the lowest up, subtracting each length from the target length
        /// until the target falls within a piece. Example: pieces from y 0 to 2 and 5 to 9 with
        /// relY 0.5 give a target of 3 out of 6; 1 is left after the first piece, so y = 5 + 1 = 6.
        /// </summary>
        private static double? GetAbsoluteY(double relY, List<Line2dObj> scanLines, out Line2dObj online)
        {
            online = null;
            if (scanLines.Count == 0) return null;
            if (scanLines[0].From.Y > scanLines[0].To.Y) GeoApiLineSet.ReverseDirection(scanLines);
            scanLines.Sort(CompareLineYPosAsc);

            double total = GeoApiLineSet.GetLinesLength(scanLines);
            double fromTopTotal = total * relY;

            double? absY = null;
            for (int i = 0; i < scanLines.Count; i++)
            {
                Line2dObj ln = scanLines[i];
                double length = ln.Length;
                double fromTopToLnTop = fromTopTotal - length;
                if (GeoMath.AreGeoLessOrEqual(fromTopToLnTop, 0))
                {
                    absY = ln.From.Y + fromTopTotal;
                    online = ln;
                    break;
                }
                fromTopTotal = fromTopToLnTop;
            }
            return absY;
        }

        /// <summary>
        /// Inside pieces of the vertical at xRatio of the width. The scan polygon uses the
        /// rectangle inflated by 2; with one position, GetScanPoly adds the right edge, which lies
        /// outside poly and adds no piece.
        /// </summary>
        public static void GetVerticalScanLines(Poly2dInfo poly, double xRatio, List<Line2dObj> scanLines)
        {
            if (xRatio < 0 || xRatio > 1) return;

            Rect2d rcContain = poly.BoundingRect;
            List<double> baseLines = new List<double>();
            double x = rcContain.Left + rcContain.Width * xRatio;
            baseLines.Add(x);
            Rect2d rcScan = rcContain;
            rcScan.Inflate(2);
            Polygon2d scan = GetScanPoly(baseLines, rcScan, true);

            List<List<Line2dObj>> lhs = new List<List<Line2dObj>>();
            List<List<Line2dObj>> rhs = new List<List<Line2dObj>>();
            GetRoutes(scan.PolyInfo, poly, true, true, lhs, rhs, false, false);

            for (int i = 0; i < lhs.Count; i++) scanLines.AddRange(lhs[i]);
        }

        /// <summary>
        /// Orders indices from the centre outward: |cnt - 1 - 2k| is twice the distance from the
        /// middle index. Ties go to the lower index for X and to the higher index for Y.
        /// </summary>
        private class RelCmper : IComparer<int>
        {
            private int _cnt;
            private bool _isX;

            public RelCmper(int cnt, bool isX)
            {
                _cnt = cnt;
                _isX = isX;
            }

            public int Compare(int lhs, int rhs)
            {
                int distLhs = Math.Abs(_cnt - 1 - lhs * 2);
                int distRhs = Math.Abs(_cnt - 1 - rhs * 2);
                if (distLhs < distRhs) return -1;
                if (distLhs > distRhs) return 1;
                if (_isX)
                {
                    if (lhs < rhs) return -1;
                    if (lhs > rhs) return 1;
                    return 0;
                }
                if (lhs < rhs) return 1;
                if (lhs > rhs) return -1;
                return 0;
            }
        }
        #endregion

        #region scale detect

        public static bool AreCongruent(Polygon2dObj lhs, Polygon2dObj rhs, bool normalize = true)
        {
            return GetSimilarityRatio(lhs, rhs, normalize, 1).HasValue;
        }
        /// <summary>
        /// Returns the scale factor lhs/rhs when the outlines have the same hole count and line
        /// count, equal X and Y scales of their rectangles, and every vertex and arc midpoint,
        /// measured from the rectangle's bottom-left, scaled by that factor; otherwise null. Lines
        /// are paired in order, and normalize makes both start at their leftmost, then lowest,
        /// vertex. Example: 20 by 10 against 10 by 5 gives 2.
        /// </summary>
        public static double? GetSimilarityRatio(Polygon2dObj lhs, Polygon2dObj rhs, bool normalize = true, double? require = null)
        {
            if (lhs == null || rhs == null) return null;
            Region2dObj rgn1 = lhs as Region2dObj;
            Region2dObj rgn2 = rhs as Region2dObj;
            int holeCount1 = rgn1 == null ? 0 : rgn1.HoleCount;
            int holeCount2 = rgn2 == null ? 0 : rgn2.HoleCount;
            if (holeCount1 != holeCount2) return null;

            if (normalize) lhs = NormalizePolygonOrRgn(lhs, false);
            if (normalize) rhs = NormalizePolygonOrRgn(rhs, false);

            Poly2dInfo poly1 = lhs.PolyInfo;
            Poly2dInfo poly2 = rhs.PolyInfo;
            if (poly1.PolyLineCount != poly2.PolyLineCount || poly1.PolyLineCount == 0) return null;
            Rect2d rc1 = poly1.BoundingRect;
            Rect2d rc2 = poly2.BoundingRect;
            double scaleX = rc1.Width / rc2.Width;
            double scaleY = rc1.Height / rc2.Height;
            if (!GeoMath.AreGeoEqual(scaleX, scaleY)) return null;
            if (require.HasValue && !GeoMath.AreGeoEqual(scaleX, require.Value)) return null;

            Point2d corner1 = rc1.BottomLeft;
            Point2d corner2 = rc2.BottomLeft;

            for (int i = 0; i < poly1.PolyLineCount; i++)
            {
                Line2dObj ln1 = poly1.PolyLines[i];
                Line2dObj ln2 = poly2.PolyLines[i];
                if (!IsSameRatio(ln1.From.X - corner1.X, ln2.From.X - corner2.X, scaleX))
                    return null;
                if (!IsSameRatio(ln1.From.Y - corner1.Y, ln2.From.Y - corner2.Y, scaleX))
                    return null;
                if (ln1.IsValidArc != ln2.IsValidArc) return null;
                if (ln1.IsValidArc)
                {
                    Arc2dAbs arc1 = ln1 as Arc2dAbs;
                    Arc2dAbs arc2 = ln2 as Arc2dAbs;
                    if (!IsSameRatio(arc1.MidPoint.X - corner1.X, arc2.MidPoint.X - corner2.X, scaleX))
                        return null;
                    if (!IsSameRatio(arc1.MidPoint.Y - corner1.Y, arc2.MidPoint.Y - corner2.Y, scaleX))
                        return null;
                }
            }
            return scaleX;
        }
        

        /// <summary>
        /// Two values both near zero match whatever the ratio; otherwise v1 / v2 must equal ratio
        /// within tolerance.
        /// </summary>
        private static bool IsSameRatio(double v1, double v2, double ratio)
        {
            if (GeoMath.AreGeoEqual(v1, 0) && GeoMath.AreGeoEqual(v2, 0)) return true;

            double actualRatio = v1 / v2;
            if (!GeoMath.AreGeoEqual(actualRatio, ratio)) return false;

            return true;
        }
        #endregion

        #region polygon normalize
        public static Polygon2dObj NormalizePolygonOrRgn(Polygon2dObj poly, bool copyLineData)
        {
            if (poly == null) return null;
            if (poly.PolyType == PolyType.Holed)
            {
                Region2dObj rgn = poly as Region2dObj;

                return NormalizeRegion(rgn, copyLineData);
            }
            return NormalizePolygon(poly, copyLineData);
        }

        /// <summary>
        /// Returns a clone with near-zero lines removed, rotated to start with the line whose From
        /// is leftmost, then lowest, with To breaking ties. The orientation is kept.
        /// </summary>
        public static Polygon2d NormalizePolygon(Polygon2dObj poly, bool copyLineData)
        {
            if (poly == null) return null;
            Polygon2d cloned = ClonePolygon(poly, copyLineData);
            GeoApiLineSet.Remove0Lines(cloned.Lines, GeoMath.GEO_LEN_TOLERANCE);
            int indLeftBottom = NormalizeGetLeftBottomLineIndex(cloned.Lines);
            if (indLeftBottom > 0)
            {
                List<Line2dObj> rotated = new List<Line2dObj>();
                for (int i = indLeftBottom; i < cloned.Lines.Count; i++) rotated.Add(cloned.Lines[i]);
                for (int i = 0; i < indLeftBottom; i++) rotated.Add(cloned.Lines[i]);
                cloned.Lines.Clear();
                for (int i = 0; i < rotated.Count; i++) cloned.Lines.Add(rotated[i]);
            }
            return cloned;
        }
        public static Region2d NormalizeRegion(Region2dObj rgn, bool copyLineData)
        {
            Region2d cloned = Region2d.CreateDirect(NormalizePolygon(rgn.Frame, copyLineData));
            for (int i = 0; i < rgn.HoleCount; i++)
            {
                cloned.AddHole(NormalizePolygon(rgn.GetHole(i), copyLineData), false);
            }
            return cloned;
        }


        private static int NormalizeGetLeftBottomLineIndex(IList<Line2dObj> lines)
        {
            if (lines == null || lines.Count == 0) return -1;
            int ind = 0;
            for (int i = 1; i < lines.Count; i++)
            {
                Line2dObj lnCmper = lines[ind];
                Line2dObj lnCmpee = lines[i];
                if (NormalizeCompareLines(lnCmpee, lnCmper) < 0) ind = i;
            }
            return ind;
        }

        /// <summary>
        /// Lexicographic comparison with tolerance over From.X, From.Y, To.X and To.Y; null sorts
        /// after non-null.
        /// </summary>
        private static int NormalizeCompareLines(Line2dObj lhs, Line2dObj rhs)
        {
            if (lhs == null && rhs == null || lhs == rhs) return 0;
            if (lhs == null) return 1;
            if (rhs == null) return -1;

            int t = NormalizeCompareValue(lhs.From.X, rhs.From.X);
            if (t != 0) return t;
            t = NormalizeCompareValue(lhs.From.Y, rhs.From.Y);
            if (t != 0) return t;
            t = NormalizeCompareValue(lhs.To.X, rhs.To.X);
            if (t != 0) return t;
            t = NormalizeCompareValue(lhs.To.Y, rhs.To.Y);
            return t;
        }

        private static int NormalizeCompareValue(double lhs, double rhs)
        {
            if (GeoMath.AreGeoEqual(lhs, rhs)) return 0;
            if (lhs < rhs) return -1;
            return 1;
        }
        #endregion

        #region inner links algorithm
        /// <summary>
        /// A route together with the edges it starts and ends on. LhsFrom/RhsFrom and LhsTo/RhsTo
        /// index the lhs and rhs lines of the hits at its ends, and are -1 when unknown.
        /// </summary>
        internal class LinkLines : List<Line2dObj>
        {
            public LinkLines() { }
            public LinkLines(IEnumerable<Line2dObj> collection) : base(collection) { }
            private int _lhsFrom = -1;
            private int _rhsFrom = -1;
            private int _lhsTo = -1;
            private int _rhsTo = -1;
            public int LhsFrom { get { return _lhsFrom; } set { _lhsFrom = value; } }
            public int RhsFrom { get { return _rhsFrom; } set { _rhsFrom = value; } }
            public int LhsTo { get { return _lhsTo; } set { _lhsTo = value; } }
            public int RhsTo { get { return _rhsTo; } set { _rhsTo = value; } }

            /// <summary>
            /// This route joins next only when, on both outlines, next starts on the edge where
            /// this route ends or on the following edge. For the side whose routes GetRoutesInner
            /// reversed, it must be the preceding edge instead.
            /// </summary>
            public bool IsConnectedTo(LinkLines next, Poly2dInfo lhs, Poly2dInfo rhs, bool lhsInside, bool rhsInside)
            {
                if (next == null || this == next) return false;
                if (!IsConnected(LhsTo, next.LhsFrom, lhs, lhsInside && !rhsInside)) return false;
                if (!IsConnected(RhsTo, next.RhsFrom, rhs, !lhsInside && rhsInside)) return false;
                return true;
            }

            private bool IsConnected(int ind1, int ind2, Poly2dInfo info, bool reverse)
            {
                // Unknown indices never match.
                if (ind1 < 0 || ind2 < 0) return false;
                if (ind1 == ind2) return true;
                int indAdjF = (reverse) ? info.GetPrevLineIndex(ind1) : info.GetNextLineIndex(ind1);
                if (ind2 == indAdjF) return true;
                return false;
            }
        }
        #endregion

    }
}
