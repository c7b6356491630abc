/*
 * Canvas extension methods that draw labels and polygon dimensions with the globally active
 * DrawerManager.DrawScheme, and skip all work when the ViewOption hides that kind of text. Each
 * method resets the caller's paint through the scheme and then adjusts it: inactive items get
 * DeactivateAlpha in place of the scheme alpha, and label text is scaled by the coordinate's zoom.
 * Drawing itself goes to DrawHelper or DrawPolygonDimension.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    public static class DrawUtil
    {
        public static void DrawLabel(this Canvas canvas, string label, float x, float y, Coordinate coordinate, bool isActive, Paint paint)
        {
            // Both checks return before the paint is touched, so a hidden or empty label leaves
            // the caller's paint unchanged.
            if (string.IsNullOrEmpty(label)) return;
            if (!DrawerManager.ViewOption.LabelVisible) return;

            DrawerManager.DrawScheme.SetLabelPaint(paint);
            if (!isActive)
            {
                paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }
            // SetLabelPaint sets the unscaled size, so it is overwritten here with the zoomed one:
            // 12 at scale 2 gives 24.
            paint.TextSize = DrawerManager.DrawScheme.LabelTextSize * coordinate.Scale;
            DrawHelper.DrawString(canvas, label, x, y, paint);
        }

        public static void DrawLabelAlignCenter(this Canvas canvas, string label, float x, float y, Coordinate coordinate, bool isActive, Paint paint)
        {
            if (string.IsNullOrEmpty(label)) return;
            if (!DrawerManager.ViewOption.LabelVisible) return;

            DrawerManager.DrawScheme.SetLabelPaint(paint);
            if (!isActive)
            {
                paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }
            paint.TextSize = DrawerManager.DrawScheme.LabelTextSize * coordinate.Scale;
            // The width is an integer and width / 2 uses integer division: a 41 px wide label
            // shifts left by 20 px.
            int width = label.Measure(paint).Width();
            DrawHelper.DrawString(canvas, label, x - width / 2, y, paint);
        }

        public static void DrawDoorLabel(this Canvas canvas, string label, Coordinate coordinate, 
            Point2d p1, Point2d p2, bool isActive, Paint paint)
        {
            if (string.IsNullOrEmpty(label)) return;
            if (!DrawerManager.ViewOption.LabelVisible) return;

            DrawerManager.DrawScheme.SetLabelPaint(paint);
            if (!isActive)
            {
                paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }
            paint.TextSize = DrawerManager.DrawScheme.LabelTextSize * coordinate.Scale;
            // The door label goes through the dimension routine so it is placed along the segment
            // from p1 to p2, but it keeps label styling.
            DrawHelper.DrawDimension(canvas, label, coordinate, p1, p2, paint, false);
        }

        public static void DrawDimension(this Canvas canvas, Polygon2dObj polygon, Coordinate coordinate, bool isActive, Paint paint)
        {
            if (!DrawerManager.ViewOption.DimensionVisible) return;

            // Scaling happens inside SetDimensionPaint through the coordinate, so no separate
            // TextSize assignment follows.
            DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);
            if (!isActive)
            {
                paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            }
            canvas.DrawPolygonDimension(coordinate, polygon, paint);
        }
    }
}
