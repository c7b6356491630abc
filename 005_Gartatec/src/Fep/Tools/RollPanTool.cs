/*
 * Scrolls the roll view by the pan delta, clamps the offset to the content size, then clears the
 * arrange cache and redraws; single- and two-finger pans behave the same.
 */
using System;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools;

public class RollPanTool : Tool
{
    public RollPanTool(ToolManager toolManager) : base(toolManager)
    {
    }

    public override void Enter(params object[] args)
    {
        base.Enter(args);
        // Each event computes the new offset from this entry offset plus the recognizer's delta.
        _offset = Coordinate.Offset;
    }

    public override void Pan(PanGestureRecognizer gestureRecognizer)
    {
        base.Pan(gestureRecognizer);
        DoublePan(gestureRecognizer);
    }

    public override void DoublePan(PanGestureRecognizer gestureRecognizer)
    {
        base.DoublePan(gestureRecognizer);

        var context = (Host as IRollToolHost).RollContext;
        var w = Coordinate.LogicalToDevice(context.RollContentSize.Width);
        var h = Coordinate.LogicalToDevice(context.RollContentSize.Height);

        // The offset stays between (view size minus content size) and 0. With view width 800 and
        // content 1200, x is limited to -400..0; content narrower than the view pins x to 0.
        var x = (float)Math.Min(0, Math.Max(context.DeviceViewArea.Width - w, _offset.X + gestureRecognizer.DeltaX));
        var y = (float)Math.Min(0, Math.Max(context.DeviceViewArea.Height - h, _offset.Y + gestureRecognizer.DeltaY));

        Coordinate.Offset = new Point2d(x, y);
        context.ClearArrangeCache();
        RefreshModelView();

        if (gestureRecognizer.IsDone)
        {
            Finish();
        }
    }

    private Point2d _offset;
}
