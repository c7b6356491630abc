/*
 * Editing handle shown at one point of a note shape. It draws a green crosshair with a circle
 * around that point and counts a touch as a hit when it falls in a square box centred on the
 * point. The point is kept in logical units and converted to device pixels on every Draw and
 * Hittest, so the handle keeps a fixed pixel size at any zoom.
 */
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
    class NoteHandle : Handle
    {
        Point2d _point;

        public override RectF VertexRect
        {
            get
            {
                // RectF takes left, top, right, bottom, so Width() is 96 and Height() is -96.
                // Hittest also swaps top and bottom, so the two cancel out and the hit box spans
                // 96 px each way from the handle.
                return new RectF(0, 96, 96, 0);
            }
        }

        public override HandleType Type { get => HandleType.NoteVertex; }

        public NoteHandle(IShape shape, Point2d point, int index)
        {
            Shape = shape;
            _point = point;
            Index = index;
        }

        public override void Draw(Canvas canvas, Coordinate coordinate)
        {
            var logicHandlePoint = _point;
            var deviceHandlePoint = coordinate.LogicalToDevice(logicHandlePoint).ToPoint();
            canvas.Save();
            canvas.Translate(deviceHandlePoint.X, deviceHandlePoint.Y);
            canvas.Translate(-deviceHandlePoint.X, -deviceHandlePoint.Y);
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Paint.Color = Color.Rgb(32, 229, 41);
            Paint.StrokeWidth = 2;
            Paint.StrokeCap = Paint.Cap.Round;
            // The crosshair arms reach 40 px and the circle has a 25 px radius around the device
            // point, both inside the 96 px hit box.
            canvas.DrawLine(deviceHandlePoint.X - 40, deviceHandlePoint.Y, deviceHandlePoint.X + 40, deviceHandlePoint.Y, Paint);
            canvas.DrawLine(deviceHandlePoint.X, deviceHandlePoint.Y - 40, deviceHandlePoint.X, deviceHandlePoint.Y + 40, Paint);
            canvas.DrawOval(deviceHandlePoint.X - 25, deviceHandlePoint.Y - 25, deviceHandlePoint.X + 25, deviceHandlePoint.Y + 25, Paint);
            canvas.Restore();
        }

        public override bool Hittest(PointF point, Coordinate coordinate)
        {
            Point deviceHandlePoint = coordinate.LogicalToDevice(_point).ToPoint();

            // Example: a handle at device (200,300) gives a box with left 104, top 204, right 296
            // and bottom 396.
            float left = deviceHandlePoint.X - VertexRect.Width();
            float bottom = deviceHandlePoint.Y + VertexRect.Height();
            float right = deviceHandlePoint.X + VertexRect.Width();
            float top = deviceHandlePoint.Y - VertexRect.Height();

            RectF realRect = new RectF(left, bottom, right, top);
            return realRect.Contains(point.X, point.Y);
        }
    }
}
