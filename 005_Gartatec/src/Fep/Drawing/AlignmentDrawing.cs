/*
 * Draws dashed guide lines that show which alignment rule is currently snapping. Both overloads
 * map two logical points to device coordinates and extend the line through them to the edges of
 * the device bounds. They then draw it dark gray, width 2, with a 3/3 dash array.
 */
using Android.Graphics;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Geometries;

namespace Gartatec.Fep.Drawing
{
    public static class AlignmentDrawing
    {
        public static void Draw(LayoutDirectionRule rule, Canvas canvas, Coordinate coordinate, Rect2d bounds, Paint paint)
        {
            // No aligned side means the layout-direction rule is not snapping, so nothing is
            // drawn.
            if (rule.AlignedSide == null)
            {
                return;
            }
            var dashPathValue = new float[] {3, 3};
            var p1 = coordinate.LogicalToDevice(rule.AlignedSide.From);
            var p2 = coordinate.LogicalToDevice(rule.AlignedSide.To);
            var crossPoints = RectHelper.IntersectWithLine(bounds, p1, p2);

            // Only exactly two crossing points are drawn; null or any other count leaves the
            // canvas untouched.
            if (crossPoints != null && crossPoints.Count == 2)
            {
                canvas.Save();
                DrawHelper.DrawDashLine(canvas, paint, crossPoints[0], crossPoints[1], Color.DarkGray, 2, dashPathValue);
                canvas.Restore();
            }
        }

        public static void Draw(Almost45DegreeRule rule, Canvas canvas, Coordinate coordinate, Point2d point, Rect2d bounds, Paint paint)
        {
            // ReferencePoint is read without a check, so IsAligned must imply it has a value.
            if (!rule.IsAligned)
            {
                return;
            }
            var dashPathValue = new float[] { 3, 3 };
            var p1 = coordinate.LogicalToDevice(rule.ReferencePoint.Value);
            var p2 = coordinate.LogicalToDevice(point);
            var crossPoints = RectHelper.IntersectWithLine(bounds, p1, p2);

            if (crossPoints != null && crossPoints.Count == 2)
            {
                canvas.Save();
                DrawHelper.DrawDashLine(canvas, paint, crossPoints[0], crossPoints[1], Color.DarkGray, 2, dashPathValue);
                canvas.Restore();
            }
        }

    }
}
