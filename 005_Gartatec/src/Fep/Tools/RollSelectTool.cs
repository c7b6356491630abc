/*
 * Routes roll-view gestures to specialised tools and offers a tap menu on layout cuts. The menu
 * has rotate left and right, plus set-as-first-cut when the roll product has a pattern. A pan's
 * first event hit-tests in order: a roll cut's right line, then a layout cut, then empty view. It
 * pushes the matching tool and forwards the event. A two-finger pan moves the touched cut with
 * every cut to its right, or pans the view. A pinch pushes the zoom tool. On pads, touching a cut
 * outside a stairway highlights it until the touch ends or is cancelled.
 */
using System;
using System.Collections.Generic;
using Gartatec.Droid.Gestures;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio;
using Gartatec.Revertible;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;

namespace Gartatec.Fep.Tools;

public class RollSelectTool : RollBaseTool
{
    private Point2d _startPoint;
    private Point2d _menuPoint;

    public RollSelectTool(ToolManager toolManager) : base(toolManager)
    {
    }

    public override void Tap(TapGestureRecognizer gestureRecognizer)
    {
        base.Tap(gestureRecognizer);
        var point = gestureRecognizer.GetLocation(0).ToPoint2d();
        var lc = RollContext.HitTestLayoutCut(point);
        if (lc == null) return;
        ShowSpinPopupWindows(point, lc);
    }

    /// <summary>
    /// _menuPoint lets SetAsFirstCut hit-test again when its item is picked, while the rotate items
    /// capture layoutCut directly.
    /// </summary>
    private void ShowSpinPopupWindows(Point2d point, ILayoutCut layoutCut)
    {
        var activity = ToolManager.Host.Activity;
        _menuPoint = point;
        var window = new MenuPopupWindow(activity)
        {
            Focusable = false,
            OutsideTouchable = true
        };

        if (NeedShowSetAsFirstCutMenu())
        {
            window.AddMenuItem(activity.GetString(Resource.String.set_as_first_cut), delegate { SetAsFirstCut(); });
        }

        //界面旋转
        window.AddMenuItem(activity.GetString(Resource.String.rotate_left), delegate { RotateLayoutCut(layoutCut, 90.0); });
        window.AddMenuItem(activity.GetString(Resource.String.rotate_right), delegate { RotateLayoutCut(layoutCut, -90.0); });
        // The tap point is turned into screen coordinates by adding the view's on-screen origin.
        var array = new int[2];
        View.GetLocationOnScreen(array);
        window.ShowAtLocation(ToolManager.Host.ModelView,
            GravityFlags.Left | GravityFlags.Top, (int)point.X + array[0], (int)point.Y + array[1]);
    }

    public override void TouchDown(MotionEvent e)
    {
        base.TouchDown(e);
        if (!Gartatec.ValvoLio.Setting.Setting.IsPad())
        {
            return;
        }

        var point = new Point2d(e.GetX(), e.GetY());
        var lc = RollContext.HitTestLayoutCut(point);
        if (lc == null) return;
        var modelView = (Host as Gartatec.Fep.Tools.IRollToolHost).DiagramView as ModelView;
        // Cuts belonging to a stairway are not highlighted.
        if (Shape.GetParentShape<IStairway>(lc.Cut) == null)
        {
            modelView.ModelContext.SelectedLayer.HighlightShape(lc.Cut, false);
            modelView.Invalidate();
        }
    }

    public override void TouchUp(MotionEvent e)
    {
        base.TouchUp(e);
        ClearHighlight();
    }

    public override void TouchCancel(MotionEvent e)
    {
        base.TouchCancel(e);
        ClearHighlight();
    }

    public override void RestoredFrom(Type toolType, params object[] args)
    {
        base.RestoredFrom(toolType, args);
        ClearHighlight();
    }

    public override void Pinch(PinchGestureRecognizer gestureRecognizer)
    {
        base.Pinch(gestureRecognizer);
        if (RollContext == null)
            return;
        // The pushed zoom tool gets this same pinch event straight away.
        Push(typeof(RollZoomTool));
        CurrentTool.Pinch(gestureRecognizer);
    }

    public override void Pan(PanGestureRecognizer gestureRecognizer)
    {
        base.Pan(gestureRecognizer);
        // Routing happens only on IsBegan. The pushed tool receives the start point and this same
        // event at once.
        if (gestureRecognizer.IsBegan)
        {
            _startPoint = new Point2d(gestureRecognizer.FocusX, gestureRecognizer.FocusY);
            if (RollContext == null)
                return;
            var fromRollCut = RollContext.HitTestRollCutRightLine(_startPoint);
            if (fromRollCut != null)
            {
                Push(typeof(MoveRollCutTool), fromRollCut, _startPoint);
                CurrentTool.Pan(gestureRecognizer);
                return;
            }

            var layoutCut = RollContext.HitTestLayoutCut(_startPoint);
            if (layoutCut != null)
            {
                Push(typeof(MoveLayoutCutTool), layoutCut, _startPoint);
                CurrentTool.Pan(gestureRecognizer);
                return;
            }

            Push(typeof(RollPanTool));
            CurrentTool.Pan(gestureRecognizer);
            return;
        }
    }

    public override void DoublePan(PanGestureRecognizer gestureRecognizer)
    {
        base.DoublePan(gestureRecognizer);

        // At least two pointers are needed. The cut under the first finger wins, then the cut
        // under the second.
        if (RollContext == null || gestureRecognizer.MotionEvent.PointerCount < 2)
        {
            return;
        }

        var pt1 = gestureRecognizer.GetLocation(0).ToPoint2d();
        var pt2 = gestureRecognizer.GetLocation(1).ToPoint2d();

        var layoutCut = RollContext.HitTestLayoutCut(pt1);
        if (layoutCut == null)
        {
            layoutCut = RollContext.HitTestLayoutCut(pt2);
        }

        if (layoutCut == null)
        {
            Push(typeof(RollPanTool));
        }
        else
        {
            var rightList = GetRightLayoutCut(layoutCut);
            // The touched cut goes first because MoveLayoutCutTool takes the list's first element
            // as the anchor for its roll and start point.
            rightList.Insert(0, layoutCut);
            Push(typeof(MoveLayoutCutTool), rightList, _startPoint);
        }

        CurrentTool.DoublePan(gestureRecognizer);
    }

    /// <summary>
    /// Collects the other cuts on the same roll whose left edge is at or right of this cut's left
    /// edge, within geometric tolerance, in the roll's order.
    /// </summary>
    private List<ILayoutCut> GetRightLayoutCut(ILayoutCut layoutCut)
    {
        var list = new List<ILayoutCut>();
        var minX = layoutCut.GeoInfo.BoundingRect.Left;
        foreach (var lc in layoutCut.Roll.LayoutCuts)
        {
            if (lc != layoutCut)
            {
                if (lc.GeoInfo.BoundingRect.Left.AreGeoGreaterOrEqual(layoutCut.GeoInfo.BoundingRect.Left))
                {
                    minX = Math.Min(minX, lc.GeoInfo.BoundingRect.Left);
                    list.Add(lc);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Degrees, positive for left. The cut's rotation and geometry turn about the centroid only
    /// when CanRotateLayoutCut accepts the angle.
    /// </summary>
    private void RotateLayoutCut(ILayoutCut lc, double ang)
    {
        var newAng = new Angle(NumericHelper.ToRadians(ang));
        if (CanRotateLayoutCut(lc, newAng))
        {
            lc.Cut.Rotation += newAng;
            lc.GeoInfo.RotateAt(lc.GeoInfo.Centroid, newAng);
            this.View.Invalidate();
        }
    }

    public void SetAsFirstCut()
    {
        // The cut is found from the tap point that opened the menu.
        var lc = RollContext.HitTestLayoutCut(_menuPoint);
        // Nothing happens when no cut is under the stored point or the cut is already first.
        // Otherwise the change runs inside one command of the model's command manager and is
        // committed as a single step.
        if (lc != null && lc.Cut.IsFirstCut == false)
        {
            var cmdMgr = lc.Cut.PlanRegion.Model.CommandMgr;
            using (cmdMgr.Start(string.Empty, false, nameof(SetAsFirstCut)))
            {
                lc.Cut.IsFirstCut = true;

                FepShapeCmds.SetFirstCutFun(lc.Cut, true);

                cmdMgr.Commit(false);
            }
        }
    }

    /// <summary>
    /// A missing cut, Cut or roll gives false. Otherwise a cloned region is rotated about the
    /// centroid and must fit the roll height. A piece 1200 wide and 300 high on a 1000-high roll
    /// fails, since after 90 degrees it is 1200 high.
    /// </summary>
    private static bool CanRotateLayoutCut(ILayoutCut lc, Angle ang)
    {
        if (lc == null || lc.Cut == null)
        {
            return false;
        }

        if (lc.Roll == null)
        {
            return false;
        }

        var polygon = lc.GeoRegion.ClonePolygon(false);
        polygon.RotateAt(lc.GeoInfo.Centroid, ang);
        return polygon.BoundingRect.Height.AreGeoLessOrEqual(lc.Roll.Height);
    }

    private bool NeedShowSetAsFirstCutMenu()
    {
        return RollContext.RollResult.RollProduct.HasPattern;
    }

    private void ClearHighlight()
    {
        if (Gartatec.ValvoLio.Setting.Setting.IsPad())
        {
            var modelView = (Host as Gartatec.Fep.Tools.IRollToolHost).DiagramView as ModelView;
            var layer = modelView.ModelContext.SelectedLayer;
            // The view is invalidated only when something was highlighted.
            if (layer.HighlightShapes.Count > 0)
            {
                layer.ClearHighlight();
                modelView.Invalidate();
            }
        }
    }
}
