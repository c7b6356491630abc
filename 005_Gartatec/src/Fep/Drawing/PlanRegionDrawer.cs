/*
 * Draws one floor plan region on an Android canvas. When assignment display is off, it only
 * outlines the region. Otherwise it fills the region with its product colour, optionally carving a
 * corner triangle off for underlay products, and then overlays plank, roll and tile patterns,
 * seams, plan lines, cut labels, layout arrows, lift lines and the start marker, each gated by a
 * view option. The corner search scores every polygon vertex, tries them in sorted order and
 * accepts the first one whose triangle passes the intersection and boolean checks. All steps share
 * the inherited Paint, and most of them set the paint style they need before drawing.
 * _hasSelfCovingSize is set early in DoDraw and read later by the fill routine, so the fill
 * depends on that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio.Drawing;
using Gartatec.Production;
using TextAlignment = Android.Graphics.Paint.Align;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Drawing
{
    public class PlanRegionDrawer : ShapeDrawer
    {
        /// <summary>
        /// Serves both as the second candidate in GetPossibleSepSize and as the upper cap checked
        /// in IsPossibleSepSize.
        /// </summary>
        private const double MAX_SEP_SIZE = 2000;     // 간벽의 최대길이
        /// <summary>
        /// First candidate tried in GetPossibleSepSize, and the side length beyond which a corner
        /// side earns no length score in the corner ranking.
        /// </summary>
        private const double IDEA_SEP_SIZE = 1000;    // 간벽의 이상적인 길이
        /// <summary>
        /// Refreshed on every DoDraw call from the parent floor; DrawAreaAssignment reads it to
        /// decide whether the fill is drawn translucent.
        /// </summary>
        private bool _hasSelfCovingSize;

        /// <summary>
        /// Order matters here: the underlay and the main fill go first so that patterns, seams,
        /// lines and labels paint over them, and inactive rooms get only an outline.
        /// </summary>
        protected override void DoDraw(Android.Graphics.Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var planRegion = shape as IPlanRegion;
            // With assignment display off, only a black outline of the full region is drawn and
            // every overlay below is skipped.
            if (!DrawerManager.ViewOption.AssignmentVisible)
            {
                StrokePlanRegion(canvas, planRegion, coordinate);
                return;
            }

            // inactive 실 내부는 도시하지 않는다.
            var active = true;
            // The room is looked up two parents above the region; a region with no room there
            // counts as active.
            var room = planRegion.Parent.Parent as IRoom;
            if (room != null)
            {
                active = room.IsActive;
            }
            _hasSelfCovingSize = (shape.Parent as IFepFloor)?.SelfCovingSize != null;

            // This may be replaced below by the part left after a corner is carved off, so the
            // main fill does not cover the underlay triangle.
            Polygon2dObj surfaceRgn = planRegion.GeoRegion;  // 색상을 칠하는 영역(surface 영역)
            Line2dAbs sepLine = null;
            Gartatec.Production.IProduct product = planRegion.AreaAssignment.FirstProduct;

            // Underlay is only attempted for active rooms with a first product, and only when
            // there is a second product or the first one has an underlay add-on.
            if (DrawerManager.ViewOption.AssignmentUnderlayVisible & active && product != null)
            {
                if (planRegion.AreaAssignment.Products.Count > 1 ||
                    product.Addons.Any(a => a.Product.ProdTypeExt.ProdType == ProductType.AreaUnderlay))
                {
                    Polygon2dObj underLayRgn;       // 밑칠을 하는 영역
                    Polygon2dObj around;            // 영역의 폭을 계산하는 폐합 영역
                    Point2d ptCorner;

                    // If no corner qualifies, the full region keeps the surface fill and no
                    // underlay is drawn.
                    if (GetPlanRegionCornerLift(surfaceRgn, out around, out underLayRgn, out sepLine, out ptCorner))
                    {
                        surfaceRgn = around;

                        var withLower = product.Addons.Select(a => a.Product)
                            .Where(p => p.ProdTypeExt.ProdType == ProductType.AreaUnderlay);
                        var restSub = planRegion.AreaAssignment.Products.Skip(1);
                        // Underlay products are the first product's underlay add-ons followed by
                        // every product after the first; for example, one add-on plus products A,
                        // B and C gives [add-on, B, C].
                        var lowLay = withLower.Concat(restSub).ToList();
                        DrawPlanRegionUnderlay(canvas, coordinate, planRegion, lowLay, underLayRgn, sepLine, ptCorner);
                    }
                }
            }

            var assignment = planRegion.AreaAssignment;
            if (assignment == null || assignment.Products.Count == 0)
            {
                // With no product, the region is only outlined in black, using the faded alpha
                // when the room is inactive.
                DrawStrokePlanRegion(canvas, surfaceRgn, coordinate, Color.Black, active);
            }
            else
            {
                DrawAreaAssignment(canvas, coordinate, surfaceRgn, assignment, active);
            }

            // Inactive rooms stop after the outline; DrawAreaAssignment has already drawn nothing
            // for them.
            if (!active)
                return;

            if (DrawerManager.ViewOption.AreaPatternVisible)
            {
                DrawPlankPattern(canvas, planRegion, coordinate);
                DrawRollPattern(canvas, planRegion, coordinate, Paint);
                var tilePattern = planRegion.AreaAssignment.FirstProduct as ITilePattern;
                if (tilePattern != null)
                {
                    TilePatternDrawing.DrawTilePattern(canvas, planRegion, planRegion.AreaAssignment.FirstProduct as ITilePattern,
                        coordinate, Paint);
                    // The replacement tiles at cut edges are drawn only when NeedDrawTileCut
                    // returns true for the current coordinate.
                    if (TilePatternDrawing.NeedDrawTileCut(tilePattern, coordinate))
                    {
                        TilePatternDrawing.DrawReplaceTile(canvas, planRegion,
                            tilePattern, coordinate, Paint);
                    }
                }
            }

            if (DrawerManager.ViewOption.SeamVisible)
               planRegion.Seams.Draw(canvas, coordinate);

            // Plan lines come after the fill and patterns, so their dimensions and
            // linear-assignment strokes stay on top.
            foreach (var planLine in planRegion.PlanLines)
            {
                DrawPlanLine(canvas, planLine, coordinate);
            }

            foreach (var cut in planRegion.Cuts)
            {
                CutDrawer.DrawCutLabel(canvas, cut, coordinate, Paint);
            }

            if (DrawerManager.ViewOption.LayoutDirectionVisible)
            {
                DrawLayoutDirection(canvas, planRegion, coordinate, Paint);
            }
            // sepLine stays null unless a corner was carved during this call, and in that case
            // DrawLiftLines returns at once.
            if (DrawerManager.ViewOption.AssignmentUnderlayVisible)
                DrawLiftLines(canvas, coordinate, sepLine);

           if (DrawerManager.ViewOption.StartPointVisible)
                DrawStartPoint(canvas,coordinate, planRegion, Paint );
       }
          

        // (S) 표시 처리
        public static void DrawStartPoint(Canvas canvas, Coordinate coordinate, IPlanRegion planRegion, Paint paint)
        {    
            // The marker is drawn only when Contains returns zero or more for PatternPos and the
            // start-point option is on.
            if (planRegion.AreaAssignment != null)
            {                       
                // 리전 내 점인 (S)표시만 한다.
                if (DrawerManager.ViewOption.StartPointVisible && 
                                planRegion.GeoRegion.Contains(planRegion.PatternPos) >= 0)
                {
                    var ptSt = planRegion.PatternPos;
                    DrawStartPoint(canvas, coordinate, ptSt, paint);
                }
            }
        }

        /// <summary>
        /// Places the red "(S)" label offset from the point along angle π/2, by a margin derived
        /// from 16 device units times the current scale.
        /// </summary>
        private static void DrawStartPoint(Canvas canvas, Coordinate coordinate, Point2d point, Paint paint)
        {
            double margin = coordinate.DeviceToLogical(16 * coordinate.Scale);  // 2~3 mm정도의 여백 생성

            Point2d pt = point + (new Vector2d(margin, new Angle(Math.PI / 2)));

            // The label paint is applied first and then its colour is overridden, so the caller's
            // Paint is left red afterwards.
            DrawerManager.DrawScheme.SetLabelPaint(paint);
            paint.Color = Color.Red;

            DrawHelper.DrawString(canvas, "(S)", coordinate.LogicalToDevice(pt), paint);     

        }

        /// <summary>
        /// Dimensions are drawn only for active lines outside stair regions. The linear-assignment
        /// stroke does not depend on that check: it needs both linear and area assignment display
        /// and a colour from the assignment.
        /// </summary>
        private void DrawPlanLine(Canvas canvas, IPlanLine planLine, Coordinate coordinate)
        {
            if (planLine.IsActive && !(planLine.Parent is IStairPlanRegion))
            {
                if (DrawerManager.ViewOption.DimensionVisible)
                {
                    DrawerManager.DrawScheme.SetDimensionPaint(Paint, coordinate);
                    DrawHelper.DrawDimension(canvas, coordinate, planLine.GeoLine, Paint);
                }
            }

            if (planLine.LinearAssignment == null) return;

            if (DrawerManager.ViewOption.LinearAssignmentVisible)
            {
                if (DrawerManager.ViewOption.AssignmentVisible)
                {
                    var assignmentColor = GetAssignmentColor(planLine.LinearAssignment);
                    if (assignmentColor != null)
                    {
                        DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, coordinate);
                        Paint.Color = assignmentColor.Value;
                        canvas.Save();
                        DrawHelper.DrawLine(canvas, planLine.GeoLine, coordinate, Paint);
                        canvas.Restore();
                    }
                }
            }
        }

        /// <summary>
        /// Splits the underlay triangle into one strip per product, with cut lines parallel to the
        /// separator; the last product takes whatever remains.
        /// </summary>
        private void DrawPlanRegionUnderlay(Canvas canvas, Coordinate coordinate, IPlanRegion pr, List<IProduct> subs,
            Polygon2dObj underRgn, Line2dAbs sepLine, Point2d ptCorner)
        {
            if (pr == null || subs == null || subs.Count == 0 || underRgn == null || sepLine == null)
            {
                return;
            }

            if (subs.Count == 1)
            {
                // A single product fills the whole triangle.
                DrawAreaAssignment(canvas, coordinate, underRgn, subs[0]);
            }
            else
            {
                Point2d pt = ptCorner;
                // dDist is the perpendicular distance from the corner to the infinite separator
                // line, which is the triangle's height over that line.
                double dDist = GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(sepLine, ref pt);
                dDist = Math.Sqrt(dDist);
                Polygon2dObj rgn = underRgn;
                for (int i = 0; i < subs.Count; i++)
                {
                    var subProduct = subs[i];
                    if (i == subs.Count - 1)
                    {
                        DrawAreaAssignment(canvas, coordinate, rgn, subProduct);
                    }
                    else
                    {
                        // Cut lines sit at equal fractions of that height; with 3 products and a
                        // height of 900, they are offset by -300 and -600 on the separator's right
                        // side.
                        double d1 = dDist / subs.Count * (i + 1);
                        Line2dAbs line2 = GeoApiLine.GetOffsetOnRight(sepLine, -d1) as Line2dAbs;

                        IList<IList<Line2dObj>> sepLines = new List<IList<Line2dObj>>();
                        // rgn2 is filled for this product and rgn1 carries on to the next loop
                        // pass; if the split fails, this product is skipped and rgn is left
                        // unchanged.
                        if (GeoApiPoly.GetSplittedRegion(rgn, line2.MidPoint, line2.Vector.Angle,
                                out Polygon2dObj rgn1, out Polygon2dObj rgn2, sepLines))
                        {
                            DrawAreaAssignment(canvas, coordinate, rgn2, subProduct);

                            // A lift mark is added only when the split produced exactly one
                            // separating segment.
                            if (sepLines.Count == 1 && sepLines[0].Count == 1)
                            {
                                DrawLiftLines(canvas, coordinate, sepLines[0][0]);
                            }

                            rgn = rgn1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imitates plank joints: long lines run along the layout direction, spaced by plank width
        /// across it, with short cross joints at pseudo-random lengths between MinLength and
        /// MaxLength.
        /// </summary>
        private void DrawPlankPattern(Canvas canvas, IPlanRegion planRegion , Coordinate coordinate)
        {
            if (planRegion == null) return;

            var plankProduct = planRegion.AreaAssignment.FirstProduct as IPlankProduct;

            // Planks narrower than 10 are skipped; a zero width would otherwise stop the offset
            // loop below from advancing.
            if (plankProduct == null || ((ITileProduct)plankProduct).Width < 10) return;

            canvas.Save();

            var flooringPath = CreatePlanRegionPath(planRegion, coordinate);
            // Even-odd clipping keeps holes in the region free of pattern lines.
            flooringPath.SetFillType(Path.FillType.EvenOdd);

            canvas.ClipPath(flooringPath);


            Gartatec.Droid.Utils.ColorExtensions.GetContractColor(plankProduct.DisplayColor.ToColor());

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);

            // The fixed seed gives the same joint positions on every redraw.
            var random = new Random(1);

            var width = ((ITileProduct)plankProduct).Width;
            var minLen = plankProduct.MinLength;
            var maxLen = plankProduct.MaxLength;
            var layoutDir = planRegion.LayoutDirection;
            var cutDir = layoutDir.LeftAngle;
            var lineDir = (Vector2d)layoutDir;
            var sweepDir = (Vector2d)cutDir;

            // lt and wd are the region's extents along the layout direction and across it.
            Interval lt = planRegion.GeoRegion.Project(layoutDir);
            Interval wd = planRegion.GeoRegion.Project(cutDir);

            var startPt = planRegion.PatternPos;
            double ofst = startPt.Project(cutDir);
            // Steps the start offset back by whole plank widths to the first line at or above
            // wd.Min while staying aligned to PatternPos; for example, ofst 1050, wd.Min 100 and
            // width 200 give 1050 - 4*200 = 250.
            ofst -= Math.Floor((ofst - wd.Min) / width) * width;

            while (ofst < wd.Max)
            {
                Point2d pt;
                pt = new Point2d();
                pt += lineDir * lt.Min;
                pt += sweepDir * ofst;
                Point2d pt2 = pt + lineDir * lt.Length;
                DrawHelper.DrawLine(canvas, pt, pt2, coordinate, Paint);

                // The first joint falls at a random point within MinLength so rows are staggered;
                // each later joint advances by a random length from MinLength up to MaxLength.
                double ofst2 = random.NextDouble() * minLen;
                while (ofst2 < lt.Length)
                {
                    Point2d pt3 = pt + lineDir * ofst2;
                    DrawHelper.DrawLine(canvas, pt3, pt3 + sweepDir * width, coordinate, Paint);
                    ofst2 += (maxLen - minLen) * random.NextDouble() + minLen;
                }

                ofst += width;
            }

            canvas.Restore();
        }

        /// <summary>
        /// Delegates to AssignmentDrawing with white strokes, and only for roll products whose
        /// HasPattern is true.
        /// </summary>
        private static void DrawRollPattern(Canvas context, IPlanRegion planRegion, Coordinate coordinate, Paint paint)
        {
            var rollProduct = planRegion.AreaAssignment.FirstProduct as IRollProduct;
            if (rollProduct == null || !rollProduct.HasPattern) return;

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
            paint.Color = Android.Graphics.Color.White;
            
            context.Save();
            AssignmentDrawing.DrawRollPattern(context, rollProduct, planRegion.GeoRegion, planRegion.LayoutDirection,
                planRegion.PatternPos, coordinate, paint);
            context.Restore();
        }

        /// <summary>
        /// Draws the separator together with two arcs beside it; a, b and c are its midpoint and
        /// end points shifted to the right by half its length.
        /// </summary>
        private void DrawLiftLines(Canvas canvas, Coordinate coordinate, Line2dObj sepLine)
        {
            if (sepLine == null) return;

            var dir1 = sepLine.To - sepLine.From;
            dir1.TurnRight();
            var len = sepLine.Length / 2;
            dir1.SetLength(len);

            var a = sepLine.MidPoint + dir1;
            var b = sepLine.From + dir1;
            var c = sepLine.To + dir1;

            // After Reverse, dir1 points the other way; the two arcs get third points tilted by
            // π/8 in opposite directions from that angle.
            dir1.Reverse();
            var dir2 = dir1.Angle;
            dir2 -= new Angle(Math.PI / 8);
            Arc2d chLine1 = new Arc2d(sepLine.From, a, b + (Vector2d)dir2 * len);

            dir2 = dir1.Angle;
            dir2 += new Angle(Math.PI / 8);
            Arc2d chLine2 = new Arc2d(a, sepLine.To, c + (Vector2d)dir2 * len);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            DrawHelper.DrawArcLine(canvas, chLine1, coordinate, Paint);
            DrawHelper.DrawArcLine(canvas, chLine2, coordinate, Paint);
            DrawHelper.DrawLine(canvas, sepLine, coordinate, Paint);
        }

        private void DrawAreaAssignment(Canvas canvas, Coordinate coordinate, Polygon2dObj polygon, IProduct product)
        {
            var color = product.DisplayColor.ToColor();
            DrawAreaAssignment(canvas, coordinate, polygon, color);
        }

        /// <summary>
        /// Tile patterns take the colour of their first tile product; other assignments use the
        /// first product's colour, and nothing is filled when no colour is found.
        /// </summary>
        private void DrawAreaAssignment(Canvas canvas, Coordinate coordinate, Polygon2dObj polygon,
            IAssignment assignment, bool isActive)
        {
            if (!isActive) return;

            Color? color;
            var tilePattern = assignment.Products.FirstOrDefault() as ITilePattern;
            if (tilePattern != null)
            {
                color = tilePattern.TileProducts[0].DisplayColor.ToColor();
            }
            else
            {
                color = GetAssignmentColor(assignment);
            }

            if (color != null)
                DrawAreaAssignment(canvas, coordinate, polygon, color.Value);
        }

        /// <summary>
        /// Fills and then strokes the same path: the fill uses the given colour, and the second
        /// pass resets the paint to the default stroke style.
        /// </summary>
        private void DrawAreaAssignment(Canvas canvas, Coordinate coordinate, Polygon2dObj polygon, Color color)
        {
            canvas.Save();

            Path path = ShapeDrawHelper.CreatePath(polygon, coordinate, ReusePath);

            DrawerManager.DrawScheme.SetAreaAssignmentPaint(Paint);
            Paint.Color = color;

            if (_hasSelfCovingSize)
            {
                // SelfCoving이면 SelfCovingVisible일 때 반투명으로 표시한다.
                if (DrawerManager.ViewOption.SelfCovingVisible)
                {
                    // An alpha of 0xcc is about 80 percent opacity.
                    Paint.Alpha = 0xcc;
                }
            }
            
            canvas.DrawPath(path, Paint);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            
            canvas.DrawPath(path, Paint);

            canvas.Restore();
        }

        private void DrawStrokePlanRegion(Canvas canvas, Polygon2dObj polygon, Coordinate coordinate, Color color, bool isActive)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);

            Paint.Color = color;
            // Inactive regions use the scheme's deactivated alpha so they appear faded.
            Paint.Alpha = isActive ? DrawerManager.DrawScheme.Alpha : DrawerManager.DrawScheme.DeactivateAlpha;

            Path path = ShapeDrawHelper.CreatePath(polygon, coordinate, ReusePath);
            canvas.DrawPath(path, Paint);
        }

        private void StrokePlanRegion(Canvas canvas, IPlanRegion planRegion, Coordinate coordinate)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);

            Path path = CreatePlanRegionPath(planRegion, coordinate);

            Paint.Color = Color.Black;
            canvas.DrawPath(path, Paint);
        }

        private Path CreatePlanRegionPath(IPlanRegion planRegion, Coordinate coordinate)
        {
            Path path = ShapeDrawHelper.CreatePath(planRegion.GeoRegion, coordinate, ReusePath);
            return path;
        }

        private static void DrawLayoutDirection(Canvas canvas, IPlanRegion planRegion, Coordinate coordinate, Paint paint)
        {
            // Draws one arrow per cut, each centred on that cut's bounding box and all pointing in
            // the region's layout direction.
            foreach (var cut in planRegion.Cuts)
            {
                DrawLayoutDirection(canvas, cut.GeoRegion, planRegion.LayoutDirection, coordinate, paint);
            }
        }

        public static void DrawLayoutDirection(Canvas canvas, Polygon2dObj polygon, Angle layoutDirection, Coordinate coordinate, Paint paint)
        {
            Point2d pt = polygon.BoundingRect.Center;
            Vector2d vec = (Vector2d)layoutDirection;

            // The arrow extends this far on each side of the centre: 20 device units converted to
            // logical units and then multiplied by the scale.
            double width = coordinate.DeviceToLogical(20) * coordinate.Scale;
            vec.SetLength(width);
            Point2d start = pt - vec;
            Point2d end = pt + vec;

            // 화살표의 크기를 구한다
            double arrowWidth = coordinate.DeviceToLogical(6) * coordinate.Scale;

            DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
            DrawHelper.DrawLineWithArrow(canvas, start, end, arrowWidth, coordinate, paint);
        }

        public static Color? GetPlanRegionColor(IPlanRegion planRegion)
        {
            if (planRegion == null) return null;
            return GetAssignmentColor(planRegion.AreaAssignment);
        }

        /// <summary>
        /// Returns null for a missing or empty assignment or one without a first product; the
        /// callers then skip drawing.
        /// </summary>
        public static  Color? GetAssignmentColor(IAssignment assignment)
        {
            if (assignment == null || assignment.IsEmpty) return null;

            if (assignment.FirstProduct == null)
                return null;

            return assignment.FirstProduct.DisplayColor.ToColor();
        }

        #region Lift

        /// <summary>
        /// Looks for a corner to carve a triangle off for underlay. On success, surfaceRgn is the
        /// boolean result, underLayRgn is the triangle, sepLine is its cut edge and ptCorner is the
        /// corner vertex.
        /// </summary>
        private bool GetPlanRegionCornerLift(Polygon2dObj rgn, out Polygon2dObj surfaceRgn, out Polygon2dObj underLayRgn,
            out Line2dAbs sepLine, out Point2d ptCorner)
        {
            surfaceRgn = null;
            underLayRgn = null;
            sepLine= null;
            ptCorner = new Point2d();

            if (rgn == null) return false;

            // 코너별 점수를 계산한다.
            List<KeyValuePair<int, double>> rgnInfo = new List<KeyValuePair<int, double>>();
            Rect2d r = rgn.BoundingRect;
            Point2d maxPt = r.BottomRight;
            // maxLen is the squared bounding-box diagonal, so d2 stays between 0 and 1 for
            // vertices inside the box.
            double maxLen = r.Width * r.Width + r.Height * r.Height;
            for (int i = 0; i < rgn.Lines.Count; i++)
            {
                Line2dObj line = rgn.Lines[i];

                // Vertex i joins the previous line and line i, wrapping to the last line when i is
                // 0.
                int i2 = i - 1 < 0 ? rgn.Lines.Count - 1 : i - 1;
                Line2dObj line2 = rgn.Lines[i2];

                Vector2d vc21 = line.To - line.From;
                Angle ag21 = vc21.Angle;
                // Zero-length lines have no valid angle, so such corners get no score and are
                // never tried.
                if (!ag21.IsValid) continue;

                Vector2d vc22 = line2.To - line2.From;
                Angle ag22 = vc22.Angle;
                if (!ag22.IsValid) continue;

                Angle ag = ag21 - ag22;
                // A turn with sine -1 scores 20, a straight continuation scores 10, and a turn
                // with sine 1 scores 0.
                double d1 = (1 - ag.Sin) * 10; // 오목각을 우선한다 (오목면 최대 점수는 : 20) 

                // 최대 폭의 영역을 조사한다.
                double d2 = rgn.Lines[i].From.DistanceSqr(maxPt) / maxLen;

                // Arc인 라인을 선호한다. (최대 50점) (이전선이나 현재선이 Arc면 점수를 준다)
                double dArc = line.IsValidArc || line2.IsValidArc ? 50 : 0;

                // 직선길이의 이상길이를 계산한다.
                double dLine1 = line.Length;
                // Sides up to 1000 earn up to 5 points in proportion, so 600 gives 3; longer sides
                // earn nothing.
                dLine1 = (dLine1 > IDEA_SEP_SIZE) ? 0 : ((dLine1 / IDEA_SEP_SIZE) * 5);

                double dLine2 = line2.Length;
                dLine2 = (dLine2 > IDEA_SEP_SIZE) ? 0 : ((dLine2 / IDEA_SEP_SIZE) * 5);

                KeyValuePair<int, double> info = new KeyValuePair<int, double>(i, d1 + d2 + dArc + dLine1 + dLine2);
                rgnInfo.Add(info);
            }

            // 점수 순으로 정렬
            rgnInfo.Sort((x, y) => x.Value.CompareTo(y.Value));

            Poly2dInfo rgnCp = rgn.PolyInfo;

            // Because the sort is ascending, corners are tried from the lowest total score upward.
            for (int i = 0; i < rgnInfo.Count; i++)
            {
                int pos = rgnInfo[i].Key;

                Line2dObj line = rgn.Lines[pos];
                int posPrv = pos - 1 < 0 ? rgn.Lines.Count - 1 : pos - 1;
                Line2dObj prvLine = rgn.Lines[posPrv];

                Vector2d v0 = line.To - line.From;
                Angle ag0 = v0.Angle;
                Vector2d v1 = prvLine.To - prvLine.From;
                Angle ag1 = v1.Angle;

                // 코너 각도를 측정했을 때 이곳에 간벽을 넣는 것이 좋은지 판단한다.
                Angle ag01 = ag0 - ag1;
                // Only corners whose turn has a positive sine, beyond geometric tolerance, are
                // tried.
                if (!GeoMath.AreGeoLessOrEqual(ag01.Sin, 0))
                {
                    // 간벽의 가능한 길이를 구한다.
                    var curLnLen = line.Length;
                    var prvLnLen = prvLine.Length;

                    double? d = GetPossibleSepSize(curLnLen, prvLnLen);

                    // 만들 수 있으면
                    if (d != null)
                    {
                        // 분리선 시작부와 끝나는 부분을 구한다.
                        Point2d pt0 = GeoApiLine.GetPointOnPosition(line, d.Value);
                        // pt0 lies d along the current line from the corner and pt1 lies d before
                        // the corner on the previous line, so both legs of the triangle are d
                        // long.
                        Point2d pt1 = GeoApiLine.GetPointOnPosition(prvLine, prvLine.Length - d.Value);

                        // 두 점을 연결해서 간벽 선을 만든다.
                        Line2d lnSep = new Line2d(pt0, pt1);

                        // 만든 간벽이 Region을 통과하면 안된다.
                        if (GeoApiLineSet.GetIntersectionsWithLine(rgn.Lines, lnSep, null, LinePart.ContainEndPoints, LinePart.ContainEndPoints))
                        {
                            // If the check reports any intersection with the outline, this corner
                            // is rejected and the next one is tried.
                            continue;
                        }

                        // 파티션 분리선을 결정한 경우
                        List<Line2dObj> lnsCp =
                            new List<Line2dObj>() {lnSep, new Line2d(lnSep.To, line.From), new Line2d(line.From, lnSep.From)};
                        // The triangle is formed by the separator and the two legs that meet at
                        // the corner.
                        Polygon2d rgn2 = new Polygon2d();
                        rgn2.CreateDirect(lnsCp);

                        List<Polygon2dObj> rgnAdd = new List<Polygon2dObj>();
                        List<Polygon2dObj> rgnSub = new List<Polygon2dObj>();

                        // The first corner whose boolean operation leaves rgnAdd empty and exactly
                        // one entry in rgnSub is accepted.
                        GeoApiPoly.GetBoolean(rgnCp, rgn2.PolyInfo, rgnAdd, rgnSub, false, true);
                        if (rgnAdd.Count == 0 && rgnSub.Count == 1)
                        {
                            surfaceRgn = rgnSub[0];
                            underLayRgn = rgn2;
                            sepLine = lnSep;
                            ptCorner = line.From;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first candidate that fits, trying 1000, 2000, then half and a third of each
        /// side. With sides 1500 and 800, both 1000 and 2000 fail against 800, so 750 is chosen.
        /// </summary>
        private double? GetPossibleSepSize(double curLnLen, double prvLnLen)
        {
            double[] sizes = { IDEA_SEP_SIZE, MAX_SEP_SIZE, curLnLen / 2, prvLnLen / 2, curLnLen / 3, prvLnLen / 3 };

            for (int i = 0; i < sizes.Length; i++)
            {
                if (IsPossibleSepSize(curLnLen, prvLnLen, sizes[i]))
                {
                    return sizes[i];
                }
            }

            return null;
        }

        private bool IsPossibleSepSize(double curLnLen, double prvLnLen, double len)
        {
            // A candidate must be strictly shorter than both sides and no longer than
            // MAX_SEP_SIZE.
            if (len >= curLnLen || len >= prvLnLen) return false;
            if (len > MAX_SEP_SIZE) return false;
            return true;
        }
        #endregion
    }
}
