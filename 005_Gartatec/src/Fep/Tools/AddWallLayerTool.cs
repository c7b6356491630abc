/*
 * Lets the user drag across a wall of a room to pick one of its wall layers and preview splitting
 * it with a horizontal or vertical line. When the pan ends, the split is written into the wall's
 * layer tree. Enter reads the room and the orientation from its arguments, and pushes a view
 * option that Leave pops again. Each pan move runs UpdateLayerData, which turns the device point
 * into wall-local coordinates, finds the layer under it and fills the left and right region lists
 * and the split lines. Draw renders these regions and their dimensions through the wall matrix. On
 * release, AddWallLayer commits the split inside one model command, and ClearLayerData drops the
 * preview.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using M2.Common;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class AddWallLayerTool : DiscreteTool
    {
        #region Members

        /// <summary>
        /// Regions of the current wall layer as returned by WallLayerTree.GetWallLayerRegions; they
        /// are only rebuilt when the hit layer changes, so pan moves over the same layer reuse
        /// them.
        /// </summary>
        private List<Polygon2dObj> _wallLayerRegions = new List<Polygon2dObj>();
        /// <summary>
        /// Result of splitting _wallLayerRegions at _position; AddWallLayer does nothing unless
        /// both this list and _rightRegions are non-empty.
        /// </summary>
        private List<Polygon2dObj> _leftRegions = new List<Polygon2dObj>();
        private List<Polygon2dObj> _rightRegions = new List<Polygon2dObj>();

        private IFepRoom _room = null;
        private IWallLayer _wallLayer = null;
        /// <summary>
        /// Filled by SplitByLayerLine; DrawMeasurement reads its first entry. ClearLayerData does
        /// not empty it; only a wall hit in UpdateLayerData does.
        /// </summary>
        private List<Line2dObj> _splitLines = new List<Line2dObj>();
        private bool _isHorizontal = false;
        /// <summary>
        /// Split coordinate in wall-local logical units, rounded to a whole number: Y when
        /// horizontal, X otherwise; null means there is no split to preview or commit.
        /// </summary>
        private double? _position = null;
        /// <summary>
        /// After UpdateLayerData this holds the inverse of the wall matrix, mapping device points
        /// into the wall's own space.
        /// </summary>
        private Matrix _transform;

        private ToggleOptionBarItem _isHorizontalItem = null;

        #endregion

        public AddWallLayerTool(ToolManager toolManager) : base(toolManager)
        {
        }

        protected override void CreateBarItems()
        {
            base.CreateBarItems();

            _isHorizontalItem = OptionBarHelper.CreateIsHorizontal();
            // Keeps _isHorizontal in step with the toggle, so the next pan move splits in the new
            // direction.
            _isHorizontalItem.IsSelectedChanged += (sender, isSelected) => { _isHorizontal = _isHorizontalItem.IsSelected; };
        }

        protected override void SetupBarItems()
        {
            base.SetupBarItems();

            OptionBarItems = new OptionBarItem[]
            {  
			    _isHorizontalItem,
            };

        }

        /// <summary>
        /// args[0] is expected to be the room and args[1] a boxed bool for the orientation; an
        /// unboxing cast of any other type throws. The toggle is set before base.Enter runs.
        /// </summary>
        public override void Enter(params object[] args)
        {
            _room = args[0] as IFepRoom;
            _isHorizontal = (bool) args[1];

            _isHorizontalItem.IsSelected = _isHorizontal;

            base.Enter(args);

            // The pushed option has product summary and diagram hidden and walls shown; Leave pops
            // it, so every Enter must be paired with a Leave.
            ViewOption viewOption = DrawerManager.ViewOption;
            viewOption.ProductSummaryVisible = false;
            viewOption.DiagramVisible = false;
            viewOption.WallVisible = true;
            DrawerManager.PushViewOption(viewOption);
            
            RefreshModelView();
        }


        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            Point2d point = GetLogicalPoint(gestureRecognizer);
            // UpdateLayerData hit-tests and maps through the wall matrix in device space, so the
            // logical gesture point is converted back to device coordinates.
            Point2d devicePoint = LogicalToDevice(point);
            if (gestureRecognizer.IsDone)
            {
                // The final position was already previewed by earlier moves, so release commits
                // that preview rather than recomputing it.
                AddWallLayer();
                ClearLayerData();
            }
            else
            {
                UpdateLayerData(devicePoint);
            }
            RefreshToolView();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            _room.Draw(canvas, Coordinate, Paint, false);
            _room.DrawWalls(canvas, LayerContext);
                
            if (_wallLayer != null)
            {
                // Invert is applied on every draw to a copy of the stored matrix, which UpdateLayerData left
                // inverted; this gives back the wall matrix for drawing.
                Matrix wallMatrix = new Matrix();
                _transform.Invert(wallMatrix);
                canvas.Save();
                canvas.Concat(wallMatrix);

                DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
                foreach (var region in _leftRegions)
                {
                    ReusePath.Reset();
                    DrawHelper.BuildPolygonOrRegionPath(ReusePath, region, Coordinate);
                    canvas.DrawPath(ReusePath, Paint);
                }
                foreach (var region in _rightRegions)
                {
                    ReusePath.Reset();
                    DrawHelper.BuildPolygonOrRegionPath(ReusePath, region, Coordinate);
                    canvas.DrawPath(ReusePath, Paint);
                }

                DrawMeasurement(canvas);
                
                canvas.Restore();
            }

        }

        #region Help method

        private void UpdateLayerData(Point2d point)
        {
            // A miss on every wall of the room drops the whole preview.
            IWall wall = LayerContext.HitTestWall(_room, point) as IWall;
            if (wall == null)
            {
                ClearLayerData();
                return;
            }

            // The previous layer is kept so the region cache below is only rebuilt when the finger
            // moves onto a different layer.
            IWallLayer oldWallLayer = _wallLayer;
            _position = null;
            _wallLayer = null;
            _leftRegions.Clear();
            _rightRegions.Clear();
            _splitLines.Clear();
     
            _transform = wall.GetWallMatrix(LayerContext);
            // The device coordinates are truncated to whole pixels before mapping.
            float[] viewPoint = new float[] { (int)(point.X), (int)(point.Y) };       
            // Inverts in place: _transform now maps device space into the wall's device space,
            // which Draw inverts back for rendering.
            _transform.Invert(_transform);
            _transform.MapPoints(viewPoint);

            point = Coordinate.DeviceToLogical(new Point2d(viewPoint[0], viewPoint[1]));
            // Layer rectangles are tested in logical wall-local units; if more than one contains
            // the point, the last in WallLayers wins.
            foreach (var child in wall.WallLayers)
            {
                if (child.LayerRect.Contains(point) > 0)
                {
                    _wallLayer = child;
                }
            }

            if (_wallLayer == null)
            {
                ClearLayerData();
                return;
            }

            if (_wallLayer != oldWallLayer)
            {
                _wallLayerRegions.Clear();
                if (!WallLayerTree.GetWallLayerRegions(_wallLayer, _wallLayerRegions))
                {
                    ClearLayerData();
                    return;
                }
            }
            // For a vertical split with a wall-local point at X = 1234.6, _position becomes 1235.
            _position = Math.Round(_isHorizontal ? point.Y : point.X, 0);
            // Fills the left and right regions and the split lines, honouring
            // Shape.Settings.MinWallLayerSize; when it fails the preview is cleared.
            if (!WallLayerTree.SplitByLayerLine(_wallLayerRegions, _wallLayer.LayerRect, _position.Value,
                _isHorizontal, out Rect2d leftRect, out Rect2d rightRect,
                _leftRegions, _rightRegions, Shape.Settings.MinWallLayerSize, _splitLines))
                ClearLayerData();
        }

        /// <summary>
        /// Builds a layer line at _position, fits it into the layer tree with WallLayerTree.Update
        /// and hangs it in place of the split layer. It then rebuilds the wall's layers and commits
        /// everything as one command; if Update returns null, the command is cancelled.
        /// </summary>
        private void AddWallLayer()
        {
            if (_position == null || _wallLayer == null)
                return;
            if (_leftRegions.Count == 0 || _rightRegions.Count == 0)
                return;

            using (_wallLayer.Model.CommandMgr.Start())
            {
                IWallLayerLine wallLayerLine = Shape.Factory.CreateWallLayerLine(_position.Value, _isHorizontal, false);
                wallLayerLine = WallLayerTree.Update(_wallLayerRegions, _wallLayer.LayerRect, wallLayerLine, false)
                                            as IWallLayerLine;
                if (wallLayerLine == null)
                {
                    _wallLayer.Model.CommandMgr.Cancel();
                    ClearLayerData();
                    return;
                }

                IWall wall = _wallLayer.GetParentShape<IWall>();
                if (wallLayerLine != null)
                {
                    // If the layer cannot be replaced as a child node, the new line becomes the
                    // wall's tree root.
                    if (!WallLayerTree.ReplaceChildNode(_wallLayer, wallLayerLine))
                        wall.LayerTreeRoot = wallLayerLine;
                }

                wall.UpdateWallLayerByLayerTreeRoot();

                wall.Model.CommandMgr.Commit();
            }
            
            // Runs after the using block has closed the command scope.
            WrapModelCommand();
        }

        /// <summary>
        /// Labels the outer edges along the split with dimension arrows. In the vertical case, with
        /// a split line from (500,0) to (500,2000), minKey is 500 and minValue is 0. The left edge
        /// (0,0)-(500,0) touches X 500 and lies at Y 0, so it gets a 500 dimension, and the right
        /// edge (500,0)-(1200,0) gets 700. In the horizontal case, a split from (0,800) to
        /// (3000,800) gives minKey 0 and minValue 800. The edges (0,0)-(0,800) and (0,800)-(0,2400)
        /// are then labelled.
        /// </summary>
        private void DrawMeasurement(Canvas canvas)
        {
            double minKey, minValue;
            Point2d p = _splitLines[0].From;
            minKey = p.X;
            p = _splitLines[0].From;
            minValue = p.Y;

            if (_isHorizontal)
            {
                foreach (Line2dObj line in _splitLines)
                {
                    if (minKey > line.From.X)
                        minKey = line.From.X;
                    if (minKey > line.To.X)
                        minKey = line.To.X;
                }
                foreach (Polygon2dObj polygon in _leftRegions)
                {
                    foreach (Line2dObj line in polygon.Lines)
                    {
                        p = line.From;
                        if (p.Y != minValue && (p = line.To).Y != minValue)
                            continue;
                        p = line.From;
                        // X values are compared with the 1e-9 tolerance of isZero; the Y test
                        // above compares exactly.
                        if (isZero(p.X - minKey) && isZero((p = line.To).X - minKey))
                        {
                            DrawerManager.DrawScheme.SetDimensionPaint(Paint, null);
                            MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate, line.From, line.To, Paint);
                        }
                    }
                }
                foreach (Polygon2dObj polygon in _rightRegions)
                {
                    foreach (Line2dObj line in polygon.Lines)
                    {
                        p = line.From;
                        if (p.Y != minValue && (p = line.To).Y != minValue)
                            continue;
                        p = line.From;
                        if (isZero(p.X - minKey) && isZero((p = line.To).X - minKey))
                        {
                            DrawerManager.DrawScheme.SetDimensionPaint(Paint, null);
                            MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate, line.From, line.To, Paint);
                        }
                    }
                }
            }
            else
            {
                foreach (Line2dObj line in _splitLines)
                {
                    if (minValue > line.From.Y)
                        minValue = line.From.Y;
                    if (minValue > line.To.Y)
                        minValue = line.To.Y;
                }
                foreach (Polygon2dObj polygon in _leftRegions)
                {
                    foreach (Line2dObj line in polygon.Lines)
                    {
                        p = line.From;
                        if (p.X != minKey && (p = line.To).X != minKey)
                            continue;
                        p = line.From;
                        if (p.Y == minValue && (p = line.To).Y == minValue)
                        {
                            DrawerManager.DrawScheme.SetDimensionPaint(Paint, null);
                            MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate, line.From, line.To, Paint);
                        }
                    }
                }
                foreach (Polygon2dObj polygon in _rightRegions)
                {
                    foreach (Line2dObj line in polygon.Lines)
                    {
                        p = line.From;
                        if (p.X != minKey && (p = line.To).X != minKey)
                            continue;
                        p = line.From;
                        if (p.Y == minValue && (p = line.To).Y == minValue)
                        {
                            DrawerManager.DrawScheme.SetDimensionPaint(Paint, null);
                            MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate, line.From, line.To, Paint);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Absolute tolerance of 1e-9, so 1e-10 counts as zero but 1e-8 does not.
        /// </summary>
        private bool isZero(double number)
        {
            if (Math.Abs(number) < 1e-9)
                return true;
            return false;
        }

        /// <summary>
        /// Draw only checks _wallLayer, so clearing it hides the preview; _transform and
        /// _splitLines are left as they are.
        /// </summary>
        private void ClearLayerData()
        {
            _position = null;
            _wallLayer = null;
            _wallLayerRegions.Clear();
            _leftRegions.Clear();
            _rightRegions.Clear();
        }

        #endregion

        #region Overrides

        public override void Leave()
        {
            base.Leave();

            // Pops the view option pushed by Enter, then redraws both views without the tool's
            // overlay.
            DrawerManager.PopViewOption();
            RefreshModelView();
            RefreshToolView();
        }

        #endregion
    }
}
