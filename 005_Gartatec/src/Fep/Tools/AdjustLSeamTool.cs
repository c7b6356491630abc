/*
 * Lets the user drag a seam sideways, together with the seams linked to it through parent and
 * child links, stopping at T seams. Enter takes the seam and sets up the align rule from the
 * parent region polygon and the seam's direction. Each pan step aligns the touch point, turns it
 * into an offset from the seam's first line, and finds the nearest region boundary crossings on
 * each side for the dimension display. Draw shows the linked seams faded at that offset. When the
 * gesture ends, MoveSeam applies the offset in one command, then the state is cleared and the tool
 * finishes.
 */
using Android.Graphics;
using Gartatec.Droid;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Tools
{
    public class AdjustLSeamTool : DiagramTool
    {
        public AdjustLSeamTool(ToolManager toolManager) : base(toolManager)
        {
        }
        private ISeam _seam = null;
        private Point2d _end;
        private Vector2d? _offset;
        private List<ISeam> _relatedSeams = new List<ISeam>();
        private Polygon2dObj _geoRegion;
        /// <summary>
        /// Nearest boundary crossings to _end on the left and right of the moved seam line; null
        /// when none is found or _end lies outside the region.
        /// </summary>
        private Point2d? _leftPoint;
        private Point2d? _rightPoint;
        private SeamRule _alignRule = new SeamRule();
        public override void Enter(params object[] args)
        {
            base.Enter(args);
            // The seam must be args[0]: _seam is dereferenced on the next lines, so any other
            // argument fails here.
            _seam = args[0] as ISeam;
            InitRelatedSeams();
            _geoRegion = _seam.PlanRegion.GeoRegion;
            // The align rule uses the polygon of the seam's Parent, which must be an IPlanRegion,
            // while distances use the seam's PlanRegion.
            var region = _seam.Parent as IPlanRegion;
            _alignRule.Polygon = region.GeoRegion;
            var line = _seam.Lines[0].GeoLine;
            _alignRule.Direction = line.From - line.To;
        }

        private void InitRelatedSeams()
        {
            _relatedSeams.Clear();
            // Visited set: parent and child links can lead back to a seam already seen, and this
            // stops the recursion and keeps each seam in the list once.
            var seamSet = new HashSet<ISeam>();
            AddRelatedSeam(_seam, seamSet);
        }

        private void Clear()
        {
            _seam = null;
            _offset = null;
            _leftPoint = null;
            _rightPoint = null;
            _geoRegion = null;
            _relatedSeams.Clear();
        }
        private void AddRelatedSeam(ISeam seam, HashSet<ISeam> seamSet)
        {
            if (seam == null)
            {
                return;
            }
            if (seamSet.Contains(seam))
            {
                return;
            }
            seamSet.Add(seam);
            _relatedSeams.Add(seam);
            // Only non-T neighbours are followed, but the starting seam is added whatever its
            // type.
            if (seam.ParentSeam != null && seam.ParentSeam.SeamType != SeamType.TSeam)
            {
                AddRelatedSeam(seam.ParentSeam, seamSet);
            }
            if (seam.LeftChild is ISeam && (seam.LeftChild as ISeam).SeamType != SeamType.TSeam)
            {
                AddRelatedSeam(seam.LeftChild as ISeam, seamSet);
            }
            if (seam.RightChild is ISeam && (seam.RightChild as ISeam).SeamType != SeamType.TSeam)
            {
                AddRelatedSeam(seam.RightChild as ISeam, seamSet);
            }
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // MoveSeam runs before Clear because it needs _seam, _offset and _relatedSeams.
            if (gestureRecognizer.IsDone)
            {
                MoveSeam();
                Clear();
                Finish();
            }
            else
            {
                var point = GetLogicalPoint(gestureRecognizer);
                // UpdateDistance reads _offset and _end, so UpdateOffset must run first.
                UpdateOffset(point);
                UpdateDistance();
            }
            RefreshToolView();
        }
        private void UpdateOffset(Point2d point)
        {
            _end = _alignRule.Align(point);
            var pt = _end;
            var line = _seam.Lines[0].GeoLine;
            // pt is passed by ref and then used as the point on the seam's infinite line, so
            // _offset is the vector from that line to the aligned point.
            GeoApiLine.Line_Infinite_Point_DistanceSqr(line.From, line.To, ref pt);
            _offset = _end - pt;
        }
        public override void Draw(Android.Graphics.Canvas canvas)
        {
            base.Draw(canvas);
            // Before the first pan move there is no offset, so only the base drawing is shown.
            if (!_offset.HasValue)
            {
                return;
            }
            AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _end, View.Width, View.Height);
            canvas.Save();
            // The logical offset is mapped to device units and used as a canvas translation, so
            // the linked seams are drawn at their would-be position without being changed.
            var point = Coordinate.LogicalToDevice(_offset.Value);
            canvas.Translate((float)point.X, (float)point.Y);
            DrawerManager.DrawScheme.Alpha = 51;
            _relatedSeams.Draw(canvas, Coordinate);
            // Alpha is restored before Restore so drawing after this uses the normal scheme.
            DrawerManager.DrawScheme.RestoreAlpha();
            canvas.Restore();
            if (_leftPoint.HasValue && _rightPoint.HasValue)
            {
                DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);
                // 16 device pixels converted to logical units for the arrow width.
                var width = Coordinate.DeviceToLogical(2 * 8);
                DrawHelper.DrawLineWithArrow(canvas, _end, _leftPoint.Value, width, Coordinate, Paint);
                DrawHelper.DrawDimension(canvas, Coordinate, _end, _leftPoint.Value, Paint);
                DrawHelper.DrawLineWithArrow(canvas, _end, _rightPoint.Value, width, Coordinate, Paint);
                DrawHelper.DrawDimension(canvas, Coordinate, _end, _rightPoint.Value, Paint);
            }
        }
        private void MoveSeam()
        {
            // A pan that ends without any move leaves _offset null, and nothing is committed.
            if (_seam == null || !_offset.HasValue)
            {
                return;
            }
            var model = _seam.Model;
            using (model.CommandMgr.Start())
            {
                foreach (var seam in _relatedSeams)
                {
                    foreach (var seamLine in seam.Lines)
                    {
                        seamLine.GeoLine.Offset(_offset.Value);
                    }
                }
                var planRegion = _seam.PlanRegion;
                // The flag is cleared before Update, inside the same command as the line offsets.
                planRegion.AutoOptimizeSeam = false;
                planRegion.Update();
                model.CommandMgr.Commit();
            }
        }

        private void UpdateDistance()
        {
            _leftPoint = null;
            _rightPoint = null;
            if (!_offset.HasValue)
            {
                return;
            }
            // The first seam line shifted by the offset passes through _end. Rotating it 90
            // degrees about _end gives a line through _end across the seam, used to find the
            // boundary on each side.
            var from = _seam.Lines[0].GeoLine.From + _offset.Value;
            var to = _seam.Lines[0].GeoLine.To + _offset.Value;
            var l = new Line2d(from, to);
            l.RotateAt(_end, new Angle(System.Math.PI / 2));
            // Only a positive Contains result counts; otherwise both points stay null and no
            // dimensions are drawn.
            if (_geoRegion.Contains(_end) > 0)
            {
                var crossPoint1 = new CrossPoint2d();
                var crossPoint2 = new CrossPoint2d();
                foreach (var poly in _geoRegion.Lines)
                {
                    var line = poly as Line2dAbs;
                    if (line != null)
                    {
                        GeoApiLine.Line_Crosses(line, l, ref crossPoint1, LinePart.LhsSegment, LinePart.Undefined);
                        // A crossing counts only when it lies on the boundary edge itself.
                        if (crossPoint1.IsInLhs)
                        {
                            CheckCrossPoint(crossPoint1, from, to);
                        }
                        // Skips the arc test for an edge that is a line.
                        continue;
                    }
                    var arc = poly as Arc2dAbs;
                    if (arc != null)
                    {
                        // An arc can cross the line twice, so both results are checked.
                        GeoApiLine.Arc_Line_Crosses(arc, l.From, l.To, ref crossPoint1, ref crossPoint2, LinePart.LhsSegment, LinePart.Undefined);
                        if (crossPoint1.IsInLhs)
                        {
                            CheckCrossPoint(crossPoint1, from, to);
                        }
                        if (crossPoint2.IsInLhs)
                        {
                            CheckCrossPoint(crossPoint2, from, to);
                        }
                    }
                }
            }
        }

        private void CheckCrossPoint(Point2d crossPoint, Point2d from, Point2d to)
        {
            // x is the shifted seam line's X at the crossing's Y. With from (2,0), to (0,10) and
            // crossing (5,5): (2/-10)*(5-10)+0 = 1, and 1 < 5 puts it on the right. A crossing
            // exactly on the line is ignored.
            var x = (from.X - to.X) / (from.Y - to.Y) * (crossPoint.Y - to.Y) + to.X;
            if (x > crossPoint.X)
            {
                if (_leftPoint.HasValue)
                {
                    // Replaced only when the new crossing is strictly closer to _end.
                    if (_leftPoint.Value.Distance(_end) > _end.Distance(crossPoint))
                    {
                        _leftPoint = crossPoint;
                    }
                }
                else
                {
                    _leftPoint = crossPoint;
                }
            }
            else if (x < crossPoint.X)
            {
                if (_rightPoint.HasValue)
                {
                    if (_rightPoint.Value.Distance(_end) > _end.Distance(crossPoint))
                    {
                        _rightPoint = crossPoint;
                    }
                }
                else
                {
                    _rightPoint = crossPoint;
                }
            }
        }
    }
}
