/*
 * Draws live feedback while a polygon is being measured. MeasureStateDrawerManager builds a table
 * from each measure-state type to a drawer in its static constructor. Its Draw extension looks up
 * the state's exact runtime type and does nothing for unregistered types. MeasureStateDrawer.Draw
 * rejects null arguments and then calls the subclass's DoDraw. Each drawer instance keeps one
 * Paint and one Path that are reused on every call, and one LineStateDrawer instance serves two
 * state types. The shared pieces are a crosshair at the measurer's current point and a line from a
 * base point to that point with its length dimension. MeasurementDrawer supplies an arrowed
 * dimension used by the align-line drawer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Setting = Gartatec.ValvoLio.Setting.Setting;

namespace Gartatec.Fep.Drawing
{
    public static class MeasurementDrawer
    {
        /// <summary>
        /// Logical distance from the measured line to the outer ends of the extension lines.
        /// </summary>
        private static double _vertLen = 600;
        /// <summary>
        /// Logical distance of the dimension line from the measured line. It is less than _vertLen,
        /// so the dimension line falls between the measured line and the ends of the extension
        /// lines.
        /// </summary>
        private static double _vertLenHalf = 350;

        /// <summary>
        /// 绘制带箭头的标注?
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="coordinate"></param>
        /// <param name="arrowFrom"></param>
        /// <param name="arrowTo"></param>
        /// <param name="paint"></param>
        public static void DrawSingleDimensionWithArrow(Canvas canvas,
            Coordinate coordinate, Point2d arrowFrom, Point2d arrowTo, Paint paint)
        {
            // Two extension lines join the measured endpoints to the line offset by _vertLen. The
            // dimension line is drawn at the _vertLenHalf offset, with an arrow at each end and
            // the length text.
            Line2d line = new Line2d(arrowFrom, arrowTo);
            Line2dObj line1 = GeoApiLine.GetOffsetOnRight(line, _vertLen);
            Line2dObj line3 = GeoApiLine.GetOffsetOnRight(line, _vertLenHalf);
            // The arrow size is a fixed 8 device pixels converted to logical units, so arrows keep
            // their on-screen size at any zoom.
            double arrowSize = coordinate.DeviceToLogical(8);

            DrawHelper.DrawLine(canvas, line1.From, line.From, coordinate, paint);
            DrawHelper.DrawLine(canvas, line.To, line1.To, coordinate, paint);

            Point2d dimensionFrom = line3.From;
            Point2d dimensionTo = line3.To;
            DrawHelper.DrawLineByPath(canvas, dimensionFrom, dimensionTo, coordinate, paint);

            // Only the color survives the reset. The caller's dash and stroke settings are
            // dropped, so arrows and text are drawn solid and filled.
            Color tmpColor = paint.Color;
            paint.Reset();
            paint.Color = tmpColor;
            paint.SetStyle(Paint.Style.Fill);
            paint.TextSize = DrawerManager.GetDimensionTextSize() * coordinate.Scale;
            DrawHelper.DrawArrow(canvas, dimensionFrom, dimensionTo, arrowSize, coordinate, paint);
            DrawHelper.DrawArrow(canvas, dimensionTo, dimensionFrom, arrowSize, coordinate, paint);
            DrawHelper.DrawDimension(canvas, coordinate, dimensionFrom, dimensionTo, paint);
        }
    }

    public class AlignLineStateDrawer:MeasureStateDrawer
    {
        protected override void DoDraw(MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            var alignLineState = state as AlignLineState;
            // Nullable.Value throws when the measurer has no last point, so this state needs at
            // least one measured point.
            var currentPoint = state.Measurer.GetLastPoint().Value;

            // Paint is set up again before each dimension because DrawSingleDimensionWithArrow
            // leaves it reset to fill. IsReverse swaps which of the two dimensions is blue and
            // which is dark gray.
            Paint.Reset();
            Paint.SetStyle(Paint.Style.Stroke);
            Paint.StrokeWidth = 2;
            Paint.SetPathEffect(DrawScheme.Dash10_10);

            Paint.Color = alignLineState.IsReverse ? Color.DarkGray : Color.Blue;
            MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, coordinate,
                alignLineState.AlignedLine.From, currentPoint, Paint);

            Paint.Reset();
            Paint.SetStyle(Paint.Style.Stroke);
            Paint.StrokeWidth = 2;
            Paint.SetPathEffect(DrawScheme.Dash10_10);
            Paint.Color = alignLineState.IsReverse ? Color.Blue : Color.DarkGray;
            MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, coordinate, currentPoint, alignLineState.AlignedLine.To,
                Paint);
        }
    }

    public class DoorStateDrawer:MeasureStateDrawer
    {
        protected override void DoDraw(MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            // The door is drawn from P2 to P3, then a line runs from P3 to the current point with
            // a crosshair.
            DoorInfo door = (state as DoorState).Door;

            Point2d p1 = door.P2;
            Point2d p2 = door.P3;
            DrawDoor(p1, p2, canvas, coordinate, Paint);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
            Paint.Color = Color.Blue;

            DrawPanningLine(state.Measurer, canvas, coordinate, p2, Paint);
            DrawCrossHair(state.Measurer, canvas, coordinate, width, height);
        }

        public static void DrawDoor(Point2d p1, Point2d p2, Canvas canvas,
            Coordinate coordinate, Paint paint)
        {
            // Only Common draws a door leaf. NoLeaf and any other style draw the plain opening.
            switch (Setting.DefaultDoorStyle)
            {
                case DoorStyle.Common:
                    DrawCommonDoorLeaf(p1, p2, canvas, coordinate, paint);
                    break;
                case DoorStyle.NoLeaf:
                    DrawDoorWithoutLeaf(p1, p2, canvas, coordinate, paint);
                    break;
                default:
                    DrawDoorWithoutLeaf(p1, p2, canvas, coordinate, paint);
                    break;
            }
        }

        private static void DrawDoorWithoutLeaf(Point2d p1, Point2d p2, Canvas canvas, Coordinate coordinate, Paint paint)
        {
            // Perpendiculars of half the wall thickness are added on both sides of the segment.
            // For p1 (0,0), p2 (1000,0) and thickness 200, the corners lie 100 units on each side
            // of the segment, across its full 1000-unit length.
            Vector2d unitDir = p2 - p1;
            Vector2d normalDir = unitDir;
            normalDir.Rotate(Math.PI / 2);
            normalDir.SetLength(Setting.DefaultWallThickness / 2);
            Vector2d normalDirReverse = unitDir;
            normalDirReverse.Rotate(-Math.PI / 2);
            normalDirReverse.SetLength(Setting.DefaultWallThickness / 2);
            Point2d t1d = coordinate.LogicalToDevice(p1 + normalDir);
            Point2d t2d = coordinate.LogicalToDevice(p2 + normalDir);
            Point2d t3d = coordinate.LogicalToDevice(p2 + normalDirReverse);
            Point2d t4d = coordinate.LogicalToDevice(p1 + normalDirReverse);
            Path path = new Path();
            path.MoveTo(t1d.X, t1d.Y);
            path.LineTo(t2d.X, t2d.Y);
            path.LineTo(t3d.X, t3d.Y);
            path.LineTo(t4d.X, t4d.Y);
            path.Close();
            DrawerManager.DrawScheme.SetDefaultPaint(paint);
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawPath(path, paint);
            // The red opening line and its dimension are drawn over the rectangle's outline.
            paint.Color = Color.Red;

            DrawHelper.DrawLine(canvas, p1, p2, coordinate, paint);

            DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);
            DrawHelper.DrawDimension(canvas, coordinate, p1, p2, paint);
        }

        private static void DrawCommonDoorLeaf(Point2d p1, Point2d p2, Canvas canvas, Coordinate coordinate, Paint paint)
        {
            // The door width is the logical distance between the points, while the endpoints are
            // passed in device pixels.
            double width = p1.Distance(p2);

            Point2d start = coordinate.LogicalToDevice(p1);
            Point2d end = coordinate.LogicalToDevice(p2);
            DoorDrawer.DrawCommonDoor(start, end, false, true, width, coordinate, canvas, true, paint);

            DrawerManager.DrawScheme.SetDefaultPaint(paint);
            paint.Color = Color.Red;

            DrawHelper.DrawLine(canvas, p1, p2, coordinate, paint);

            DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);

            DrawHelper.DrawDimension(canvas, coordinate, p1, p2, paint);
        }
    }

    public class LineStateDrawer:MeasureStateDrawer
    {
        protected override void DoDraw(MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            DrawCrossHair(state.Measurer, canvas, coordinate, width, height);
            // Nullable.Value throws when there is no last point. The panning line starts from the
            // last measured point.
            Point2d basePoint = state.Measurer.GetLastPoint().Value;
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
            Paint.Color = Color.Blue;
            DrawPanningLine(state.Measurer, canvas, coordinate, basePoint, Paint);
        }
    }

    public abstract class MeasureStateDrawer
    {
        /// <summary>
        /// One Paint and one Path per drawer instance are reused on every call. Because the manager
        /// keeps single instances, every draw of the same state type shares them.
        /// </summary>
        protected Paint Paint { get; private set; }
        
        protected Path ReusePath { get; private set; }
        
        public MeasureStateDrawer()
        {
            Paint = new Paint();
            ReusePath = new Path();
        }

        protected void DrawCrossHair(PolygonMeasurer measurer, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            // With no current point, nothing is drawn. The crosshair path is rebuilt on every call
            // to span the given width and height.
            if (measurer.CurrentPoint == null) return;

            Point2d p = coordinate.LogicalToDevice(measurer.CurrentPoint.Value);
            DrawerManager.DrawScheme.SetCrosshairPaint(Paint);
            Paint.Color = Color.Cyan;
            ReusePath.CreateCrosshairPath((float)p.X, (float)p.Y, width, height);
            canvas.DrawPath(ReusePath, Paint);
        }

        protected void DrawPanningLine(PolygonMeasurer measurer, Canvas canvas,
            Coordinate coordinate, Point2d point, Paint paint)
        {
            if (measurer.CurrentPoint == null)
            {
                return;
            }

            Point2d currentPoint = measurer.CurrentPoint.Value;
            // A valid point uses the caller's paint. An invalid point turns the line red and 2 px
            // wide.
            if (measurer.IsCurrentPointValid)
            {
                DrawHelper.DrawLine(canvas, point, currentPoint, coordinate, paint);
            }
            else
            {
                paint.Color = Color.Red;
                paint.StrokeWidth = 2;
                DrawHelper.DrawLine(canvas, point, currentPoint, coordinate, paint);
            }

            DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);
            // IsReversed swaps the endpoint order passed to DrawDimension.
            if (measurer.IsReversed)
            {
                DrawHelper.DrawDimension(canvas, coordinate,
                    measurer.CurrentPoint.Value, point, paint);
            }
            else
            {
                DrawHelper.DrawDimension(canvas, coordinate,
                    point, measurer.CurrentPoint.Value, paint);
            }
        }

        public void Draw(MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            if (state == null) throw new ArgumentNullException("state");
            if (canvas == null) throw new ArgumentNullException("canvas");
            if (coordinate == null) throw new ArgumentNullException("coordinate");

            DoDraw(state, canvas, coordinate, width, height);
        }

        protected abstract void DoDraw(MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height);
    }

    public static class MeasureStateDrawerManager
    {
        private static Dictionary<Type, MeasureStateDrawer> _drawers;

        private static void RegisterDrawer(Type type, MeasureStateDrawer drawer)
        {
            // Only types derived from MeasureState are accepted. Dictionary.Add throws if the same
            // type is registered twice.
            if (!type.IsSubclassOf(typeof(MeasureState)))
            {
                throw new ArgumentException("type");
            }

            _drawers.Add(type, drawer);
        }

        static MeasureStateDrawerManager()
        {
            _drawers = new Dictionary<Type, MeasureStateDrawer>();

            // One instance serves both DoorCornerState and LineState, so they also share its Paint
            // and Path.
            LineStateDrawer lineStateDrawer = new LineStateDrawer();

            RegisterDrawer(typeof(AlignLineState), new AlignLineStateDrawer());
            RegisterDrawer(typeof(DoorCornerState), lineStateDrawer);
            RegisterDrawer(typeof(DoorState), new DoorStateDrawer());
            RegisterDrawer(typeof(LineState), lineStateDrawer);
            RegisterDrawer(typeof(MinusState), new MinusStateDrawer());
            RegisterDrawer(typeof(MissingWallState), new MissingWallStateDrawer());
            RegisterDrawer(typeof(NewTriangleState), new TriangleStateDrawer());
            RegisterDrawer(typeof(PointState), new PointStateDrawer());
        }

        public static void Draw(this MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            MeasureStateDrawer drawer;
            // The lookup uses the exact runtime type, so a subclass of a registered state finds no
            // drawer and draws nothing.
            if (_drawers.TryGetValue(state.GetType(), out drawer))
            {
                drawer.Draw(state, canvas, coordinate, width, height);
            }
        }
    }

    public class MinusStateDrawer:MeasureStateDrawer
    {
        protected override void DoDraw(MeasureState state, Canvas canvas, Coordinate coordinate, float width, float height)
        {
            Point2d? lastButOnePointNullable = state.Measurer.GetLastButOnePoint();
            Point2d? currentPointNullable = state.Measurer.GetLastPoint();

            // Both the last-but-one and last points are needed. If either is missing, nothing is
            // drawn.
            if (lastButOnePointNullable == null || currentPointNullable == null)
            {
                return;
            }

            Point2d lastButOnePoint = lastButOnePointNullable.Value;
            Point2d currentPoint = currentPointNullable.Value;

            var measurer = state.Measurer as FreeDrawMeasurer;
            if (measurer != null && measurer.DoorCornerState.IsCurrent)
            {
                //已测量门位信息，取离首点最远的门，绘制该门到当前点的虚线，
                //对首点到该门再绘制一条实线；没有门时只绘制首点到当前点的虚线。
                var door = measurer.GetDoors().OrderByDescending(
                    d => d.GetRight(lastButOnePoint).Distance(lastButOnePoint))
                    .FirstOrDefault();
                // FirstOrDefault returns null when the measurer has no doors, and that case falls
                // back to the plain dashed line.
                if (door == null)
                {
                    DrawDashLine(canvas, coordinate, lastButOnePoint, currentPoint);
                }
                else
                {
                    Point2d p = door.GetRight(lastButOnePoint);
                    DrawDashLine(canvas, coordinate, p, currentPoint);

                    DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
                    DrawHelper.DrawLine(canvas, lastButOnePoint, p, coordinate, Paint);
                }
            }
            else
            {
                DrawDashLine(canvas, coordinate, lastButOnePoint, currentPoint);
            }
        }

        private void DrawDashLine(Canvas canvas, Coordinate coordinate,
            Point2d p1, Point2d p2)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
            // The 10-on, 10-off dash is set after the default stroke paint so it applies to this
            // line.
            Paint.SetPathEffect(DrawScheme.Dash10_10);
            DrawHelper.DrawLineByPath(canvas, p1, p2, coordinate, Paint);
        }
    }

    public class MissingWallStateDrawer:MeasureStateDrawer
    {
        /// <summary>
        /// Dash pattern of 5 on and 5 off, passed to DrawHelper.DrawDashLine.
        /// </summary>
        public static readonly float[] MissingWallDash = new float[]{ 5, 5 };

        protected override void DoDraw(MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            DrawCrossHair(state.Measurer, canvas, coordinate, width, height);
            if (state.Measurer.CurrentPoint == null)
            {
                return;
            }

            // Both points are converted to device pixels here because this DrawDashLine overload
            // takes device points rather than a Coordinate. Reading the last point with .Value
            // requires one to exist.
            Point2d p1 = coordinate.LogicalToDevice(state.Measurer.CurrentPoint.Value);
            Point2d p2 = coordinate.LogicalToDevice(state.Measurer.GetLastPoint().Value);

            DrawHelper.DrawDashLine(canvas, Paint, p1, p2, Color.Blue, 2, MissingWallDash);
        }
    }

    public class PointStateDrawer:MeasureStateDrawer
    {
        protected override void DoDraw(MeasureState state, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            // Only a crosshair is drawn, and only when the measurer has a current point.
            DrawCrossHair(state.Measurer, canvas, coordinate, width, height);
        }
    }
}
