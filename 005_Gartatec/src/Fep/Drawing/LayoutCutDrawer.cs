/*
 * Draws a layout cut and its text. DrawCut fills the cut region with an even-odd path and then
 * outlines it. DrawText places a label and, when enabled, edge dimensions. Label placement tries
 * each label style from Long down to Short and, for each style, each anchor point returned by
 * GeoApiPoly.GetPointsInPoly. It draws at the first position where the text box fits inside the
 * cut without touching its edges. If nothing fits, it draws the Short label centred on the first
 * anchor without those checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    public static class LayoutCutDrawer
    {
        public static void DrawCut(Canvas canvas, ILayoutCut cut, Coordinate coordinate, Paint paint, bool isHighLighted = false)
        {
            canvas.Save();

            var plan = cut.Cut.PlanRegion;

            // A highlighted cut is always blue. Otherwise the plan region decides the color, and a
            // null result falls back to red below.
            Color? planRegionColor = isHighLighted?Color.Blue:PlanRegionDrawer.GetPlanRegionColor(plan);
            paint.Reset();
            paint.Color = planRegionColor == null ? Color.Red : planRegionColor.Value;
            paint.SetStyle(Paint.Style.Fill);
            Path path = new Path();
            DrawHelper.BuildPolygonOrRegionPath(path, cut.GeoRegion, coordinate);
            // Even-odd filling leaves holes in the region unfilled.
            path.SetFillType(Path.FillType.EvenOdd);
            canvas.DrawPath(path, paint);
            // The outline is stroked with the reset paint's default color and width, not the fill
            // color.
            paint.Reset();
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawPath(path, paint);
            canvas.Restore();
        }

        public static void DrawText(Canvas canvas, ILayoutCut cut, Coordinate coordinate, Paint paint)
        {
            DrawCutLabel(canvas, cut, coordinate, paint);
            DrawCutDimension(canvas, cut, coordinate, paint);
        }

        public static void DrawCutLabel(Canvas canvas, ILayoutCut cut,
         Coordinate coordinate, Paint paint)
        {
            if (cut.Cut.IsFirstCut)
            {
                DrawerManager.DrawScheme.SetLabelPaint(paint);
            }
            else
            {
                DrawerManager.DrawScheme.SetBoldLabelPaint(paint);
            }

            paint.TextAlign = Paint.Align.Center;
            // Scaling the scheme's text size by the view scale makes the label grow and shrink
            // with zoom.
            paint.TextSize *= coordinate.Scale;
            paint.AntiAlias = true;

            Rect2d polyBound = cut.GeoInfo.BoundingRect;
            var anchorPoints = new List<Point2d>();
            var anchorLines = new List<Line2dObj>();
            // Anchor points and anchor lines are filled in parallel, and entry i of one list
            // belongs to entry i of the other.
            GeoApiPoly.GetPointsInPoly(cut.GeoInfo, 3, anchorPoints, anchorLines);

            // The loop depends on Long having a higher enum value than Short and steps through
            // every value between them, longest label first.
            for (CutLabelStyle style = CutLabelStyle.Long; style >= CutLabelStyle.Short; style--)
            {
                String sLayoutCutLabel = CutLabeling.GetLayoutCutLabel(cut, style);
                if (string.IsNullOrWhiteSpace(sLayoutCutLabel))
                    continue;

                Rect2d bounds = sLayoutCutLabel.Measure(paint).ToRect2d();
                // The text box is measured in device pixels and converted to logical units, so it
                // can be compared with the cut's logical bounds. A label wider or taller than the
                // cut is rejected before any anchor is tried.
                Rect2d boundDevice = coordinate.DeviceToLogical(bounds);
                if (boundDevice.Width > polyBound.Width
                    || boundDevice.Height > polyBound.Height)
                    continue;
                //创建以boundDevice 为边框的任意多边形；
                Polygon2d p = new Polygon2d();
                p.CreateRect(boundDevice);
                Poly2dInfo polyBoundDevice = p.PolyInfo;
                for (int i = 0; i < anchorPoints.Count; i++)
                {
                    // The offset subtracts the box's current centre, so each anchor recentres the
                    // box on itself no matter where the previous iteration left it.
                    Point2d point = anchorPoints[i];
                    //以凸出特征点为中心做偏移
                    polyBoundDevice.Offset(point - polyBoundDevice.BoundingRect.Center);
                    Line2dObj line = anchorLines[i];
                    // A positive Contains result for either endpoint of this anchor's line rejects
                    // the position.
                    if (polyBoundDevice.BoundingRect.Contains(line.From) > 0
                        || polyBoundDevice.BoundingRect.Contains(line.To) > 0)
                    {
                        continue;
                    }

                    //文字区域包围盒包含在poly内
                    if (cut.GeoInfo.BoundingRect.Contains(polyBoundDevice.BoundingRect) < 0)
                        continue;
                    //判断文字区域是否与poly相交
                    if (GeoApiLineSet.GetIntersectionsWithLineSet(cut.GeoInfo.PolyLines,
                            polyBoundDevice.PolyLines, null, cut.GeoInfo.BoundingRect,
                            polyBoundDevice.BoundingRect, LinePart.Whole, LinePart.Whole,
                            false, false, false, true))
                    {
                        continue;
                    }

                    // The first position that passes every test is drawn at the box centroid in
                    // device pixels. Returning here skips all remaining anchors and shorter
                    // styles.
                    Point2d centroid = coordinate.LogicalToDevice(polyBoundDevice.Centroid);
                    DrawHelper.DrawString(canvas, sLayoutCutLabel, centroid, paint);
                    return;
                }
            }

            if (anchorPoints.Count <= 0) return;
            // Reset drops the label paint and its scaled text size, so the fallback label uses
            // default paint settings.
            paint.Reset();

            String sigShortLabel = CutLabeling.GetLayoutCutLabel(cut, CutLabelStyle.Short);
            Android.Graphics.Rect measure = sigShortLabel.Measure(paint);
            Rect2d labelBounds = coordinate.DeviceToLogical(new Rect2d(measure.Width(), measure.Height()));
            Point2d firstAnchor = anchorPoints[0];
            // The fallback is centred on the first anchor with no fit or intersection tests.
            labelBounds.Offset(firstAnchor - labelBounds.Center);
            Point2d pInDevice = coordinate.LogicalToDevice(labelBounds.Center);
            DrawHelper.DrawString(canvas, sigShortLabel, pInDevice, paint);
        }

        private static void DrawCutDimension(Canvas canvas, ILayoutCut cut,
            Coordinate coordinate, Paint paint)
        {
            // Dimensions are skipped when the view option is off, or when the region passes the
            // IsRectangle test.
            if (!DrawerManager.ViewOption.CutDimensionVisible)
            {
                return;
            }

            var polygon = cut.GeoRegion;
            if (IsRectangle(polygon))
            {
                return;
            }

            DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);
            DrawHelper.DrawPolygonDimension(canvas, coordinate, polygon, paint);
        }

        /// <summary>
        /// Returns true for a four-edge polygon whose diagonal midpoints lie within 10 units of
        /// each other in both X and Y. For example, (0,0),(100,0),(100,100),(0,100) gives (50,50)
        /// for both midpoints and returns true. Any other edge count returns false.
        /// </summary>
        private static bool IsRectangle(Polygon2dObj polygon)
        {
            if (polygon.Lines.Count != 4)
            {
                return false;
            }

            // p0-p1-p2-p3为顶点
            var points = polygon.Lines.Select(l => l.From).ToArray();
            // p0与p2的中点
            var mp1 = new Point2d(
                (points[0].X + points[2].X) / 2,
                (points[0].Y + points[2].Y) / 2);
            // p1与p3的中点
            var mp2 = new Point2d(
                (points[1].X + points[3].X) / 2,
                (points[1].Y + points[3].Y) / 2);

            return Math.Abs(mp1.X - mp2.X) < 10 && Math.Abs(mp1.Y - mp2.Y) < 10;
        }
    }
}
