/*
 * Lets the user draw a room outline point by point and turns the closed outline into a room on the
 * current layer. The measurer holds the placed points, and each new point passes through alignment
 * rules first; a separate door rule set applies while a door is being placed. Auto-turn proposes
 * the next point at a right angle to the last side. After each commit, auto-close looks for
 * closing lines against the merged outlines of existing rooms. Two command histories work side by
 * side: CommandContainer holds the outline being drawn, and RoomCommandContainer holds rooms added
 * by this tool; undo and redo try them in opposite order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Commands;
using Gartatec.ValvoLio;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Views;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using FepHelper = Gartatec.Fep.Model.Shape;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.AutoClose;

namespace Gartatec.Fep.Tools
{
    /// <summary>
    /// Overrides the PolygonBaseTool hooks for measuring, aligning, drawing and bar setup to add
    /// doors, missing walls, auto-turn and auto-close; the constructor is protected, so the tool is
    /// only created through subclasses.
    /// </summary>
    public class BaseFreeDrawTool : PolygonBaseTool
    {
        /// <summary>
        /// Logical length used only for the red preview arrow; typed lengths in InputLength use the
        /// entered value.
        /// </summary>
        private const double NEXT_AUTO_TURN_LENGTH = 1500;

        protected BaseFreeDrawTool(ToolManager toolManager)
            : base(toolManager)
        {
            // The door rule requires the point to stay on the line set in ConfigAlignArgs and also
            // snap to a room side or corner; the second rule also accepts a point-to-point
            // alignment.
            _doorRule = _forceOnLineRule & (_snapToLineRule | _cornerRule);
            _doorWithP2pRule = _p2pRule | _doorRule;
            // A virtual call from the constructor runs overrides before any derived constructor
            // body, so overrides must not rely on fields set there.
            InitRommCommandContainer();
        }

        protected virtual void InitRommCommandContainer()
        {
            RoomCommandContainer.Committed += (a, b) => RefreshToolView();
            RoomCommandContainer.CanUndoChanged += (a, b) => SetMenuItemEnable(_undoButton, RoomCommandContainer.CanUndo);
            // When the room history has nothing to redo, the button is re-enabled if the outline
            // history can redo, matching the fallback order in OnActionItemClicked.
            RoomCommandContainer.CanRedoChanged += (a, b) =>
            {
                SetMenuItemEnable(_redoButton, RoomCommandContainer.CanRedo);
                if (!RoomCommandContainer.CanRedo && CommandContainer.CanRedo)
                    SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);
            };
        }

        /// <summary>
        /// InitializeMeasurer creates a FreeDrawMeasurer, so this cast succeeds unless a subclass
        /// replaces _measure with another type.
        /// </summary>
        protected FreeDrawMeasurer FreeDrawMeasurer => _measure as FreeDrawMeasurer;

        protected override void InitializeAlignRules()
        {
            base.InitializeAlignRules();

            // Snap targets are rebuilt from the current layer each time the rules initialize;
            // corner points use the default wall thickness.
            _snapToLineRule.Lines = SnapToLineRule.GetRoomOuterLines(LayerContext.Layer);
            _snapToLineRule.Coordinate = Coordinate;

            _snapToCornerRule.Points = SnapToCornerRule.GetRoomCornerPoints(LayerContext.Layer.Rooms, ValvoLio.Setting.Setting.DefaultWallThickness);
        }

        protected override void SetupBarItems()
        {
            // Each field listed here must already exist, which CreateBarItems (base items first,
            // then the free-draw ones) ensures.
            OptionBarItems = new OptionBarItem[]
            {
                _distoItem,
                _keyboardItem,
                _doorItem,
                _missingWallItem,
                _autoTurnLineItem,
                _toggleDiagramItem,
                _switchStartPointItem,
                _triangleItem,
                _alignOptionItem,
                _measureArcItem,
                _lockHorzVert45Item,
                _switchMeasureDirectionItem,
                _minusDistanceItem,
                _closeShapeItem
            };
        }

        protected override void InitializeMeasurer()
        {
            _measure = new FreeDrawMeasurer();
        }

        protected override void CreateBarItems()
        {
            base.CreateBarItems();

            _doorItem = OptionBarHelper.CreateAddDoor();
            _doorItem.Clicked += (a, b) =>
            {
                AddDoor();
                ShowHintPopupWindow(GetString(Resource.String.add_door));
            };

            _missingWallItem = OptionBarHelper.CreateMissingWall();
            // CommandCommitted sets IsSelected back to false after every commit, so missing-wall
            // mode covers one committed step at a time.
            _missingWallItem.IsSelectedChanged += (s, isSelect) =>
            {
                FreeDrawMeasurer.MissingWallState.Enabled = isSelect;
                if (isSelect)
                    ShowHintPopupWindow(GetString(Resource.String.missing_wall));
            };

            _autoTurnLineItem = OptionBarHelper.CreateAutoTurnItem();
            // EnableAutoTurn reads this item, so a redraw is needed for the preview arrow to
            // appear or vanish.
            _autoTurnLineItem.IsSelectedChanged += (s, isSelect) => RefreshToolView();

            _toggleDiagramItem = OptionBarHelper.CreateToggleDiagram();
            // Selected means the diagram is hidden. Hiding turns room side and corner snapping
            // off, and showing restores them from AlignOption instead of forcing them on.
            _toggleDiagramItem.IsSelectedChanged += (s, isSelect) =>
            {
                var viewOption = DrawerManager.ViewOption;
                viewOption.DiagramVisible = !isSelect;
                DrawerManager.ViewOption = viewOption;
                if (viewOption.DiagramVisible)
                {
                    var alignOption = AlignOption;
                    _snapToLineRule.Enable = alignOption.RoomSide;
                    _snapToCornerRule.Enable = alignOption.RoomCorner;
                }
                else
                {
                    _snapToLineRule.Enable = false;
                    _snapToCornerRule.Enable = false;
                }
                RefreshDrawingView();
                RefreshModelView();
                RefreshToolView();
            };
        }

        protected override void UpdateBarItems()
        {
            base.UpdateBarItems();

            // The door item is enabled only when the door state can fit the default door width.
            _doorItem.Enabled = FreeDrawMeasurer.DoorState.CanEnterDoorState(FepShapeSettings.CurrentInstance.DefaultDoorWidth.Value);
            _missingWallItem.Enabled = FreeDrawMeasurer.MissingWallState.CanEnter;

            _closeShapeItem.Enabled = CanClose();

            _keyboardItem.IsSelected = IsKeyBoardVisible;
            _lockHorzVert45Item.IsSelected = AlignOption.HorzVert45;
        }

        /// <summary>
        /// With auto-close, more than one detected closing line is needed to allow closing; one
        /// line alone is not enough.
        /// </summary>
        private bool CanClose() => _measure.CanClose || _autoCloseManager.AutoImplements.Count() > 1;

        /// <summary>
        /// The pushed view option hides the product summary while drawing, and Leave pops it, so
        /// Enter and Leave must stay paired.
        /// </summary>
        public override void Enter(params object[] args)
        {
            base.Enter(args);
            DeselectShape();
            var viewOption = DrawerManager.ViewOption;
            viewOption.ProductSummaryVisible = false;
            DrawerManager.PushViewOption(viewOption);
        }

        public override void Leave()
        {
            base.Leave();
            // Clears detected closing lines so they are not drawn the next time the tool is used.
            _autoCloseManager.Reset();
            DrawerManager.PopViewOption();
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            // Auto-turn is switched off once a pan finishes while at least two points exist.
            if (gestureRecognizer.IsDone && _measure.Points != null && _measure.Points.Count > 1)
                _autoTurnLineItem.IsSelected = false;
        }

        /// <summary>
        /// Undo tries the outline history first and then the room history; redo tries the room
        /// history first. Returning true marks the click as handled.
        /// </summary>
        public override bool OnActionItemClicked(AndroidX.AppCompat.View.ActionMode mode, IMenuItem item)
        {
            if (item.ItemId == Resource.Id.tool_action_undo)
            {
                Host.Activity.LogClickEvent("free_draw_undo_menu");
                if (CommandContainer.CanUndo)
                    CommandContainer.Undo();
                else if (RoomCommandContainer.CanUndo)
                    RoomCommandContainer.Undo();
            }
            else if (item.ItemId == Resource.Id.tool_action_redo)
            {
                Host.Activity.LogClickEvent("free_draw_redo_menu");
                if (RoomCommandContainer.CanRedo)
                    RoomCommandContainer.Redo();
                else if (CommandContainer.CanRedo)
                    CommandContainer.Redo();
            }

            return true;
        }

        protected override void ConfigAlignArgs()
        {
            base.ConfigAlignArgs();
            // The force-on-line rule gets the last drawn side (last-but-one to last point), so
            // door points are held onto that side.
            _forceOnLineRule.P1 = _measure.GetLastButOnePoint();
            _forceOnLineRule.P2 = _measure.GetLastPoint();
        }

        protected override Point2d Align(Point2d point)
        {
            ConfigAlignArgs();
            // _doorStateAlignRule is assigned only in CommandCommitted while the door state is
            // current.
            if (FreeDrawMeasurer.DoorState.IsCurrent)
                return _doorStateAlignRule.Align(point);
            return _alignRule.Align(point);
        }

        protected override void DrawMeasuring(Canvas canvas)
        {
            FreeDrawMeasuerDrawing.Draw(FreeDrawMeasurer, canvas, Coordinate, View.Width, View.Height);
        }

        /// <summary>
        /// Typed length: when auto-turn gives a point, it is placed, validated and located, or
        /// rejected with a toast and cleared. Otherwise the length resizes the current resize state
        /// after validation, and nothing happens when there is none.
        /// </summary>
        public override void InputLength(double length)
        {
            var nextPoint = GetNextAutoTurnPoint(length);
            if (nextPoint != null)
            {
                _measure.CurrentPoint = nextPoint;
                if (_measure.IsCurrentPointValid)
                {
                    _measure.AlignLineState.Enter(CommandContainer, _snapToLineRule.AlignedLine, _measure.CurrentPoint);
                    Locate();
                }
                else
                {
                    var message = Host.Activity.GetString(Resource.String.invaid_length);
                    Toast.MakeText(Host.Activity, message, ToastLength.Short).Show();
                    _measure.CurrentPoint = null;
                    RefreshToolView();
                }
            }
            else
            {
                var measureState = _measure.CurrentResizeState;
                if (measureState == null)
                    return;
                var result = measureState.ValidateLength(length);
                if (!result.IsValid)
                {
                    Toast.MakeText(Host.Activity, result.Message, ToastLength.Short).Show();
                    return;
                }
                measureState.Resize(CommandContainer, length);
            }
        }

        private Point2d? GetNextAutoTurnPoint(double logicLength)
        {
            // Auto-turn is skipped when this tool is not current, when no point is placed yet,
            // or when the triangle, minus, arc or door modes are active.
            if (this != CurrentTool || _measure.GetLastPoint() == null)
                return null;
            if (!EnableAutoTurn)
                return null;
            if (_measure.NewTriangleState.Enable || _measure.MinusState.Enabled || _measure.LastSideIsArc() || FreeDrawMeasurer.DoorState.IsCurrent)
                return null;

            // With one point, the first side runs along angle 0 (clockwise setting) or π.
            var clockwise = ValvoLio.Setting.Setting.IsAutoTurnClockwise;
            var lastPoint = _measure.GetLastPoint();
            if (_measure.Points.Count() == 1)
            {
                var radian = clockwise ? 0 : Math.PI;
                return lastPoint.Value + new Vector2d(logicLength, new Angle(radian));
            }

            var lastButOnePoint = _measure.GetLastButOnePoint();
            if (lastPoint == null || lastButOnePoint == null)
                return null;

            // Example: last side (0,0)→(1000,0) has angle 0; clockwise adds -π/2, so length 500
            // gives vector (0,-500) and the next point (1000,-500).
            var ang = new Angle(lastButOnePoint.Value, lastPoint.Value);
            var turnRadian = clockwise ? -Math.PI / 2 : Math.PI / 2;
            var turnAng = new Angle(ang.Radian + turnRadian);
            var vector = new Vector2d(logicLength, turnAng);
            return lastPoint.Value + vector;
        }

        /// <summary>
        /// Merges every room outline into unions and converts results that are not Polygon2d, so
        /// callers get one polygon type.
        /// </summary>
        protected IEnumerable<Polygon2dObj> GetAutoClosedPolygons()
        {
            List<Polygon2dObj> mergedPolys = GeoApiPoly.MergePolygons(new ListConverter<Polygon2dObj, Polygon2d>(GetRawPolygons(), false), true, false, true);

            List<Polygon2d> res = new List<Polygon2d>();
            foreach (Polygon2dObj p in mergedPolys)
            {
                if (p is Polygon2d)
                {
                    res.Add(p as Polygon2d);
                }
                else
                {
                    res.Add(new Polygon2d(p, true));
                }
            }
            return res;
        }

        /// <summary>
        /// One polygon per room wall-section frame; an empty layer yields an empty list. Subclasses
        /// may supply other outlines.
        /// </summary>
        protected virtual List<Polygon2d> GetRawPolygons()
        {
            List<Polygon2d> polys = new List<Polygon2d>();
            foreach (IRoom r in LayerContext.Layer.Rooms)
            {
                var p = new Polygon2d(r.WallSectionFrame.Frame, false);
                polys.Add(p);
            }
            return polys;
        }

        /// <summary>
        /// Repeatedly finds the first pair whose boolean result in ps2 is exactly one polygon,
        /// replaces both with it at the front and rescans. Each merge shrinks the list by one, so
        /// the loop ends after a pass with no merge. Example: with [A,B,C] and A,C overlapping, the
        /// list becomes [AC,B] and the next pass tests AC with B.
        /// </summary>
        private static IEnumerable<Polygon2dObj> GetPolyUnions(IEnumerable<Polygon2dObj> inputs)
        {
            var res = new List<Polygon2dObj>(inputs);
            bool merged;
            do
            {
                merged = false;
                for (int i = 0; i < res.Count; i++)
                {
                    for (int j = i + 1; j < res.Count; j++)
                    {
                        var p1 = res[i].PolyInfo;
                        var p2 = res[j].PolyInfo;
                        var ps1 = new List<Polygon2dObj>();
                        var ps2 = new List<Polygon2dObj>();
                        GeoApiPoly.GetBoolean(p1, p2, ps1, ps2, false, false, true, false, true);
                        if (ps2.Count == 1)
                        {
                            merged = true;
                            // j is removed before i because j > i, so index i still points at the
                            // right element.
                            res.RemoveAt(j);
                            res.RemoveAt(i);
                            res.InsertRange(0, ps2);
                            break;
                        }
                    }
                    if (merged)
                        break;
                }
            } while (merged);
            return res;
        }

        private void AddDoor()
        {
            FreeDrawMeasurer.DoorState.Enter(CommandContainer, ValvoLio.Setting.Setting.DefaultDoorWidth);
        }

        /// <summary>
        /// After each commit in door state, point-to-point snapping is allowed only when the last
        /// point lies on the segment from the first point to the last-but-one point, and auto-close
        /// is cleared. This needs those three points to exist, because .Value on a missing point
        /// throws. Outside door state, closing lines are detected again.
        /// </summary>
        protected override void CommandCommitted()
        {
            base.CommandCommitted();
            if (FreeDrawMeasurer.DoorState.IsCurrent)
            {
                FreeDrawMeasurer.DoorState.CommandCommited();

                if (_measure.GetLastPoint().Value.IsOnSegment(_measure.GetFirstPoint().Value, _measure.GetLastButOnePoint().Value))
                    _doorStateAlignRule = _doorWithP2pRule;
                else
                    _doorStateAlignRule = _doorRule;
                _autoCloseManager.Reset();
            }
            else
            {
                DetectAutoCloseLines();
            }

            _missingWallItem.IsSelected = false;
        }

        /// <summary>
        /// Holds the detected closing lines (AutoImplements) that CanClose, Draw and AutoCloseRoom
        /// read.
        /// </summary>
        protected AutoCloseManager _autoCloseManager = new AutoCloseManager();

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            // The arrow and the closing lines are drawn after the base content, so they appear on
            // top.
            DrawAutoTurnMeasure(canvas);
            AutoCloseManagerDrawer.Draw(_autoCloseManager, canvas, Coordinate, Paint);
        }

        private void DrawAutoTurnMeasure(Canvas canvas)
        {
            var startPoint = _measure.GetLastPoint();
            var endPoint = GetNextAutoTurnPoint(NEXT_AUTO_TURN_LENGTH);
            if (startPoint == null || endPoint == null)
                return;

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Paint.Color = Color.Red;

            // The arrow length is passed in device units.
            double length = Coordinate.LogicalToDevice(NEXT_AUTO_TURN_LENGTH);
            DrawHelper.DrawLineWithArrow(canvas, startPoint.Value, endPoint.Value, length, Coordinate, Paint);
        }

        /// <summary>
        /// n points give n-1 sides, for example 3 points give 2 lines, and these are matched
        /// against the merged room polygons. With fewer than two points there is nothing to close,
        /// so any old result is cleared.
        /// </summary>
        private void DetectAutoCloseLines()
        {
            var points = _measure.Points;
            if (points.Count < 2)
            {
                _autoCloseManager.Reset();
                return;
            }

            IEnumerable<Polygon2dObj> polys = GetAutoClosedPolygons();

            List<Line2dObj> allLines = new List<Line2dObj>();
            for (int i = 0; i < points.Count - 1; i++)
            {
                Line2d line = new Line2d(points[i], points[i + 1]);
                allLines.Add(line);
            }

            _autoCloseManager.DetectLineImplement(polys, points, allLines);
            ValidateAutoImplements();
        }

        /// <summary>
        /// All or nothing: if any closing line crosses the drawn polygon, every detected line is
        /// discarded.
        /// </summary>
        private void ValidateAutoImplements()
        {
            foreach (var impline in _autoCloseManager.AutoImplements)
            {
                if (_measure.LineCrossesPolygon(impline))
                {
                    _autoCloseManager.Reset();
                    break;
                }
            }
        }

        /// <summary>
        /// Before closing, detected lines are appended unless a point-to-point snap is active.
        /// Lines shorter than MinSideLength are skipped. The first line's start is not added, and
        /// each later line adds its start. An arc is keyed in ArcDictionary by the point it starts
        /// from, which for the first line is the current last point.
        /// </summary>
        protected virtual void AutoCloseRoom()
        {
            if (!FreeDrawMeasurer.DoorState.IsCurrent)
            {
                if (!_p2pRule.IsAligned && _autoCloseManager.AutoImplements.Count() > 0)
                {
                    var autoLines = _autoCloseManager.AutoImplements.ToArray();
                    for (int j = 0; j < autoLines.Length; j++)
                    {
                        if (autoLines[j].Length >= PolygonMeasurer.MinSideLength)
                        {
                            if (j != 0)
                                _measure.Points.Add(autoLines[j].From);
                            if (autoLines[j].IsValidArc)
                            {
                                var arc = autoLines[j] as Arc2dAbs;
                                _measure.ArcDictionary.Add(_measure.Points.Last(), arc.OnArc);
                            }
                        }
                    }
                }

                _measure.CheckRectangle();
            }

            FreeDrawMeasurer.CurrentLocateState.Close();
            // Deselecting the diagram toggle lets its handler show the diagram and restore
            // snapping.
            _toggleDiagramItem.IsSelected = false;

            // A closable outline becomes NewRoom; otherwise both the room history and the
            // measurement are discarded.
            if (FreeDrawMeasurer.CanClose)
            {
                ConfirmAddRoom();
            }
            else
            {
                RoomCommandContainer.Clear();
                ClearMeasure();
            }
        }

        protected override void ClearMeasure()
        {
            base.ClearMeasure();
            _autoCloseManager.Reset();
        }

        /// <summary>
        /// Only builds and names NewRoom from the measurer; it is added to a layer later through
        /// AddRoom.
        /// </summary>
        protected virtual void ConfirmAddRoom()
        {
            var def = Host.Activity.GetString(Resource.String.default_room_name);
            var name = ModelContext.AllocateRoomName(def);
            NewRoom = FreeDrawMeasurer.CreateRoom();
            NewRoom.Floor.Update(true);
            NewRoom.Label = name;
        }

        protected IRoom NewRoom { get; private set; }

        /// <summary>
        /// Used as the commit callback, in this order: add the room, create its doors, update the
        /// floor only when doors or missing walls exist, then refresh the layer's doors and
        /// windows.
        /// </summary>
        protected void DoAddRoom(ILayer layer, IRoom room)
        {
            layer.Rooms.Add(room);
            FreeDrawMeasurer.InitializeDoors(room, FepShapeSettings.CurrentInstance.DefaultDoorStyle, FepHelper.Settings.DefaultDoorIgnoreFloorArea);
            if (FreeDrawMeasurer.HasDoors || FreeDrawMeasurer.MissingWallLines.Count() > 0)
                room.Floor.Update(true);
            layer.UpdateDoorWindow(true);
        }

        public override void RestoredFrom(Type toolType, params object[] args)
        {
            if (args.Length == 1)  //grip 还原，起点和终点
            {
                var pList = args[0] as List<Point2d>;
                if (pList != null && pList.Count == 2)
                {
                    var p1 = pList[0];
                    var p2 = pList[1];
                    var command = _measure.CreateAddArcCommand(p1, p2);
                    CommandContainer.ExecuteQueue(command);

                    command = _measure.CreateAddPointCommand(p1);
                    CommandContainer.Execute(command);
                }
            }
            else if (args.Length == 2) //还原undo,redo
            {
                _undoButton = args[0] as IMenuItem;
                _redoButton = args[1] as IMenuItem;
                SetMenuItemEnable(_undoButton, CommandContainer.CanUndo);
                SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);

                RefreshToolView();
            }

            this.UpdateBarItems();
            // Only toolType reaches the base; args are handled above.
            base.RestoredFrom(toolType);
        }

        protected void CommitAddRoom(IRoom room)
        {
            LayerContext.Layer.Commit(room, DoAddRoom, true);
        }

        /// <summary>
        /// Order matters: commit the room, clear the outline history, push a room-history entry,
        /// clear the measure, then refresh the bar and view.
        /// </summary>
        protected void AddRoom(IRoom room)
        {
            FirebaseAnalyticsHelper.LogMethodEvent(FirebaseEvent.AddRoom, FirebaseMethod.FreeDraw);
            CommitAddRoom(room);
            CommandContainer.Clear();
            ChangeActionButtonState();
            ClearMeasure();
            this.UpdateBarItems();
            RefreshToolView();
        }

        public void ChangeActionButtonState()
        {
            // Each added room pushes one entry to the room history, and this enables the undo
            // button through CanUndoChanged.
            var command = new ZeroArgumentCommand(CommandManager.Redo, CommandManager.Undo);
            RoomCommandContainer.Push(command);
        }

        protected override void ChangeInTactRoom()
        {
            // Only ever enables the undo button; it never disables it here.
            if (RoomCommandContainer.CanUndo)
                SetMenuItemEnable(_undoButton, RoomCommandContainer.CanUndo);
        }

        public override void DoneTool()
        {
            AutoCloseRoom();
        }

        protected OptionBarItem _doorItem;
        protected ToggleOptionBarItem _missingWallItem;
        protected ToggleOptionBarItem _autoTurnLineItem;
        protected ToggleOptionBarItem _toggleDiagramItem;

        /// <summary>
        /// Chosen in CommandCommitted between _doorWithP2pRule and _doorRule.
        /// </summary>
        protected AlignRule _doorStateAlignRule;
        protected AlignRule _doorWithP2pRule;
        protected AlignRule _doorRule;
        protected ForceOnLineRule _forceOnLineRule = new ForceOnLineRule();

        /// <summary>
        /// History for rooms added by this tool, kept apart from CommandContainer, which holds the
        /// outline being drawn.
        /// </summary>
        protected CommandManager RoomCommandContainer { get; } = new CommandManager();

        private bool EnableAutoTurn => _autoTurnLineItem.IsSelected;
    }
}
