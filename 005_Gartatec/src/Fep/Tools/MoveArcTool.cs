/*
 * Lets the user bend one straight floor line into an arc by dragging. Enter takes a PolygonHandle,
 * picks the floor line at the handle's index, and builds a starting arc whose third point is
 * halfway along that line. On each pan, UpdateInnerData moves the arc's on-arc point to the finger
 * and collects the other floor lines the arc crosses. When the gesture ends, MoveSide writes the
 * arc midpoint only if that list is empty, then the tool finishes. Draw previews the arc and a
 * half-transparent circle at the finger.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Handles;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    internal class MoveArcTool : DiagramTool
    {
        private Point2d _currentPoint;
        private PolygonHandle _handle;
        private IFloor _floor;
        private IFloorLine _floorLine;
        private Arc2d _arc;
        /// <summary>
        /// Cleared and refilled on every pan; MoveSide refuses to commit while it holds any line.
        /// </summary>
        private List<Line2dObj> _selfIntersectLines = new List<Line2dObj>();
        public MoveArcTool(ToolManager toolManager) : base(toolManager)
        {
        }
        public override void Enter(params object[] args)
        {
            base.Enter(args);
            // 将第一个参数赋值给 _handle 变量，并尝试将其转换为 PolygonHandle 类型
            _handle = args[0] as PolygonHandle;
            _floor = _handle.Shape as IFloor;
            // If the indexed line is not an IFloorLine, _arc stays null and every later step skips
            // its work.
            _floorLine = _handle.FramePolygon.Lines[_handle.Index] as IFloorLine;
            
            if (_floorLine != null )
            {
                var line = _floorLine.GeoLine;
                // For a line from (0,0) to (4,0), the third point is (2,0), so the arc starts out
                // flat.
                _arc = new Arc2d(line.From, line.To, line.From + (line.To - line.From) / 2);
            }
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            _currentPoint = GetLogicalPoint(gestureRecognizer);
            // Must run before MoveSide, which reads both the crossing list and the arc midpoint
            // from this latest point.
            UpdateInnerData();
            if (gestureRecognizer.IsDone )
            {
                MoveSide(_currentPoint);
                Finish();
            }
            RefreshToolView();
        }
        private void MoveSide(Point2d endPoint)
        {
            if (_floorLine != null )
            {
                if(_selfIntersectLines.Count != 0)
                    return;
                // On success the fields are cleared, so later pans and draws do nothing. Then the
                // top pushed tool, if it is a DiscreteTool, wraps the model change.
                if( ShapeCmds.SetArcPoint(_floorLine,_arc.MidPoint) )
                {
                    _floorLine = null;
                    _floor = null;
                    _arc = null;
                    //#调整面墙整体偏移
                    var dtool = ToolManager.GetTopPushedTool() as DiscreteTool;
                    dtool?.WrapModelCommand();
                }
            }
        }
        public override void Draw(Canvas canvas)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            if (_arc != null)
                DrawHelper.DrawArc(canvas,_arc.To,_arc.From,_currentPoint,Coordinate,Paint);

            var point = Coordinate.LogicalToDevice(_currentPoint);
            DrawerManager.DrawScheme.SetCircleFillPaint(Paint);
            Paint.Color = Color.Blue;
            Paint.Alpha = 128;
            // A 32-unit circle in device space, drawn at alpha 128, about half opacity.
            DrawHelper.DrawCircle(canvas, point, 32, Paint);
        }
        protected void UpdateInnerData()
        {
            _selfIntersectLines.Clear();
            if (_floorLine == null )
                return;
            _arc.OnArc = _currentPoint;
            List<Intersection2d> intersections = new List<Intersection2d>();
            IList<Line2dObj> hitLines = _floor.GeoRegion.PolyInfo.PolyLines;
            //#去掉和自己相交的线
            GeoApiLineSet.GetIntersectionsWithLine(hitLines, _arc, intersections,
                _floor.GeoRegion.BoundingRect, LinePart.Inner, LinePart.Segment );
            for (int i = 0; i < intersections.Count; i++)
            { 
                var isec = intersections[i];
                var line = hitLines[isec.indexLhs];
                // Crossings with the edited line itself are dropped, because the arc's ends sit on
                // that line's endpoints.
                if (line != _floorLine.GeoLine)
                { 
                    _selfIntersectLines.Add(line);
                }
            }
            RefreshToolView();
        }
    }
}
