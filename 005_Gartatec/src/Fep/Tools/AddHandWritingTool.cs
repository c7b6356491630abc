/*
 * Records freehand strokes in logical coordinates and, when the tool finishes, stores them as one
 * handwriting shape. A pan start opens a new stroke seeded with the touch-down point, and later
 * pan events append points. The first touch down after the last save fixes _labelPoint, the
 * shape's anchor. Stroke points are stored relative to it as point pairs. The shape goes to the
 * annotation area or prism floor found at that anchor, or to the layer itself.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Gartatec.Commands;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools {
    public class AddHandWritingTool : DiscreteTool {
        private const float STROKE_WIDTH_IN_DP = 2f;

        /// <summary>
        /// One list per stroke, in logical coordinates.
        /// </summary>
        private readonly List<List<Point2d>> _handwriting = new List<List<Point2d>>();
        /// <summary>
        /// Flat buffer reused on each draw, holding x1, y1, x2, y2 for every segment as
        /// Canvas.DrawLines expects.
        /// </summary>
        private readonly List<float> _points = new List<float>();

        private Point2d _labelPoint;

        private Point2d _touchDownPoint;

        public AddHandWritingTool(ToolManager toolManager) : base(toolManager) {
            InitPaint();
        }

        protected override void RegisterMenuItems(IMenu menu) {
            base.RegisterMenuItems(menu);
            _undoButton.SetVisible(false);
            _redoButton.SetVisible(false);
        }

        private void InitPaint() {
            Paint.AntiAlias = true;
            Paint.StrokeWidth = STROKE_WIDTH_IN_DP;
            Paint.SetStyle(Paint.Style.Stroke);
            Paint.Color = Color.Black;
        }

        public override void TouchDown(MotionEvent e) {
            base.TouchDown(e);
            _touchDownPoint = e.GetLocation(0);
            // The device-space touch-down point is kept so the next pan start can begin its stroke
            // there. The label point is taken only for the first stroke.
            if (_handwriting.Count == 0) _labelPoint = Coordinate.DeviceToLogical(_touchDownPoint);
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer) {
            var point = gestureRecognizer.MotionEvent.GetLocation(0);
            if (gestureRecognizer.IsBegan) {
                var p = new List<Point2d> {Coordinate.DeviceToLogical(_touchDownPoint)};
                _handwriting.Add(p);
            }
            var l = _handwriting[_handwriting.Count - 1];
            l.Add(Coordinate.DeviceToLogical(point));

            RefreshToolView();
        }

        /// <summary>
        /// The handwriting is saved before the base class finishes the tool.
        /// </summary>
        public override void Finish() {
            DoneTool();
            base.Finish();
        }

        public override void DoneTool() {
            AddHandwriting();
            _handwriting.Clear();
        }

        public override void Draw(Canvas canvas) {
            DrawHandPath(canvas);
        }

        /// <summary>
        /// Each stroke of n points adds n-1 segments. Example: three points give two segments and
        /// eight floats. A stroke with a single point draws nothing.
        /// </summary>
        private void DrawHandPath(Canvas canvas) {
            canvas.Save();
            _points.Clear();
            foreach (var l in _handwriting) {
                var s = Coordinate.LogicalToDevice(l[0]);
                for (var i = 1; i < l.Count; ++i) {
                    _points.Add((float) s.X);
                    _points.Add((float) s.Y);
                    var e = Coordinate.LogicalToDevice(l[i]);
                    _points.Add((float) e.X);
                    _points.Add((float) e.Y);
                    s = e;
                }
            }
            canvas.DrawLines(_points.ToArray(), Paint);
            canvas.Restore();
        }

        private void AddHandwriting() {
            // With no strokes nothing is created, no command is started and nothing is logged.
            if (_handwriting.Count <= 0) return;
            // The segments of all strokes are flattened into one shape.
            var pointPairs = _handwriting.SelectMany(ToPointPairs).ToArray();
            var handwriting = Shape.Factory.CreateHandwriting(_labelPoint, _labelPoint);
            foreach (var pair in pointPairs) handwriting.PointPairs.Add(pair);
            // The owning container is found by hit-testing at the label point, not at the strokes.
            var hitTestArea = LayerContext.AddAnnotationHitTestShape(_labelPoint, null);
            using (CommandManager.Start("", false, nameof(AddHandwriting))) {
                var aa = hitTestArea as IAnnotationArea;
                if (aa != null) {
                    aa.Handwritings.Add(handwriting);
                } else {
                    var prism = hitTestArea as IPrism;
                    if (prism != null)
                        prism.Floor.Handwritings.Add(handwriting);
                    else
                        // 하위 Shape이 지정되지 않을 경우 최상위층에 추가한다.
                        LayerContext.Layer.Handwritings.Add(Shape.Factory.GetAsTopHandwriting(handwriting));
                }
                CommandManager.Commit();
            }
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject,
                FirebaseContent.HandWriting,
                FirebaseMethod.Screen);
        }

        /// <summary>
        /// Each stroke of n points yields n-1 pairs, each shifted by the label point. Example:
        /// label (10,5) and points (12,5),(14,8) give the pair ((2,0),(4,3)).
        /// </summary>
        private IEnumerable<Point2dPair> ToPointPairs(List<Point2d> points) {
            var vector = new Vector2d(_labelPoint.X, _labelPoint.Y);
            for (var i = 0; i < points.Count - 1; ++i) {
                var s = points[i];
                var e = points[i + 1];
                yield return new Point2dPair(s - vector, e - vector);
            }
        }
    }
}
