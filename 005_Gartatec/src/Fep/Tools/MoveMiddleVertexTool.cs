/*
 * Drags one polygon edge parallel to itself and shows where it would meet its neighbouring edges.
 * Enter must run before Pan: it reads the handle's edge and its previous and next edges, wrapping
 * around the polygon. Pan maps each touch into logical coordinates, and PanMove recomputes the two
 * cross points, which CustomDraw turns into guide lines, dimensions and a marker. PanUp is an
 * empty hook that subclasses override to act when the gesture ends or is cancelled.
 */
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Handles;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.GeometryLib;
using System;

namespace Gartatec.Fep.Tools
{
    public class MoveMiddleVertexTool : DiagramTool
    {
        protected PointF _movePoint;
        protected LineHandle _handle;
        protected Line2dObj _prevLine;
        protected Line2dObj _currLine;
        protected Line2dObj _nextLine;
        protected Point2d _pt0; //prev start
        protected Point2d _pt1; //prev end || curr start
        protected Point2d _pt2; //curr end || next start
        protected Point2d _pt3; //next end

        protected Point2d _cross1; //移动点与prev延长线交点
        protected Point2d _cross2; //移动点与next延长线交点

        protected Matrix _matirx = new Matrix();
        private float[] _mapPoints = new float[2];

        protected MoveMiddleVertexTool(ToolManager toolManager) : base(toolManager)
        {
        }
        /// <summary>
        /// An origin value for both cross points is the not-yet-computed state that the elevation
        /// subclass's Draw checks.
        /// </summary>
        protected virtual void Initialize()
        {
            _cross1 = new Point2d(0d, 0d);
            _cross2 = new Point2d(0d, 0d);
        }
        public override void Enter(params object[] args)
        {
            base.Enter(args);
            _handle = args[0] as LineHandle;

            // Neighbour indices wrap around: with 4 lines, index 0 gives prev 3 and next 1, and
            // index 3 gives prev 2 and next 0.
            int prevlineIndex = _handle.Index == 0 ? _handle.FramePolygon.Lines.Count - 1 : _handle.Index - 1;
            int nextlineIndex = _handle.Index == _handle.FramePolygon.Lines.Count - 1 ? 0 : _handle.Index + 1;

            _prevLine = _handle.FramePolygon.Lines[prevlineIndex];
            _currLine = _handle.FramePolygon.Lines[_handle.Index];
            _nextLine = _handle.FramePolygon.Lines[nextlineIndex];

            _pt0 = _prevLine.From;
            _pt1 = _currLine.From;
            _pt2 = _currLine.To;
            _pt3 = _nextLine.To;
        }
        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {

            _movePoint = gestureRecognizer.GetLocation(0);
            var ele = Gartatec.Fep.Model.Shape.GetParentShape<IElevation>(_handle.Shape);
            // Reset gives identity when there is no elevation. The elevation matrix is inverted in
            // place so the touch goes back into unelevated device space, which the subclass later
            // maps forward again with Canvas.Concat.
            _matirx.Reset();
            if (ele != null)
            {
                _matirx = ele.GetElevationMatrix(Coordinate);
            }
            _matirx.Invert(_matirx);
            _mapPoints[0] = _movePoint.X;
            _mapPoints[1] = _movePoint.Y;
            // MapPoints works in place on the array, so the mapped values are copied back into
            // _movePoint, which CustomDraw also uses for the marker.
            _matirx.MapPoints(_mapPoints);
            _movePoint.X = _mapPoints[0];
            _movePoint.Y = _mapPoints[1];

            var logicMovePoint = Coordinate.DeviceToLogical(_movePoint.ToPoint2d()); // 获取逻辑坐标系里移动点
            PanMove(logicMovePoint);

            // PanUp runs after the last PanMove, so the cross points are current when it is
            // called.
            if (gestureRecognizer.State == GestureRecognizerState.Ended || gestureRecognizer.State == GestureRecognizerState.Cancelled)
            {
                PanUp(logicMovePoint);
            }
            RefreshToolView();
        }
        protected void CustomDraw(Canvas canvas, Point2d referencePt1, Point2d referencePt2)
        {
            var dpt0 = Coordinate.LogicalToDevice(referencePt1);
            var dpt1 = Coordinate.LogicalToDevice(_cross1);
            var dpt2 = Coordinate.LogicalToDevice(referencePt2);
            var dpt3 = Coordinate.LogicalToDevice(_cross2);

            //===辅助线=

            DrawerManager.DrawScheme.SetDefaultPaint(Paint);
            // Guide lines run from each reference point to its cross point, plus the moved edge
            // between the two cross points.
            DrawHelper.DrawLine(canvas, dpt0, dpt1, Paint);
            DrawHelper.DrawLine(canvas, dpt2, dpt3, Paint);
            DrawHelper.DrawLine(canvas, dpt1, dpt3, Paint);

            //===标注==
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);
            DrawHelper.DrawDimension(canvas, Coordinate, referencePt1, _cross1, Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, referencePt2, _cross2, Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, _cross1, _cross2, Paint);
            DrawerManager.DrawScheme.SetDefaultPaint(Paint);
            // A translucent red circle with a radius of 20 device pixels marks the touch point.
            Paint.Color = new Color(255, 0, 0, 100);
            canvas.DrawOval(_movePoint.X - 20, _movePoint.Y - 20, _movePoint.X + 20, _movePoint.Y + 20, Paint);

        }
        public virtual void PanUp(Point2d logicMovePoint)
        { }
        public virtual void PanMove(Point2d logicMovePoint)
        {
            _cross1 = PrevLineCrossPoint(logicMovePoint);
            _cross2 = NextLineCrossPoint(logicMovePoint);
        }

        protected Point2d PrevLineCrossPoint(Point2d logicMovePoint)
        {
            // The moved edge is the current edge translated so its start sits on the touch point;
            // for example, pt1 (0,0), pt2 (10,0) and touch (3,5) give currpt2 (13,5).
            var currpt2 = new Point2d(_pt2.X - _pt1.X + logicMovePoint.X, _pt2.Y - _pt1.Y + logicMovePoint.Y);
            var _crosspoint = new CrossPoint2d();
            if (!GeoApiLine.Line_Crosses(_pt0, _pt1, logicMovePoint, currpt2, ref _crosspoint, LinePart.FROM1 | LinePart.FROM2, LinePart.FROM1 | LinePart.FROM2))
            {
                // With no crossing, the result falls back to the point the call leaves in inf_pt,
                // seeded with _pt1, on the infinite moved line.
                var inf_pt = _pt1;
                GeoApiLine.Line_Infinite_Point_DistanceSqr(logicMovePoint, currpt2, ref inf_pt);
                _crosspoint.point = inf_pt;
            }
            return _crosspoint;
        }
        protected Point2d NextLineCrossPoint(Point2d logicMovePoint)
        {
            // Uses the same construction against the next edge, with _pt2 as the fallback seed.
            var currpt2 = new Point2d(_pt2.X - _pt1.X + logicMovePoint.X, _pt2.Y - _pt1.Y + logicMovePoint.Y);
            var _crosspoint = new CrossPoint2d();

            if (!GeoApiLine.Line_Crosses(_pt2, _pt3, logicMovePoint, currpt2, ref _crosspoint, LinePart.FROM1 | LinePart.FROM2, LinePart.FROM1 | LinePart.FROM2))
            {
                var inf_pt = _pt2;
                GeoApiLine.Line_Infinite_Point_DistanceSqr(logicMovePoint, currpt2, ref inf_pt);
                _crosspoint.point = inf_pt;
            }
            return _crosspoint;
        }
    }
}
