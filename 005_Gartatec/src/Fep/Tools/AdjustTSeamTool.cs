/*
 * Lets the user drag a seam sideways within its plan region and drop it either inside one of the
 * cuts found beside it, which moves the seam, or anywhere else, which removes it from the seam
 * tree. Enter captures the seam, its left and right cuts and the alignment rule. Each pan update
 * recomputes the seam's translation in _offset and the nearest boundary crossings on either side,
 * and Draw previews both. On release the change runs as one revertible command, then Clear resets
 * the per-gesture state and Finish ends the tool.
 */
using System;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.GeometryLib;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools;

public class AdjustTSeamTool : DiagramTool
{
    private ISeam? _seam;
    private ICut? _leftCut;
    private ICut? _rightCut;
    private SeamRule _alignRule = new SeamRule();
    /// <summary>
    /// _end is the latest drag point, snapped by _alignRule while it lies inside a cut; _offset is
    /// the translation derived from it and stays null until the first pan update, which is what
    /// Draw and the release check test for.
    /// </summary>
    private Point2d _end;
    private Vector2d? _offset;

    private IPlanRegion _planRegion;
    /// <summary>
    /// The seam's own plan region shape, searched by UpdateDistance for boundary crossings;
    /// _planRegion is the seam's parent and supplies the alignment polygon instead.
    /// </summary>
    private Polygon2dObj _geoRegion;

    /// <summary>
    /// Nearest boundary crossings to the left and right of the moved seam line; both must be set
    /// for the dimensions to be drawn.
    /// </summary>
    private Point2d? _leftPoint;
    private Point2d? _rightPoint;

    public AdjustTSeamTool(ToolManager toolManager) : base(toolManager)
    {
    }

    public override void Enter(params object[] args)
    {
        base.Enter(args);
        // args[0] must be the seam. Either cut may be null, and a drop counts as valid only inside
        // a non-null one.
        _seam = args[0] as ISeam;
        _leftCut = SeamTree.GetLeftSideCutNearby(_seam);
        _rightCut = SeamTree.GetRightSideCutNearby(_seam);
        _geoRegion = ((IAreaShape)_seam.PlanRegion).GeoRegion;

        _planRegion = _seam!.Parent as IPlanRegion;
        _alignRule.Polygon = ((IAreaShape)_planRegion).GeoRegion;
        var line = ((ILineShape)_seam.Lines[0]).GeoLine;
        // Alignment runs along the seam's first line, taken as From minus To.
        _alignRule.Direction = line.From - line.To;
    }

    public override void Pan(PanGestureRecognizer gestureRecognizer)
    {
        base.Pan(gestureRecognizer);
        var point = DeviceToLogical(gestureRecognizer.GetLocation(0).ToPoint2d());
        if (gestureRecognizer.IsDone)
        {
            // A release with no earlier movement leaves _offset null, so the tool returns without
            // touching the model, finishing or refreshing.
            if (_offset is null)
                return;

            // The release point decides the outcome: inside either cut the seam is shifted by
            // _offset, otherwise it is deleted.
            if (IsValidPoint(point))
                MoveSeam();
            else
                DeleteSeam();

            Clear();
            Finish();
        }
        else
        {
            UpdateOffset(point);
            UpdateDistance();
        }

        RefreshToolView();
    }

    public override void Draw(Canvas canvas)
    {
        base.Draw(canvas);
        if (_offset is not null)
        {
            canvas.Save();
            // Alignment guides appear only while the drag point is a valid drop target.
            if (IsValidPoint(_end))
            {
                AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _end, View.Width, View.Height);
            }

            DrawerManager.DrawScheme.SetSeamPaint(Paint);
            // Translating the canvas by the device-space offset draws the unmoved seam path at its
            // previewed place, half transparent and dashed, and red when the drop would delete it;
            // Save and Restore keep the translation to this preview.
            var offsetOnDevice = Coordinate.LogicalToDevice(_offset.Value);
            canvas.Translate((float)offsetOnDevice.X, (float)offsetOnDevice.Y);
            Paint.Alpha = 128;
            Paint.SetPathEffect(DrawScheme.DashSeam);
            if (!IsValidPoint(_end))
            {
                Paint.Color = Color.Red;
            }

            SeamDrawer.CreateSeamPath(ReusePath, _seam!, Coordinate);
            canvas.DrawPath(ReusePath, Paint);
            canvas.Restore();
        }

        if (_leftPoint is not null && _rightPoint is not null)
        {
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);
            // 16 device units converted to logical size, used as the arrowhead scale.
            double scale = Coordinate.DeviceToLogical(16);
            DrawHelper.DrawLineWithArrow(canvas, _end, _leftPoint.Value, scale, Coordinate, Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, _end, _leftPoint.Value, Paint);
            DrawHelper.DrawLineWithArrow(canvas, _end, _rightPoint.Value, scale, Coordinate, Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, _end, _rightPoint.Value, Paint);
        }
    }

    /// <summary>
    /// Resets the per-gesture state so Draw shows nothing more; _planRegion and _end are left as
    /// they are.
    /// </summary>
    private void Clear()
    {
        _seam = null;
        _leftCut = null;
        _rightCut = null;
        _offset = null;

        _leftPoint = null;
        _rightPoint = null;

        _geoRegion = null!;
        _alignRule.Reset();
    }

    private bool IsValidPoint(Point2d point)
    {
        // Only a positive Contains result counts. A null cut never matches, so with no cut on
        // either side every release after a drag deletes the seam.
        return _leftCut is not null && ((IAreaShape)_leftCut).GeoRegion.Contains(point) > 0 ||
               _rightCut is not null && ((IAreaShape)_rightCut).GeoRegion.Contains(point) > 0;
    }

    private void UpdateOffset(Point2d point)
    {
        // Snapping applies only inside a cut, so elsewhere the preview follows the finger freely.
        if (IsValidPoint(point))
            point = _alignRule.Align(point);

        _end = point;
        var offset = _end;

        var line = ((ILineShape)_seam.Lines[0]).GeoLine;
        // offset starts as a copy of _end and is passed by ref to the helper for the seam's first
        // line taken as infinite; the translation is _end minus whatever point the helper leaves
        // in it.
        GeoApiLine.Line_Infinite_Point_DistanceSqr(line.From, line.To, ref offset);
        _offset = _end - offset;
    }

    private void MoveSeam()
    {
        var model = ((IShape)_seam).Model;
        // Every seam line is shifted, and the region is updated with AutoOptimizeSeam off, inside
        // one command scope, so the whole move commits as one step.
        using var disposer = ((IRevertibleArea)model).CommandMgr.Start();
        foreach (var seamLine in _seam.Lines)
        {
            ((ILineShape)seamLine).GeoLine.Offset(_offset.Value);
        }

        var planRegion = _seam.PlanRegion;
        planRegion.AutoOptimizeSeam = false;
        planRegion.Update(false);

        ((IRevertibleArea)model).CommandMgr.Commit(false);
    }

    private void DeleteSeam()
    {
        var model = ((IShape)_seam).Model;
        using var disposer = ((IRevertibleArea)model).CommandMgr.Start();
        var parentSeam = _seam.ParentSeam;
        // A seam with no parent seam has nothing to relink, so the plan region's cut is reset
        // instead.
        if (parentSeam is null)
        {
            _seam.PlanRegion.ResetCutAndUpdate(null, false);
            ((IRevertibleArea)model).CommandMgr.Commit(false);
            return;
        }

        ISeam? replaceSeam = null;
        // Only a length seam hands on its children: the left child takes the removed seam's place
        // and takes the right child as its own right child, replacing any it had, or the right
        // child takes the place alone. For any other seam type, or a length seam with no children,
        // the parent slot is set to null.
        if (_seam.SeamType == SeamType.LengthSeam)
        {
            var rightSeam = _seam.RightChild as ISeam;
            var leftSeam = _seam.LeftChild as ISeam;
            if (leftSeam is not null)
            {
                if (rightSeam is not null)
                    leftSeam.RightChild = rightSeam;
                replaceSeam = leftSeam;
            }
            else if (rightSeam is not null)
            {
                replaceSeam = rightSeam;
            }
        }

        // The replacement goes into whichever child slot of the parent held the removed seam.
        if (parentSeam.LeftChild == _seam)
            parentSeam.LeftChild = replaceSeam!;
        else
            parentSeam.RightChild = replaceSeam!;

        var plan = _seam.PlanRegion;
        plan.Update(false);
        plan.AutoOptimizeSeam = false;
        ((IRevertibleArea)model).CommandMgr.Commit(false);
    }

    private void UpdateDistance()
    {
        _leftPoint = null;
        _rightPoint = null;
        if (_offset is null)
            return;

        // Rebuilds the first seam line at its previewed position and turns it a quarter turn (π/2)
        // about _end; the rotated line's crossings with the region boundary are the dimension
        // targets.
        var from = ((ILineShape)_seam.Lines[0]).GeoLine.From + _offset.Value;
        var to = ((ILineShape)_seam.Lines[0]).GeoLine.To + _offset.Value;
        var line = new Line2d(from, to);
        line.RotateAt(_end, new Angle(Math.PI / 2));

        // Crossings are searched only while _end is inside the seam's region; otherwise both
        // points stay null and no dimensions are drawn.
        if (_geoRegion.Contains(_end) > 0)
        {
            CrossPoint2d cross = default;
            CrossPoint2d cross2 = default;
            // Straight edges give at most one crossing and arcs up to two; only crossings with
            // IsInLhs set are kept, and edges of any other type are skipped.
            foreach (Line2dObj lineObj in _geoRegion.Lines)
            {
                if (lineObj is Line2dAbs lineAbs)
                {
                    GeoApiLine.Line_Crosses(lineAbs, line, ref cross,
                        LinePart.All);
                    if (cross.IsInLhs)
                        CheckCrossPoint(cross.point, from, to);
                }
                else if (lineObj is Arc2dAbs arcAbs)
                {
                    GeoApiLine.Arc_Line_Crosses(arcAbs, line.From, line.To,
                        ref cross, ref cross2, LinePart.All);
                    if (cross.IsInLhs)
                        CheckCrossPoint(cross.point, from, to);
                    if (cross2.IsInLhs)
                        CheckCrossPoint(cross2.point, from, to);
                }
            }
        }
    }

    private void CheckCrossPoint(Point2d crossPoint, Point2d from, Point2d to)
    {
        // y holds the X coordinate of the previewed seam line at the crossing's height, so
        // comparing it with crossPoint.X tells the side. Example: from (5,0), to (5,10), crossing
        // (2,4): y = 0/(-10)*(4-10)+5 = 5 > 2, so (2,4) is a left candidate.
        var y = (from.X - to.X) / (from.Y - to.Y) * (crossPoint.Y - to.Y) + to.X;
        if (y > crossPoint.X)
        {
            // Each side keeps only the crossing nearest to _end; a crossing with exactly the
            // line's X is ignored.
            if (_leftPoint is not null)
            {
                if (_leftPoint.Value.Distance(_end) > _end.Distance(crossPoint))
                    _leftPoint = crossPoint;
            }
            else
            {
                _leftPoint = crossPoint;
            }
        }
        else if (y < crossPoint.X)
        {
            if (_rightPoint is not null)
            {
                if (_rightPoint.Value.Distance(_end) > _end.Distance(crossPoint))
                    _rightPoint = crossPoint;
            }
            else
            {
                _rightPoint = crossPoint;
            }
        }
    }
}
