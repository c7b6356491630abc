/*
 * Edits an elevation shape through its handles. Enter takes the shape from args, collects its
 * handles and hides the tapped shape, which Leave restores. A pan that begins on a handle pushes a
 * sub-tool, chosen by handle type and the two option bar toggles, and forwards that same gesture
 * to it. Vertex handles are drawn and acted on only while the corner toggle is on.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Handles;
using Handle = Gartatec.Fep.Handles.Handle;
using HandleHelper = Gartatec.Fep.Handles.HandleHelper;

using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools
{
    public class DragElevationTool : PolygonBaseTool
    {
        IElevation _shape;
        IEnumerable<Handle> _handles;
        OptionBarItem _cornerItem;
        Point2d _startPoint;

        public DragElevationTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override void InitializeBarItems()
        {
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);

            if (args.Length > 0)
            {
                _shape = args[0] as IElevation;

                _handles = HandleHelper.GetHandles(_shape);
            }

            //not show last tapped shape, eg: elavation line
            ModelToolHost.ToolView.TapShape = null;
            RefreshToolView();
        }

        public override void Leave()
        {
            // Puts the shape back as the tapped shape that Enter cleared.
            ModelToolHost.ToolView.TapShape = _shape;
        }

        protected override void SetupBarItems()
        {
            OptionBarItems = new[]{_cornerItem, _switchMeasureArcItem };
        }

        protected override void CreateBarItems()
        {
            base.CreateBarItems();

            // Toggling only redraws. Draw and PushHandleTool read the toggle state later.
            _cornerItem = OptionBarHelper.CreateToggleElevationCorner(() => RefreshToolView());

            _switchMeasureArcItem = OptionBarHelper.CreateSwitchArcItem();
            _switchMeasureArcItem.IsSelectedChanged += (s, e) =>
            {
                // Keeps the switch's selected state in step with the event value before redrawing.
                _switchMeasureArcItem.IsSelected = e;
                RefreshToolView();
            };
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // Only the start of a gesture is handled here, to pick the handle and hand the gesture
            // over.
            if (gestureRecognizer.State == GestureRecognizerState.Began)
            {
                _startPoint = gestureRecognizer.GetLocation(0).ToPoint2d();

                var handle = HandleHelper.HitTestAny(GetValidateHandles(), _startPoint, Coordinate);
                if (handle != null)
                {
                    if (PushHandleTool(handle, _startPoint))
                    {
                        // The sub-tool receives the Began event too, so it sees the gesture from
                        // its start.
                        CurrentTool.Pan(gestureRecognizer);
                    }
                }
            }
        }

        IEnumerable<Handle> GetValidateHandles()
        {
            // Yields only handles whose Index is below the frame polygon's line count.
            foreach (var handle in _handles)
            {
                var polyHandle = handle as PolygonHandle;
                if (polyHandle.Index < polyHandle.FramePolygon.Lines.Count)
                    yield return handle;
            }
        }
        
        bool PushHandleTool(Handle handle, Point2d point)
        {
            var vertexHandle = handle as VertexHandle;
            if (vertexHandle != null)
            {
                // A vertex handle with the corner toggle off falls through to false, so the
                // gesture is ignored.
                if (_cornerItem.IsSelected)
                {
                    Push(typeof(MoveVertexTool), new object[]{handle});
                    return true;
                }
            }
            else
            {
                var lineHandle = handle as LineHandle;
                if (lineHandle != null)
                {
                    // The arc switch chooses MoveArcTool over MoveElevationMiddleVertexTool for
                    // edge handles.
                    if(_switchMeasureArcItem.IsSelected)
                        Push(typeof(MoveArcTool), new object[] { handle });
                    else
                        Push(typeof(MoveElevationMiddleVertexTool), new object[] { handle });
                    return true;
                }
            }

            return false;
        }

        public override void Draw(Canvas canvas)
        {
            if (_handles == null)
            {
                return;
            }

            foreach (var handle in _handles)
            {
                // Vertex handles appear only with the corner toggle on, the same rule
                // PushHandleTool applies before acting on them.
                if (!(handle is VertexHandle) || _cornerItem.IsSelected)
                {
                    HandleDraw.Draw(handle, canvas, Coordinate, Paint);
                }
            }
        }
    }
}
