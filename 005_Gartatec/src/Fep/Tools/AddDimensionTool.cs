/*
 * Places a dimension between two points, each chosen with a separate pan gesture. Every pan move
 * snaps the finger position through a combined alignment rule whose targets are rebuilt from the
 * current layer. Draw previews the guides, a crosshair, the start marker and the dimension so far.
 * Releasing the first pan records the start point through an undoable command; releasing the
 * second creates the dimension, links its undo to the command manager and clears the start.
 * AddDimension decides which shape owns the new dimension from what lies under its two ends.
 */
using Android.Graphics;
using Gartatec.GeometryLib;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Droid.Gestures;
using Gartatec.Commands;
using System.Linq;

namespace Gartatec.Fep.Tools
{
    public class AddDimensionTool : DiscreteTool
    {
        /// <summary>
        /// Snapped finger position during the current pan; null between pans.
        /// </summary>
        private Point2d? _currentPoint;

        /// <summary>
        /// First end of the dimension, set when the first pan ends; when it has a value, the next
        /// release completes the dimension.
        /// </summary>
        private Point2d? _startPoint;

        private AlignRule _alignRule;

        private AlmostHorVertRule _horzVertRule = new AlmostHorVertRule();

        private SnapToCornerRule _snapToRoomCornerRule = new SnapToCornerRule();

        private SnapToCornerRule _snapToElevationCornerRule = new SnapToCornerRule();

        private SnapToCornerRule _snapToDividerCornerRule = new SnapToCornerRule();

        private SnapToLineRule _snapToRoomInnerLinesRule = new SnapToLineRule();

        private SnapToLineRule _snapToDivideLineRule = new SnapToLineRule();

        private SnapToLineRule _snapToElevationRule = new SnapToLineRule();

        public AddDimensionTool(ToolManager toolManager)
            : base(toolManager)
        {
            // One rule built from all the snapping rules with the | operator; SetAlignArguments
            // fills in their targets before each Align call.
            _alignRule = _snapToRoomCornerRule
                | _snapToElevationCornerRule
                | _snapToDividerCornerRule
                | _snapToRoomInnerLinesRule
                | _snapToDivideLineRule
                | _snapToElevationRule
                | _horzVertRule;
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            // Both points are reset on entering, so a start left over from an earlier use is
            // discarded.
            _startPoint = null;
            _currentPoint = null;
        }

        public override void Draw(Canvas canvas)
        {
            // The alignment guides are drawn first, so the crosshair, dimension and start marker
            // appear on top of them.
            AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _currentPoint, View.Width, View.Height);

            if (_currentPoint.HasValue)
            {
                Point2d deviceLocation = LogicalToDevice(_currentPoint.Value);
                ReusePath.CreateCrosshairPath((float)deviceLocation.X, (float)deviceLocation.Y, View.Width, View.Height);
                DrawerManager.DrawScheme.SetCrosshairPaint(Paint);
                canvas.DrawPath(ReusePath, Paint);
            }

            if (_startPoint.HasValue && _currentPoint.HasValue)
            {
                DimensionDrawer.DrawDimension(canvas, Coordinate, Paint, _startPoint.Value, _currentPoint.Value);
            }

            if (_startPoint.HasValue)
            {
                DrawHelper.DrawMeasurePoint(canvas, Coordinate, _startPoint.Value, Paint);
            }
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            if (gestureRecognizer.IsDone)
            {
                EndPan();
            }
            else
            {
                Point2d location = GetOffsetedPoint(gestureRecognizer.MotionEvent);
                SetAlignArguments();
                // Every move snaps the raw offset position through the combined rule, using
                // targets refreshed just before.
                _currentPoint = _alignRule.Align(location);
            }
            RefreshToolView();
        }

        private void SetAlignArguments()
        {
            //如果有“房间内部”，取他们的边界线
            _snapToRoomInnerLinesRule.Lines = SnapToLineRule.GetRoomInnerLines(LayerContext.Layer);
            // Snap targets are recomputed from LayerContext.Layer on each move rather than cached,
            // so they follow the current layout.
            _snapToRoomInnerLinesRule.Coordinate = Coordinate;

            // The corner rules snap to the From point of each boundary line.
            _snapToRoomCornerRule.Points = _snapToRoomInnerLinesRule.Lines.Select(l => l.From);

            _snapToDivideLineRule.Lines = SnapToLineRule.GetDivideLines(LayerContext.Layer);
            _snapToDivideLineRule.Coordinate = Coordinate;

            _snapToDividerCornerRule.Points = _snapToDivideLineRule.Lines.Select(l => l.From);

            _snapToElevationRule.Lines = SnapToLineRule.GetElevationLines(LayerContext.Layer);
            _snapToElevationRule.Coordinate = Coordinate;

            _snapToElevationCornerRule.Points = _snapToElevationRule.Lines.Select(l => l.From);

            // Horizontal and vertical snapping needs a reference, so it is enabled only once a
            // start exists and is measured from that start.
            if (_startPoint.HasValue)
            {
                _horzVertRule.Enable = true;
                _horzVertRule.ReferencePoint = _startPoint.Value;
            }
            else
            {
                _horzVertRule.Enable = false;
            }
        }

        protected void EndPan()
        {
            if (!_startPoint.HasValue)
            {
                // The start is set through a command carrying the new value, the previous value
                // and a setter, so it can be undone. If the pan ended without any move,
                // _currentPoint is null and the start stays unset.
                Command command = Command.Create(
                    _currentPoint,
                    _startPoint,
                    p => _startPoint = p
                );
                CommandContainer.Execute(command);
            }
            else
            {
                // Second release: the dimension is added and the start is cleared for the next
                // one.
                Commit();
                Clear();
            }
            // Snapping state and the current point are dropped, so no crosshair is drawn until the
            // next pan.
            _alignRule.Reset();
            _currentPoint = null;
        }

        protected void Commit()
        {
            AddDimension();

            // AddDimension has already changed the model; this command only routes the tool's undo
            // and redo to CommandManager, so the dimension can be removed and restored.
            Command command = Command.Create(
                () => CommandManager.Redo(),
                () => CommandManager.Undo()
            );
            CommandContainer.Queue(command);
        }

        private void Clear()
        {
            // Resetting the start also goes through a command, which keeps the old start for undo.
            Command command = Command.Create(
                null,
                _startPoint,
                p => _startPoint = p
            );
            CommandContainer.Execute(command);
            _currentPoint = null;
        }

        private void AddDimension()
        {

            IDimensioning dimension = Shape.Factory.CreateDimension(_startPoint.Value, _currentPoint.Value);
            // The variable start holds the candidate owner; if it is null after the search, the
            // dimension goes on the layer.
            IShape start = LayerContext.AddAnnotationHitTestShape(_startPoint.Value, null);
            if (start != null)
            {
                IShape end = LayerContext.AddAnnotationHitTestShape(_currentPoint.Value, null);
                // If either end hits a floor or plan line, both ends are mapped to their enclosing
                // prisms. When it is the same prism, the search climbs from it to the first
                // ancestor prism whose floor region can contain the whole dimension.
                if (start is IFloorLine || start is IPlanLine || end is IPlanLine || end is IFloorLine)
                {
                    IPrism prism = start.GetParentShape<IPrism>();
                    IPrism prism1 = end.GetParentShape<IPrism>();
                    if (prism.Equals(prism1))
                    {
                        while (!(prism is ITopLevelShape))
                        {
                            if (dimension.CanFitInto(prism.Floor.GeoRegion))
                            {
                                start = prism;
                                break;
                            }
                            prism = prism.Parent.GetParentShape<IPrism>();
                        }
                        // The loop stops at a top-level prism without testing it, so that prism is
                        // tested here.
                        if (prism is ITopLevelShape && dimension.CanFitInto(prism.Floor.GeoRegion))
                        {
                            start = prism;
                        }
                    }
                }
                else if (!start.Equals(end))
                {
                    // Ends on different shapes, for example one end in each of two rooms, have no
                    // common owner, so the dimension goes on the layer.
                    start = null;
                }
            }

            using (var dis = CommandManager.Start("", false))
            {
                // Placement follows the same order as for notes: annotation area first, then prism
                // floor, otherwise a top-level dimension on the layer.
                var area = start as IAnnotationArea;
                if (area != null)
                {
                    area.Dimensions.Add(dimension);
                }
                else
                {
                    var prism = start as IPrism;
                    if (prism != null)
                    {
                        prism.Floor.Dimensions.Add(dimension);
                    }
                    else
                    {
                        LayerContext.Layer.Dimensions.Add(Shape.Factory.GetAsTopDimensioning(dimension));
                    }
                }
                CommandManager.Commit(false);
            }
        }
    }
}
