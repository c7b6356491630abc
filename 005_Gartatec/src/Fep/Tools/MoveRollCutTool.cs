/*
 * Drags the right boundary of a roll cut horizontally within its own roll and applies the shift
 * when the pan ends. Enter captures the cut, the start point in the roll's logical space, and a
 * phantom vertical line on the cut's right edge. Each Pan clamps the drag between the neighbouring
 * roll cuts and moves the line, which Draw renders dashed and half-transparent. On completion, the
 * line's horizontal displacement is passed to the cut's Offset.
 */
using System;
using Android.Graphics;
using Gartatec.GeometryLib;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.Fep.Drawing;

namespace Gartatec.Fep.Tools;

public class MoveRollCutTool : RollBaseTool
{
    public MoveRollCutTool(ToolManager toolManager) : base(toolManager)
    {
        // Dashes of 5 on and 5 off, with alpha 128 out of 255, mark the line as a preview.
        var effect = new DashPathEffect(new[] { 5f, 5f }, 0f);
        Paint.SetPathEffect(effect);
        Paint.Alpha = 128;
    }

    public override void Enter(params object[] args)
    {
        base.Enter(args);
        if (args.Length == 0)
        {
            throw new ArgumentException("args");
        }

        // args[0] must be the IRollCut and args[1] the start device point.
        _rollCut = args[0] as IRollCut;
        _startDevicePoint = (Point2d)args[1];
        _startLogicalPoint = RollContext.GetLogicalPoint(_startDevicePoint, _rollCut.Roll);
        _phatomLine = new Line2d(_rollCut.BoundingRect.BottomRight, _rollCut.BoundingRect.TopRight);
    }

    public override void Pan(PanGestureRecognizer gestureRecognizer)
    {
        base.Pan(gestureRecognizer);
        UpdateMoveData(gestureRecognizer.GetLocation(0).ToPoint2d());
        if (gestureRecognizer.IsDone)
        {
            MoveRollCut();
            Finish();
        }
        RefreshModelView();
    }

    public override void Draw(Canvas canvas)
    {
        base.Draw(canvas);
        var matrix = RollContext.GetRollMatrix(_rollCut.Roll);
        canvas.Save();
        canvas.Concat(matrix);
        canvas.DrawLine(_phatomLine, Coordinate, Paint);
        canvas.Restore();
    }

    private void MoveRollCut()
    {
        _rollCut.Offset((_phatomLine.From - _rollCut.BoundingRect.BottomRight).I);
        RollContext.RollResult.NotifyEstimateResultChanged();
    }

    private void UpdateMoveData(Point2d point)
    {
        var roll = RollContext.HitTestRoll(point);
        // The line moves only while the finger stays over the cut's own roll; elsewhere it keeps
        // its last position.
        if (roll == null || roll != _rollCut.Roll)
        {
            return;
        }

        var logicalPoint = RollContext.GetLogicalPoint(point, roll);
        var vector = logicalPoint - _startLogicalPoint;
        vector.J = 0;

        double minX = 0;
        var r1 = _rollCut.Roll.RollCuts.IndexOf(_rollCut);
        if (r1 > 0)
        {
            minX = _rollCut.Roll.RollCuts[r1 - 1].BoundingRect.Right;
        }

        double maxX = _rollCut.Roll.Width;
        if (r1 < _rollCut.Roll.RollCuts.Count - 1)
        {
            maxX = _rollCut.Roll.RollCuts[r1 + 1].BoundingRect.Left;
        }

        var xMin = minX - _rollCut.BoundingRect.Left;
        var xMax = maxX - _rollCut.BoundingRect.Right;
        vector.I = Math.Max(xMin, vector.I);
        vector.I = Math.Min(xMax, vector.I);
        // The line is placed from the cut's original right edge plus the vector, so offsets do not
        // accumulate between events.
        _phatomLine.Offset(_rollCut.BoundingRect.BottomRight - _phatomLine.From + vector);
    }

    private Point2d _startDevicePoint;
    private Point2d _startLogicalPoint;
    private IRollCut _rollCut;
    private Line2d _phatomLine;
}
