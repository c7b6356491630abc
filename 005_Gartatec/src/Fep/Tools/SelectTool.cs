/*
 * Default selection tool that turns touches into selection changes and hands drags to specialised
 * tools. A pan hit-tests at the gesture focus and may select the shape there. It then tries a
 * note-vertex handle, then seam adjustment, and otherwise pushes a move or pan tool chosen by
 * shape type and lock flags. Taps, double taps and long presses hit-test, update the LayerContext
 * selection and report to the model tool host. Touch down and up drive the roll-cut highlight.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Utilities;
using System;
using System.Linq;
using System.Collections.Generic;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Preferences;
using Gartatec.Droid.Views;
using Gartatec.ValvoLio.Setting;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Tools
{
    public class SelectTool : DiagramTool
    {
        public SelectTool(ToolManager toolManager) : base(toolManager)
        {

        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            var firstShape = MoveHitTest(gestureRecognizer);
            // Selecting before any push means PushTool's SelectionCount check already counts the
            // dragged shape; seams are never added to the selection here.
            if (firstShape != null && !(firstShape is ISeam) && !LayerContext.Selection.Contains(firstShape))
            {
                LayerContext.Select(firstShape);
            }

            // Handle drags and seam adjustments take priority over moving the hit shape, and when
            // either pushes its own tool this event is not forwarded to it.
            if (TryPanHandle(gestureRecognizer)) return;

            if (TryAdjustSeam(gestureRecognizer)) return;

            PushTool(firstShape);
            // CurrentTool is read after PushTool has run, so the drag that triggered the choice
            // reaches the tool that is current after the push.
            CurrentTool.Pan(gestureRecognizer);
        }

        /// <summary>
        /// Only note-vertex handles start a drag here; other handle types under the finger fall
        /// through to seam and shape handling.
        /// </summary>
        private bool TryPanHandle(PanGestureRecognizer gestureRecognizer)
        {
            var handle = LayerContext.HitTestLineHandle(gestureRecognizer.GetLocation());
            if (handle != null)
            {
                if (handle.Type == HandleType.NoteVertex)
                {
                    Push(typeof(MoveNoteVertexTool), handle);
                    return true;
                }
            }

            return false;
        }

        private bool TryAdjustSeam(PanGestureRecognizer gestureRecognizer)
        {
            // Seams are adjustable only when unlocked and both the seam and assignment layers are
            // shown; otherwise the pan continues to PushTool.
            if (FepModel.IsSeamLocked) return false;

            if  (!DrawerManager.ViewOption.SeamVisible ||  !DrawerManager.ViewOption.AssignmentVisible)
            {
                return false;
            }


            // Only seams are candidates, tested at the gesture focus converted to logical units.
            var seam = LayerContext.HitTest(
                Coordinate.DeviceToLogical(new Point2d(gestureRecognizer.FocusX, gestureRecognizer.FocusY)),
                (s) => s is ISeam
            ) as ISeam;

            if (seam == null) return false;

            if (seam.SeamType == SeamType.LengthSeam || SeamType.BSeam == seam.SeamType)
            {
                ToolManager.Push(typeof(AdjustLSeamTool), seam);
                return true;
            }
            else if (SeamType.TSeam == seam.SeamType)
            {
                ToolManager.Push(typeof(AdjustTSeamTool), seam);
                return true;
            }

            // Any other seam type returns false, so the pan continues to PushTool.
            return false;
        }

        /// <summary>
        /// Picks the drag tool in priority order: PanTool when the plan is locked or nothing was
        /// hit, then a multi-shape selection, then seams, then the type chain below; the first
        /// match pushes and returns.
        /// </summary>
        private void PushTool(Model.IShape shape)
        {
            if (FepModel.IsPlanLocked || shape == null)
            {
                Push(typeof(PanTool));
                return;
            }

            if (LayerContext.SelectionCount > 1)
            {
                // Copies the selection into a new array, so the move tool gets a snapshot that
                // later selection changes do not alter.
                Push(typeof(MoveTool), new List< IShape>(LayerContext.Selection).ToArray() );
                return;
            }

            // A locked seam, or one on a hidden seam layer, skips this block and falls through to
            // the type chain below.
            if (shape is ISeam && !FepModel.IsSeamLocked)
            {
                if (DrawerManager.ViewOption.SeamVisible)
                {
                    var seam = shape as ISeam;
                    if (seam.SeamType == SeamType.LengthSeam || seam.SeamType == SeamType.BSeam)
                    {
                        Push(typeof(AdjustLSeamTool), shape);
                    }
                    else if (seam.SeamType == SeamType.TSeam)
                    {
                        Push(typeof(AdjustTSeamTool), shape);
                    }
                    else
                    {
                        Push(typeof(PanTool));
                    }

                    return;
                }
            }

            if (shape is IDimensioning ||
                shape is INote ||
                shape is IStairway ||
                shape is IHandwriting)
            {
                Push(typeof(MoveTool), new IShape[] { shape });
            }
            else if (shape is IDrawImage && !FepModel.IsImageLocked)
            {
                // Only unlocked images reach here, because a locked image skips this branch and
                // continues down the chain. A hidden image pans the view instead of moving.
                if (DrawerManager.ViewOption.PlanImageVisible)
                {
                    Push(typeof(MoveTool), new IShape[] { shape});
                }
                else
                {
                    Push(typeof(PanTool));
                }
            }
            else if (shape is IDoor)
            {
                Push(typeof(MoveDoorTool), new IShape[] { shape });
            }
            else if (shape is IWindow)
            {
                Push(typeof(MoveWindowTool), new IShape[] { shape });
            }
            else if (shape is IRoom)
            {
                Push(typeof(MoveRoomTool), new IShape[] { shape});
            }
            else if (shape is IElevation)
            {
                Push(typeof(MoveElevationTool), new IShape[] { shape });
            }
            else if (shape is IPlanCount)
            {
                Push(typeof(MovePlanCountTool), new IShape[] { shape });
            }
            else if (this.IsDivider(shape))
            {
                Push(typeof( MoveDividerTool ), new IShape[] { shape });
            }
            else
            {
                Push(typeof(PanTool));
            }
        }

        public override void Tap(TapGestureRecognizer gestureRecognizer)
        {
            var logicalPt = GetLogicalPoint(gestureRecognizer);

            var shape = SelectHitTest(gestureRecognizer);
            // The plan-region lookup is independent of the shape hit, so one tap can select a
            // region and also be reported as a shape tap.
            var planRegion = LayerContext.HitTestPlanRegion(logicalPt, false);
            if (planRegion != null)
            {
                var r = planRegion;
                ModelToolHost.SelectPlanRegion(r);
            }

            // Called even when shape is null, so the host also learns of taps on empty space.
            ModelToolHost.TapShape(shape, logicalPt);

            RefreshToolView();
            RefreshModelView();
        }

        public override void DoubleTap(TapGestureRecognizer gestureRecognizer)
        {
            // ToList runs the lazy per-pointer hit test once; without it, Count and SelectMany
            // would repeat it. Two pointers on the same shape yield that shape twice.
            IEnumerable<IShape> shapes = SelectHitTestMany(gestureRecognizer).ToList();

            if (shapes.Count() > 0)
            {
                LayerContext.SelectMany(shapes);
                ModelToolHost.ToolView.TapShape = LayerContext.Selection[0];
            }

            RefreshToolView();
            RefreshModelView();
        }

        public override void LongPress(LongPressGestureRecognizer gestureRecognizer)
        {
            var shape = SelectLongHitTest(gestureRecognizer);
 
            // Replaces a single selection with the pressed shape but leaves a multi-shape
            // selection intact.
            if (shape != null && LayerContext.SelectionCount <= 1)
            {
                LayerContext.Clear();
                LayerContext.Select(shape);
            }

            // Unlike TapShape, this passes the location in device pixels, not logical units, and
            // passes a null shape when nothing was hit.
            ModelToolHost.LongPressShape(shape, gestureRecognizer.GetLocation().ToPoint2d());
            RefreshModelView();
            RefreshToolView();
        }

        /// <summary>
        /// Maps the hit part to the shape a long press acts on. A floor line maps to its parent,
        /// and an extended line, floor arc or image maps to its enclosing room. Other types are
        /// returned unchanged.
        /// </summary>
        private IShape SelectLongHitTest(GestureRecognizer gestureRecognizer)
        {
            var shape = SelectHitTest(gestureRecognizer);
            if (shape == null) return null;
            switch (shape.ShapeType)
            {
                case ShapeType.FloorLine: shape = shape.Parent; break;
                case ShapeType.Extended:
                case ShapeType.FloorArc:
                case ShapeType.DrawImage:
                    shape = Shape.GetParentShape<IRoom>(shape); break;
            }

            return shape;
        }

        /// <summary>
        /// Highlights the cut under the finger on first contact. TouchUp and TouchCancel pass null,
        /// so the highlight is cleared after a cancelled touch too.
        /// </summary>
        public override void TouchDown(Android.Views.MotionEvent e)
        {
            base.TouchDown(e);
            var logicalPt = GetLogicalPoint(e);
            var cut = LayerContext.HitTestCut(logicalPt);
            ModelToolHost.HighLightRollCut( cut );
        }
        public override void TouchUp(Android.Views.MotionEvent e)
        {
            base.TouchUp(e);
            ModelToolHost.HighLightRollCut(null);
        }
        public override void TouchCancel(Android.Views.MotionEvent e)
        {
            base.TouchCancel(e);
            ModelToolHost.HighLightRollCut(null);
        }

        private IShape SelectHitTest(GestureRecognizer gestureRecognizer)
        {
            var shapes = LayerContext.GetShapesToHitTest();
            var devicePt = gestureRecognizer.GetLocation().ToPoint2d();
            var logicalPt = Coordinate.DeviceToLogical(devicePt);
            IShape shape = LayerContext.HitTestShape(logicalPt);

            // A floor line belonging to an elevation selects the whole elevation; a floor line
            // without one is returned as is.
            if (shape is IFloorLine)
            {
                var elevation = Shape.GetParentShape<IElevation>(shape);
                if (elevation != null) shape = elevation;
            }

            return shape;
        }

        private IEnumerable< IShape > SelectHitTestMany(GestureRecognizer gestureRecognizer)
        {
            for (int i = 0; i < gestureRecognizer.PointerCount; i++)
            {
                var p = gestureRecognizer.GetLocation(i).ToPoint2d();
                var hitShape = SelectHitTestMany(p);
                if (hitShape != null)
                {
                    yield return hitShape;
                }
            }
        }

        private IShape SelectHitTestMany(Point2d point)
        {
            Point2d logicalPt = Coordinate.DeviceToLogical(point);
            // Only rooms, top elevations, stairways, notes and handwriting are candidates. Images
            // are tried only when none of these is hit, using the device-space point.
            var shape = LayerContext.HitTest( logicalPt, (shape) => shape is IRoom || shape is ITopElevation || shape is IStairway || shape is INote || shape is IHandwriting ) ?? HitTestDrawImage(LayerContext, point);
            return shape;
        }

        /// <summary>
        /// Finds the shape a drag should move by trying openings, then annotation shapes, then room
        /// children, then movable shapes or dividers, and finally images; the first non-null hit
        /// wins.
        /// </summary>
        private IShape MoveHitTest(PanGestureRecognizer gestureRecognizer)
        {
            var logicalPt = Coordinate.DeviceToLogical(new Point2d(gestureRecognizer.FocusX, gestureRecognizer.FocusY));
            var shape = LayerContext.HitTestOpening(logicalPt);

            if (shape == null)
            {
                shape = LayerContext.HitTest(logicalPt, (s) => s is INote || s is IDimensioning || s is IHandwriting || s is IStairway ) ?? LayerContext.HitTestRoomChild(logicalPt) ?? LayerContext.HitTest(logicalPt, (s) => s.CanMove() || IsDivider(s)) ?? HitTestDrawImage(LayerContext, gestureRecognizer.GetLocation().ToPoint2d());
            }

            return shape;
        }

        private IShape HitTestDrawImage(LayerContext layerContext, Point2d point)
        {
            return DrawImageHelper.HitTestDrawImage(layerContext, point);
        }

        /// <summary>
        /// A divider is an active plan line of Extended shape type that is not an elevation side.
        /// </summary>
        private bool IsDivider(IShape shape)
        {
            if (shape is IPlanLine planLine)
            {
                if (planLine.IsActive)
                {
                    return ShapeType.Extended == shape.ShapeType && !shape.IsElevationSide();
                }
            }

            return false;
        }
    }
}
