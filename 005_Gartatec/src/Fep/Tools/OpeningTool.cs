/*
 * Abstract base for tools that drag a wall unit, such as a door or window, onto a room's floor
 * line; subclasses create _wallUnit in InitializeWallUnit, which Enter calls. Each pan moves a
 * point placed up and to the left of the finger, hit-tests the floor lines of rooms, and either
 * snaps the unit onto the line hit or just offsets its region to the point. Draw outlines the unit
 * and, when its placement is valid, draws red extension and dimension lines. On release, a valid
 * placement that does not collide and lies inside the view is added to the room within one model
 * command, and then Finish runs.
 */
using System;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public abstract class OpeningTool : DiagramTool
    {
        /// <summary>
        /// On/off dash pattern shared by every dashed guide line in DrawMeasurement.
        /// </summary>
        private readonly float[] DASH_INTERVALS = new float[] { 4, 2 };
        protected double _width = 800;
        protected double _height = 800;
        protected double _altitude;
        /// <summary>
        /// Both lengths are offsets in logical units to the right of a line: _vertLen sets where
        /// the extension lines end, and _vertLenHalf sets where the arrowed dimension lines sit.
        /// </summary>
        protected double _vertLen = 600;
        protected double _vertLenHalf = 350;

        protected IWallUnit _wallUnit;
        protected Point2d _movePoint;
        protected bool _resetDoorWidth;
        /// <summary>
        /// Scratch line reused for both offset calculations in DrawMeasurement; it is overwritten
        /// each time.
        /// </summary>
        protected Line2d _reuseLine;
        /// <summary>
        /// Called only after a wall unit has been committed to a room in PanUp.
        /// </summary>
        public Action<IWallUnit> PostAddWallUnit;

        public OpeningTool(ToolManager toolManager) : base(toolManager)
        {
            _reuseLine = new Line2d(0, 0, 0, 0);
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            InitializeWallUnit();
        }

        public abstract void InitializeWallUnit();

        public override void Draw(Canvas canvas)
        {
            // The preview is drawn only while the moved point lies inside the tool view.
            if (_wallUnit != null && InsideToolView(_movePoint))
            {
                ReusePath.Reset();
                ShapeDrawHelper.BuildPath(
                    _wallUnit.GeoRegion,
                    ReusePath,
                    Coordinate);

                DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
                canvas.DrawPath(ReusePath, Paint);
                if (_wallUnit.IsValidOnFloorLine)
                {
                    DrawMeasurement(canvas);
                }
            }
        }

        protected void DrawMeasurement(Canvas canvas)
        {
            if (_wallUnit != null && _wallUnit.FloorLine != null)
            {
                Point2d floorP1 = _wallUnit.FloorLine.GeoLine.From;
                Point2d floorP2 = _wallUnit.FloorLine.GeoLine.To;

                _reuseLine.From = floorP1;
                _reuseLine.To = floorP2;
                // Extension lines run from the ends of the floor line out to its offset copy.
                Line2dObj lineFloorLen = _reuseLine.GetOffsetOnRight(_vertLen);
                Line2dObj lineFloorLenHalf = _reuseLine.GetOffsetOnRight(_vertLenHalf);

                //exten line
                DrawHelper.DrawDashLine(canvas, Paint,
                    Coordinate.LogicalToDevice(lineFloorLen.From),
                    Coordinate.LogicalToDevice(floorP1),
                    Color.Red, 1, DASH_INTERVALS);

                DrawHelper.DrawDashLine(canvas, Paint,
                    Coordinate.LogicalToDevice(lineFloorLen.To),
                    Coordinate.LogicalToDevice(floorP2),
                    Color.Red, 1, DASH_INTERVALS);

                // First edge of the unit's region. When the floor line is an arc, both ends are
                // adjusted by ref against the straight segment between the floor line's endpoints.
                Point2d lin1_pt = _wallUnit.GeoRegion.Lines[0].To;
                Point2d lin1_pt2 = _wallUnit.GeoRegion.Lines[0].From;
                if (_wallUnit.FloorLine.GeoLine.IsValidArc)
                {
                    GeoApiLine.Line_Finite_Point_DistanceSqr(floorP1, floorP2, ref lin1_pt);
                    GeoApiLine.Line_Finite_Point_DistanceSqr(floorP1, floorP2, ref lin1_pt2);
                }
                _reuseLine.From = lin1_pt;
                _reuseLine.To = lin1_pt2;
                Line2dObj lineDockLen = _reuseLine.GetOffsetOnRight(_vertLen);
                Line2dObj lineDockLenHalf = _reuseLine.GetOffsetOnRight(_vertLenHalf);
                //exten line
                DrawHelper.DrawDashLine(canvas, Paint,
                    Coordinate.LogicalToDevice(lineDockLen.From),
                    Coordinate.LogicalToDevice(lin1_pt),
                    Color.Red, 1, DASH_INTERVALS);
                DrawHelper.DrawDashLine(canvas, Paint,
                    Coordinate.LogicalToDevice(lineDockLen.To),
                    Coordinate.LogicalToDevice(lin1_pt2),
                    Color.Red, 1, DASH_INTERVALS);

                // Arrowheads stay 8 device units long at any zoom.
                double arrowlen = Coordinate.DeviceToLogical(8d);
                DrawHelper.DrawDotLineWithBothArrow(canvas, lineFloorLenHalf.From,
                    lineDockLenHalf.From,
                    arrowlen, Coordinate, Color.Red, 1, DASH_INTERVALS, Paint);

                DrawHelper.DrawDotLineWithBothArrow(canvas, lineFloorLenHalf.To,
                   lineDockLenHalf.To,
                   arrowlen, Coordinate, Color.Red, 1, DASH_INTERVALS, Paint);

                DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);
                Paint.Color = Color.Red;
                // The two dimensions measure from each end of the floor line to the matching end
                // of the unit's edge.
                DrawHelper.DrawDimension(canvas, Coordinate, lineFloorLenHalf.To, lineDockLenHalf.To, Paint);
                DrawHelper.DrawDimension(canvas, Coordinate, lineDockLenHalf.From, lineFloorLenHalf.From, Paint);
            }
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            // Subtracting 96 from both device coordinates places the preview up and to the left of
            // the touch; for example, focus (500,400) with delta (20,10) gives (424,314).
            _movePoint = new Point2d(gestureRecognizer.FocusX + gestureRecognizer.DeltaX - 96, gestureRecognizer.FocusY + gestureRecognizer.DeltaY - 96);

            Point2d logicMovePoint = Coordinate.DeviceToLogical(_movePoint);
            UpdateWallUnit(logicMovePoint);

            if (gestureRecognizer.IsDone)
            {
                // On release, placement is committed before Finish; the view is refreshed on every
                // pan event, including the last.
                PanUp(logicMovePoint);
                Finish();
            }
            RefreshToolView();
        }

        public virtual void PanUp(Point2d logicMovePoint)
        {
            if (_wallUnit.IsValidOnFloorLine
                && !_wallUnit.IsCollidingOnFloorLine()
                && InsideToolView(_movePoint))
            {
                IModel model = _wallUnit.FloorLine.Model;
                using (var comDispose = model.CommandMgr.Start(methodName: "PanUp"))
                {
                    // The hit-test in UpdateWallUnit accepts only floor lines whose grandparent is
                    // a room, so this lookup is expected to find one.
                    IRoom room = Shape.GetParentShape(_wallUnit.FloorLine, ShapeType.Room) as IRoom;

                    room.AddWallUnit(_wallUnit);

                    LayerContext.Layer.UpdateDoorWindow(true);
                    room.Floor.Update(true);

                    //drag wallunit on Elevation edge , Elevation area's SideAreaFace need update 
                    if (_wallUnit.DockLine != null && !_wallUnit.IgnoreFloorArea)
                    {
                        (Shape.GetParentShape(_wallUnit.DockLine, ShapeType.Floor) as IFloor)?.Update(true);
                    }

                    model.CommandMgr.Commit(false);
                }

                PostAddWallUnit?.Invoke(_wallUnit);
            }
        }

        protected void UpdateWallUnit(Point2d pt)
        {
            if (_wallUnit == null)
            {
                return;
            }

            var aroundFloorLine = LayerContext.HitTest(pt, shape => (shape is IFloorLine) && (shape.Parent.Parent is IRoom)) as IFloorLine;
            // Floor lines marked MissingWall count as no hit, so the unit just follows the point.
            if (aroundFloorLine != null && aroundFloorLine.MissingWall)
            {
                aroundFloorLine = null;
            }

            //not placed on
            if (!PlaceWallUnit(pt, aroundFloorLine))
            {
                // When the unit is not placed, its region is offset to the point and stays
                // unattached.
                _wallUnit.GeoRegion.Offset(pt);
                _wallUnit.UpdateLabelPos();
            }
        }

        /// <summary>
        /// Restores default widths when _resetDoorWidth is set. A null line detaches the unit and
        /// returns false. Otherwise placement is tried, then FromLeft is flipped and tried once
        /// more; if that also fails, FromLeft stays flipped.
        /// </summary>
        protected virtual bool PlaceWallUnit(Point2d pt, IFloorLine fl)
        {
            //从其他房间移动进来的处理恢复默认宽度
            if (_resetDoorWidth)
            {
                if (_wallUnit is IDoor)
                {
                    _wallUnit.Width = Model.Shape.Settings.DefaultDoorWidth.Value;
                }
                else if (_wallUnit is IWindow)
                {
                    _wallUnit.Width = Model.Shape.Settings.DefaultWindowWidth.Value;
                }
            }

            if (fl == null)
            {
                _wallUnit.FloorLine = fl;
                _wallUnit.Update();
                return false;
            }

            //placed on first
            bool isPlaced = PlaceWallUnitImpl(pt, fl);
            if (isPlaced)
            {
                return true;
            }

            //placed on second,alternative fromleft
            _wallUnit.FromLeft = !_wallUnit.FromLeft;
            isPlaced = PlaceWallUnitImpl(pt, fl);
            return isPlaced;
        }


        protected bool PlaceWallUnitImpl(Point2d pt, IFloorLine fl)
        {
            // Floor lines shorter than half the unit's width are rejected.
            if (fl.GeoLine.Length < _wallUnit.Width / 2)
            {
                return false;
            }

            //get pos
            Line2dObj line = fl.GeoLine;
            Point2d origPos = pt;
            line.DistanceSqr(ref origPos);

            // origPos is adjusted by ref against the line; position is then measured from To when
            // FromLeft is set, and from From otherwise.
            Line2dObj subLine = _wallUnit.FromLeft ? line.GetSubLine(line.To, origPos) : line.GetSubLine(line.From, origPos);
            double pos = subLine.Length;

            // Pulls the unit back so it ends at the line's end: length 1000, width 800, pos 500
            // gives 1300 >= 1000, so width stays 800 and pos becomes 200.
            if (pos + _wallUnit.Width >= fl.GeoLine.Length)
            {
                _wallUnit.Width = Math.Min(_wallUnit.Width, fl.GeoLine.Length);
                pos = fl.GeoLine.Length - _wallUnit.Width;
            }

            _wallUnit.Position = pos;
            _wallUnit.FloorLine = fl;
            _wallUnit.Update();

            // The result depends on the unit's own validity check once it is updated, not only on
            // the clamping above.
            return _wallUnit.IsValidOnFloorLine;
        }
    }
}
