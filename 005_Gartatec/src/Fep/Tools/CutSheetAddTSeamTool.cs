/*
 * Splits one cut on the roll layout into two with a T seam placed where the finger is dragged.
 * Every pan event clears the previous state and calls UpdateMoveData. That method hit-tests the
 * layout cut, splits its roll-space region into _leftSplit and _rightSplit, and splits the
 * matching room region to get _roomSeamLines. Draw previews the split line and its distance from
 * the cut's left edge. On release, AddTSeam turns the room seam lines into a seam tree node inside
 * one undoable command. It then replaces the layout cut with two and shifts later content on the
 * roll by twice the cut margin.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Revertible;

///切片分割工具
namespace Gartatec.Fep.Tools
{
    public class CutSheetAddTSeamTool : Tool
    {
        RollContext RollContext { get { return (Host as IRollToolHost).RollContext; } }
        List<Line2dObj> _cutSeamLines = new List<Line2dObj>();
        ILayoutCut _layoutCut;
        Polygon2dObj _leftSplit;
        Polygon2dObj _rightSplit;
        List<Line2dObj> _roomSeamLines = new List<Line2dObj>();
        /// <summary>
        /// When set, it is appended to the preview label as a 1-based roll index. Clear resets it.
        /// </summary>
        IRoll _fitUnusedLenRoll;
        /// <summary>
        /// Split position in roll logical coordinates, already moved left by the cut margin. Clear
        /// does not reset it.
        /// </summary>
        Point2d _splitPoint;

        public CutSheetAddTSeamTool(ToolManager toolManager) : base(toolManager) 
        {
            _path = new Path();
        }


        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            var point = gestureRecognizer.GetLocation(0).ToPoint2d();
            // Recomputed on every pan event, including the final one, so AddTSeam uses the point
            // where the finger was released.
            UpdateMoveData(point); 

            if (gestureRecognizer.IsDone)
            {
                AddTSeam();
                Finish();
            }

            RefreshModelView();
        }

        Path _path;

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // Nothing is drawn unless both the roll split and the room split produced seam lines.
            if (_layoutCut == null || _cutSeamLines.Count == 0 || _roomSeamLines.Count == 0)
                return;

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);

            var reverseMatrix = RollContext.GetRollMatrix(_layoutCut.Roll);

            canvas.Save();
            canvas.Concat(reverseMatrix);

            _path.Reset();
            ShapeDrawHelper.BuildPolygonOrRegionPath(_layoutCut.GeoRegion, _path, Coordinate);
            canvas.DrawPath(_path, Paint);

            foreach (var line in _cutSeamLines)
                DrawHelper.DrawLine(canvas, line, Coordinate, Paint);

            // Horizontal measuring line from the cut's left edge to the split point, at the split
            // point's height.
            var newLine = new Point2d(_layoutCut.GeoInfo.BoundingRect.Left, _splitPoint.Y);
            DrawHelper.DrawLine(canvas, newLine, _splitPoint, Coordinate, Paint);

            // The label is that line's length: left edge 100 and split X 240 give 140.
            var text = Measure.LengthToString(_splitPoint.X - newLine.X);
            if (_fitUnusedLenRoll != null)
                text += (RollContext.RollResult.GetRollIndex(_fitUnusedLenRoll) + 1).ToString();
            DrawerManager.DrawScheme.SetBoldLabelPaint(Paint);
            var position = Coordinate.LogicalToDevice(newLine);
            DrawHelper.DrawString(canvas, text, position, Paint);

            canvas.Restore();
        }

        //获取分割后的左右两部分多边形区域，获取分割的割线
        void UpdateMoveData(Point2d point)
        {
            // Starts from an empty state, so any failed step below leaves nothing for Draw or
            // AddTSeam.
            Clear();

            var rollContext = RollContext;

            _layoutCut = rollContext.HitTestLayoutCut(point);
            if (_layoutCut == null || _layoutCut.Roll == null || _layoutCut.Cut == null || _layoutCut.Cut.Model == null )
                return;
            // Gives up when the roll width left unused is under twice the cut margin.
            if ((_layoutCut.Roll.Width - _layoutCut.Roll.GetUsedLinearLength(rollContext.RollResult)) < rollContext.RollResult.LayoutOptions.CutMargin * 2)
                return;

            _splitPoint = rollContext.GetLogicalPoint(point, _layoutCut.Roll);
            var pos = _splitPoint;

            var diff = pos - _layoutCut.GeoInfo.BoundingRect.BottomLeft;
            diff.I -= rollContext.RollResult.LayoutOptions.CutMargin;
            // Keeps the touch height. X becomes the left edge plus the touch's distance from the
            // bottom-left corner, minus the margin: with left 100, touch X 250 and margin 10, the
            // split X is 240.
            _splitPoint = new Point2d(_layoutCut.GeoInfo.BoundingRect.Left + diff.I, _splitPoint.Y);  //到多边形的左边距离

            var cutSeamLines = new List<IList<Line2dObj>>();
            // Angle.Up makes the split line vertical in roll space.
            if (!_layoutCut.GeoRegion.GetSplittedRegion(_splitPoint, Angle.Up, out _leftSplit, out _rightSplit, cutSeamLines))
                return; 

            foreach (var lineList in cutSeamLines)
                foreach (var line in lineList)
                    _cutSeamLines.Add(line);

            // 2. for room, try to cut according to _leftSplit/_rightSplit line, and add new seam

            var dir = _layoutCut.Cut.PlanRegion.LayoutDirection;
            var angle = dir.LeftAngle;
            // The offset from the cut's bottom-left is rotated by the room's layout direction and
            // corrected by RectOffseted. It is then added to the room region's minimum projections
            // along the direction and its left angle. The result is the matching split point in
            // room coordinates.
            var offset = _splitPoint - _layoutCut.GeoInfo.BoundingRect.BottomLeft;
            offset.Rotate(dir);

            offset -= _layoutCut.RectOffseted;
            
            var moveX = (Vector2d)dir * _layoutCut.Cut.GeoRegion.Project(dir).Min;
            var moveY = (Vector2d)angle * _layoutCut.Cut.GeoRegion.Project(angle).Min;

            var point1 = new Point2d();
            point1 += moveX;
            point1 += moveY;
            point1 += offset;

            //NOTE: without above code, the split may be wrong due to the relative position of cut and room
            cutSeamLines.Clear();
            Polygon2dObj roomLeftSplit, roomRightSplit;
            if (!_layoutCut.Cut.GeoRegion.GetSplittedRegion(point1, _layoutCut.Cut.PlanRegion.LayoutDirection.LeftAngle, out roomLeftSplit, out roomRightSplit, cutSeamLines))
            {
                // Dropping the roll seam lines makes the count checks in Draw and AddTSeam fail,
                // so a half-computed split is neither shown nor applied.
                _cutSeamLines.Clear();
                return;
            }

            foreach (var lineList in cutSeamLines)
                foreach (var line in lineList)
                    _roomSeamLines.Add(line);
        }

        public override void Finish()
        {
            base.Finish();

            Clear();
        }

        void Clear()
        {
            _layoutCut = null;
            _cutSeamLines.Clear();
            _leftSplit = null;
            _rightSplit = null;
            _roomSeamLines.Clear();
            _fitUnusedLenRoll = null;
        }

        void AddTSeam()
        {
            if (_layoutCut == null ||  _cutSeamLines.Count == 0 || _roomSeamLines.Count == 0 || _leftSplit == null || _rightSplit == null)
                return;

            var model = _layoutCut.Cut.Model;
            // Every edit below runs in one command, and each Cancel undoes all edits made so far.
            using (model.CommandMgr.Start("", false))
            {
                var listConverter = new ListConverter<Line2dAbs, Line2dObj>(_roomSeamLines, false);
                var newSeam = FepShapeFactory.Instance.CreateSeam(SeamType.TSeam, listConverter);
                // Apply new outline
                var result = SeamTree.Update(_layoutCut.Cut.PlanRegion, _layoutCut.Cut.GeoRegion, newSeam,
                    SeamTree.IsCutFromLeftSide(_layoutCut.Cut.PlanRegion), false, null, null);
                // Any result other than the new seam itself is rolled back.
                if (result != newSeam)
                {
                    model.CommandMgr.Cancel();
                    return;
                }
                // When the cut has no child node to replace, the new seam becomes the plan
                // region's root.
                if (!SeamTree.ReplaceChildNode(_layoutCut.Cut, newSeam))
                {
                    _layoutCut.Cut.PlanRegion.SeamTreeRoot = newSeam;
                }
                _layoutCut.Cut.PlanRegion.AutoOptimizeSeam = false;
                _layoutCut.Cut.PlanRegion.UpdateSeamsCutsBySeamTreeRoot();

                var cuts = new List<ICut>();
                SeamTree.GetSeamCuts(newSeam, null, cuts);
                // Anything but exactly two cuts is rolled back. cuts[0] is placed on the left
                // split and cuts[1] on the right split.
                if (cuts.Count != 2)
                {
                    model.CommandMgr.Cancel();
                    return;
                }

                var leftLayoutCut = RollContext.RollResult.GenerateLayoutCut(cuts[0]);
                var rightLayoutCut = RollContext.RollResult.GenerateLayoutCut(cuts[1]);
                if (leftLayoutCut == null || rightLayoutCut == null)
                {
                    model.CommandMgr.Cancel();
                    return;
                }

                // move behind rolls and cuts
                var roll = _layoutCut.Roll;
                // Twice the cut margin, so CutMargin 10 gives a 20-unit shift.
                double margin = RollContext.RollResult.LayoutOptions.CutMargin * 2;
                // Walks the roll cuts backwards from the end and stops at the current one, so only
                // roll cuts after it move.
                for (int i = roll.RollCuts.Count - 1; i >= 0; i--)
                {
                    var rollCut = roll.RollCuts[i];
                    if (rollCut == _layoutCut.RollCut)
                        break;
                    rollCut.Offset(margin);
                }

                for (int i = 0; i < _layoutCut.RollCut.LayoutCuts.Count; i++)
                {
                    var layoutCut = _layoutCut.RollCut.LayoutCuts[i];
                    if (layoutCut != _layoutCut)
                    {
                        // Each sibling layout cut is removed and added back. It is shifted by the
                        // margin when its left edge is at or right of the current cut's left edge.
                        roll.RemoveLayoutCut(layoutCut);
                        if (GeoMath.AreGeoGreaterOrEqual(layoutCut.GeoInfo.BoundingRect.Left, _layoutCut.GeoInfo.BoundingRect.Left))
                        {
                            layoutCut.GeoInfo.Offset(new Vector2d(margin, 0));
                        }
                        roll.AddLayoutCut(layoutCut);
                    }
                }

                // replace current layoutcut with leftLayoutCut and rightLayoutCut
                roll.RemoveLayoutCut(_layoutCut);

                // Each new layout cut is moved so its bounding-box bottom-left lands on the
                // bottom-left of its split polygon, matching the preview.
                leftLayoutCut.GeoInfo.Offset(_leftSplit.BoundingRect.BottomLeft -
                                             leftLayoutCut.GeoInfo.BoundingRect.BottomLeft);
                roll.AddLayoutCut(leftLayoutCut);

                rightLayoutCut.GeoInfo.Offset(_rightSplit.BoundingRect.BottomLeft -
                                              rightLayoutCut.GeoInfo.BoundingRect.BottomLeft);

                roll.AddLayoutCut(rightLayoutCut);

                model.CommandMgr.Commit(false);
            }
        }
    }
}
