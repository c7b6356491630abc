/*
 * Draws a roll-cutting layout: every roll with its cuts, pattern, texts and summary, then one
 * summary for the whole result. Each roll is drawn in its own frame by concatenating the context's
 * roll matrix inside a canvas save/restore. This lets roll geometry be given from the roll's
 * origin. The RollContext supplies the coordinate mapping, the shared default paint, the text
 * height, the highlighted cut and the summary texts.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using SkiaSharp.Views.Android;
using Bitmap = Android.Graphics.Bitmap;
using Color = Android.Graphics.Color;
using PointF = Android.Graphics.PointF;
using Rect = Android.Graphics.Rect;

namespace Gartatec.Fep.Drawing
{
    public class RollDrawer
    {
        public static void DrawRoll(Canvas canvas, RollContext cutContext)
        {
            DrawAllRoll(canvas, cutContext);
        }

        private static void DrawAllRoll(Canvas canvas, RollContext cutContext)
        {
            foreach (var roll in cutContext.RollResult.Rolls)
            {
                DrawRoll(canvas, roll, cutContext);
            }

            DrawCutSummary(canvas, cutContext);
        }

        public static void DrawRoll(Canvas canvas, IRoll roll, RollContext cutContext)
        {
            // Restore undoes the concatenated matrix, so the next roll and the overall summary
            // start from the untransformed canvas.
            canvas.Save();
            var matrix = cutContext.GetRollMatrix(roll);
            canvas.Concat(matrix);
            DrawRollWithouTransform(canvas, roll, cutContext);
            DrawRollSummary(canvas, cutContext, roll);
            canvas.Restore();
        }

        private static void DrawCutSummary(Canvas canvas, RollContext cutContext)
        {
            var text = cutContext.GetResultSummaryAttributedString();
            var coord = cutContext.Coord;
            // The anchor is the logical point (Space.Width, −Space.Height), built from device
            // sizes and converted back to a device point for the text.
            var bottomLeft = new Point2d(coord.DeviceToLogical(cutContext.Space.Width), -coord.DeviceToLogical(cutContext.Space.Height));
            var p = coord.LogicalToDevice(bottomLeft);
            text.DrawText(canvas, (float)p.X, (float)p.Y);
        }

        public static void DrawRollWithouTransform(Canvas canvas, IRoll roll, RollContext cutContext)
        {
            var paint = cutContext.DefaultPaint;
            // The shared default paint stays in stroke style after this call.
            paint.SetStyle(Paint.Style.Stroke);
            var coord = cutContext.Coord;
            var rect = new Rect2d(0, roll.Height,
                roll.Width, 0);
            var deviceRect = coord.LogicalToDevice(rect).ToRectF();
            canvas.DrawRect(deviceRect, paint);
            DrawAllRollCut(canvas, roll, cutContext);
            // Order matters: outline and cuts first, then the pattern, then the texts, so labels
            // are painted over the pattern.
            if (cutContext.RollResult.RollProduct.HasPattern)
            {
                var polygon = new Polygon2d();
                polygon.CreateRect(rect);
                canvas.Save();
                AssignmentDrawing.DrawRollPattern(canvas, cutContext.RollResult.RollProduct, polygon, Angle.Right,
                    new Point2d(), cutContext.Coord, cutContext.DefaultPaint);
                canvas.Restore();
            }
            DrawRollText(canvas, roll, cutContext, paint);
        }

        private static void DrawRollSummary(Canvas canvas, RollContext cutContext, IRoll roll)
        {
            var coordinate = cutContext.Coord;
            // The summary sits TextHeight plus 4 device pixels past the roll's height, converted
            // to logical units. For example, a text height of 20 gives a 24-pixel gap at any zoom.
            var logicalSummaryPoint = new Point2d(0,
                roll.Height + coordinate.DeviceToLogical((double)(cutContext.TextHeight + 4)));
            var deviceSummaryPoint = coordinate.LogicalToDevice(logicalSummaryPoint);
            cutContext.GetRollSummary(roll).DrawText(canvas, (float)deviceSummaryPoint.X,
                (float)deviceSummaryPoint.Y);
        }

        private static void DrawRollText(Canvas canvas, IRoll roll, RollContext cutContext, Paint paint)
        {
            foreach (var rollCut in roll.RollCuts)
            {
                foreach (var layoutCut in rollCut.LayoutCuts)
                {
                    LayoutCutDrawer.DrawText(canvas, layoutCut, cutContext.Coord, paint);
                }
            }
        }

        private static void DrawAllRollCut(Canvas canvas, IRoll roll, RollContext cutContext)
        {
            foreach (var layoutCut in roll.RollCuts)
            {
                DrawRollCut(canvas, layoutCut, cutContext);
            }
        }

        private static void DrawRollCut(Canvas canvas, IRollCut rollCut, RollContext cutContext)
        {
            var coordinate = cutContext.Coord;
            // A line along the right edge of the cut's bounding rect marks where the cut ends on
            // the roll.
            DrawHelper.DrawLine(canvas, rollCut.BoundingRect.BottomRight, rollCut.BoundingRect.TopRight,
                coordinate, cutContext.DefaultPaint);

            // The cut label sits at a logical y of minus 6 device pixels and is right-aligned so
            // it ends at the cut's right edge.
            var firstPointOffset = -cutContext.Coord.DeviceToLogical(6);
            var firstPoint = new Point2d(rollCut.BoundingRect.Right, firstPointOffset);
            var logicalFirstPoint = cutContext.Coord.LogicalToDevice(firstPoint);
            var text = cutContext.GetRollCutSummary(rollCut);
            var cutDevicePixels = cutContext.Coord.LogicalToDevice(rollCut.BoundingRect.Width);
            var textWidth = text.TextWidth;
            // The label is skipped when the cut is narrower on screen than the text, e.g. an
            // 80-pixel cut with a 95-pixel label.
            if (cutDevicePixels >= textWidth)
            {
                text.DrawText(canvas, (float)(logicalFirstPoint.X - text.TextWidth),
                    (float)logicalFirstPoint.Y);
            }

            foreach (var layoutCut in rollCut.LayoutCuts)
            {
                // Layout cuts whose Cut equals the context's highlighted cut are drawn
                // highlighted.
                var highLighted = layoutCut.Cut == cutContext.HighLightedCut;

                LayoutCutDrawer.DrawCut(canvas, layoutCut, coordinate, cutContext.DefaultPaint, highLighted);
            }
        }
    }
}
