/*
 * Scrolls the diagram with a one- or two-finger drag. The view is translated for instant feedback
 * while the coordinate offset is moved; when the gesture ends, the view is redrawn and
 * untranslated, and the tool finishes.
 */
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class PanTool : DiagramTool
    {
        private Point2d _offset;
        public PanTool(ToolManager manager) : base(manager)
        {
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            var state = gestureRecognizer.State;
            if (state == GestureRecognizerState.Began)
            {
                // Offset at gesture start; each later event adds the cumulative delta to this
                // value instead of stacking deltas.
                _offset = Coordinate.Offset;
            }

            View.TranslationX = gestureRecognizer.DeltaX;
            View.TranslationY = gestureRecognizer.DeltaY;

            Coordinate.Offset = new Point2d(_offset.X + gestureRecognizer.DeltaX, _offset.Y + gestureRecognizer.DeltaY);

            RefreshDrawingView();
            RefreshToolView();

            if (gestureRecognizer.IsDone)
            {
                RefreshModelView();
                View.TranslationX = 0;
                View.TranslationY = 0;
                Finish();
            }
        }

        public override void DoublePan(PanGestureRecognizer gestureRecognizer)
        {
            Pan(gestureRecognizer);
        }
    }
}
