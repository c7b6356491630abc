/*
 * Base for drag-style tools that turn one pan gesture into a start point, a running end point and
 * a commit, all in logical coordinates. Pan routes the gesture's phases to BeginPan, GetEndPoint
 * and EndPan. Subclasses draw the preview in DoDraw and apply the change in Commit.
 */
using Android.Graphics;

using Gartatec.Droid.Gestures;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public abstract class DragDropTool : DiagramTool
    {
        protected Point2d? _startPoint;
        protected Point2d? _endPoint;

        public DragDropTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected virtual void Clear()
        {
            _startPoint = null;
            _endPoint = null;
        }

        protected virtual void Commit()
        {
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // Began records the start, a finished gesture commits, and any other state updates the
            // end point; the tool view is redrawn after each.
            if (gestureRecognizer.State == GestureRecognizerState.Began)
            {
                BeginPan(gestureRecognizer);
            }
            else if (gestureRecognizer.IsDone)
            {
                EndPan();
            }
            else
            {
                _endPoint = GetEndPoint(gestureRecognizer);
            }

            RefreshToolView();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // Nothing is drawn between Began and the first update, because _endPoint is still null
            // then.
            if (_startPoint.HasValue && _endPoint.HasValue)
            {
                DoDraw(canvas);
            }
        }

        protected abstract void DoDraw(Canvas canvas);

        protected virtual void BeginPan(PanGestureRecognizer gestureRecognizer)
        {
            var pt = new Point2d(gestureRecognizer.FocusX, gestureRecognizer.FocusY);
            _startPoint = DeviceToLogical(pt);
        }

        protected virtual void EndPan()
        {
            // Commit runs before Clear because it reads both points; Finish comes last.
            Commit();
            Clear();
            Finish();
        }

        protected virtual Point2d GetEndPoint(PanGestureRecognizer gestureRecognizer)
        {
            return GetLogicalPoint(gestureRecognizer);
        }
    }
}
