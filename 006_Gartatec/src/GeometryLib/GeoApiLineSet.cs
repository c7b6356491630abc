/*
 * Gathers helpers that treat an ordered list of Line2dObj segments and arcs as one contour. The
 * intersection finders wrap each line with its bounding box in Line2dObjInterInfo and sort the
 * wrappers by the box's left (or bottom) edge. They then sweep forward so Crosses runs only on
 * pairs whose boxes overlap, and turn each CrossPoint2d into an Intersection2d that carries list
 * indices. The other helpers test continuity and closure, close small gaps and drop short lines in
 * place, reverse, measure, clone and bound contours, and convert them to and from a pair of
 * strings via ArcMidPt.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Gartatec.GeometryLib
{
    /// <summary>
    /// 描述轮廓的线集合，相交判断
    /// </summary>
    public static class GeoApiLineSet
    {
        /// <summary>
        /// 检测轮廓线集合是否含有自交点， 写出入口点
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="lp">那种类型的线段参与计算，用线段间的startOffset和endOffset控制。比如：需要线段的starOffset>0的线段上的交点，Line2dObj的Start为0</param>
        /// <param name="allowCollide">是否允许碰撞</param>
        /// <param name="allowTangent">是否允许相切</param>
        /// <returns> 是否有自交点</returns>
        public static bool GetSelfIntersections(IList<Line2dObj> lines, List<Intersection2d> inters
            , LinePart lp = LinePart.InLine
            , bool allowCollide = false
            , bool allowTangent = false)
        {
            // 容错
            LinePart lpOn = lp & LinePart.OnLine;
            // Bits outside OnLine are dropped and only logged, so a bad flag never aborts the
            // call.
            if (lpOn != lp)
                LogGeo.LogWarn("GetSelfIntersections lp abnormal");

            lp = lpOn;

            // inters may be null: the search then stops at the first accepted self-crossing and
            // returns true without recording anything.
            return GetSelfIntersectionsInner(lines, inters, lp, allowCollide, allowTangent);
        }

        // 相交计算的公共部分，
        private static bool GetSelfIntersectionsInner(IList<Line2dObj> lines, List<Intersection2d> inters, LinePart lp, bool allowCollide, bool allowTangent)
        {
            // An empty or single-line contour has no pairs to test and reports no
            // self-intersection.
            if (lines.Count <= 1)
                return false;

            // 对线段以包围盒的左边界，从小到大排序
            // 建立一个Line2dObj+Rect2d对 和对应的List
            List<Line2dObjInterInfo> interInfos = new List<Line2dObjInterInfo>(lines.Count);
            // The index stored with each wrapper is the line's position in the caller's list; it
            // is kept because sorting reorders the wrappers.
            for (int i = 0; i < lines.Count; i++)
                interInfos.Add(new Line2dObjInterInfo(lines[i], i));

            // 对线段以包围盒的左边界，从小到大排序
            interInfos.Sort(Line2dObjInterInfo.CompareLineInfoLeft);

            // Intersections are appended, so success is judged by growth past the count already in
            // inters, not by its total.
            int countSaved = inters != null ? inters.Count : 0;

            // A、按包围盒，剔除不可能有交点的线段
            // B、对有可能有交点的线段，计算
            int il = 0;
            List<CrossPoint2d> tmps = new List<CrossPoint2d>();  // 内部使用的临时变量
            // Sweep: each line is paired only with lines after it in sorted order, so each
            // unordered pair is tested at most once and a line is never crossed with itself.
            while (il < interInfos.Count)
            {
                int ir = il + 1;

                Line2dObjInterInfo li = interInfos[il];
                double ri = li._rect.Right;

                // Example: boxes spanning left/right [0,2], [1,3] and [5,6], sorted by left. For
                // the first, [1,3] is tested because 1 is not past 2, and the scan stops at [5,6]
                // because 5 exceeds 2; every later box starts even further right.
                while (ir < interInfos.Count)
                {
                    Line2dObjInterInfo ri_ = interInfos[ir];
                    // The cut-off uses GeoMath.AreGeoGreater, so a box whose left edge equals li's
                    // right edge is still examined.
                    if (GeoMath.AreGeoGreater(ri_._rect.Left, ri)) // 超出最大右边界，左侧包围盒无需再往后检测了
                    {
                        break;
                    }
                    else if (li._rect.Overlaps(ri_._rect))  // 循环的线段的包围盒有重叠(li已align)
                    {
                        // Both sides get the same masked part, since in a self test either line
                        // may be any line of the contour; Crosses fills tmps with the points it
                        // finds.
                        if (li._line.Crosses(ri_._line, tmps, lp, lp))
                        {
                            // cross to intersections
                            while (tmps.Count > 0)
                            {
                                Intersection2d inter = new Intersection2d();

                                // Points are taken from the end of tmps, emptying it for the next
                                // pair and adding them to inters in reverse order of discovery.
                                inter.cross = tmps[tmps.Count - 1];
                                tmps.RemoveAt(tmps.Count - 1);

                                // 判断碰撞和相切
                                if (!allowCollide && inter.cross.IsCollided ||
                                    !allowTangent && inter.cross.IsTangent)
                                    continue;

                                // Collided or tangent points skipped above are never counted; only
                                // a kept point triggers the early return when inters is null.
                                if (inters == null) return true;

                                // indexLhs is the line that sorted earlier by left edge, not
                                // necessarily the lower index in the caller's list.
                                inter.indexLhs = li._index;
                                inter.indexRhs = ri_._index;
                                inters.Add(inter);
                            }
                        }
                    }

                    ir++;
                }
                il++;
            }

            // 计算相交点个数
            int countCurr = inters != null ? inters.Count : 0;

            // With inters null nothing is ever added, so reaching here returns false.
            return countCurr - countSaved > 0;
        }


        /// <summary>
        /// 获取两个曲线集合的交点集合
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <param name="inters"></param>
        /// <param name="rcLhs"></param>
        /// <param name="rcRhs"></param>
        /// <param name="lpLhs">集合中的曲线需要交点的部分</param>
        /// <param name="lpRhs"></param>
        /// <param name="allowCollide"></param>
        /// <param name="allowTangent"></param>
        /// <param name="allowArcEnds"></param>
        /// <param name="sortByX">以包围盒的左边界排序，耗时小；以下边界排序，效果好；</param>
        /// <returns></returns>
        public static bool GetIntersectionsWithLineSet(IList<Line2dObj> lhs, IList<Line2dObj> rhs
            , List<Intersection2d> inters
            , Rect2d rcLhs, Rect2d rcRhs
            , LinePart lpLhs = LinePart.InLine
            , LinePart lpRhs = LinePart.InLine
            , bool allowCollide = false
            , bool allowTangent = false
            , bool allowArcEnds = false
            , bool sortByX = true)
        {
            // 容错
            LinePart lpLhsOn = lpLhs & LinePart.OnLine;
            // As in GetSelfIntersections, each part is masked to OnLine bits independently, with a
            // warning when anything is removed.
            if (lpLhsOn != lpLhs)
                LogGeo.LogWarn("GetIntersectionsWithLineSet lpLhs abnormal");
            lpLhs = lpLhsOn;

            LinePart lpRhsOn = lpRhs & LinePart.OnLine;
            if (lpRhsOn != lpRhs)
                LogGeo.LogWarn("GetIntersectionsWithLineSet lpRhs abnormal");
            lpRhs = lpRhsOn;


            // rcLhs and rcRhs are used as given for the two sets' bounds; they are not recomputed
            // from the lines.
            return GetIntersectionsWithLineSetInner(lhs, rhs, inters, rcLhs, rcRhs, lpLhs, lpRhs, allowCollide, allowTangent, allowArcEnds, sortByX);
        }

        // 相交计算的公共部分，
        private static bool GetIntersectionsWithLineSetInner(IList<Line2dObj> lhs, IList<Line2dObj> rhs, List<Intersection2d> inters
            , Rect2d rcLhs, Rect2d rcRhs
            , LinePart lpLhs, LinePart lpRhs
            , bool allowCollide, bool allowTangent
            , bool allowArcEnds, bool sortByX)
        {
            // If the two sets' overall boxes do not meet, no pair can cross and the sweep is
            // skipped.
            if (!rcLhs.Overlaps(rcRhs))
                return false;

            // 对线段以包围盒的左边界，从小到大排序
            // 建立一个Line2dObj+Rect2d对 和对应的List
            List<Line2dObjInterInfo> interInfos = new List<Line2dObjInterInfo>();
            // Each lhs line is kept only if its box meets the rhs set's box, and each rhs line
            // only if it meets the lhs box. Both sets then share one list, told apart by _flag,
            // which is true for lhs.
            for (int i = 0; i < lhs.Count; i++)
            {
                Line2dObjInterInfo info = new Line2dObjInterInfo(lhs[i], i);
                info._flag = true;

                if (info._rect.Overlaps(rcRhs))
                    interInfos.Add(info);

            }
            for (int i = 0; i < rhs.Count; i++)
            {
                Line2dObjInterInfo info = new Line2dObjInterInfo(rhs[i], i);
                info._flag = false;

                if (info._rect.Overlaps(rcLhs))
                    interInfos.Add(info);
            }

            // 对线段以包围盒的左边界，从小到大排序
            if (sortByX)
                interInfos.Sort(Line2dObjInterInfo.CompareLineInfoLeft);
            else
                interInfos.Sort(Line2dObjInterInfo.CompareLineInfoBottom);

            // The same append-and-compare scheme as the self test decides the result.
            int countSaved = inters != null ? inters.Count : 0;

            // A、按包围盒，剔除不可能有交点的线段
            // B、对有可能有交点的线段，计算
            int il = 0;
            List<CrossPoint2d> tmps = new List<CrossPoint2d>();  // 内部使用的临时变量
            while (il < interInfos.Count)
            {
                int ir = il + 1;

                Line2dObjInterInfo li = interInfos[il];
                // The sweep's far edge is the right edge when sorted by left, or the top when
                // sorted by bottom, so one loop handles both axes.
                double ri = sortByX ? li._rect.Right : li._rect.Top;

                while (ir < interInfos.Count)
                {
                    Line2dObjInterInfo ri_ = interInfos[ir];
                    // When sorted by bottom, the scan stops once a box starts above li's top.
                    if (sortByX && GeoMath.AreGeoGreater(ri_._rect.Left, ri)
                        || (!sortByX && GeoMath.AreGeoGreater(ri_._rect.Bottom, ri))) // 超出最大右边界，左侧包围盒无需再往后检测了
                    {
                        break;
                    }
                    else if ((li._flag ^ ri_._flag) && li._rect.Overlaps(ri_._rect))  // 一个是lhs，一个是rhs
                    {
                        // 调整一下lp
                        LinePart lpCurrLhs = li._flag ? lpLhs : lpRhs;
                        // lpCurrLhs is for li and lpCurrRhs for ri_. Because li may come from rhs,
                        // the caller's parts are swapped so each line keeps the part requested for
                        // its own set.
                        LinePart lpCurrRhs = li._flag ? lpRhs : lpLhs;
                        // With allowArcEnds, an arc's start and end are added to its part, so
                        // crossings exactly at arc ends are returned even if the caller's part
                        // excludes ends.
                        if (allowArcEnds)
                        {
                            if (li._line.IsValidArc)
                                lpCurrLhs |= LinePart.OnFrom | LinePart.OnTo;

                            if (ri_._line.IsValidArc)
                                lpCurrRhs |= LinePart.OnFrom | LinePart.OnTo;
                        }

                        // Crosses is called with li first, so its cross points describe li as the
                        // left side.
                        if (li._line.Crosses(ri_._line, tmps, lpCurrLhs, lpCurrRhs))
                        {
                            // cross to intersections
                            while (tmps.Count > 0)
                            {
                                Intersection2d inter = new Intersection2d();

                                inter.cross = tmps[tmps.Count - 1];
                                tmps.RemoveAt(tmps.Count - 1);

                                // 判断碰撞和相切
                                if (!allowCollide && inter.cross.IsCollided ||
                                    !allowTangent && inter.cross.IsTangent)
                                    continue;

                                // When li is from rhs the reported line parts are swapped, so
                                // LhsLinePart always refers to the lhs set's line and RhsLinePart
                                // to the rhs set's.
                                if (!li._flag)
                                {
                                    LinePart tmpLp = inter.cross.LhsLinePart;
                                    inter.cross.LhsLinePart = inter.cross.RhsLinePart;
                                    inter.cross.RhsLinePart = tmpLp;
                                }

                                // Indices go by set, not by sweep order: indexLhs is the position
                                // in lhs and indexRhs the position in rhs, whichever of li and ri_
                                // each came from.
                                if (li._flag)
                                    inter.indexLhs = li._index;
                                else
                                    inter.indexRhs = li._index;


                                if (ri_._flag)
                                    inter.indexLhs = ri_._index;
                                else
                                    inter.indexRhs = ri_._index;


                                // Here the null check comes after indexing, but as in the self
                                // test the first kept point ends the search.
                                if (inters == null) return true;
                                inters.Add(inter);
                            }
                        }
                    }

                    ir++;
                }
                il++;
            }

            // 计算相交点个数
            int countCurr = inters != null ? inters.Count : 0;

            return countCurr - countSaved > 0;
        }

        /// <summary>
        /// Sort record pairing a line with its bounding box, cached once so comparisons do not
        /// query the line again, plus the line's index in its source list and which set it came
        /// from.
        /// </summary>
        private struct Line2dObjInterInfo
        {
            public Line2dObj _line;
            public Rect2d _rect;
            public int _index;
            public bool _flag;

            public Line2dObjInterInfo(Line2dObj line, int index)
            {
                _line = line;
                _rect = _line.BoundingRect;
                _index = index;
                // _flag defaults to true; the two-set search sets it explicitly for both sets.
                _flag = true;
            }

            /// <summary>
            /// Orders by left edge with an exact comparison and no tolerance. Equal edges give 0,
            /// and since List.Sort is unstable, tied lines may end up in any order.
            /// </summary>
            internal static int CompareLineInfoLeft(Line2dObjInterInfo lhs, Line2dObjInterInfo rhs)
            {
                if (lhs._rect.Left > rhs._rect.Left)
                    return 1;
                else if (lhs._rect.Left < rhs._rect.Left)
                    return -1;
                else
                    return 0;
            }

            /// <summary>
            /// Same ordering on the bottom edge, used when sortByX is false.
            /// </summary>
            internal static int CompareLineInfoBottom(Line2dObjInterInfo lhs, Line2dObjInterInfo rhs)
            {
                if (lhs._rect.Bottom > rhs._rect.Bottom)
                    return 1;
                else if (lhs._rect.Bottom < rhs._rect.Bottom)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 获取线集合的包围盒
        /// </summary>
        /// <param name="lhs"></param>
        /// <returns></returns>
        public static Rect2d? GetLinesBoundRect(IList<Line2dObj> lhs)
        {
            // Null or empty input gives null rather than an empty rectangle.
            if (lhs == null || lhs.Count == 0)
                return null;

            // Starts from the first line's box and grows it by each later line.
            Rect2d rc = lhs[0].BoundingRect;

            for (int i = 1; i < lhs.Count; i++)
            {
                lhs[i].ExpandRectToInclude(ref rc);
            }

            return rc;
        }

        /// <summary>
        /// 获取线集合与单条线的交点
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <param name="inters"></param>
        /// <param name="lpLhs"></param>
        /// <param name="lpRhs"></param>
        /// <returns></returns>
        public static bool GetIntersectionsWithLine(IList<Line2dObj> lhs, Line2dObj rhs
            , List<Intersection2d> inters
            , LinePart lpLhs = LinePart.InLine
            , LinePart lpRhs = LinePart.InLine)
        {
            // Bounds for lhs are computed here; a null or empty set returns false before any test.
            Rect2d? rcLhs = GetLinesBoundRect(lhs);
            if (!rcLhs.HasValue)
                return false;

            return GetIntersectionsWithLine(lhs, rhs, inters, rcLhs.Value, lpLhs, lpRhs);
        }

        /// <summary>
        /// 获取线集合与单条线的交点
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <param name="inters"></param>
        /// <param name="rcLhs"></param>
        /// <param name="lpLhs"></param>
        /// <param name="lpRhs"></param>
        /// <returns></returns>
        public static bool GetIntersectionsWithLine(IList<Line2dObj> lhs, Line2dObj rhs
            , List<Intersection2d> inters
            , Rect2d rcLhs
            , LinePart lpLhs = LinePart.InLine
            , LinePart lpRhs = LinePart.InLine)
        {
            // 容错
            LinePart lpLhsOn = lpLhs & LinePart.OnLine;
            if (lpLhsOn != lpLhs)
                LogGeo.LogWarn("GetIntersectionsWithLine lpLhs abnormal");
            lpLhs = lpLhsOn;

            LinePart lpRhsOn = lpRhs & LinePart.OnLine;
            if (lpRhsOn != lpRhs)
                LogGeo.LogWarn("GetIntersectionsWithLine lpRhs abnormal");
            lpRhs = lpRhsOn;


            // Unlike the set-to-set search, this path has no collide, tangent or arc-end
            // filtering; every point Crosses reports is kept.
            return GetIntersectionsWithLineInner(lhs, rhs, inters, rcLhs, lpLhs, lpRhs);
        }

        // 相交计算的公共部分，
        private static bool GetIntersectionsWithLineInner(IList<Line2dObj> lhs, Line2dObj rhs
            , List<Intersection2d> inters
            , Rect2d rcLhs
            , LinePart lpLhs
            , LinePart lpRhs)
        {
            // The single line is checked against the whole set's box first, then against each
            // line's box.
            Rect2d rcRhs = rhs.BoundingRect;
            if (!rcLhs.Overlaps(rcRhs))
                return false;

            bool ret = false;

            // With inters null no buffer is made, and only whether some line crosses is
            // determined.
            List<CrossPoint2d> tmps = inters == null ? null : new List<CrossPoint2d>();  // 内部使用的临时变量

            for (int i = 0; i < lhs.Count; i++)
            {
                Line2dObj lineCurr = lhs[i];
                Rect2d rcCurr = lineCurr.BoundingRect;

                if (!rcCurr.Overlaps(rcRhs))
                    continue;

                if (lineCurr.Crosses(rhs, tmps, lpLhs, lpRhs))
                {
                    ret = true;

                    if (tmps != null)
                    {
                        while (tmps.Count > 0)
                        {
                            Intersection2d inter = new Intersection2d();

                            inter.cross = tmps[tmps.Count - 1];
                            tmps.RemoveAt(tmps.Count - 1);

                            inter.indexLhs = i;
                            // indexRhs is always 0 because the other side is the single line rhs.
                            inter.indexRhs = 0;

                            inters.Add(inter);
                        }
                    }

                }

                // Without an output list, the first crossing line ends the scan.
                if (inters == null && ret)
                    return ret;

            }
            return ret;
        }


        /// <summary>
        /// 检测是否首尾相连
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static bool DetectIsContinuous(IList<Line2dObj> lines)
        {
            // Zero or one line counts as continuous.
            if (lines.Count <= 1)
                return true;

            int count = lines.Count;

            for (int i = 0; i < count - 1; i++)
            {
                // Each line's end must equal the next line's start under Point2d's != operator;
                // the join from the last line back to the first is not checked here.
                if (lines[i].To != lines[i + 1].From)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// 判断是否闭合
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="bOnlyCheckEnd"> 是否只检测 首末 接口点是否相同</param>
        /// <returns></returns>
        public static bool DetectIsClosed(IList<Line2dObj> lines, bool bOnlyCheckEnd = false)
        {
            // Fewer than two lines never counts as closed, unlike DetectIsContinuous, which
            // accepts them.
            if (lines.Count <= 1)
                return false;

            int count = lines.Count;
            // The closing joint is checked first: the last line's end must equal the first line's
            // start.
            if (lines[0].From != lines[count - 1].To)
                return false;

            if (bOnlyCheckEnd)
                return true;
            else
                return DetectIsContinuous(lines);
        }

        /// <summary>
        /// 检测是否可以生成多边形
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static IList<Line2dObj> DetectCanFormPolygon(IList<Line2dObj> lines)
        {
            // Only the closing joint is required; interior joints are not checked.
            if (!DetectIsClosed(lines, true))
                return null;

            if (lines.Count <= 1)
                return null;

            // Two lines between the same pair of endpoints are accepted only when at least one is
            // an arc, and two arcs sharing a center are rejected.
            if (lines.Count == 2)
            {
                Line2dObj line0 = lines[0];
                Line2dObj line1 = lines[1];

                bool isArc0 = line0.IsValidArc;
                bool isArc1 = line1.IsValidArc;

                if (isArc0 && isArc1)
                {
                    Arc2dAbs arc0 = line0 as Arc2dAbs;
                    Arc2dAbs arc1 = line1 as Arc2dAbs;

                    if (arc0.Center == arc1.Center)
                        return null;
                }
                else if (!isArc0 && !isArc1)
                    return null;

                // The arc, or the first one when both are arcs, is split at its midpoint into two
                // sub-lines that carry the original Data. This gives a three-line list in the
                // original order; for example, arc then line becomes first half, second half,
                // line.
                List<Line2dObj> retArray = new List<Line2dObj>();

                if (isArc0)
                {
                    Line2dObj sub = GeoApiLine.GetSubLine(line0, line0.From, line0.MidPoint);
                    sub.Data = line0.Data;
                    retArray.Add(sub);
                    sub = GeoApiLine.GetSubLine(line0, line0.MidPoint, line0.To);
                    sub.Data = line0.Data;
                    retArray.Add(sub);
                    retArray.Add(line1);
                }
                else
                {
                    retArray.Add(line0);

                    Line2dObj sub = GeoApiLine.GetSubLine(line1, line1.From, line1.MidPoint);
                    sub.Data = line1.Data;
                    retArray.Add(sub);
                    sub = GeoApiLine.GetSubLine(line1, line1.MidPoint, line1.To);
                    sub.Data = line1.Data;
                    retArray.Add(sub);
                }

                return retArray;
            }

            // Three or more lines are returned as the same list instance, unchanged.
            return lines;
        }

        /// <summary>
        /// 将多段线的线数据段全部转换为各种线段
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="copyLineData">是否拷贝每段线的Data信息</param>
        /// <returns></returns>
        public static List<Line2dObj> CloneAsLine2dArc2d<T>(IList<T> lines, bool copyLineData) where T : Line2dObj
        {
            // Builds a new list; the inputs are not modified.
            List<Line2dObj> retVals = new List<Line2dObj>();

            for (int i = 0; i < lines.Count; i++)
            {
                Line2dObj lineCurr = lines[i];

                Line2dObj node = GeoApiLine.CloneAsLine2dArc2d(lineCurr);
                // Data is assigned by reference to the clone only when copyLineData is set.
                if (copyLineData)
                    node.Data = lineCurr.Data;
                retVals.Add(node);
            }

            return retVals;
        }

        /// <summary>
        /// 反转所有object节点的起始顺序
        /// </summary>
        public static void ReverseDirection<T> (IList<T> lines) where T : Line2dObj
        {
            int index1 = 0;
            int index2 = lines.Count - 1;
            // Swaps from both ends inward, reversing each line as it moves, so the whole chain
            // runs backward: [a, b, c] becomes [c', b', a'], with each line reversed once.
            while (index1 < index2)
            {
                Line2dObj line1 = lines[index1];
                Line2dObj line2 = lines[index2];

                line1.ReverseDirection();
                line2.ReverseDirection();

                // The cast back to T is needed because the locals are typed Line2dObj.
                lines[index1] = (T)line2 ;
                lines[index2] = (T)line1 ; 

                index1++;
                index2--;
            }

            // For an odd count the middle line is not swapped but still needs reversing; for an
            // even count the indices cross and this step is skipped.
            if (index1 == index2)
                lines[index1].ReverseDirection();
        }

        /// <summary>
        /// 计算长度集合的总长
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static double GetLinesLength<T>(IList<T> lines) where T : Line2dObj
        {
            // An empty list gives 0.
            double length = 0.0;

            for (int i = 0; i < lines.Count; i++)
                length += lines[i].Length;

            return length;
        }
        /// <summary>
        /// 判断轮廓集合的首尾衔接，并将距离小于 tolerance的首尾衔接点闭合
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static void LinkStartEnd(IList<Line2dObj> lines, double tolerance)
        {
            if (lines.Count <= 1)
                return;

            Line2dObj lineStart = lines[0];
            Line2dObj lineEnd = lines[lines.Count - 1];

            if (lineStart.From == lineEnd.To)
                return;

            // Only gaps shorter than tolerance are closed, by moving both ends to the gap's
            // midpoint. For example, (0,0) and (0.002,0) with tolerance 0.01 both become
            // (0.001,0); the line objects are modified in place.
            if (lineStart.From.Distance(lineEnd.To) < tolerance)
            {
                Point2d ptMid = lineStart.From + (lineEnd.To - lineStart.From) / 2.0;
                lineStart.From = ptMid;
                lineEnd.To = ptMid;
            }
        }

        /// <summary>
        /// 移除长度为0的线串
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="tolerance"></param>
        public static void Remove0Lines(IList<Line2dObj> lines, double tolerance)
        {
            // i advances only when a line is kept, so after a removal the line that shifted into
            // position i is tested next.
            for (int i = 0; i < lines.Count; )
            {
                double length = lines[i].Length;
                if (length < tolerance)
                {
                    lines.RemoveAt(i);

                    // While more than one line remains, the neighbours of the removed line are
                    // joined at the midpoint of the gap it leaves, cyclically: removing the last
                    // line joins the new last line with the first.
                    if (lines.Count > 1)
                    {
                        int iPre = (i - 1 + lines.Count) % lines.Count;
                        int iCurr = i % lines.Count;

                        if (iPre == iCurr)
                            continue;

                        Line2dObj linePre = lines[iPre];
                        Line2dObj lineCurr = lines[iCurr];

                        // Example: A ends at (1,0) and C starts at (1,0.0002) after the short line
                        // between them is removed; A's end and C's start both become (1,0.0001).
                        Point2d mid = linePre.To + (lineCurr.From - linePre.To) / 2.0;
                        linePre.To = mid;
                        lineCurr.From = mid; ;
                    }

                }
                else
                    i++;

            }
        }

        /// <summary>
        /// 闭合曲线集合转为字符串
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="strEndPts"></param>
        /// <param name="strArcPts"></param>
        public static void ClosedLinesToString(IList<Line2dObj> lines, out string strEndPts, out string strArcPts)
        {
            LinesToString(lines, true, out strEndPts, out strArcPts);
        }

        /// <summary>
        /// 非闭合曲线集合转为字符串
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="strEndPts"></param>
        /// <param name="strArcPts"></param>
        public static void OpenLinesToString(IList<Line2dObj> lines, out string strEndPts, out string strArcPts)
        {
            LinesToString(lines, false, out strEndPts, out strArcPts);
        }

        /// <summary>
        /// 曲线集合转为字符串
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="isClosed"></param>
        /// <param name="strEndPts"></param>
        /// <param name="strArcPts"></param>
        public static void LinesToString(IList<Line2dObj> lines, bool isClosed, out string strEndPts, out string strArcPts)
        {
            List<Point2d> endPts = new List<Point2d>();
            List<ArcMidPt> arcPts = new List<ArcMidPt>();

            // ArcMidPt.Lines2Points flattens the lines into end points and arc records; the two
            // lists are serialized separately, and both strings must be passed back together to
            // StringToLines.
            ArcMidPt.Lines2Points(lines, isClosed, endPts, arcPts);

            strEndPts = Point2d.ToString(endPts);
            strArcPts = ArcMidPt.ToString(arcPts);
        }
        /// <summary>
        /// 还原闭合的线集合
        /// </summary>
        /// <param name="strEndPoints"></param>
        /// <param name="strArcPoints"></param>
        /// <param name="lines"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public static bool StringToClosedLines(string strEndPoints, string strArcPoints, IList<Line2dObj> lines, ILineFactory factory = null)
        {
            return StringToLines(strEndPoints, strArcPoints, true, lines, factory);
        }

        /// <summary>
        /// 还原非闭合的线集合
        /// </summary>
        /// <param name="strEndPoints"></param>
        /// <param name="strArcPoints"></param>
        /// <param name="lines"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public static bool StringToOpenLines(string strEndPoints, string strArcPoints, IList<Line2dObj> lines, ILineFactory factory = null)
        {
            return StringToLines(strEndPoints, strArcPoints, false, lines, factory);
        }
        /// <summary>
        /// 还原线集合
        /// </summary>
        /// <param name="strEndPoints"></param>
        /// <param name="strArcPoints"></param>
        /// <param name="isClosed"></param>
        /// <param name="lines"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public static bool StringToLines(string strEndPoints, string strArcPoints, bool isClosed, IList<Line2dObj> lines, ILineFactory factory = null)
        {
            // A null or empty end-point string is the only rejected input; otherwise the call
            // reports true whatever the parsed contents.
            if (string.IsNullOrEmpty(strEndPoints))
                return false;

            List<Point2d> endPts = new List<Point2d>();
            Point2d.FromString(strEndPoints, endPts);

            List<ArcMidPt> arcPts = new List<ArcMidPt>();
            ArcMidPt.FromString(strArcPoints, arcPts);

            // Rebuilt lines go into the caller's list through Points2Lines, with factory passed
            // along as given, possibly null.
            ArcMidPt.Points2Lines(endPts, arcPts, isClosed, lines, factory);

            return true;
        }
    }
}
