/*
 * Drags one or more layout cuts across rolls and commits them to their new position when the pan
 * gesture ends. Enter records the start point, the moving cuts and their combined bounding box. It
 * also appends an empty roll, so GetNextRoll has a roll after the last one. Each Pan hit-tests the
 * roll under the finger and clamps the drag vector. It then rebuilds one phantom per cut in
 * _moveData, which Draw paints in the target roll's space. On completion MoveLayoutCut moves every
 * cut onto its phantom's roll, state is cleared, and Leave trims trailing rolls left without roll
 * cuts.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.GeometryLib;
using Math = System.Math;
using ArgumentException = System.ArgumentException;

namespace Gartatec.Fep.Tools;

public class MoveLayoutCutTool : RollBaseTool
{
    public MoveLayoutCutTool(ToolManager toolManager) : base(toolManager)
    {
    }

    /// <summary>
    /// args[0] is either a single ILayoutCut or a List&lt;ILayoutCut&gt; whose first element is the
    /// anchor, and args[1] is the start device point as a Point2d. The anchor's roll becomes
    /// _fromRoll, and the start point is converted into that roll's logical space as the origin of
    /// every later drag vector.
    /// </summary>
    public override void Enter(params object[] args)
    {
        base.Enter(args);
        if (args.Length == 0)
        {
            throw new ArgumentException("args");
        }
        var lc = args[0] as ILayoutCut;
        _startDevicePoint = (Point2d)args[1];
        List<ILayoutCut> list = null;
        if (lc == null)
        {
            list = args[0] as List<ILayoutCut>;
            lc = list[0];
        }

        _fromRoll = lc.Roll;
        // Each moving cut is stored as a key whose value stays null, so IsOverlappingWithOther and
        // AutoPlace can skip cuts that are themselves moving.
        _movingCuts[lc] = null;
        _bound = lc.GeoInfo.BoundingRect;
        _moveData.Add(new CutMoveData(lc));
        _startLogicalPoint = RollContext.GetLogicalPoint(_startDevicePoint, _fromRoll);

        // The other list members join the moving set, and _bound grows to the union of all their
        // bounding rectangles.
        if (list != null)
        {
            foreach (var i in list)
            {
                if (i != lc)
                {
                    _movingCuts[i] = null;
                    _bound.ExpandToInclude(i.GeoInfo.BoundingRect);
                    _moveData.Add(new CutMoveData(i));
                }
            }
        }
        // A cut dragged past the right edge of the last real roll lands on this empty roll; Leave
        // removes it again if it stays empty.
        RollContext.RollResult.AppendEmptyRoll();
    }

    public override void Leave()
    {
        base.Leave();

        var removed = false;
        // Walks backwards and removes null or cut-less rolls only until it meets a roll with roll
        // cuts, so empty rolls in the middle are kept.
        for (int i = RollContext.RollResult.Rolls.Count - 1; i >= 0; i--)
        {
            var r = RollContext.RollResult.Rolls[i];
            if (r is null or { RollCuts.Count: 0 })
            {
                RollContext.RollResult.Rolls.RemoveAt(i);
                removed = true;
                continue;
            }
            break;
        }

        // The layout change is announced only when at least one roll was removed.
        if (removed)
        {
            RollContext.RollResult.NotifyLayoutChanged(false, true);
        }
    }

    public override void Pan(PanGestureRecognizer gestureRecognizer)
    {
        base.Pan(gestureRecognizer);
        // Every event recomputes the phantoms from the current finger position; only the final
        // event commits them.
        UpdateMoveData(gestureRecognizer.GetLocation(0).ToPoint2d());
        if (gestureRecognizer.IsDone)
        {
            // MoveLayoutCut reads _moveData, so it must run before Clear empties it.
            MoveLayoutCut();
            Clear();
            if (Host is IRollToolHost host)
            {
                // The waste ratio is read after the commit and is shown only when it is a
                // non-empty string.
                var waste = RollContext.RollResult.WasteRatioString;
                if (!string.IsNullOrEmpty(waste))
                {
                    host.ShowProductWaste(waste);
                }
            }
            Finish();
        }
        RefreshModelView();
    }

    public override void DoublePan(PanGestureRecognizer gestureRecognizer)
    {
        Pan(gestureRecognizer);
    }

    public override void Draw(Canvas canvas)
    {
        base.Draw(canvas);

        // Each phantom is drawn under its own target roll's matrix. Save/Restore keeps one roll's
        // transform from carrying over to the next phantom.
        foreach (var data in _moveData)
        {
            var matrix = RollContext.GetRollMatrix(data.PlaceRoll);
            canvas.Save();
            canvas.Concat(matrix);
            canvas.DrawPolygon(data.Phantom, Coordinate, Paint);
            canvas.Restore();
        }
    }

    /// <summary>
    /// For each cut: remove it from its roll, shift it by the phantom's bottom-left minus its own,
    /// and add it to the phantom's roll. A cut at (100, 20) whose phantom sits at (40, 50) is
    /// offset by (-60, 30). Labels and the estimate are refreshed once, after the whole batch.
    /// </summary>
    private void MoveLayoutCut()
    {
        foreach (var data in _moveData)
        {
            data.LayoutCut.Roll.RemoveLayoutCut(data.LayoutCut);
            data.LayoutCut.GeoInfo.Offset(data.Phantom.BoundingRect.BottomLeft - data.LayoutCut.GeoInfo.BoundingRect.BottomLeft);
            data.PlaceRoll.AddLayoutCut(data.LayoutCut);
        }
        RollContext.RollResult.UpdateCutLabelInfo();
        RollContext.RollResult.NotifyEstimateResultChanged();
    }

    private void Clear()
    {
        _fromRoll = null;
        _movingCuts.Clear();
        _rightRollCuts.Clear();
        _moveData.Clear();
    }

    /// <summary>
    /// If the finger is over no roll, the previous phantoms are kept unchanged.
    /// </summary>
    private void UpdateMoveData(Point2d point)
    {
        var roll = RollContext.HitTestRoll(point);
        if (roll == null)
        {
            return;
        }

        var logicalPoint = RollContext.GetLogicalPoint(point, roll);
        // _startLogicalPoint was computed against _fromRoll, while logicalPoint uses the roll
        // under the finger.
        var vector = logicalPoint - _startLogicalPoint;

        // 轴向限制
        vector.J = Math.Min(roll.Height - _bound.Top, vector.J);
        vector.J = Math.Max(-_bound.Bottom, vector.J);

        // 右侧断面的处理
        foreach (var rc in _rightRollCuts)
        {
            var r = rc.BoundingRect;
            r.Offset(vector);
            if (r.XInterval.Contains(_fromRoll.Width) > 0)
            {
                var r1 = _bound.Right - _fromRoll.Width;
                var r2 = _fromRoll.Width - _bound.Left;
                if (r1 < r2)
                {
                    vector.I -= r1;
                }
                else
                {
                    vector.I += r2;
                }
                break;
            }
        }

        if (_moveData.Count == 1)
        {
            vector.I = Math.Max(-_bound.Left, vector.I);
            vector.I = Math.Min(roll.Width - _bound.Right, vector.I);
        }

        UpdateMoveData(vector, roll);
    }

    /// <summary>
    /// Replaces _moveData only if every cut finds a valid place. Any failure returns early and
    /// keeps the previous phantoms, so the group moves all-or-nothing.
    /// </summary>
    private void UpdateMoveData(Vector2d vector, IRoll roll)
    {
        var list = new List<CutMoveData>();
        for (int i = 0; i < _moveData.Count; i++)
        {
            var data = _moveData[i];
            var region = data.LayoutCut.GeoInfo.BoundingRect;
            region.Offset(vector);

            // The shifted box lies within 0..roll.Width, by geometric tolerance.
            if (region.Right.AreGeoLessOrEqual(roll.Width) && region.Left.AreGeoGreaterOrEqual(0))
            {
                // 完全在同一卷料上
                var newData = new CutMoveData(data.LayoutCut) { PlaceRoll = roll };
                newData.Phantom.Offset(vector);

                // In a group drag any overlap rejects the move; only a single cut gets an
                // AutoPlace attempt.
                if (!FepShapeSettings.GeneralSetting.AllowCutOverlapping && IsOverlappingWithOther(newData.Phantom, newData.PlaceRoll))
                {
                    // 不允许相互间重叠时，若可以自动摆放，则设置为自动摆放结果。
                    if (_moveData.Count != 1 || !AutoPlace(ref newData))
                    {
                        return;
                    }
                }

                list.Add(newData);
            }
            else if (region.Left.AreGeoGreaterOrEqual(roll.Width))
            {
                // 跨下一卷料上

                var nextRoll = GetNextRoll(roll);
                if (nextRoll == null)
                {
                    return;
                }

                // The left edge is carried onto the next roll by subtracting this roll's width.
                // With width 500 and a shifted left of 520, the phantom lands at x = 20 and keeps
                // its vertical position.
                var newBottomLeft = region.BottomLeft;
                newBottomLeft -= new Vector2d(roll.Width, 0);
                // Rejects the move when the box would run past the next roll's right edge.
                if ((newBottomLeft.X + region.Width).AreGeoGreater(nextRoll.Width))
                {
                    return;
                }

                // 因为断料作业，左边界应该对齐
                var newData = new CutMoveData(data.LayoutCut) { PlaceRoll = nextRoll };
                newData.Phantom.Offset(newBottomLeft - newData.Phantom.BoundingRect.BottomLeft);
                // Here overlap is checked whatever AllowCutOverlapping says, and no automatic
                // placement is tried.
                if (IsOverlappingWithOther(newData.Phantom, newData.PlaceRoll))
                {
                    return;
                }
                list.Add(newData);
            }
            else
            {
                // A box straddling the roll's right edge, or reaching left of 0, cannot be placed.
                return;
            }
        }

        // Reached only when every cut was placed, so the whole set of phantoms is swapped in at
        // once.
        _moveData.Clear();
        _moveData.AddRange(list);
    }

    /// <summary>
    /// Returns true at the first stationary cut on the roll that overlaps the phantom.
    /// </summary>
    private bool IsOverlappingWithOther(Polygon2dObj phantom, IRoll roll)
    {
        var poly = phantom.PolyInfo;
        foreach (var lc in roll.LayoutCuts)
        {
            if (!_movingCuts.ContainsKey(lc) && GeoApiPoly.IsOverlapping(poly, lc.GeoInfo, 1))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the phantom's box widened by a margin and clipped to the roll. It combines that box
    /// with each stationary cut on the roll through GeoApiPoly.GetBoolean, then lets
    /// PlaceBottomLeft search the resulting area. It returns false when the box misses the roll or
    /// a boolean step yields no polygons.
    /// </summary>
    private bool AutoPlace(ref CutMoveData data)
    {
        // 考虑到吸附因素、允许菜单遮挡，加上 4 像素的边沿
        var expand = Coordinate.DeviceToLogical(4);
        var region = data.Phantom.BoundingRect;
        region.Inflate(expand);

        // 预先圈定删范围
        var viewRegion = new Rect2d(0, data.PlaceRoll.Height, data.PlaceRoll.Width, 0);
        if (!region.Intersect(viewRegion, ref region))
        {
            return false;
        }
        var po = new Polygon2d();
        po.CreateRect(region);
        var mergedPoly = po.PolyInfo;

        // 收集其它所有非移动中的断落，求出和该区域的并集
        foreach (var lc in data.PlaceRoll.LayoutCuts)
        {
            if (!_movingCuts.ContainsKey(lc))
            {
                var l1 = new List<Polygon2dObj>();
                var l2 = new List<Polygon2dObj>();
                GeoApiPoly.GetBoolean(mergedPoly, lc.GeoInfo, l1, l2, false, true, false, false, true);
                l2.AddRange(l1);
                if (l2.Count == 0)
                {
                    return false;
                }

                mergedPoly = Poly2dInfo.GetPolyInfo(l2);
            }
        }
        
        return GeoApiPoly.PlaceBottomLeft(data.Phantom.PolyInfo, mergedPoly, 5, 1);
    }

    /// <summary>
    /// Returns null when the roll is not in the result list or is already the last one.
    /// </summary>
    private IRoll GetNextRoll(IRoll roll)
    {
        var index = RollContext.RollResult.GetRollIndex(roll);
        if (index == -1)
        {
            return null;
        }

        index++;
        if (index >= RollContext.RollResult.Rolls.Count)
        {
            return null;
        }
        return RollContext.RollResult.Rolls[index];
    }

    /// <summary>
    /// Pairs a moving cut with its landing roll and a cloned outline previewing its position. The
    /// constructor starts from the cut's current roll and an unmoved copy of its region.
    /// </summary>
    private struct CutMoveData
    {
        public ILayoutCut LayoutCut;
        public IRoll PlaceRoll;
        public Polygon2dObj Phantom;
        public CutMoveData(ILayoutCut lc)
        {
            LayoutCut = lc;
            PlaceRoll = lc.Roll;
            Phantom = lc.GeoRegion.ClonePolygonOrRegion(false);
        }
    }

    private Point2d _startDevicePoint;
    private Point2d _startLogicalPoint;

    private IRoll _fromRoll;
    private readonly Dictionary<ILayoutCut, object> _movingCuts = new();
    /// <summary>
    /// Union of the moving cuts' bounding rectangles at drag start, used for vertical clamping and
    /// single-cut horizontal clamping.
    /// </summary>
    private Rect2d _bound;
    private readonly List<IRollCut> _rightRollCuts = new();
    private readonly List<CutMoveData> _moveData = new();
}
