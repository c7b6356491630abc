/*
 * Adds a single T-seam across a cut, perpendicular to its plan region's layout direction, at a
 * point kept a fixed screen distance from the finger. Each pan move finds the cut, offsets the
 * point and rebuilds the preview lines through UpdateSeamLine. Draw strokes those lines and
 * dimensions the point against the cut's edge that is parallel to the layout direction. On
 * release, AddTSeam inserts the seam into the seam tree in one command, and Clear resets all state
 * before the tool finishes.
 */
using Gartatec.GeometryLib;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using System.Collections.Generic;
using Android.Runtime;
using Android.Graphics;

namespace Gartatec.Fep.Tools
{
    public class AddTSeamTool : DiagramTool
    {
        private ICut _cut;
        /// <summary>
        /// Offset subtracted from the finger position; it is remembered so it can be applied again
        /// when the finger itself is off any cut.
        /// </summary>
        private Vector2d? _layoutDirection;
        private Point2d? _currentPoint;

        /// <summary>
        /// Seam preview lines. They are non-empty only while _cut is set, because UpdateSeamLine
        /// clears them and returns early when there is no cut.
        /// </summary>
        private List<Line2dObj> _seamLines = new List<Line2dObj>();
        private Path _seamLinePath = new Path();

        public AddTSeamTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            var point = DeviceToLogical(gestureRecognizer.GetLocation(0).ToPoint2d());
            _cut = LayerContext.HitTestCut(point);
            if (_cut != null)
            {
                Vector2d layoutDirection = _cut.PlanRegion.LayoutDirection;
                // The layout direction is scaled by 48 device units expressed in logical units, so
                // the seam point sits back from the finger by a zoom-independent screen distance.
                layoutDirection *= DeviceToLogical(48f);
                point -= layoutDirection;
                _currentPoint = point;
                _layoutDirection = layoutDirection;
            }
            else if (_layoutDirection.HasValue)
            {
                // No cut under the finger: the last offset is applied, and the cut is looked up
                // again at the offset point, which may still lie inside a cut.
                point -= _layoutDirection.Value;
                _cut = LayerContext.HitTestCut(point);
                _currentPoint = point;
            }

            UpdateSeamLine(point);
            // On release, AddTSeam runs even without a cut; it then returns at once because the
            // seam lines are empty.
            if (gestureRecognizer.IsDone)
            {
                AddTSeam();
                Clear();
                Finish();
            }

            RefreshToolView();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            var coordinate = Host.Coordinate;
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            if (_seamLines.Count > 0)
            {
                _seamLinePath.Reset();
                foreach (var line in _seamLines)
                {
                    _seamLinePath.MoveTo(LogicalToDevice(line.From));
                    _seamLinePath.LineTo(LogicalToDevice(line.To));
                }
                canvas.DrawPath(_seamLinePath, Paint);
            }

            if (_layoutDirection.HasValue && _cut != null && _currentPoint.HasValue)
            {
                DrawerManager.DrawScheme.SetDimensionPaint(Paint);
                foreach (var line in _cut.GeoRegion.Lines)
                {
                    var direction = new Angle(line.From, line.To);
                    // Only the first edge parallel to the layout direction, in either sense, gets
                    // dimensions.
                    if (direction != _layoutDirection.Value.Angle && direction.Reverse != _layoutDirection.Value.Angle)
                    {
                        continue;
                    }
                    // The point is projected onto that edge and both parts are dimensioned; for
                    // example, an edge from (0,0) to (10,0) and point (3,5) give (3,0) and
                    // dimensions of 3 and 7.
                    Point2d point = Gartatec.Geometries.PointExtensions.Project(_currentPoint.Value, line.From, line.To);
                    Gartatec.Fep.Drawing.DrawHelper.DrawDimension(canvas, coordinate, line.From, point, Paint);
                    Gartatec.Fep.Drawing.DrawHelper.DrawDimension(canvas, coordinate, point, line.To, Paint);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns whether any seam line was found; the lines are rebuilt from scratch on each
        /// call.
        /// </summary>
        private bool UpdateSeamLine(Point2d point)
        {
            _seamLines.Clear();
            if (_cut == null)
            {
                return false;
            }

            Vector2d direction = _cut.PlanRegion.LayoutDirection;
            // Turning the layout direction left gives a seam direction perpendicular to it.
            direction.TurnLeft();

            List<IList<Line2dObj>> borderLines = new List<IList<Line2dObj>>();
            Polygon2dObj divideRegion;
            Poly2dInfo info;
            // GetDivideRegion splits the cut's region with a line through the point in that
            // direction, and its border line lists are flattened into the preview lines.
            if (!GeoApiPoly.GetDivideRegion(_cut.GeoRegion, point, direction.Angle, out divideRegion, out info, borderLines))
            {
                return false;
            }

            foreach (var lineList in borderLines)
            {
                foreach (var line in lineList)
                {
                    _seamLines.Add(line);
                }
            }
            return _seamLines.Count != 0;
        }

        private void AddTSeam()
        {
            if (_seamLines.Count == 0)
            {
                return;
            }
            // Tree insertion, region update and the check below share one command, so they are
            // kept or dropped together.
            using (var command = _cut.Model.CommandMgr.Start("", false))
            {
                var line = new ListConverter<Line2dAbs, Line2dObj>(_seamLines, false);
                var seam = FepShapeFactory.Instance.CreateSeam(SeamType.TSeam, line);
                // The same slot rule as for even seams applies: root when there is no parent seam,
                // otherwise the child slot the cut held.
                ISeam parentSeam = _cut.ParentSeam;
                if (parentSeam == null)
                {
                    _cut.PlanRegion.SeamTreeRoot = seam;
                }
                else if (parentSeam.LeftChild == _cut)
                {
                    parentSeam.LeftChild = seam;
                }
                else
                {
                    parentSeam.RightChild = seam;
                }
                _cut.PlanRegion.Update(false);
                // If the update leaves the new seam without a plan region, the command is
                // cancelled instead of committed.
                if (seam.PlanRegion == null)
                {
                    CommandManager.Cancel();
                }
                else
                {
                    // AutoOptimizeSeam is switched off on the region the seam now belongs to.
                    seam.PlanRegion.AutoOptimizeSeam = false;
                    CommandManager.Commit(false);

                    FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject, FirebaseContent.TSeam, FirebaseMethod.Tool);
                }
            }
            // Cleared after either outcome, so a later release cannot insert the same lines again.
            _seamLines.Clear();
            _cut = null;
        }

        private void Clear()
        {
            _cut = null;
            _seamLines.Clear();
            _layoutDirection = null;
            _currentPoint = null;
        }

    }
}
