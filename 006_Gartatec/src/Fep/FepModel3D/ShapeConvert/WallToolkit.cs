/*
 * Helpers that turn a floor's wall geometry into the segment data used to build 3D walls.
 * GetWallRegionIndexes and GetWallOuterContours sort wall lines and contours by ring: 0 is the
 * outer boundary and 1, 2, ... are holes. ConvertWallInnerOuterArc cuts a curved wall's inner and
 * outer arcs into chords and records them as LineTransPair entries. MatchOuterLineInCaches later
 * searches those entries by endpoints so the same chords can be reused.
 * GetWallUnitPositionInOwnAndDock finds a wall unit on its own wall or on its dock wall and
 * expresses its offset along that wall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.Model;
using static Gartatec.Fep.FepModel3D.ShapeConvert.Mapping;
using Gartatec.Fep.FepModel3D.ShapeConvert;
using Gartatec.GeometryLib;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.M3d;

namespace Gartatec.Fep.FepModel3D.ShapeConvert
{
    internal static class WallToolkit
    {
        /// <summary>
        /// 用以取得牆中線及牆內外等線所需資訊
        /// </summary>
        /// <param name="floor">樓板</param>
        /// <param name="holeCnt">洞孔數量</param>
        /// <param name="wallIndexesInRgn">key:牆線index，val:此線所對應之輪廓，0=外牆輪廓</param>
        public static void GetWallRegionIndexes(IFloor floor, out int holeCnt, out Dictionary<IWall, int> wallIndexesInRgn)
        {
            // A region that is not a Region2dObj has no holes, so every line then maps to ring 0.
            holeCnt = 0;
            if (floor.GeoRegion is Region2dObj)
            {
                holeCnt = (floor.GeoRegion as Region2dObj).HoleCount;
            }
            wallIndexesInRgn = floor.FloorLines.Select(floorLine =>
            {
                // IndexOf returns the first equal entry, so this is the line's position in
                // FloorLines.
                int index = floor.FloorLines.ToList().IndexOf(floorLine);
                Polygon2dObj plg = null;
                int localIndex = 0;
                // MapLineIndex turns the global index into the polygon holding the line plus a
                // local index. Only the polygon is used here.
                floor.GeoRegion.PolyInfo.MapLineIndex(index, ref plg, ref localIndex);
                int hole = 0;
                if (floor.GeoRegion is Region2dObj)
                {
                    hole = (floor.GeoRegion as Region2dObj).GetHoleIndex(plg) + 1;// outer = 0, hole1 = 1, hole2 = 2, ...
                }

                // ToDictionary throws if two floor lines carry the same wall, because each wall
                // can be a key only once.
                return new { Wall = floorLine.Wall, Index = hole };
            }).ToDictionary(var => var.Wall, var => var.Index);
        }


        /// <summary>
        /// 轉換牆內外等弧、牆中線弧，並回傳轉換後結果對應pair。
        /// 僅能針對牆弧進行轉換。
        /// </summary>
        /// <param name="inner">內弧</param>
        /// <param name="outer">外弧</param>
        /// <param name="outerIndex">牆外弧所屬輪廓index(0=外輪廓,1=孔1,2=孔2...)</param>
        /// <param name="wallmap">牆原始幾何</param>
        /// <param name="lnPairs">回傳分割線對</param>
        public static void ConvertWallInnerOuterArc(Arc2dAbs inner, Arc2dAbs outer, int outerIndex, WallMap wallmap, 
            out LineTransPair[] lnPairs)
        {
            Point2d center = inner.Center;            

            //設定內弧效果造型線段
            Vector2d dirFrom = outer.From - center;
            // Each outer endpoint is moved along its ray from the inner arc's center to the inner
            // radius. This gives effFrom and effTo, the points on the inner circle that face the
            // outer arc's ends.
            dirFrom.Normalize();
            Point2d effFrom = center + dirFrom * inner.Radius;
            Vector2d dirTo = outer.To - center;
            dirTo.Normalize();
            Point2d effTo = center + dirTo * inner.Radius;
            // The middle arc is cut into 24 chords and each end arc into 6.
            int stitch1 = 24;
            int stitch2 = 6;

            // 建內外弧與各自效果弧
            Arc2dAbs arc1 = CreateArc2d(inner.From, effFrom, center);
            // The middle arc runs from effFrom to effTo through the inner arc's midpoint. The two
            // end arcs come from CreateArc2d, which averages their radius about the center.
            Arc2dAbs arc2 = new Arc2d(effFrom, effTo, inner.MidPoint);//中間弧是使用中線找效果圓弧
            Arc2dAbs arc3 = CreateArc2d(effTo, inner.To, center);            

            Line2D[] part1 = SplitArc(arc1, stitch2);
            Line2D[] part2 = SplitArc(arc2, stitch1);
            Line2D[] part3 = SplitArc(arc3, stitch2);            

            List<Line2D> parts = new List<Line2D>();
            parts.AddRange(part1);
            parts.AddRange(part2);
            parts.AddRange(part3);

            // The missing-wall flag is taken from the inner arc when it is also a floor line;
            // otherwise it is false.
            bool isMissing = inner is IFloorLine && (inner as IFloorLine).MissingWall;

            // With two or four geometry lines, only the middle inner piece is returned, paired
            // with the whole outer arc. The end pieces are cut but not used.
            if (wallmap.geoLines.Length == 2 || wallmap.geoLines.Length == 4)
            {
                Arc2dAbs outer2 = outer;
                Line2D[] mainOuterPart = SplitArc(outer2, stitch1);

                lnPairs = new[]{
                    new LineTransPair(isMissing, arc2, outer2, part2, mainOuterPart),
                };
            }
            else
            {
                // 連接外線效果需去控制頭尾線段坐標，以連接外效果
                Line2dObj lnOuterFrom = wallmap.geoLines[outerIndex - 1];
                // In this branch outerIndex is a position in wallmap.geoLines. The lines just
                // before and after it become arcs about the same center, so outerIndex must be at
                // least 1 and below the last index.
                Line2dObj lnOuterTo = wallmap.geoLines[outerIndex + 1];
                Arc2dAbs outerArc1 = CreateArc2d(lnOuterFrom.From, lnOuterFrom.To, center);
                Arc2dAbs outerArc2 = outer;
                Arc2dAbs outerArc3 = CreateArc2d(lnOuterTo.From, lnOuterTo.To, center);
                Line2D[] part_outer1 = SplitArc(outerArc1, stitch2);
                Line2D[] part_outer2 = SplitArc(outerArc2, stitch1);
                Line2D[] part_outer3 = SplitArc(outerArc3, stitch2);
                // Each inner piece is paired with the outer piece facing it, in From-to-To order.
                lnPairs = new[]{
                    new LineTransPair(isMissing, arc1, outerArc1, part1, part_outer1),
                    new LineTransPair(isMissing, arc2, outerArc2, part2, part_outer2),
                    new LineTransPair(isMissing, arc3, outerArc3, part3, part_outer3),
                };
            }            
        }

        /// <summary>
        /// 若輪廓內有缺牆，將傳回缺牆依附之外輪廓，會回傳dictionary key值 0 = external,  1 = hole1,  2 = hole2
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static Dictionary<int, Line2dObj[]> GetWallOuterContours(IRoom room)
        {
            //-------------------------------------------
            // 取得各輪廓
            //-------------------------------------------
            var sizes = new List<Polygon2dObj>();
            // Holes of the room's wall-section frame; each one is later assigned to a floor hole.
            if (room.WallSectionFrame != null)
            {
                var rgn = room.WallSectionFrame;
                for (int i = 0; i < rgn.HoleCount; i++)
                {
                    Polygon2dObj plg = rgn.GetHole(i);
                    sizes.Add(plg);
                }
            }
            #region debug log            
            var inners = sizes.Select(var => var.SignedArea).ToArray();
            #endregion
            var sizesfloor = new List<Polygon2dObj>();
            if ((room.Floor.GeoRegion) is Region2dObj)
            {
                var rgn = (room.Floor.GeoRegion) as Region2dObj;
                for (int i = 0; i < rgn.HoleCount; i++)
                {
                    Polygon2dObj plg = rgn.GetHole(i);
                    sizesfloor.Add(plg);
                }
            }
            #region debug log
            var outers = sizesfloor.Select(var => var.SignedArea).ToArray();
            #endregion

            // Key 0 holds the wall-section frame's own lines, or an empty array when there is no
            // frame.
            Dictionary<int, Line2dObj[]> find = new Dictionary<int, Line2dObj[]>();
            find.Add(0, room.WallSectionFrame != null ? room.WallSectionFrame.Lines.ToArray() : new Line2dObj[0]); // external 

            for (int i = 0; i < sizes.Count; i++)
            {
                var inner = sizes[i];
                var innerlns = inner.Lines.ToArray();
                // Only the start of the first line is tested, so a hole with no lines makes First
                // throw. The first floor hole whose Contains result is non-negative sets the key
                // as its index + 1.
                Point2d pt = innerlns.First().From;
                int outerIndex = -1;

                for (int j = 0; j < sizesfloor.Count; j++)
                {
                    Polygon2dObj outer = sizesfloor[j];
                    if (outer.Contains(pt) >= 0)
                    {
                        outerIndex = j + 1;
                        break;
                    }
                }

                if (outerIndex == -1)
                    continue;

                // When two frame holes fall in the same floor hole, the first one stays.
                if (find.ContainsKey(outerIndex))
                    continue;

                find.Add(outerIndex, innerlns);
            }

            // 外牆先進入
            find = find.OrderBy(var => var.Key).ToDictionary(var => var.Key, var => var.Value);

            // Before this return, the entries are re-added in ascending key order, so key 0 goes
            // in first.
            return find;
        }

        /// <summary>
        /// Links an original inner and outer wall line with the chords cut from each. isMissing
        /// marks pairs built from a missing-wall floor line.
        /// </summary>
        public sealed class LineTransPair
        {
            internal readonly bool isMissing;
            internal readonly Line2dObj inner;
            internal readonly Line2dObj outer;
            internal readonly Line2D[] innerTarget;
            internal readonly Line2D[] outerTarget;

            public LineTransPair(bool isMissing, Line2dObj inner, Line2dObj outer, Line2D[] innerTarget, Line2D[] outerTarget)
            {                
                this.isMissing = isMissing;
                this.inner = inner;
                this.outer = outer;
                this.innerTarget = innerTarget;
                this.outerTarget = outerTarget;
            }
        }

        /// <summary>
        /// 由轉換後效果尋找
        /// </summary>
        /// <param name="cacheIOs"></param>
        /// <param name="finding"></param>
        /// <param name="matchPair"></param>
        /// <param name="isMissing">匹配到缺牆情貨</param>
        /// <returns></returns>
        public static bool MatchOuterLineInCaches(List<LineTransPair> cacheIOs, Line2dObj finding,
            out Line2D[] matchPair, out bool isMissing)
        {
            // Ends, and for arcs the length, must agree within 1e-5 on each coordinate. Ends are
            // compared From to From and To to To, so a reversed line does not match.
            double tolerance = 0.00001;
            bool ret = false;
            matchPair = null;
            isMissing = false;

            foreach (var cache in cacheIOs)
            {
                // A missing-wall entry is first tested against its inner line; a match returns
                // innerTarget with isMissing true. A straight inner line matches when every
                // crossing point with the line being sought is a collision. An arc matches when
                // its length and both ends agree.
                if (cache.isMissing)
                {
                    if (!cache.inner.IsValidArc)
                    {
                        var cps = new List<CrossPoint2d>();
                        if (cache.inner.Crosses(finding, cps, LinePart.InLine, LinePart.InLine))
                        {
                            if (cps.All(pt => pt.IsCollided))
                            {
                                ret = true;
                                matchPair = cache.innerTarget;
                                isMissing = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (Math.Abs(cache.inner.Length - finding.Length) < tolerance &&
                            Math.Abs((cache.inner.From.X - finding.From.X)) < tolerance &&
                            Math.Abs(cache.inner.From.Y - finding.From.Y) < tolerance &&
                            Math.Abs(cache.inner.To.X - finding.To.X) < tolerance &&
                            Math.Abs(cache.inner.To.Y - finding.To.Y) < tolerance)
                        {
                            ret = true;
                            matchPair = cache.innerTarget;
                            isMissing = true;
                            break;
                        }
                    }
                }

                // Every entry, including a missing-wall one whose inner test failed, is then
                // tested against its outer line. The first entry that matches ends the search.
                if (Math.Abs(cache.outer.From.X - finding.From.X) < tolerance &&
                    Math.Abs(cache.outer.From.Y - finding.From.Y) < tolerance &&
                    Math.Abs(cache.outer.To.X - finding.To.X) < tolerance &&
                    Math.Abs(cache.outer.To.Y - finding.To.Y) < tolerance)
                {
                    ret = true;
                    matchPair = cache.outerTarget;
                    isMissing = false;
                    break;
                }
            }

            // When nothing matches, the result is false, matchPair is null and isMissing is false.
            return ret;
        }

        #region 動態鎖層 只有Only IWallUnit 1 2 not IColumnUnit，4 Dock Object pos 如何同時影響更新必須參照到其他Object與mapping到一個主OBJECT
        /// <summary>
        /// 取得牆單元相對於所依附主牆與所依附鎖接牆(假牆)的位置。
        /// </summary>
        /// <param name="wallUnit">牆單元</param>
        /// <param name="wallmaps">牆面資訊表</param>
        /// <param name="wallIndex">所依附牆面index，若小於0則做搜尋動作</param>
        /// <param name="pos">牆單元於牆上依附位置</param>
        /// <param name="wall">依附之牆面</param>
        /// <returns>是否歸屬牆面，亦會歸屬若為鎖接牆，pos會落在該牆上，wall與wallIndex指向兩牆中的 xor</returns>
        public static bool GetWallUnitPositionInOwnAndDock(IWallUnit wallUnit, WallMap[] wallmaps, ref int wallIndex, out double pos, out IWall wall)
        {
            bool isFind = false;
            int matchIndex = -1;
            bool isOwn = true;
            wall = null;

            // The search starts at the caller's wallIndex, with negatives treated as 0. It takes
            // the first map whose wall is either the unit's own floor line or its dock line, and
            // within one map the own line is checked first.
            for (int i = Math.Max(wallIndex, 0); i < wallmaps.Length; i++)
            {
                if (wallUnit.FloorLine == wallmaps[i].wall.FloorLine)
                {
                    wall = wallmaps[i].wall;
                    isFind = true;
                    matchIndex = i;
                    isOwn = true;
                    break;
                }
                if (wallUnit.DockLine == wallmaps[i].wall.FloorLine)
                {
                    wall = wallmaps[i].wall;
                    isFind = true;
                    matchIndex = i;
                    isOwn = false;
                    break;
                }
            }

            pos = 0;// default
            if (isFind)
            {
                double posBackPos, posFrontPos;
                // Back and front are the unit's two edges as distances from the floor line's From
                // end. With FromLeft, Position is measured from the To end, so it is mirrored by
                // the line length.
                if (!wallUnit.FromLeft)
                {
                    posBackPos = wallUnit.Position;
                    posFrontPos = wallUnit.Position + wallUnit.Width;
                }
                else
                {
                    posBackPos = wallUnit.FloorLine.GeoLine.Length - (wallUnit.Position + wallUnit.Width);
                    posFrontPos = wallUnit.FloorLine.GeoLine.Length - (wallUnit.Position);
                }

                Line2dObj lnbase,lndock;
                if (isOwn)
                {
                    // Edge points are always placed on the unit's own floor line. Only the line
                    // they are projected onto changes when the match came from the dock line.
                    lnbase = wallUnit.FloorLine.GeoLine;
                    lndock = wallUnit.FloorLine.GeoLine;                
                }
                else
                {
                    lnbase = wallUnit.FloorLine.GeoLine;
                    lndock = wallUnit.DockLine.GeoLine;                                
                }

                Vector2d dirbase = lnbase.To - lnbase.From;
                dirbase.Normalize();

                Vector2d dirdock = lndock.To - lndock.From;
                dirdock.Normalize();

                // 背面，正面座標，落點在normailized 方向上
                Point2d backPt = lnbase.From + dirbase * posBackPos;
                Point2d frontPt = lnbase.From + dirbase * posFrontPos;
                // Both edge points are projected onto the dock direction and the smaller value is
                // kept. This gives the near edge whichever way the two lines run.
                double backposInNorm = (backPt - lndock.From).Dot(dirdock);
                double frontposInNorm = (frontPt - lndock.From).Dot(dirdock);

                // 兩者取range解，避免polygon歪七扭八的可能性
                // 結果是希望以dock左至右 或 上至下為正
                double frompos = Math.Min(backposInNorm, frontposInNorm);
                // pos is the distance from the dock line's To end to the unit's far edge. For
                // example, an own line of length 10 with FromLeft false, Position 1 and Width 2
                // has edges at 1 and 3, so frompos is 1 and pos = 10 - (1 + 2) = 7.
                double topos = lndock.Length - (frompos + wallUnit.Width);

                // 背與正面的提供此方法，主要為透過直接長度比較，而不是用一頭一尾的方向去做假設
                // 不同類型的牆壁，雖然座標方向與順序不一致，但不影響徑度位置

                pos = topos;
            }

            // When nothing matched, wallIndex comes back as -1, pos as 0 and wall as null.
            wallIndex = matchIndex;

            return isFind;
        }
        #endregion

        #region private help
        private static Arc2d CreateArc2d(Point2d ptFrom, Point2d ptTo, Point2d centerPt)
        {
            // The radius is the mean of the two endpoint distances from the center. The chord
            // midpoint is pushed out along its ray to that radius to give the arc's third point.
            // For example, (1,0) to (0,1) about the origin gives radius 1 and a third point near
            // (0.707, 0.707).
            double r1 = (ptFrom - centerPt).Length;
            double r2 = (ptTo - centerPt).Length;
            double avg = (r1 + r2) / 2;

            Point2d mid = ptFrom + (ptTo - ptFrom) / 2;
            Vector2d radial = mid - centerPt;
            radial.SetLength(avg);
            mid = centerPt + radial;

            Arc2d arc = new Arc2d(ptFrom, ptTo, mid);

            return arc;
        }

        /// <summary>
        /// 弧分線
        /// </summary>
        /// <param name="arc"></param>
        private static Line2D[] SplitArc(Arc2dAbs arc, int cutCount)
        {
            List<Line2dAbs> lines = new List<Line2dAbs>();
            // The chords found here are copied into Line2D values by their endpoints.
            arc.GetInscribedLines(lines, false, cutCount, true);
            return lines.Select(line => ConvertToLine2D(line)).ToArray();
        }

        private static Line2D ConvertToLine2D(Line2dObj line)
        {
            Point2D pt1 = new Point2D(line.From.X, line.From.Y);
            Point2D pt2 = new Point2D(line.To.X, line.To.Y);

            Line2D ret = new Line2D() { From = pt1, To = pt2 };
            return ret;
        }

        #endregion
    }
}
