/*
 * Provides the shared base for a touch tool that builds a polyline point by point and closes it
 * into a polygon. A drag previews a rubber-band segment from the active end, snapped by a
 * composite alignment rule, and adds the point through the undoable command container when
 * released. `Reversed` decides whether the active end is the list's first or last point, and most
 * helpers read it. Typed lengths move the active end, through the triangulator when it is valid or
 * along the last segment otherwise. Finishing needs at least three points before the subclass hook
 * `DoCloseFreeDraw` runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Gartatec.Commands;
using Gartatec.GeometryLib;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Views;
using Gartatec.Fep.Preferences;
using Android.Views;
using Android.Graphics;
using Android.Content;
using Gartatec.Fep;
using Gartatec.Fep.Dialogs;
using Gartatec.Droid.Gestures;


namespace  Gartatec.Fep.Tools
{
    public abstract class PolygonTool : DiscreteTool, IEnumerable<Point2d>, ITriangleHost
    {
        /// <summary>
        /// Option bar items are created in `CreateBarItems` and are null before that runs.
        /// </summary>
        protected OptionBarItem _distoItem;
        protected ToggleOptionBarItem _keyboardItem;
        protected OptionBarItem _switchStartPointItem;
        protected ToggleOptionBarItem _triangleItem;
        protected OptionBarItem _alignOptionItem;
        protected OptionBarItem _measureArcItem;
        protected OptionBarItem _lockHorzVert45Item;
        protected ToggleOptionBarItem _switchMeasureDirectionItem;
        protected OptionBarItem _closeShapeItem;
        protected ToggleOptionBarItem _minusDistanceItem;
        /// <summary>
        /// The aligned logical point under the finger during a drag; null when no preview segment
        /// is shown.
        /// </summary>
        protected Point2d? _currentPoint;
        protected Android.Graphics.Paint _dimensionPaint;
        /// <summary>
        /// Points in drawing order; when `Reversed` is set, new points are inserted at index 0
        /// instead of appended.
        /// </summary>
        protected List<PointObj> _points = new List<PointObj>();

        protected AlignRule _alignRule;

        protected OrthoParallelRule _orthoRule = new OrthoParallelRule();
        protected OrthoParallelRule _parallelRule = new OrthoParallelRule() { IsOrtho = false };
        protected CornerRule _cornerRule = new CornerRule();
        protected PointToPointRule _p2pRule = new PointToPointRule();
        protected HorzVert45Rule _horzVert45Rule = new HorzVert45Rule();
        protected SnapToLineRule _snapToLineRule = new SnapToLineRule();

        public List<PointObj> Points
        {
            get { return this._points; }
        }
        protected MeasureTriangulator _triangulor;

        /// <summary>
        /// Drawn in red by `Draw`; emptied by `Clear`.
        /// </summary>
        protected List<Line2dObj> _intersectedLines = new List<Line2dObj>();
        /// <summary>
        /// Keyed by the point that starts a segment in list order; `Draw` renders that segment as
        /// the stored arc instead of a straight line.
        /// </summary>
        public Dictionary<Point2d, Arc2d> DicArcPointObj = new Dictionary<Point2d, Arc2d>();
        public bool Reversed = false;


        /// <summary>
        /// Builds the triangulator over this tool, which acts as its `ITriangleHost`, and combines
        /// the individual rules into `_alignRule` using the rule types' operator overloads.
        /// </summary>
        protected PolygonTool(ToolManager toolManager)
            : base(toolManager)
        {
            this._triangulor = new MeasureTriangulator(this);
            this._alignRule = _p2pRule | (_horzVert45Rule | _orthoRule | _parallelRule) & _cornerRule;
            this._dimensionPaint = new Android.Graphics.Paint();
        }



        /// <summary>
        /// Triangle measuring and minus distance exclude each other: selecting one deselects the
        /// other, and each is also listed as the other's conflict item.
        /// </summary>
        protected override void CreateBarItems()
        {
            this._distoItem = OptionBarHelper.CreateDisto();
            this._distoItem.Clicked += (a, b) => StartDistanceMeterActivity();


            this._keyboardItem = OptionBarHelper.CreateKeypad();
            this._keyboardItem.Clicked += (a, b) => ToggleKeyboard();

            this._switchStartPointItem = OptionBarHelper.CreateSwitchStartPoint();
            this._switchStartPointItem.Clicked += (a, b) => ToggleReverse();

            this._triangleItem = OptionBarHelper.CreateTriangle(this.Host.Activity);
            this._triangleItem.IsSelectedChanged += (a, b) =>
            {
                if (this._triangleItem.IsSelected)
                {
                    this._minusDistanceItem.IsSelected = false;
                }
                // This flips the triangulator's state rather than copying `IsSelected`, so it
                // stays correct only while the two start out matching.
                ToggleMeasureTriangulation();
                RefreshToolView();
            };

            this._alignOptionItem = OptionBarHelper.CreateAlignOption();
            this._alignOptionItem.Clicked += (a, b) => ShowAlignOption();


            this._minusDistanceItem = OptionBarHelper.CreateMinusDistance(null);
            this._minusDistanceItem.IsSelectedChanged += (a, b) =>
            {
                if (this._minusDistanceItem.IsSelected)
                {
                    this._triangleItem.IsSelected = false;
                }
                RefreshToolView();
            };
            _minusDistanceItem.ConflictItems = new[] { _triangleItem };
            _triangleItem.ConflictItems = new[] { _minusDistanceItem };
        }

        protected virtual void ShowAlignOption()
        {
            AlignOptionDialogBuilder builder = new AlignOptionDialogBuilder(this.Host.Activity, true);
            builder.SetPositiveButton(Gartatec.ValvoLio.Resource.String.ok,
                (s, e) =>
                {
                    InitializeAlignRules();
                });
            builder.Show();
        }



        /// <summary>
        /// Copies the user's alignment choices onto the rules; it runs on `Enter` and again when
        /// the align dialog is confirmed.
        /// </summary>
        protected virtual void InitializeAlignRules()
        {
            var option = this.AlignOption;
            _p2pRule.Enable = option.AutoClose;
            _orthoRule.Enable = option.Ortho;
            _cornerRule.Enable = option.Corner;
            _horzVert45Rule.Enable = option.HorzVert45;
            _snapToLineRule.Enable = option.RoomSide;
        }

        /// <summary>
        /// Returns the active end. For points [A,B,C], this is C normally and A when reversed.
        /// </summary>
        protected PointObj GetLastPoint()
        {
            if (_points.Count == 0)
                return null;
            else if (this.Reversed)
                return _points[0];
            else return _points[_points.Count - 1];
        }
        /// <summary>
        /// Returns the neighbour of the active end. For [A,B,C], this is B in both directions; it
        /// is null when there are fewer than two points.
        /// </summary>
        protected PointObj GetLastButOnePoint()
        {
            if (_points.Count < 2)
                return null;
            else if (this.Reversed)
                return _points[1];
            else return _points[_points.Count - 2];
        }

        /// <summary>
        /// Refreshes the rule inputs before each alignment so that they track the current active
        /// segment.
        /// </summary>
        protected virtual void SetAlignmentArgs()
        {
            // 寻找最后一段的 起点 和 终点
            PointObj lp2 = this.GetLastButOnePoint();
            PointObj lp = this.GetLastPoint();
            //ortho и parallel
            if (lp != null)
            {
                _horzVert45Rule.ReferencePoint = lp.Point;
            }
            else _horzVert45Rule.ReferencePoint = null;
            // A non-null `lp2` implies at least two points, so `lp` is also non-null here.
            if (lp2 != null)
            {

                _orthoRule.P1 = lp2.Point;
                _orthoRule.P2 = lp.Point;

                _parallelRule.P1 = lp2.Point;
                _parallelRule.P2 = lp.Point;

            }
            else
            {
                _orthoRule.P1 = null;
                _orthoRule.P2 = null;

                _parallelRule.P1 = null;
                _parallelRule.P2 = null;
            }
            PointObj fp = GetFirstPoint();
            // The closing snap radius is fixed at 48 device units, converted to logical units at
            // the current zoom.
            _p2pRule.Length = Coordinate.DeviceToLogical(48);
            // Snapping back to the start is offered only when there are more than two points, so a
            // closed shape has at least three corners.
            if (fp != null && Points.Count > 2)
                _p2pRule.ReferencePoint = fp.Point;
            else _p2pRule.ReferencePoint = null;
        }

        protected override void InitializeBarItems()
        {
            base.InitializeBarItems();
            this._triangleItem.IsSelected = this._triangulor.Enabled;
            this._minusDistanceItem.IsSelected = false;
            // Triangulation needs more than two points, and changing a length needs at least one
            // segment.
            this._triangleItem.Enabled = this._points.Count > 2;
            this._minusDistanceItem.Enabled = this._points.Count > 1;
        }


        /// <summary>
        /// The triangulator's reference point is reset before the base commit so that it does not
        /// point into the old state.
        /// </summary>
        protected override void CommandCommitted()
        {
            this._triangulor.ResetReferencePoint();
            base.CommandCommitted();
        }

        /// <summary>
        /// Flips which end grows; the triangulator reference is reset because its host indexing
        /// depends on `Reversed`.
        /// </summary>
        protected virtual void ToggleReverse()
        {
            this.Reversed = !this.Reversed;
            this._triangulor.ResetReferencePoint();

            if (_points.Count > 0)
            {
                RefreshToolView();
            }
        }

        protected void ToggleMeasureTriangulation()
        {
            this._triangulor.Enabled = !this._triangulor.Enabled;
            RefreshToolView();
        }

        protected void MoveTriangleStartPoint()
        {
            if (!this._triangulor.IsValid)
                return;
            this._triangulor.NavigateReferencePoint();
            RefreshToolView();
        }


        /// <summary>
        /// Returns the tool to an empty, forward-drawing state; arcs in `DicArcPointObj` are
        /// cleared only on `Enter`.
        /// </summary>
        protected virtual void Clear()
        {
            if (this._points.Count > 0)
                this._points.Clear();
            this._currentPoint = null;
            this._intersectedLines.Clear();
            this._alignRule.Reset();
            this.Reversed = false;
        }

        #region ITool Members

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            // The corner rule enumerates this tool, which yields every point except the active
            // end.
            this._cornerRule.Points = this;
            InitializeAlignRules();
            this.DicArcPointObj.Clear();
        }

        public override void InputLength(double length)
        {
            this.ChangeFirstOrLastPointPosition(length);
        }

        public override void Leave()
        {
            base.Leave();
            RefreshToolView();
        }

        /// <summary>
        /// Draws in this order: committed segments, the rubber band, the active-end marker,
        /// intersections, and finally the alignment guides on top.
        /// </summary>
        public override void Draw(Canvas canvas)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(this.Paint, null);
            DrawerManager.DrawScheme.SetDimensionPaint(this._dimensionPaint, null);
            // Segment i runs from point i to point i+1, so the loop stops one point before the
            // end.
            for (int i = 0; i < _points.Count - 1; i++)
            {
                if (DicArcPointObj.Keys.Contains(_points[i].Point))
                {
                    Arc2d arc2d = DicArcPointObj[_points[i].Point];
                    this.Paint.Color = Color.Red;
                    DrawHelper.DrawArcLine(canvas, arc2d, this.Coordinate, this.Paint);
                    DrawHelper.DrawDimension(canvas, this.Coordinate, arc2d, _dimensionPaint);
                }
                else
                {
                    Point2d from = LogicalToDevice(_points[i].Point);
                    Point2d to = LogicalToDevice(_points[i + 1].Point);
                    DrawHelper.DrawLine(canvas, from, to, this.Paint);
                    DrawHelper.DrawDimension(canvas, this.Coordinate, _points[i].Point, _points[i + 1].Point, _dimensionPaint);
                }


            }

            if (_points.Count > 0 && this._currentPoint.HasValue)
            {
                Point2d q = this.GetLastPoint().Point;


                Point2d p = LogicalToDevice(this._currentPoint.Value);
                Point2d px = LogicalToDevice(q);
                this.Paint.Color = Color.Black;
                DrawHelper.DrawLine(canvas, new Line2d(px, p), this.Coordinate, this.Paint);
                // Dimension endpoints are ordered by the drawing direction, so the label follows
                // the way the line was drawn.
                if (this.Reversed)
                    DrawHelper.DrawDimension(canvas, this.Coordinate, this._currentPoint.Value, q, this._dimensionPaint);
                else
                    DrawHelper.DrawDimension(canvas, this.Coordinate, q, this._currentPoint.Value, this._dimensionPaint);


                // A grey dashed guide runs from the finger to the point that `GeoApiLine` reports
                // at position 60000 along the line from the active end through the finger.
                Point2d horPoint = GeoApiLine.GetPointOnPosition(new Line2d(q, this._currentPoint.Value), 60000);
                DrawHelper.DrawDashLine(canvas, this.Paint, p, LogicalToDevice(horPoint), Color.Gray, 1, new float[] { 5, 5 });
            }

            // A purple cross with 10-pixel arms marks the active end once a segment exists.
            if (_points.Count > 1)
            {
                Point2d pts;
                if (!this.Reversed)
                    pts = LogicalToDevice(_points[_points.Count - 1].Point);
                else pts = LogicalToDevice(_points[0].Point);
                this.Paint.Color = Color.Purple;
                DrawHelper.DrawLine(canvas, new Point2d(pts.X, pts.Y - 10), new Point2d(pts.X, pts.Y + 10), this.Paint);
                DrawHelper.DrawLine(canvas, new Point2d(pts.X - 10, pts.Y), new Point2d(pts.X + 10, pts.Y), this.Paint);
            }

            if (_intersectedLines.Count > 0)
            {
                for (int i = 0; i < _intersectedLines.Count; i++)
                {
                    this.Paint.StrokeWidth = 2;
                    this.Paint.Color = Color.Red;
                    DrawHelper.DrawLine(canvas, LogicalToDevice(_intersectedLines[i].From), LogicalToDevice(_intersectedLines[i].To), this.Paint);
                }
            }

            DrawAlignment(canvas);
        }
        protected void DrawAlignment(Canvas canvas)
        {
            AlignRuleDrawManager.Draw(_alignRule, canvas, this.Paint, this.Coordinate, this._currentPoint, this.View.Width, this.View.Height);
        }
        /// <summary>
        /// While the drag is moving, the finger position is aligned and previewed; on release, the
        /// previewed point is either ignored, used to close the shape, or committed.
        /// </summary>
        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            #region 拉线的过程
            if (!gestureRecognizer.IsDone)
            {
                Point2d p = GetLogicalPoint(gestureRecognizer);
                // The rule inputs must be refreshed before `Align`, because they depend on the
                // current active segment.
                this.SetAlignmentArgs();
                p = this._alignRule.Align(p);

                this._currentPoint = p;
            }
            #endregion

            bool isDrawingLineValid = CheckDrawingLineStatus();

            #region 拉线的结束事件
            if (gestureRecognizer.IsDone)
            {
                if (!isDrawingLineValid)
                {
                    return;
                }

                Point2d p;
                if (this._points.Count > 0)
                {
                    p = this._currentPoint.Value;
                    // A release closer than 76.2 logical units to the active end is discarded as
                    // too short; `_currentPoint` is left set, so the preview stays visible.
                    if (p.Distance(this.GetLastPoint().Point) < 76.2)
                    {
                        RefreshToolView();
                        return;
                    }
                }

                // The point-to-point rule snapped to the first point, so the release closes the
                // shape instead of adding a duplicate corner.
                if (this._p2pRule.IsAligned)
                {
                    this.Finish();
                    return;
                }

                PointObj pt = new PointObj();
                pt.Point = _currentPoint.Value;
                // Inserting through the command container makes the new point undoable; position 0
                // is used when reversed so that the new point becomes the active end.
                int pos = this.Reversed ? 0 : this._points.Count;
                this.CommandContainer.ExecuteListInsert(this._points, pos, pt);
                this._triangulor.ResetReferencePoint();
                this._alignRule.Reset();
                this._currentPoint = null;
            }
            else
            {
                RefreshToolView();
            }
            #endregion
        }

        protected virtual void DoCloseFreeDraw()
        {

        }


        /// <summary>
        /// With fewer than three points, no polygon is possible, so the tool discards the input and
        /// goes back to the select tool.
        /// </summary>
        public override void Finish()
        {
            base.Finish();

            if (_points.Count < 3)
            {
                this.Clear();
                ReturnSelectTool();
                return;
            }

            if (!CheckDrawingLineStatus())
            {
                RefreshToolView();
                return;
            }
            DoCloseFreeDraw();
            this.ReturnSelectTool();
        }

        #endregion

        /// <summary>
        /// Subclasses override this to veto the current line; in this base class, every line is
        /// accepted.
        /// </summary>
        protected virtual bool CheckDrawingLineStatus()
        {
            return true;
        }

        /// <summary>
        /// Sets the active segment's length to `length`, or places the active end by triangulation.
        /// Zero is ignored, and the result is always an empty string.
        /// </summary>
        public virtual string ChangeFirstOrLastPointPosition(double length)
        {
            if (length == 0) return string.Empty;
            if (this._triangulor.IsValid)
            {
                var p = this._triangulor.Triangulate(length);
                if (p.HasValue)
                {
                    PointObj lp = this.GetLastPoint();
                    // The active end is moved through an undoable command that records the new and
                    // old positions.
                    this.CommandContainer.Execute(p.Value, lp.Point, v => lp.Point = v);
                }
                else
                {
                    return string.Empty;
                }
                RefreshToolView();
            }
            else if (this._points.Count > 1)
            {
                // In both branches, the checked point is the one that starts the active segment in
                // list order, which is index 0 when reversed and Count-2 otherwise; arc segments
                // are left unchanged.
                if (this.Reversed)
                {
                    if (this.GetLastPoint().ContainsType(PointType.Arc))
                        return string.Empty;
                }
                else
                {
                    if (this.GetLastButOnePoint().ContainsType(PointType.Arc))
                        return string.Empty;
                }
                PointObj lp = this.GetLastPoint();
                PointObj lpo = this.GetLastButOnePoint();
                // The segment's direction is kept and only its length changes. With the fixed
                // point at (0,0), the active end at (3,4) and length 10, the vector (3,4) becomes
                // (6,8), so the end moves to (6,8).
                Vector2d v = lp.Point - lpo.Point;
                v.SetLength(length);
                Point2d p = lpo.Point + v;
                Command cmd = Command.Create<PointObj, Point2d>(lp, p, lp.Point, (t, v1) => t.Point = v1);
                this.CommandContainer.Execute(cmd);
            }
            return string.Empty;
        }


        /// <summary>
        /// A tap within 25 device pixels of an eligible point makes that point the triangulation
        /// reference by stepping the reference forward until it matches.
        /// </summary>
        public override void Tap(TapGestureRecognizer gestureRecognizer)
        {
            base.Tap(gestureRecognizer);

            Point2d p = ((GestureRecognizer)gestureRecognizer).GetLocation(0).ToPoint2d();
            // Host index 0 is always the starting point. The loop skips the last two host points,
            // which are the active end and its neighbour.
            for (int i = 0; i < this._triangulor.Host.Count - 2; i++)
            {
                var point2d = this._triangulor.Host[i];
                if (this._triangulor.ReferencePoint != point2d && p.Distance(this.Coordinate.LogicalToDevice(point2d)) < 25)
                {
                    while (this._triangulor.ReferencePoint != point2d)
                    {
                        this._triangulor.NavigateReferencePoint();
                    }
                    RefreshToolView();
                    return;
                }
            }
        }

        /// <summary>
        /// A double tap places the first point only; once any point exists, a double tap adds
        /// nothing.
        /// </summary>
        public override void DoubleTap(TapGestureRecognizer gestureRecognizer)
        {
            base.DoubleTap(gestureRecognizer);
            if (gestureRecognizer.IsBegan)
            {
                Point2d p = this.DeviceToLogical(((GestureRecognizer)gestureRecognizer).GetLocation(0).ToPoint2d());
                if (_points.Count == 0)
                {
                    PointObj pt = new PointObj();
                    pt.Point = p;
                    this.CommandContainer.ExecuteListAdd(_points, pt);
                }
            }
        }

        #region IEnumerable<Point2d> Members

        /// <summary>
        /// Yields every point except the active end. For [A,B,C], this gives A,B normally and B,C
        /// when reversed.
        /// </summary>
        public IEnumerator<Point2d> GetEnumerator()
        {
            if (this.Reversed)
            {
                for (int i = 1; i < _points.Count; i++)
                {
                    yield return _points[i].Point;
                }
            }
            else
            {
                for (int i = 0; i < _points.Count - 1; i++)
                {
                    yield return _points[i].Point;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region ITriangleHost Members

        /// <summary>
        /// Presents the points with the starting point first, whatever the direction. For [A,B,C]
        /// reversed, index 0 is C and index 2 is A.
        /// </summary>
        Point2d ITriangleHost.this[int index]
        {
            get
            {
                if (this.Reversed)
                {
                    return _points[_points.Count - index - 1].Point;
                }
                else
                    return _points[index].Point;
            }
        }

        int ITriangleHost.Count
        {
            get { return _points.Count; }
        }

        #endregion

        /// <summary>
        /// Returns the end opposite the active end, which `SetAlignmentArgs` uses as the point the
        /// shape closes back to.
        /// </summary>
        protected PointObj GetFirstPoint()
        {
            if (_points.Count == 0)
                return null;
            else if (!this.Reversed)
                return this._points[0];
            else return _points[_points.Count - 1];
        }
    }

    /// <summary>
    /// A point of the polyline with a set of `PointType` flags, such as `PointType.Arc`, which
    /// `ChangeFirstOrLastPointPosition` checks.
    /// </summary>
    public class PointObj
    {
        private PointType pointTypes;

        /// <summary>
        /// 点的类型集合
        /// </summary>
        public PointType PointTypes
        {
            get { return pointTypes; }
        }

        public Point2d Point { get; set; }

        /// <summary>
        /// 增加类型
        /// </summary>
        /// <param name="type"></param>
        public void AddType(PointType type)
        {
            // PointType.None is the empty flag, so adding, removing or testing for it is rejected.
            if (type == PointType.None) throw new ArgumentOutOfRangeException(type.GetType().ToString(), "Value must not be 0");
            // Bits already present are left alone, and adding a type twice has no further effect.
            if ((this.pointTypes & type) != type)
                this.pointTypes |= type;
        }
        /// <summary>
        /// 删除类型
        /// </summary>
        /// <param name="type"></param>
        public void RemoveType(PointType type)
        {
            if (type == PointType.None) throw new ArgumentOutOfRangeException(type.GetType().ToString(), "Value must not be 0");
            // The type is cleared only when every one of its bits is set. With flags A|B, removing
            // A|C changes nothing, because the masked result A is not equal to A|C.
            if ((this.pointTypes & type) == type)
                this.pointTypes ^= type;
        }
        /// <summary>
        /// 是否包含类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool ContainsType(PointType type)
        {
            if (type == PointType.None) throw new ArgumentOutOfRangeException(type.GetType().ToString(), "Value must not be 0");
            // A combined type matches only if all of its bits are present, not just some of them.
            return (this.pointTypes & type) == type;
        }
    }
}
