/*
 * Zooms the roll view by multiplying the scale held at entry by the pinch factor, clamped to
 * 0.2..5.
 */
using System;
using Gartatec.Droid.Gestures;

namespace Gartatec.Fep.Tools;

public class RollZoomTool : Tool
{
    private static readonly float MaxScale = 5;
    private static readonly float MinScale = 0.2f;

    private float _scale;

    public RollZoomTool(ToolManager toolManager) : base(toolManager)
    {
    }

    public override void Enter(params object[] args)
    {
        base.Enter(args);
        _scale = Coordinate.Scale;
    }

    // 捏合手势
    public override void Pinch(PinchGestureRecognizer gestureRecognizer)
    {
        base.Pinch(gestureRecognizer);
        // Entry scale 2 with factor 3 gives 6, clamped to 5; factor 0.05 gives 0.1, clamped to
        // 0.2.
        float scale = Math.Max(MinScale, Math.Min(MaxScale, gestureRecognizer.Scale * _scale));
        // The arrange cache is cleared and the view redrawn only when the clamped scale actually
        // changes.
        if (scale != Coordinate.Scale)
        {
            Coordinate.Scale = scale;
            PostZoom();
            RefreshModelView();
        }

        if (gestureRecognizer.IsDone)
        {
            Finish();
        }
    }

    private void PostZoom()
    {
        (Host as IRollToolHost).RollContext.ClearArrangeCache();
    }
}
