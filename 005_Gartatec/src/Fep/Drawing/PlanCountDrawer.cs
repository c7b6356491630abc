/*
 * Draws a plan-count marker: a circle filled with the count assignment's color at the shape's
 * position, followed by a " X n" label when the repetition exceeds one. DoDraw casts the shape,
 * and the instance DrawPlanCount checks for a first product and converts the position to device
 * coordinates. It then hands off to the public static overload, which does the actual drawing with
 * whichever paint it is given.
 */
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    /// <summary>
    /// 本数シェイプを描画するクラス
    /// </summary>
    public class PlanCountDrawer : ShapeDrawer
    {
        public PlanCountDrawer()
        {
        }

        protected override void DoDraw(Android.Graphics.Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var planShape = shape as IPlanCount;
            DrawPlanCount(canvas, planShape, coordinate);
        }

        private void DrawPlanCount(Canvas canvas, IPlanCount planCount, Coordinate coordinate)
        {
            // Nothing is drawn for a non-plan-count shape or when the count assignment has no
            // first product.
            if (planCount != null && planCount.CountAssignment.FirstProduct != null)
            {
                Point2d devicePoint = coordinate.LogicalToDevice(planCount.Position);

                DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
                DrawPlanCount(canvas, devicePoint, planCount.CountAssignment.GetColor().Value, coordinate, Paint, planCount.Repetition);
            }
        }

        public static void DrawPlanCount(Canvas canvas, Point2d devicePoint, Color color, Coordinate coordinate, Paint paint, int countNumber)
        {
            // The radius scales with zoom: at scale 2 it is 10 pixels and the label text size is
            // 20.
            float radius = 5 * coordinate.Scale;

            DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
            DrawHelper.DrawCircle(canvas, devicePoint, radius, paint, color, Color.Black);

            // A count of 0 or 1 shows only the circle.
            if (countNumber > 1)
            {
                // Reset drops the fill settings, so the label uses the paint's default color.
                paint.Reset();
                paint.AntiAlias = true;
                paint.TextSize = radius * 2;

                string text = " X " + countNumber.ToString();
                // The label starts at the circle's right edge, with its baseline one radius below
                // the center, at the circle's bottom.
                canvas.DrawText(text, (float)devicePoint.X + radius, (float)devicePoint.Y + radius, paint);
            }           
        }
    }
}
