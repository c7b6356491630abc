/*
 * Draws the on-screen markers for editing handles. The Draw extension checks the handle's runtime
 * type against the handle kinds in order and passes it to the first matching private drawer. Any
 * other handle type draws nothing. Each drawer converts the handle's logical position to device
 * pixels with Coordinate.LogicalToDevice, then strokes fixed-size pixel shapes in one fixed color.
 * The caller's Paint is reset or overwritten, so its earlier settings do not survive the call.
 */
using Android.Graphics;
using Gartatec.Fep.Handles;
using Handle = Gartatec.Fep.Handles.Handle;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    public static class HandleDraw
    {
        /// <summary>
        /// The first matching type check wins and returns at once, so a handle is drawn by only one
        /// drawer.
        /// </summary>
        public static void Draw(this Handle handle, Canvas canvas, Coordinate coordinate, Paint paint)
        {
            if (handle is VertexHandle)
            {
                HandleDraw.DrawVertextHandle(handle as VertexHandle, canvas, coordinate, paint);
                return;
            }

            if (handle is LineHandle)
            {
                HandleDraw.DrawLineHandle(handle as LineHandle, canvas, coordinate, paint);
                return;
            }

            if (handle is CircleHandle)
            {
                HandleDraw.DrawCircleHandle(handle as CircleHandle, canvas, coordinate, paint);
                return;
            }
        }

        /// <summary>
        /// Draws a double-headed arrow across the midpoint of the handle's current frame line. It
        /// draws nothing when Index is not a valid position in FramePolygon.Lines, and that check
        /// runs before CurrentLine is read.
        /// </summary>
        private static void DrawLineHandle(LineHandle handle, Canvas canvas,
            Coordinate coordinate, Paint paint)
        {
            if (handle.Index >= handle.FramePolygon.Lines.Count)
            {
                return;
            }

            Point2d pFrom = coordinate.LogicalToDevice(handle.CurrentLine.From);
            Point2d pTo = coordinate.LogicalToDevice(handle.CurrentLine.To);
            Point2d pMid = coordinate.LogicalToDevice(handle.CurrentLine.MidPoint);

            // The angle is taken from device-space endpoints, so the rotation follows the line as
            // it appears on screen after any axis change made by the conversion.
            Angle angle = new Angle(new Point2d(pFrom.X, pFrom.Y),
                new Point2d(pTo.X, pTo.Y));

            // Save here and Restore after DrawPath keep the rotation from affecting later drawing
            // on the same canvas.
            canvas.Save();
            canvas.Rotate((float)angle.Degree, (float)pMid.X, (float)pMid.Y);
            // The shape is built upright around pMid before rotation: tips 44 px above and below,
            // heads 40 px wide and 32 px deep, shaft 20 px wide. That gives an arrow 88 px long
            // from tip to tip.
            Point2d point1 = new Point2d(pMid.X, pMid.Y - 44);
            Point2d point5 = new Point2d(pMid.X, pMid.Y + 44);

            Path path = new Path();
            path.MoveTo(point1);
            path.LineTo(new Point2d(point1.X - 20, point1.Y + 32));
            path.LineTo(new Point2d(point1.X - 10, point1.Y + 32));
            path.LineTo(new Point2d(point5.X - 10, point5.Y - 32));
            path.LineTo(new Point2d(point5.X - 20, point5.Y - 32));
            path.LineTo(point5);
            path.LineTo(new Point2d(point5.X + 20, point5.Y - 32));
            path.LineTo(new Point2d(point5.X + 10, point5.Y - 32));
            path.LineTo(new Point2d(point1.X + 10, point1.Y + 32));
            path.LineTo(new Point2d(point1.X + 20, point1.Y + 32));
            path.LineTo(point1);
            path.Close();

            paint.Reset();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = Android.Graphics.Color.Rgb(32, 229, 41);
            paint.StrokeWidth = 4;

            canvas.DrawPath(path, paint);
            canvas.Restore();
        }

        private static void DrawVertextHandle(VertexHandle handle, Canvas canvas,
            Coordinate coordinate, Paint paint)
        {
            Point2d p = coordinate.LogicalToDevice(handle.Location);

            float x = (float)p.X;
            float y = (float)p.Y;

            float radius = 30;
            // Cross arms reach half of Size on each side, so Size 80 draws arms from x-40 to x+40.
            // The circle keeps a fixed 30 px radius whatever Size is.
            float r = handle.Size / 2f;

            paint.Reset();
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = Android.Graphics.Color.Rgb(32, 229, 41);
            paint.StrokeWidth = 4;
            paint.StrokeCap = Paint.Cap.Round;
            canvas.DrawLine(x - r, y, x + r, y, paint);
            canvas.DrawLine(x, y - r, x, y + r, paint);
            canvas.DrawCircle(x, y, radius, paint);
        }

        private static void DrawCircleHandle(CircleHandle handle, Canvas canvas,
            Coordinate coordinate, Paint paint)
        {
            Point2d p = coordinate.LogicalToDevice(handle.Location);

            float x = (float)p.X;
            float y = (float)p.Y;

            canvas.Save();
            // Move so that drawing starts at the location of the handle.
            canvas.Translate(x, y);
            canvas.Translate(-x, -y);

            // Color and cap are set after the scheme's stroke paint so they override it. The cross
            // is 80 px across and the oval is 50 px wide.
            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            paint.Color = Android.Graphics.Color.Rgb(32, 229, 41);
            paint.StrokeCap = Paint.Cap.Round;
            canvas.DrawLine(x - 40, y, x + 40, y, paint);
            canvas.DrawLine(x, y - 40, x, y + 40, paint);
            canvas.DrawOval(x - 25, y - 25, x + 25, y + 25, paint);
        }
    }
}
