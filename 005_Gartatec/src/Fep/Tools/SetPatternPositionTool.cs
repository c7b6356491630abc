/*
 * Lets the user drag a point inside one of several plan regions and makes it the pattern position
 * for all of them. Enter builds a combined corner-and-line snap rule from the edges of every
 * region passed in args[0]. Pan converts the finger position, snaps it, and casts a vertical and a
 * horizontal line through it to find the nearest region edge on each side. Draw shows either the
 * snap guides or dashed arrows and dimensions to those four edges. DoneTool writes the point to
 * the region it falls in, and an equivalent position to every other region, inside one committed
 * command.
 */
using Android.Graphics;
using Android.Views;
using Gartatec.Commands;
using Gartatec.Droid.App;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio.Setting;
using Gartatec.Revertible;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Tools
{
    /// <summary>
    /// 设置纹理位置工具类
    /// </summary>
    public class SetPatternPositionTool : DiscreteTool
    {
        /// <summary>
        /// Region containing the current point, found in Pan; DoneTool may replace it with the
        /// region that owns the snapped line or corner.
        /// </summary>
        IPlanRegion _planRegion;
        SnapToCornerRule _snapToCornerRule = new SnapToCornerRule();
        SnapToLineRule _snapToLineRule = new SnapToLineRule();
        /// <summary>
        /// The same list instance passed in args[0], so ClearAll empties the caller's list too.
        /// </summary>
        List<IPlanRegion> _planRegions;
        /// <summary>
        /// Corner and line snapping combined in Enter; it is used in Pan, Draw and DoneTool, so
        /// Enter must run before them.
        /// </summary>
        AlignRule _alignRule;

        //最小值
        const float _mini = 0.001f;
        //当前点
        Point2d _currentPoint;
        //顶部交点
        Point2d? _topCross;
        //定位点
        Point2d? _topPoint;
        /// <summary>
        /// Nearest edge crossings below, left of and right of the current point; Draw shows arrows
        /// and dimensions only when all four are set.
        /// </summary>
        Point2d? _bottomPoint;
        Point2d? _leftPoint;
        Point2d? _rightPoint;

        /// <summary>
        /// Half-axis offsets of 10 device pixels in logical units, matching the 10-pixel
        /// current-position circle, so the dashed arrows stop at the circle's edge.
        /// </summary>
        Vector2d _yRadius;
        Vector2d _xRadius;

        /// <summary>
        /// Set by the first unfinished pan so a lone position dot is drawn even when not all four
        /// edges are found.
        /// </summary>
        bool _drawCurrentPosition;

        public SetPatternPositionTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override void RegisterMenuItems(IMenu menu)
        {
            base.RegisterMenuItems(menu);

            // Undo and redo are hidden, since the pattern change is only committed in DoneTool.
            _undoButton.SetVisible(false);
            _redoButton.SetVisible(false);
        }

        public override void Enter(params object[] args)
        {
            // Must be read before base.Enter so the list is available to the rule setup below.
            _planRegions = args[0] as List<IPlanRegion>;

            base.Enter(args);

            var lines = _planRegions.SelectMany(pr => pr.GeoRegion.Lines);
            _snapToLineRule.Lines = lines;
            _snapToLineRule.Coordinate = Coordinate;
            // Corners are taken as the start point of each edge, which covers every vertex of a
            // closed outline once.
            _snapToCornerRule.Points = lines.Select(l => l.From);
            _alignRule = _snapToCornerRule | _snapToLineRule;

            _yRadius = new Vector2d(0, Coordinate.DeviceToLogical(10));
            _xRadius = new Vector2d(Coordinate.DeviceToLogical(10), 0);
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // Positions update only while the finger moves; the final gesture event just redraws,
            // leaving the last point for DoneTool.
            if (!gestureRecognizer.IsDone)
            {
                _planRegion = null;
                var deviceVal = gestureRecognizer.GetLocation(0);
                //支持悬浮，因此需减掉bar栏的距离
                deviceVal.X -= 48;
                // Removes a fixed 48-pixel offset on each axis, for example a touch at device
                // (148, 248) is treated as (100, 200).
                deviceVal.Y -= 48;
                _currentPoint = Coordinate.DeviceToLogical(deviceVal.ToPoint2d());
                _currentPoint = _alignRule.Align(_currentPoint);

                // Second points on the probe lines, 100 pixels up and 100 pixels left of the
                // touch; only their direction matters because the probes are intersected as
                // unbounded lines.
                var p90 = Coordinate.DeviceToLogical(new Point2d(deviceVal.X, deviceVal.Y - 100));
                var pZ = Coordinate.DeviceToLogical(new Point2d(deviceVal.X - 100, deviceVal.Y));
                // Crossings are recollected from scratch on every move, so stale edges from an
                // earlier position never survive.
                ClearPoint();

                //获取纹理允许范围中包含当前点的纹理区
                foreach (var pr in _planRegions)
                {
                    // Only the first region that contains the point is searched; the loop breaks
                    // after it.
                    if (pr.GeoRegion.Contains(_currentPoint) > 0)
                    {
                        _planRegion = pr;

                        var crossPoint = new CrossPoint2d();
                        var crossPoint2 = new CrossPoint2d();

                        foreach (var line in pr.GeoRegion.Lines)
                        {
                            if (line.IsValidArc)
                            {
                                var arc = line as Arc2dAbs;
                                // An arc can cut each probe line twice, so both crossing results
                                // are offered to the filters.
                                arc.Arc_Line_Crosses(_currentPoint, p90, ref crossPoint, ref crossPoint2, LinePart.LineSeg, LinePart.Both);
                                GetTopOrBottomPoint(crossPoint);
                                GetTopOrBottomPoint(crossPoint2);
                                arc.Arc_Line_Crosses(_currentPoint, pZ, ref crossPoint, ref crossPoint2, LinePart.LineSeg, LinePart.Both);
                                GetLeftOrRightPoint(crossPoint);
                                GetLeftOrRightPoint(crossPoint2);
                            }
                            else
                            {
                                // Each straight edge is treated as a bounded segment while the
                                // probe line extends both ways.
                                GeoApiLine.Line_Crosses(line.From, line.To, _currentPoint, p90, ref crossPoint, LinePart.LineSeg, LinePart.Both);
                                GetTopOrBottomPoint(crossPoint);
                                GeoApiLine.Line_Crosses(line.From, line.To, _currentPoint, pZ, ref crossPoint, LinePart.LineSeg, LinePart.Both);
                                GetLeftOrRightPoint(crossPoint);
                            }

                        }
                        break;
                    }
                }
                _drawCurrentPosition = true;
            }

            RefreshToolView();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            DrawDefaultCenterCircle(canvas);

            //自动对齐，不绘制直线
            if (_alignRule.IsAligned)
            {
                AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _currentPoint, View.Width, View.Height);
            }
            else
            {
                if (_topPoint.HasValue && _bottomPoint.HasValue && _leftPoint.HasValue && _rightPoint.HasValue)
                {
                    DrawDotLineWithArrow(canvas);
                    DrawDimension(canvas);
                    DrawCurrentPosition(canvas);
                }
                else
                {
                    if (_drawCurrentPosition)
                    {
                        DrawCurrentPosition(canvas);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制当前位置
        /// </summary>
        void DrawCurrentPosition(Canvas canvas)
        {
            DrawerManager.DrawScheme.SetCircleFillPaint(Paint);
            DrawHelper.DrawCircle(canvas, Coordinate.LogicalToDevice(_currentPoint), 10f, Paint);

        }
        /// <summary>
        /// 绘制默认圆心
        /// </summary>
        void DrawDefaultCenterCircle(Canvas canvas)
        {
            DrawerManager.DrawScheme.SetCircleFillPaint(Paint);

            foreach (var pr in _planRegions)
            {
                var currentPoint = pr.PatternPos;
                DrawHelper.DrawCircle(canvas, Coordinate.LogicalToDevice(currentPoint), 7f, Paint);
            }

        }
        /// <summary>
        /// 绘制标注
        /// </summary>
        void DrawDimension(Canvas canvas)
        {
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);

            DrawHelper.DrawDimension(canvas, Coordinate, _topPoint.Value, _currentPoint, Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, _bottomPoint.Value, _currentPoint, Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, _leftPoint.Value, _currentPoint, Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, _rightPoint.Value, _currentPoint, Paint);
        }

        /// <summary>
        /// 绘制虚线
        /// </summary>
        void DrawDotLineWithArrow(Canvas canvas)
        {
            var color = Color.Red;
            float[] DASH_10_10 = new float[] { 5, 5 };

            var length = Coordinate.DeviceToLogical(8);

            DrawHelper.DrawDotLineWithBothArrow(canvas, _topPoint.Value, _currentPoint + _yRadius, length, Coordinate, color, 2, DASH_10_10, Paint);
            DrawHelper.DrawDotLineWithBothArrow(canvas, _bottomPoint.Value, _currentPoint - _yRadius, length, Coordinate, color, 2, DASH_10_10, Paint);
            DrawHelper.DrawDotLineWithBothArrow(canvas, _leftPoint.Value, _currentPoint - _xRadius, length, Coordinate, color, 2, DASH_10_10, Paint);
            DrawHelper.DrawDotLineWithBothArrow(canvas, _rightPoint.Value, _currentPoint + _xRadius, length, Coordinate, color, 2, DASH_10_10, Paint);

        }

        /// <summary>
        /// DoneTool must run before ClearAll, because ClearAll empties the region list and resets
        /// the snap state that DoneTool reads.
        /// </summary>
        public override void Finish()
        {
            DoneTool();
            ClearAll();
            base.Finish();
        }

        public override void DoneTool()
        {
            //未找到对齐点则取消当前操作
            if (_topCross.HasValue || _alignRule.IsAligned)
            {
                var model = _planRegions[0].Model;
                if (_snapToLineRule.IsAligned)
                {
                    // When snapped to an edge, the target region is the first region owning that
                    // edge, even if it differs from the one found in Pan; if none owns it the
                    // target becomes null and every region gets an equivalent position.
                    _planRegion = _planRegions.FirstOrDefault(pr => pr.GeoRegion.Lines.Contains(_snapToLineRule.AlignedLine));
                }
                else if (_snapToCornerRule.IsAligned)
                {
                    _planRegion = _planRegions.FirstOrDefault(pr => pr.GeoRegion.Lines.Select(l => l.From).Contains(_snapToCornerRule.SnapPoint.Value));
                }
                // All region updates share one command scope and a single commit.
                using (model.CommandMgr.Start())
                {
                    foreach (var pr in _planRegions)
                    {
                        if (_planRegion == pr)
                        {
                            pr.SetPatternPos(_currentPoint, false);
                        }
                        else
                        {
                            // Other regions receive the position GetEquivalentPatternPos derives
                            // from the chosen point rather than the raw point.
                            pr.SetPatternPos(pr.GetEquivalentPatternPos(_currentPoint), false);
                        }
                    }

                    model.CommandMgr.Commit();
                }
            }

            base.DoneTool();
        }

        void ClearAll()
        {
            ClearPoint();

            _planRegions.Clear();
            _alignRule.Reset();
            _drawCurrentPosition = false;

            RefreshToolView();

        }

        /// <summary>
        /// Resets the target region and every crossing, including _topCross, which DoneTool uses as
        /// its "edge found" flag.
        /// </summary>
        void ClearPoint()
        {
            _planRegion = null;
            _topCross = null;
            _topPoint = null;
            _bottomPoint = null;
            _leftPoint = null;
            _rightPoint = null;
        }

        /// <summary>
        /// Keeps, among crossings with IsInLhs set that lie on the horizontal through the current
        /// point (Y within 0.001), the closest one on each side. For example, with the current
        /// point at (5, 3), crossings at (2, 3) and then (1, 3) both count as left, and (2, 3)
        /// stays because 3 is less than 4.
        /// </summary>
        void GetLeftOrRightPoint(CrossPoint2d crossPoint)
        {
            if (crossPoint.IsInLhs)
            {
                // A crossing exactly at the current X matches neither branch and is ignored.
                if ((_currentPoint.X > crossPoint.X) && Math.Abs(crossPoint.Y - _currentPoint.Y) < _mini)
                {
                    if (_leftPoint.HasValue)
                    {
                        if (_leftPoint.Value.Distance(_currentPoint) > _currentPoint.Distance(crossPoint))
                        {
                            _leftPoint = crossPoint;
                        }
                    }
                    else
                    {
                        _leftPoint = crossPoint;
                    }
                }
                else if ((crossPoint.X > _currentPoint.X) && Math.Abs(crossPoint.Y - _currentPoint.Y) < _mini)
                {
                    if (_rightPoint.HasValue)
                    {
                        if (_rightPoint.Value.Distance(_currentPoint) > _currentPoint.Distance(crossPoint))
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

        /// <summary>
        /// Same nearest-per-side rule along the vertical through the current point: a larger Y
        /// counts as top and a smaller Y as bottom.
        /// </summary>
        void GetTopOrBottomPoint(CrossPoint2d crossPoint)
        {
            if (crossPoint.IsInLhs)
            {
                if (crossPoint.Y > (_currentPoint.Y) && Math.Abs(crossPoint.X - _currentPoint.X) < _mini)
                {
                    if (_topCross.HasValue)
                    {
                        if (_topCross.Value.Distance(_currentPoint) > _currentPoint.Distance(crossPoint))
                        {
                            // _topCross and _topPoint are always assigned together; _topCross
                            // drives the nearest comparison and DoneTool's check.
                            _topPoint = _topCross = crossPoint;
                        }
                    }
                    else
                    {
                        _topPoint = _topCross = crossPoint;
                    }
                }
                else if (_currentPoint.Y > crossPoint.Y && Math.Abs(crossPoint.X - _currentPoint.X) < _mini)
                {
                    if (_bottomPoint.HasValue)
                    {
                        if (_bottomPoint.Value.Distance(_currentPoint) > _currentPoint.Distance(crossPoint))
                        {
                            _bottomPoint = crossPoint;
                        }
                    }
                    else
                    {
                        _bottomPoint = crossPoint;
                    }
                }
            }
        }
    }
}
