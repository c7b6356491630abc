/*
 * Lets the user drag over a cut in a plan region to preview a T seam across it, then adds the seam
 * on release. Pan hit-tests the cut and shifts the working point 48 device units, in logical
 * units, back along the cut's layout direction. It keeps that offset for later moves that leave
 * every cut. UpdateSeamLine divides the cut's region perpendicular to the layout direction into
 * seam lines, and Draw shows those lines plus dimensions from the point to the ends of a parallel
 * cut edge. AddTSeam puts the new seam where the cut sat in the seam tree, inside one model
 * command, and Clear resets all state for the next gesture.
 */
using System.Collections.Generic;
using Android.Graphics;
using M2.Common;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools
{
    public class PadAddTSeamTool : DiscreteTool
    {
        private List<Line2dObj> _seamLines = new List<Line2dObj>();
        private ICut _cut;
        private Android.Graphics.Path _seamLinePath = new Android.Graphics.Path();
        /// <summary>
        /// The scaled offset from the last cut hit; it stays set while the finger is off every cut,
        /// so the shifted point keeps following the finger.
        /// </summary>
        private Vector2d? _layoutDirection;
        private Point2d? _currentPoint;

        public PadAddTSeamTool(ToolManager toolManager) : base(toolManager)
        { }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            Point2d point = DeviceToLogical(gestureRecognizer.GetLocation(0).ToPoint2d());
            _cut = LayerContext.HitTestCut(point);
            if (_cut != null)
            {
                // The layout direction is scaled by the logical length of 48 device units and
                // subtracted from the touch point.
                Vector2d layoutDirection = (Vector2d)_cut.PlanRegion.LayoutDirection;
                layoutDirection *= DeviceToLogical(48f);
                point -= layoutDirection;
               
                _currentPoint = point;
                _layoutDirection = layoutDirection;
            }
            else
            {
                // Off any cut, the last offset is reused and the shifted point is hit-tested
                // again. If no cut was hit yet in this gesture, _cut stays null and UpdateSeamLine
                // leaves no lines.
                if (_layoutDirection != null)
                {
                    point -= _layoutDirection.Value;
                    _cut = LayerContext.HitTestCut(point);
                    _currentPoint = point;
                }
            }
                
            // Runs before the IsDone check so the release position is the one committed.
            UpdateSeamLine(point);
                
            if (gestureRecognizer.IsDone)
            {
                AddTSeam();
                Clear();
            }

            RefreshToolView();
        }

        public override void Draw(Android.Graphics.Canvas canvas)
        {
            base.Draw(canvas);

            Coordinate coordinate = Host.Coordinate;

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
            if (_seamLines.Count > 0)
            {
                _seamLinePath.Reset();
                foreach (var seamLine in _seamLines)
                {
                    _seamLinePath.MoveTo(LogicalToDevice(seamLine.From));
                    _seamLinePath.LineTo(LogicalToDevice(seamLine.To));
                }
                canvas.DrawPath(_seamLinePath, Paint);
            }

            // Dimensions the first cut edge parallel or anti-parallel to the layout direction,
            // split at the current point's projection onto it.
            if (_layoutDirection != null && _cut != null && _currentPoint != null)
            {
                DrawerManager.DrawScheme.SetDimensionPaint(Paint, null);
                foreach (var line in _cut.GeoRegion.Lines)
                {
                    Angle angle = new Angle(line.From, line.To);
                    if (angle != _layoutDirection.Value.Angle && angle.Reverse != _layoutDirection.Value.Angle)
                        continue;
                    Point2d point = _currentPoint.Value.Project(line.From, line.To);
                    DrawHelper.DrawDimension(canvas, coordinate, line.From, point, Paint);
                    DrawHelper.DrawDimension(canvas, coordinate, point, line.To, Paint);
                    break;
                }           
            }
        }

        /// <summary>
        /// Divides the cut's region through point along a direction turned left from the layout
        /// direction, and flattens every divide line into _seamLines. Returns false when there is
        /// no cut, the divide fails or no lines result.
        /// </summary>
        private bool UpdateSeamLine(Point2d point)
        {
            _seamLines.Clear();
            if (_cut == null)
                return false;
            Vector2d layoutDirection = (Vector2d)_cut.PlanRegion.LayoutDirection;
            layoutDirection.TurnLeft();

            IList<IList<Line2dObj>> divideLines = new List<IList<Line2dObj>>();
            Polygon2dObj newAreaPolygon;
            Poly2dInfo poly2dInfo;
            if (!_cut.GeoRegion.GetDivideRegion(point, layoutDirection.Angle, out newAreaPolygon,
                 out poly2dInfo, divideLines))
            {
                return false;
            }
            
            foreach (var divideLine in divideLines)
            {
                foreach (var dl in divideLine)
                {
                    _seamLines.Add(dl);
                }
            }


            return _seamLines.Count != 0;
        }

        /// <summary>
        /// Wraps the seam lines in a TSeam and puts it in the cut's place: as the region's seam
        /// tree root when the cut has no parent seam, otherwise in the parent slot that held the
        /// cut. After the region updates, a seam without a plan region cancels the command.
        /// Otherwise auto-optimise is turned off for that region and the command is committed.
        /// </summary>
        private void AddTSeam()
        {
            if (_seamLines.Count == 0)
                return;

            using (_cut.Model.CommandMgr.Start())
            {
                ListConverter<Line2dAbs, Line2dObj> seamLines = new ListConverter<Line2dAbs,Line2dObj>(_seamLines, false);
                ISeam newSeam = FepShapeFactory.Instance.CreateSeam(SeamType.TSeam, seamLines);
                
                ISeam parentSeam = _cut.ParentSeam;
                if (parentSeam == null)
                    _cut.PlanRegion.SeamTreeRoot = newSeam;
                else
                {
                    if (parentSeam.LeftChild == _cut)
                        parentSeam.LeftChild = newSeam;
                    else
                        parentSeam.RightChild = newSeam;
                    
                }
                _cut.PlanRegion.Update();
                
                if (newSeam.PlanRegion == null)
                    CommandManager.Cancel();
                else
                {
                    newSeam.PlanRegion.AutoOptimizeSeam = false;
                    CommandManager.Commit();
                    
                    
                    WrapModelCommand();
                }
                
            }

            _seamLines.Clear();
            _cut = null;

        }
        /// <summary>
        /// Also drops the remembered offset, so the next gesture starts from a fresh hit-test.
        /// </summary>
        private void Clear()
        {
            _cut = null;
            _seamLines.Clear();
            _layoutDirection = null;
            _currentPoint = null;
        }
    }


}
