/*
 * Edits one room's outline through its handles. Enter selects the room and builds its handles, and
 * Draw rebuilds and draws the currently valid ones. A pan that starts on a handle pushes a
 * specialised tool and forwards the gesture to it. Two option-bar toggles decide whether corner
 * handles are offered and whether line handles bend an arc or move a middle vertex. While the tool
 * is active the view's tapped shape is cleared, and Leave and Finish give it back to the edited
 * room.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Handles;
using Handle = Gartatec.Fep.Handles.Handle;
using HandleHelper = Gartatec.Fep.Handles.HandleHelper;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Droid.Gestures;

namespace Gartatec.Fep.Tools
{
    public class DragRoomTool : DiscreteTool
    {
        private IRoom _room;

        private IEnumerable<Handle> _handles;

        private bool _isArcMode;

        /// <summary>
        /// When true, vertex handles are offered in addition to line handles.
        /// </summary>
        public bool _cornerHandler;

        public DragRoomTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);

            // args[0] is the room. Arc mode is on only when exactly two arguments are given, and
            // the second must then be a bool or the cast throws.
            if (args.Length > 0)
            {
                _room = args[0] as IRoom;

                InitShapeHandles(_room);

                DeselectShape();
                LayerContext.Select(_room);

                _isArcMode = args.Length == 2 && (bool) args[1];
                _arcItem.IsSelected = _isArcMode;
            }

            ModelToolHost.ToolView.TapShape = null;

            RefreshToolView();
        }

        public override void Leave()
        {
            base.Leave();

            ModelToolHost.ToolView.TapShape = _room;
        }

        public override void Tap(TapGestureRecognizer gestureRecognizer)
        {
            var point = GetLogicalPoint(gestureRecognizer);
            // Only movable shapes are hit; a hit room becomes the edited room, and anything else
            // is ignored.
            var shape = LayerContext.HitTest(point, s => s.CanMove());
            if (shape != null && shape.ShapeType == ShapeType.Room)
            {
                _room = shape as IRoom;
                LayerContext.Select(_room);
                RefreshToolView();
                RefreshModelView();
            }
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // Only the Began phase is handled here. The handle hit test works in device
            // coordinates, while the pushed tool receives the logical point.
            if (gestureRecognizer.State == GestureRecognizerState.Began)
            {
                var point = gestureRecognizer.GetLocation(0).ToPoint2d();
                var handle = HandleHelper.HitTestAny(GetValidateHandles(), point, Coordinate);
                if (handle != null)
                {
                    PushHandleTool(handle, DeviceToLogical(point));
                    CurrentTool.Pan(gestureRecognizer);
                }
            }
        }

        public override void Finish()
        {
            _handles = null;

            ModelToolHost.ToolView.TapShape = _room;

            RefreshToolView();

            base.Finish();
        }

        private IEnumerable<Handle> GetValidateHandles()
        {
            // A circular floor gets a single circle handle, and the stored handles are not used.
            if (Circle.IsCircle(_room.Floor.GeoRegion))
            {
                yield return new CircleHandle(_room.Floor);
            }
            else
            {
                foreach (var h in _handles)
                {
                    var h1 = h as PolygonHandle;
                    // Vertex handles pass only with the corner toggle on, and every handle needs
                    // an index below the frame polygon's line count. As an iterator, this runs on
                    // each enumeration and reads the toggle's current value.
                    if ((_cornerHandler || h1 is VertexHandle == false) && h1.Index < h1.FramePolygon.Lines.Count)
                    {
                        yield return h;
                    }
                }
            }
        }

        private void PushHandleTool(Handle handle, Point2d logicalPoint)
        {
            if (handle == null)
            {
                return;
            }

            // Circle handles adjust the floor and vertex handles move a vertex. Line handles move
            // an arc or a middle vertex depending on arc mode. Any other handle type pushes
            // nothing.
            if (handle is CircleHandle)
            {
                Push(typeof(AdjustCircleTool), _room.Floor);
            }
            else if (handle is VertexHandle)
            {
                Push(typeof(MoveVertexTool), handle);
            }
            else if (handle is LineHandle)
            {
                if (_isArcMode)
                {
                    Push(typeof(MoveArcTool), handle);
                }
                else
                {
                    Push(typeof(MoveRoomMiddleVertexTool), handle, logicalPoint);
                }
            }
        }

        public override void Draw(Canvas canvas)
        {
            // Handles are rebuilt on every draw so they follow the room after a pushed tool has
            // changed it.
            InitShapeHandles(_room);

            if (_handles == null)
            {
                return;
            }

            foreach (var handle in GetValidateHandles())
            {
                HandleDraw.Draw(handle, canvas, Coordinate, Paint);
            }
        }

        private void InitShapeHandles(IShape shape)
        {
            _handles = HandleHelper.GetHandles(shape);
        }

        protected override void SetupBarItems()
        {
            OptionBarItems = new OptionBarItem[]
            {
                _cornerItem,
                _arcItem,
            };
        }

        private OptionBarItem _cornerItem;
        private OptionBarItem _arcItem;

        protected override void CreateBarItems()
        {
            _cornerItem = OptionBarHelper.CreateToggleElevationCorner(() =>
            {
                _cornerHandler = !_cornerHandler;
                RefreshToolView();
            });
            // Flipping arc mode does not redraw; it only decides which tool the next line-handle
            // pan pushes.
            _arcItem = OptionBarHelper.CreateArcSide(() => _isArcMode = !_isArcMode);
        }
    }
}
