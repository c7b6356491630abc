/*
 * Draws stairways unit by unit. For each unit it fills the area assignment color, overlays wiring
 * lines on the treads and part counts, outlines each step and adds dimensions, and then it centers
 * the stairway label on its bounds. The selected variant follows the same path but recolors the
 * step outlines, and highlighting draws nothing. These layers use the drawer's shared Paint and
 * ReusePath, which are restyled before each use, and StairWayActivateAlpha dims everything that
 * belongs to an inactive stairway. Two static helpers draw with a paint the caller supplies: one
 * draws tread lines in a fixed color, and DrawHandrail draws the stringers.
 */
using System.Linq;
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Drawing
{
    public class StairwayDrawer : ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var stairway = shape as IStairway;
            // ユニットを描画
            foreach (var stairUnit in stairway.Units)
                DrawStairUnit(stairUnit, canvas, coordinate, Paint);
            // The label is drawn after all units so it sits above them.
            DrawLabel(canvas, stairway, coordinate);
        }

        /// <summary>
        /// Same as DoDraw except that isSelected is passed as true, which recolors the step
        /// outlines.
        /// </summary>
        protected override void DoDrawSelected(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            var stairway = shape as IStairway;
            var coordinate = layerContext.Coordinate;
            // ユニットを描画
            foreach (var stairUnit in stairway.Units)
                DrawStairUnit(stairUnit, canvas, coordinate, Paint, true);
            DrawLabel(canvas, stairway, coordinate);
        }

        /// <summary>
        /// Empty override, so a highlighted stairway draws nothing extra.
        /// </summary>
        protected override void DoDrawHighlight(Canvas canvas, IShape shape, LayerContext layerContext)
        {
        }

        void DrawStairUnit(IStairUnit stairUnit, Canvas canvas, Coordinate coordinate,
            Paint paint, bool isSelected = false)
        {
            // The unit's parent is taken to be its stairway, and that stairway's active flag gates
            // every assignment layer below.
            var isActive = (stairUnit.Parent as IStairway).IsActive;
            // 部材割付
            if (DrawerManager.ViewOption.AssignmentVisible && isActive)
            {
                // Order matters: the area fill goes down first, wiring and counts go over it, step
                // outlines go over those, and dimensions come last.
                DrawAreaAssignment(canvas, coordinate, stairUnit);
                if (DrawerManager.ViewOption.LinearAssignmentVisible)
                    DrawLinearAssignment(canvas, coordinate, stairUnit);
                if (DrawerManager.ViewOption.CountAssignmentVisible)
                    DrawCountAssignment(canvas, coordinate, stairUnit);
            }
            foreach (var step in stairUnit.Steps)
                DrawStairStep(step, canvas, coordinate, paint, isSelected);

            if (DrawerManager.ViewOption.DimensionVisible)
            {
                DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);
                // The alpha is set after SetDimensionPaint so it overrides whatever alpha the
                // scheme applied.
                paint.Alpha = StairWayActivateAlpha(stairUnit);
                // Standard units dimension two edges of their region, Lines[1] and Lines[2], so
                // the region needs at least three lines. A custom unit instead gets one text of
                // width x tread x rise along Lines[1], drawn from its To end to its From end. For
                // example, lengths shown as 900, 250 and 200 give "900x250x200".
                if (stairUnit.UnitStyle != StairUnitStyle.Custom)
                {
                    DrawHelper.DrawDimension(canvas, coordinate,
                        stairUnit.GeoRegion.Lines[1], paint);
                    DrawHelper.DrawDimension(canvas, coordinate,
                        stairUnit.GeoRegion.Lines[2], paint);
                }
                else
                {
                    var dimStr = Measure.LengthToString(stairUnit.StairWidth) + "x" +
                        Measure.LengthToString(stairUnit.TreadWidth) + "x" +
                        Measure.LengthToString(stairUnit.RiseHeight);
                    var ln = stairUnit.GeoRegion.Lines[1];
                    DrawHelper.DrawDimension(canvas, dimStr, coordinate,
                        ln.To, ln.From, paint, true);
                }
            }
        }

        private void DrawLabel(Canvas canvas, IStairway stairway, Coordinate coordinate)
        {
            // Unlike the unit layers, the label is controlled by its own LabelVisible flag.
            if (!DrawerManager.ViewOption.LabelVisible)
                return;
            var label = stairway.Label;
            // 同一図形の数を取得
            var dup = Shape.GetDuplication(stairway);
            // A duplication count of 2 turns "S1" into "S1 (x2)". Unlike a room label, the camera
            // mark goes on a new line.
            if (dup > 1)
                label += $" (x{dup})";
            // 写真付きの場合は台紙のアイコンを表示する
            if (stairway.Photos.Count > 0)
                label += "\n📷";
            // The bounds are converted to device space before the center is taken, so the label is
            // centered in screen coordinates.
            var r = StairwayHelper.GetStairwayBounds(stairway);
            r = coordinate.LogicalToDevice(r);
            var rect = r.ToRect();
            DrawUtil.DrawLabelAlignCenter(canvas, label, rect.CenterX(), rect.CenterY(),
                coordinate, stairway.IsActive, Paint);
        }

        private void DrawCountAssignment(Canvas canvas, Coordinate coordinate, IStairUnit stairUnit)
        {
            // Only an IFepStairUnit carries plan counts; other unit types draw no counts.
            if (stairUnit is IFepStairUnit u)
            {
                foreach (var pc in u.PlanCounts)
                    pc.Draw(canvas, coordinate);
            }
        }

        private void DrawAreaAssignment(Canvas canvas, Coordinate coordinate, IStairUnit stairUnit)
        {
            // The first step's plan region decides the fill for the whole unit region. Nothing is
            // filled when there are no steps, the first step is not an IFepStairStep, it has no
            // plan region, or its assignment has no color.
            if (stairUnit.Steps.Count <= 0)
                return;

            var step = stairUnit.Steps[0] as IFepStairStep;
            var area = step?.PlanRegion;

            if (step is null || area is null)
                return;

            var color = area.AreaAssignment.GetColor();
            if (color is null)
                return;
            DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
            // Color is set before Alpha because assigning a color also replaces the alpha. This
            // order lets the activity alpha take effect.
            Paint.Color = color.Value;
            Paint.Alpha = StairWayActivateAlpha(stairUnit);
            ShapeDrawHelper.CreatePath(stairUnit.GeoRegion, coordinate, ReusePath);
            canvas.DrawPath(ReusePath, Paint);

            // 👓先端方向
            if (DrawerManager.ViewOption.LayoutDirectionVisible)
            {
                // The layout direction is relative to the tread, and adding the tread line's own
                // angle makes it absolute. For example, a relative 90 degrees on a tread at 30
                // degrees gives 120.
                var angle = step.PlanRegion.LayoutDirection + (step.TreadLine.GeoLine.To -
                    step.TreadLine.GeoLine.From).Angle;
                DrawLayoutDirection(canvas, coordinate, stairUnit, angle);
            }
        }

        private void DrawLayoutDirection(Canvas canvas, Coordinate coordinate,
            IStairUnit stairUnit, Angle direction)
        {
            PlanRegionDrawer.DrawLayoutDirection(canvas, stairUnit.GeoRegion,
                direction, coordinate, Paint);
        }

        private void DrawLinearAssignment(Canvas canvas, Coordinate coordinate, IStairUnit stairUnit)
        {
            // 踏面の配線表示
            foreach (var step in stairUnit.Steps)
            {
                // Every tread line is expected to be an IPlanShape. Treads whose linear assignment
                // has no color are skipped.
                var areaAssignment = step.TreadLine as IPlanShape;
                // 配線表示
                var lineAssignment = areaAssignment.GetAssignment(AssignType.Linear);
                var color = lineAssignment.GetColor();
                if (color is not null)
                {
                    // Reset clears the fill style left by the area pass. The width is multiplied
                    // by the scale so it follows the zoom.
                    Paint.Reset();
                    Paint.Color = color.Value;
                    Paint.Alpha = StairWayActivateAlpha(stairUnit);
                    Paint.StrokeWidth = 4 * coordinate.Scale;
                    Paint.SetStyle(Paint.Style.Stroke);
                    DrawHelper.DrawLine(canvas, step.TreadLine.GeoLine, coordinate, Paint);
                }
            }
        }

        /// <summary>
        /// Static variant: every tread is drawn in the one given color with a fixed width of 4 that
        /// is not scaled, and the caller's paint keeps this styling afterwards.
        /// </summary>
        public static void DrawLinearAssignment(Canvas canvas, Coordinate coordinate,
            IStairUnit stairUnit, Color color, Paint paint)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
            paint.StrokeWidth = 4;
            paint.Color = color;
            // 踏面の配線表示
            foreach (var step in stairUnit.Steps)
            {
                DrawHelper.DrawLine(canvas, step.TreadLine.GeoLine, coordinate, paint);
            }
        }

        private void DrawStairStep(IStairStep stairStep, Canvas canvas, Coordinate coordinate,
            Paint paint, bool isSelected)
        {
            DrawerManager.DrawScheme.SetWallStrokePaint(paint);
            // When selected, the color is assigned after the alpha. The opaque khaki then replaces
            // the activity alpha, so selected steps draw at full opacity.
            paint.Alpha = StairWayActivateAlpha(stairStep);
            var path = ShapeDrawHelper.CreatePath(stairStep.GeoRegion, coordinate, ReusePath);
            if (isSelected)
                paint.Color = new Color(240, 230, 140);
            canvas.DrawPath(path, paint);
        }

        #region 手摺

        /// <summary>
        /// Draws each stringer with a nonzero length as a vertical line to the right of the
        /// stairway's bounds, centered on the bounds' vertical center. The left line sits one
        /// offset right of the bounds, and the right line sits three offsets plus the widest stair
        /// region's width out. For example, a center Y of 1000 and a stringer length of 800 give a
        /// line from Y 1400 to Y 600. Nothing is drawn unless walls are visible.
        /// </summary>
        public static void DrawHandrail(Canvas canvas, IFepStairway stairway, Coordinate coordinate,
            Paint paint)
        {
            // 壁を描画
            if (DrawerManager.ViewOption.WallVisible)
            {
                DrawerManager.DrawScheme.SetDefaultPaint(paint);
                paint.Alpha = StairWayActivateAlpha(stairway);

                var leftStringerLine = stairway.LeftStringer as Line2dObj;
                var rightStringerLine = stairway.RightStringer as Line2dObj;
                // A 5-unit device distance converted to logical units, used as the gap between the
                // bounds and the stringer lines.
                var lineOffset = coordinate.DeviceToLogicalNormal(5);
                var rect = stairway.GetBounds();
                // Dash pattern for the product overlay: 10 on, 10 off.
                float[] intvals = new float[] { 10, 10 };

                if (leftStringerLine.Length > 0)
                {
                    var startPoint = new Point2d(rect.Right + lineOffset, rect.Center.Y + leftStringerLine.Length / 2);
                    var endPoint = new Point2d(startPoint.X, startPoint.Y - leftStringerLine.Length);

                    DrawHelper.DrawLine(canvas, startPoint, endPoint, coordinate, paint);
                    var leftProducts = ShapeHelper.GetShapeAssignProduct(stairway.LeftStringer);
                    // When products are assigned, the first product's display color is dashed over
                    // the line, at width 3 here and width 2 for the right stringer.
                    if (leftProducts.Count > 0)
                    {
                        var pColor = leftProducts[0].DisplayColor.ToColor();
                        DrawHelper.DrawDashLine(canvas, paint, coordinate.LogicalToDevice(startPoint),
                            coordinate.LogicalToDevice(endPoint), pColor, 3, intvals);
                    }
                }
                if (rightStringerLine.Length > 0)
                {
                    // Max throws on an empty sequence, so this needs at least one stair region.
                    var maxWidth = stairway.StairRegions.Max(plan =>
                        plan.GeoRegion.BoundingRect.Size.Width);
                    var posx = rect.Right + lineOffset * 3 + maxWidth;
                    var startPoint = new Point2d(posx, rect.Center.Y + rightStringerLine.Length / 2);
                    var endPoint = new Point2d(posx, startPoint.Y - rightStringerLine.Length);

                    DrawHelper.DrawLine(canvas, startPoint, endPoint, coordinate, paint);

                    var rightProducts = ShapeHelper.GetShapeAssignProduct(stairway.RightStringer);
                    if (rightProducts.Count > 0)
                    {
                        var pColor = rightProducts[0].DisplayColor.ToColor();
                        DrawHelper.DrawDashLine(canvas, paint, coordinate.LogicalToDevice(startPoint),
                            coordinate.LogicalToDevice(endPoint), pColor, 2, intvals);
                    }
                }
            }
        }

        #endregion 手摺

        /// <summary>
        /// A stairway that is inactive, a unit whose parent stairway is inactive, or a step whose
        /// grandparent stairway is inactive gets the scheme's DeactivateAlpha. Anything else,
        /// including shapes of other types, gets the normal Alpha.
        /// </summary>
        private static int StairWayActivateAlpha(IShape shape)
        {
            if (shape as IStairway is IStairway stairway)
            {
                if (!stairway.IsActive)
                    return DrawerManager.DrawScheme.DeactivateAlpha;
            }
            if (shape is IStairUnit && !(shape.Parent as IStairway).IsActive)
                return DrawerManager.DrawScheme.DeactivateAlpha;
            if (shape is IStairStep && !(shape.Parent.Parent as IStairway).IsActive)
                return DrawerManager.DrawScheme.DeactivateAlpha;
            return DrawerManager.DrawScheme.Alpha;
        }
    }
}
