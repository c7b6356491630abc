/*
 * Drags one vertex of a floor's frame polygon. Enter records the two neighbouring vertices. Each
 * pan update places the vertex where the snapped edges from those neighbours cross, and Draw
 * previews both edges with their lengths and a marker. Release writes the point into the two lines
 * that meet there as one command, cancelled when the region's signed area comes out negative.
 */
using Android.Graphics;
using Gartatec.Commands;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Handles;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Revertible;
using ICommand = System.Windows.Input.ICommand;

namespace Gartatec.Fep.Tools;

public class MoveVertexTool : DiagramTool
{
    private VertexHandle _handle;
    private Point2d? _currentPoint;
    /// <summary>
    /// Far ends of the previous and current edges, fixed at Enter and used as the snapping
    /// reference points.
    /// </summary>
    private Point2d _prevPoint, _nextPoint;
    private AlmostHorVertRule _rule = new AlmostHorVertRule();

    public MoveVertexTool(ToolManager toolManager) : base(toolManager)
    {
    }

    public override void Enter(params object[] args)
    {
        base.Enter(args);
        _handle = args[0] as VertexHandle;
        // The previous edge wraps around: with 4 edges, the vertex at index 0 takes edge 3 as its
        // previous one.
        var index = _handle!.Index == 0
            ? _handle.FramePolygon.Lines.Count - 1
            : _handle.Index - 1;
        var prevLine = _handle.FramePolygon.Lines[index];
        var currentLine = _handle.FramePolygon.Lines[_handle.Index];
        _prevPoint = prevLine.From;
        _nextPoint = currentLine.To;
    }

    public override void Draw(Canvas canvas)
    {
        if (_currentPoint is null)
            return;
        Paint.Reset();
        Paint.SetStyle(Paint.Style.Stroke);
        DrawHelper.DrawLine(canvas, _handle.PrevPoint, _currentPoint.Value, Coordinate, Paint);
        DrawHelper.DrawLine(canvas, _handle.NextPoint, _currentPoint.Value, Coordinate, Paint);
        Paint.SetStyle(Paint.Style.Fill);
        Paint.TextSize = DrawerManager.GetDimensionTextSize();
        DrawHelper.DrawDimension(canvas, Coordinate, _handle.PrevPoint, _currentPoint.Value, Paint);
        DrawHelper.DrawDimension(canvas, Coordinate, _currentPoint.Value, _handle.NextPoint, Paint);
        var pointOnDevice = Coordinate.LogicalToDevice(_currentPoint.Value);
        Paint.Color = Color.Blue;
        Paint.Alpha = 128;
        // 32 is given in device space, so the marker keeps its screen size at any zoom.
        DrawHelper.DrawCircle(canvas, pointOnDevice, 32, Paint);
    }

    public override void Pan(PanGestureRecognizer gestureRecognizer)
    {
        if (gestureRecognizer.IsDone)
        {
            MovePoint();
            Clear();
            Finish();
        }
        else
        {
            var point = GetLogicalPoint(gestureRecognizer);
            _rule.ReferencePoint = _prevPoint;
            // The same finger point is snapped once per neighbour, and the vertex goes where the
            // two snapped edges cross rather than at the finger itself.
            var point1 = _rule.Align(point);
            _rule.ReferencePoint = _nextPoint;
            var point2 = _rule.Align(point);
            CrossPoint2d cross = default;
            GeoApiLine.Line_Crosses(_prevPoint, point1, _nextPoint, point2, ref cross);

            _currentPoint = cross.point;
        }

        RefreshToolView();
    }

    private void MovePoint()
    {
        var floor = _handle.Shape as IFloor;
        using var disposer = CommandManager.Start();
        // The vertex is both the end of the previous line and the start of the current one, so
        // both are set.
        _handle.PrevLine.To = _currentPoint.Value;
        _handle.CurrentLine.From = _currentPoint.Value;

        var area = floor.GeoRegion.SignedArea;
        // A negative signed area means the edit reversed the region's winding; the command is then
        // cancelled instead of committed.
        if (area < 0)
        {
            CommandManager.Cancel();
            return;
        }

        Gartatec.Fep.Model.Shape.UpdateFloor(floor, true);
        CommandManager.Commit(false);

        // When the tool below on the stack is a DiscreteTool, WrapModelCommand is called on it
        // only after the floor change has been committed.
        if (ToolManager.GetTopPushedTool() is DiscreteTool tool)
        {
            tool.WrapModelCommand();
        }
    }

    private void Clear()
    {
        // Only the preview point is reset; Draw returns early while it is null.
        _currentPoint = null;
    }
}
