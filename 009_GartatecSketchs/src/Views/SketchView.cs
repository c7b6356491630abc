/*
 * A SkiaSharp canvas view that draws a sketch and turns touches into calls on the current tool.
 * Each raw Down is first sent to the tool manager as a touch start. Every event then goes to a
 * gesture manager holding tap, two-finger tap, pan, two-finger pan and pinch recognizers, whose
 * callbacks forward a location to the matching tool method. Touch positions are divided by the
 * display density and drawing is scaled by it, so tools work in density-independent units. No tool
 * call is made while ToolManager is null.
 */
using System.Numerics;
using SkiaSharp.Views.Android;
using Android.Content;
using Skia = Gartatec.Sketchs.Skia;
using Android.Views;
using Android.Util;
using Gartatec.Sketchs.Tools;

namespace Gartatec.Sketchs.Views
{
    public class SketchView : SKCanvasView
    {
        public Sketch Sketch { get; set; }
        public ToolManager ToolManager { get; set; }
        private Gestures.GestureManager _gestureManager;
        /// <summary>
        /// True only while DoDraw runs, so Refresh does not request another redraw from inside a
        /// draw.
        /// </summary>
        private bool _isDrawing;

        public SketchView(Context context) : base(context)
        {
            Initialize(context);
        }

        public SketchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public void Refresh()
        {
            if (!_isDrawing)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Registration order decides which recognizer wins when two begin on the same event,
        /// because the gesture manager picks the first one in Began.
        /// </summary>
        protected virtual void Initialize(Context context)
        {
            _gestureManager = new Gestures.GestureManager();
            var tap = new Gestures.TapGestureRecognizer(Tap);
            _gestureManager.AddGestureRecognizer(tap);

            // A second tap recognizer, set to require two fingers.
            var doubleTap = new Gestures.TapGestureRecognizer(DoubleTap) { NumberOfTouches = 2 };
            _gestureManager.AddGestureRecognizer(doubleTap);

            var pan = new Gestures.PanGestureRecognizer(Pan);
            _gestureManager.AddGestureRecognizer(pan);

            var doublePan = new Gestures.PanGestureRecognizer(DoublePan) { NumberOfTouches = 2 };
            _gestureManager.AddGestureRecognizer(doublePan);

            var pinch = new Gestures.PinchGestureRecognizer(Pinch);
            _gestureManager.AddGestureRecognizer(pinch);
        }

        private void TouchBegin(MotionEvent e)
        {
            if (CanPerformToolAction())
            {
                var touchPoint = LocationInView(e);
                ToolManager.TouchBegin(touchPoint);
            }
        }

        private void Pan(Gestures.PanGestureRecognizer gestureRecognizer)
        {
            if (CanPerformToolAction())
            {
                // Uses the recognizer's first pointer in the latest event, not its focus or delta.
                // The state is passed along so the tool can tell begin, update, end and cancel
                // apart.
                var location = LocationInView(gestureRecognizer);
                ToolManager.CurrentTool.Pan(location, gestureRecognizer.State);
            }
        }

        private void DoublePan(Gestures.PanGestureRecognizer gestureRecognizer)
        {
            if (CanPerformToolAction())
            {
                var location = LocationInView(gestureRecognizer);
                ToolManager.CurrentTool.DoublePan(location, gestureRecognizer.State);
            }
        }

        private void Pinch(Gestures.PinchGestureRecognizer gestureRecognizer)
        {
            if (CanPerformToolAction())
            {
                var location = LocationInView(gestureRecognizer);
                // Only the location is forwarded; the pinch scale is not passed to the tool.
                ToolManager.CurrentTool.Pinch(location);
            }
        }

        private void Tap(Gestures.TapGestureRecognizer gestureRecognizer)
        {
            if (CanPerformToolAction())
            {
                var location = LocationInView(gestureRecognizer);
                ToolManager.CurrentTool.Tap(location);
            }
        }

        private void DoubleTap(Gestures.TapGestureRecognizer gestureRecognizer)
        {
            if (CanPerformToolAction())
            {
                var location = LocationInView(gestureRecognizer);
                ToolManager.CurrentTool.DoubleTap(location);
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.ActionMasked == MotionEventActions.Down)
            {
                // Sent before the gesture manager sees the event, so the tool learns of a touch
                // start even if no gesture is recognized.
                TouchBegin(e);
            }

            // The gesture manager always returns true, so the view keeps receiving the rest of the
            // touch sequence.
            return _gestureManager.OnTouchEvent(e);
        }

        private bool CanPerformToolAction()
        {
            return ToolManager != null;
        }

        private void DoDraw(SkiaSharp.SKCanvas canvas)
        {
            _isDrawing = true;
            canvas.Clear();
            // With no sketch, the canvas is left cleared.
            if (Sketch == null)
            {
                _isDrawing = false;
                return;
            }

            // Example: at density 2, a shape at x = 150 draws at pixel 300. That is the same pixel
            // a touch at 300 maps back to through LocationInView.
            canvas.Scale(Resources.DisplayMetrics.Density);

            // Shapes are drawn first, then the selection, then the tool's overlay, so each layer
            // lies above the previous one.
            Gartatec.Sketchs.Skia.Canvas_Shape.DrawShape(canvas, Sketch);
            Gartatec.Sketchs.Skia.Canvas_Shape.DrawSelection(canvas, Sketch);
            ToolManager?.Draw(canvas);
            _isDrawing = false;
        }

        private System.Numerics.Vector2 LocationInView(Gestures.GestureRecognizer gestureRecognizer)
        {
            var point = gestureRecognizer.GetLocation();
            return new Vector2(point.X / Resources.DisplayMetrics.Density, point.Y / Resources.DisplayMetrics.Density);
        }

        private System.Numerics.Vector2 LocationInView(MotionEvent e)
        {
            return new Vector2(e.GetX() / Resources.DisplayMetrics.Density, e.GetY() / Resources.DisplayMetrics.Density);
        }

        protected override void OnPaintSurface(SkiaSharp.Views.Android.SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);
            DoDraw(e.Surface.Canvas);
        }
    }
}
