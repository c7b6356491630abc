/*
 * Turns a closed outline traced over a floor into an elevation on that floor's parent prism. Pan
 * gestures hit-test for a floor under the first point, or on release if none was found yet; the
 * floor hit becomes the deck and supplies the snap lines and corners. After each committed step,
 * auto-close lines between the first and last points are detected against the prism, and all of
 * them are dropped if any crosses the traced polygon. DoneTool appends those lines when the
 * point-to-point rule is not aligned, builds the elevation if the trace can close, and then clears
 * the trace.
 */
using Android.Views;
using AndroidX.Fragment.App;
using Gartatec.Commands;
using Gartatec.Droid;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.AutoClose;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio.Setting;
using Gartatec.Utilities;
using ShapeHelper = Gartatec.Fep.FepModel.ShapeHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Tools
{
    public class AddElevationTool : PolygonBaseTool
    {
        /// <summary>
        /// Prefix handed to AllocateName, which checks it against the labels of the prism's
        /// existing floor elevations.
        /// </summary>
        private const string DEFAULT_NAME = "C";
        /// <summary>
        /// Floor under the trace; while null, AddElevation creates nothing and the snap rules hold
        /// no lines or points.
        /// </summary>
        private IAreaShape _deckShape;

        AutoCloseElevationManager _autoCloseManager = new AutoCloseElevationManager();

        public AddElevationTool(ToolManager toolManager) : base(toolManager) { }

        /// <summary>
        /// Re-hit-tests only while no point is placed, so the deck picked at the start of a trace
        /// stays fixed for the rest of it.
        /// </summary>
        private void HitTestDeckShape(Point2d point)
        {
            if (_measure.Points.Count == 0)
            {
                HitTestWithoutCheck(point);
            }
        }

        /// <summary>
        /// Only IFloor shapes are hit-tested. Snap rules are rebuilt on every call so they follow
        /// the new deck, or are emptied when nothing is hit.
        /// </summary>
        private void HitTestWithoutCheck(Point2d point)
        {
            IShape shape = LayerContext.HitTest(point, s => s is IFloor);

            if (shape is IFloor)
            {
                _deckShape = shape as IAreaShape;
            }
            else
            {
                _deckShape = null;
            }

            InitializeSnapRules();
        }

        /// <summary>
        /// Runs this class's DoneTool first, which builds the elevation and clears the trace, then
        /// the base DoneTool explicitly, then base.Finish.
        /// </summary>
        public override void Finish()
        {
            DoneTool();
            base.DoneTool();
            base.Finish();
        }

        protected override void ClearMeasure()
        {
            base.ClearMeasure();

            // Auto-close lines belong to one trace, so they are dropped along with its points.
            _autoCloseManager.Reset();
        }

        protected override void InitializeAlignRules()
        {
            base.InitializeAlignRules();
            _snapToLineRule.Coordinate = Coordinate;

            _lockHorzVert45Item.IsSelected = AlignOption.HorzVert45;
        }

        protected override void SetupBarItems()
        {
            OptionBarItems = new[] { _distoItem, _keyboardItem, _switchStartPointItem, _triangleItem,
                _alignOptionItem, _measureArcItem, _lockHorzVert45Item,_switchMeasureDirectionItem,
                _minusDistanceItem,_closeShapeItem };
        }

        /// <summary>
        /// Snap lines are the floor's divide lines, the parent prism's elevation lines and the
        /// floor's own region lines. Corner snapping uses the From point of each of those lines;
        /// both are lazy LINQ sequences that are enumerated again on every use.
        /// </summary>
        private void InitializeSnapRules()
        {
            if (_deckShape != null)
            {
                var floor = _deckShape as IFepFloor;
                var parentPrism = _deckShape.Parent as IPrism;
                IEnumerable<Line2dObj> divideLines = Fep.Alignments.SnapToLineRule.GetDivideLines(floor);
                IEnumerable<Line2dObj> elevationLines = Fep.Alignments.SnapToLineRule.GetElevationLines(parentPrism);
                var lines = divideLines.Concat(elevationLines).Concat(floor.GeoRegion.Lines);
                _snapToLineRule.Lines = lines;

                _snapToCornerRule.Points = lines.Select(l => l.From);
            }
            else
            {
                _snapToLineRule.Lines = null;
                _snapToCornerRule.Points = null;
            }
        }

        protected override void CommandCommitted()
        {
            // Every committed step re-runs detection, so the proposed closing lines follow the
            // newest last point.
            DetectAutoCloseLines();
            base.CommandCommitted();
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            Point2d screenPoint = GetScreenPoint(gestureRecognizer);
            Point2d logic = DeviceToLogical(screenPoint);

            // On release, a hit-test happens only if no deck is set yet. While the gesture is
            // still moving, HitTestDeckShape acts only on an empty trace.
            if (gestureRecognizer.IsDone)
            {
                if (_deckShape == null)
                {
                    HitTestWithoutCheck(logic);
                }
            }
            else
            {
                HitTestDeckShape(logic);
            }

            base.Pan(gestureRecognizer);
        }

        private void AddElevation()
        {
            // A closed outline needs at least three lines to form a polygon; anything shorter is
            // dropped silently.
            Line2dObj[] lines = _measure.ToClosedLines().ToArray();
            if (lines.Length < 3)
            {
                return;
            }

            Polygon2d polygon2d = new Polygon2d();

            polygon2d.CreateDirect(lines);

            polygon2d.MakeAntiClockwise();

            if (_deckShape != null)
            {

                // The elevation goes on the deck's parent prism, and its label comes from
                // DEFAULT_NAME kept distinct from that prism's FloorElevations labels.
                IPrism prism = _deckShape.Parent as IPrism;

                IElevation elevation = Shape.Factory.CreateElevation(polygon2d, Shape.Settings.DefaultElevationHeight.Value, false);

                elevation.Deck = _deckShape;

                //automatically generate label
                elevation.Label = DEFAULT_NAME.AllocateName(prism.FloorElevations.Select(e => e.Label));

                //屋顶可能在房间中
                var room = prism as IRoom;
                // When the prism is itself a room, the elevation takes over the room's auto-layout
                // flag.
                if (room != null)
                {
                    elevation.SetAutoLayout(room.IsAutoLayout());
                }
                else
                {
                    room = Shape.GetParentShape<IRoom>(prism);
                }

                // DoAddElevation runs as the commit callback and sets _deckShape to null.
                ShapeHelper.Commit(prism, elevation, DoAddElevation, true);

                if (Setting.IsShowCutoutDetailsEntry)
                {
                    // This always equals the setting tested just above, so the dialog opens in
                    // edit mode, and its callback only dismisses it.
                    bool intoEditMode = Setting.IsShowCutoutDetailsEntry;
                    var context = Host.Activity as FragmentActivity;

                    ElevationDetailsDialogFragment.Create(context, ModelContext.FepModel, elevation, intoEditMode, true, (dialogFragment) =>
                    {
                        dialogFragment.Dismiss();
                    }).Show(context.SupportFragmentManager, string.Empty);
                }
                else
                {
                    _deckShape = null;
                }
            }
        }

        /// <summary>
        /// Adds the elevation to the prism and refreshes the deck. A floor deck updates both itself
        /// and the elevation's floor, and a wall deck is flagged to rebuild its hole. The trace's
        /// own commands are cleared; when a deck is present, one command is pushed whose redo and
        /// undo delegate to CommandManager. Otherwise only the view is refreshed. _deckShape is
        /// cleared afterwards, so the next trace hit-tests again.
        /// </summary>
        private void DoAddElevation(IPrism prism, IElevation elevation)
        {
            prism.AddElevation(elevation);

            if (_deckShape is IFloor floor)
            {
                floor.Update(true);
                elevation.Floor.Update(true);
            }
            else if (_deckShape is IWall wall)
            {
                wall.NeedUpdateHole = true;
                wall.Update(true);
            }

            CommandContainer.Clear();

            if (_deckShape != null)
            {
                var command = Command.Create(
                    CommandManager.Redo,
                    CommandManager.Undo);
                CommandContainer.Push(command);
            }
            else
            {
                RefreshToolView();
            }

            _deckShape = null;

            UpdateBarItems();

            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject, FirebaseContent.Elevation, FirebaseMethod.New);
        }

        private void DetectAutoCloseLines()
        {
            if (_deckShape == null)
            {
                return;
            }

            //Only when running into the second point, the detect started
            if (_measure.Points.Count >= 2)
            {
                var firstPt = _measure.Points.First();
                var lastPt = _measure.Points.Last();

                // Detection compares the trace's first and last points against the deck's parent
                // prism.
                _autoCloseManager.DetectLineImplement(firstPt, lastPt,
                    _deckShape.Parent as IPrism);

                ValidateAutoImplements();
            }
            else
            {
                _autoCloseManager.Reset();
            }
        }

        /// <summary>
        /// A single crossing line discards every auto line, which is why the loop stops after the
        /// first Reset.
        /// </summary>
        private void ValidateAutoImplements()
        {
            //The Implement line should not be cross-line to polygon
            foreach (var autoImplement in _autoCloseManager.AutoImplements)
            {
                if (_measure.LineCrossesPolygon(autoImplement))
                {
                    _autoCloseManager.Reset();
                    break;
                }
            }
        }

        /// <summary>
        /// One argument that is a two-point list adds an arc between the points and then p1 as a
        /// point. Two arguments are the undo and redo menu items, whose enabled state is synced to
        /// the command container. The base restore runs in every case.
        /// </summary>
        public override void RestoredFrom(Type toolType, params object[] args)
        {
            if (args.Length == 1)
            {
                if (args[0] is List<Point2d> ret && ret.Count == 2)
                {
                    var p1 = ret[0];
                    var p2 = ret[1];
                    var addArcCommand = PolygonMeasurerExtension.CreateAddArcCommand(_measure, p1, p2);
                    CommandContainer.ExecuteQueue(addArcCommand);

                    var addPtCommand = PolygonMeasurerExtension.CreateAddPointCommand(_measure, p1);

                    CommandContainer.Execute(addPtCommand);
                }
            }
            else if (args.Length == 2)
            {
                _undoButton = args[0] as IMenuItem;
                _redoButton = args[1] as IMenuItem;

                SetMenuItemEnable(_undoButton, CommandContainer.CanUndo);
                SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);

                RefreshToolView();
            }

            base.RestoredFrom(toolType, args);
        }

        public override void DoneTool()
        {
            //If not align to points, add auto close lines to polygon
            if (!_p2pRule.IsAligned
                && _autoCloseManager.AutoImplements.Count > 0)
            {
                var autoLines = _autoCloseManager.AutoImplements;
                //Add lines
                for (int i = autoLines.Count - 1; i >= 0; i--)
                {
                    //first line is not need add "to point", it has been add automatically
                    if (i != autoLines.Count - 1)
                    {
                        _measure.Points.Add(autoLines[i].To);
                    }

                    //Add arcs
                    if (autoLines[i].IsValidArc)
                    {
                        _measure.ArcDictionary.Add(_measure.Points.Last(), ((Arc2dAbs)autoLines[i]).OnArc);
                    }
                }
            }

            _measure.CheckRectangle();

            if (_measure.CanClose)
            {
                AddElevation();
            }

            // Runs whether or not an elevation was created, so a trace that cannot close is
            // discarded.
            ClearMeasure();
            UpdateBarItems();
        }

        protected override void UpdateBarItems()
        {
            base.UpdateBarItems();

            _closeShapeItem.Enabled = CanClose();
        }

        /// <summary>
        /// The close button needs either a closable trace or more than one auto line, while
        /// DoneTool appends auto lines once there is at least one.
        /// </summary>
        private bool CanClose()
        {
            return _measure.CanClose || _autoCloseManager.AutoImplements.Count() > 1;
        }
    }
}
