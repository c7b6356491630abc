/*
 * Zooms the diagram with a pinch about the gesture's focus point. The first pinch event captures
 * the pivot, scale and offset. Each event scales the view for preview and rescales Coordinate from
 * those captured values. At the end, the view scale is reset and the tool finishes.
 */
using Gartatec.Droid.Views;
using Gartatec.Fep.Views;
using Android.Views;
using Gartatec.Droid.Gestures;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Android.Graphics;

namespace Gartatec.Fep.Tools
{
    public class ZoomTool : DiagramTool
    {
        /// <summary>
        /// Scale limits run from 0.2 to 5 on a pad, and up to 20 elsewhere.
        /// </summary>
        static ZoomTool()
        {
            MaxScale = 5;
            MinScale = 0.2f;
            if (!Gartatec.ValvoLio.Setting.Setting.IsPad())
            {
                MaxScale = 20;
            }
        }

        public static readonly float MaxScale ;
        public static readonly float MinScale ;
        private float _pivotX;
        private float _pivotY;
        private float _initialScale;
        private double _offsetX;
        private double _offsetY;
        private bool _initialized;

        public ZoomTool(ToolManager manager) : base(manager)
        {
        }

        public override void Pinch(PinchGestureRecognizer gestureRecognizer)
        {
            if (!_initialized)
            {
                gestureRecognizer.MotionEvent.GetFocus(out _pivotX, out _pivotY);

                View.PivotX = _pivotX;
                View.PivotY = _pivotY;

                _initialScale = Coordinate.Scale;
                _offsetX = Coordinate.Offset.X;
                _offsetY = Coordinate.Offset.Y;

                _initialized = true;
            }

            var scale = gestureRecognizer.Scale;

            // Clamps the relative factor so the absolute scale stays in range. Starting at 4 on a
            // pad, a pinch of 2 would give 8, so the factor becomes 5 / 4 = 1.25.
            if (scale * _initialScale > MaxScale) scale = MaxScale / _initialScale;
            else if( scale * _initialScale < MinScale ) scale = MinScale/ _initialScale;

            View.ScaleX = scale;
            View.ScaleY = scale;
            this.Coordinate.ScaleAt(scale, _pivotX, _pivotY, _initialScale, _offsetX, _offsetY);

            RefreshDrawingView();
            RefreshToolView();

            if (gestureRecognizer.IsDone)
            {
                View.ScaleX = 1;
                View.ScaleY = 1;
                RefreshModelView();
                Finish();
                // Cleared so the next pinch captures fresh starting values.
                _initialized = false;
            }
        }
    }
}
