/*
 * Provides the shared base for step-by-step drawing tools, and a polygon-measuring tool built on
 * it. DiscreteTool owns an undo/redo CommandManager and keeps the action-mode undo and redo items
 * in step with it. It also manages the on-screen length keyboard, stored on the host, and the hint
 * popup. PolygonBaseTool feeds pan gestures through a composed AlignRule into a PolygonMeasurer.
 * When a gesture ends it commits the point through the measurer's states into the command stack.
 * Each commit refreshes the view and the option-bar enablement. Option-bar toggles are persisted
 * or fed back into the rules and measurer states.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Gartatec.Commands;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using AndroidX.AppCompat.View;
using R = Gartatec.ValvoLio.Resource;
using Gartatec.ValvoLio.Setting;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.App;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Dialogs;

namespace Gartatec.Fep.Tools
{
    /// <summary>
    /// Base tool whose edits go through its own CommandManager, shown with an action-mode menu and
    /// an option bar.
    /// </summary>
    public class DiscreteTool : DiagramTool
    {
        /// <summary>
        /// Menu items captured in RegisterMenuItems; null while no action mode is shown, so
        /// SetMenuItemEnable skips them then.
        /// </summary>
        protected IMenuItem _undoButton;
        protected IMenuItem _redoButton;

        public OptionBarItem[] OptionBarItems { get; protected set; }

        public RecyclerView OptionBar { get; set; }

        /// <summary>
        /// Null if the host does not implement IDiscreteToolHost; most members below dereference it
        /// without a check.
        /// </summary>
        public IDiscreteToolHost DiscreteHost => Host as IDiscreteToolHost;

        /// <summary>
        /// The keyboard window lives on the host, so one instance is shared by every discrete tool.
        /// </summary>
        protected KeyboardPopupWindow KeyboardWindow
        {
            get => DiscreteHost.KeyboardWindow;
            set => DiscreteHost.KeyboardWindow = value;
        }

        public virtual int MenuResource { get; } = R.Menu.undo_redo_menu;

        public CommandManager CommandContainer { get; } = new CommandManager();

        /// <summary>
        /// CreateBarItems and SetupBarItems are virtual and run here, before a derived constructor
        /// body runs; overrides can only rely on fields with initializers, not on fields set in the
        /// derived constructor.
        /// </summary>
        protected DiscreteTool(ToolManager toolManager) : base(toolManager)
        {
            CreateBarItems();
            SetupBarItems();

            CommandContainer.Committed += (a, b) => CommandCommitted();
            CommandContainer.CanUndoChanged += (a, b) => {
                SetMenuItemEnable(_undoButton, CommandContainer.CanUndo);
                // When the undo stack becomes empty, the ChangeInTactRoom hook runs (empty here).
                if (!CommandContainer.CanUndo)
                    ChangeInTactRoom();
            };
            CommandContainer.CanRedoChanged += (a, b) => SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);
        }

        protected virtual void ChangeInTactRoom()
        {

        }

        protected void SetMenuItemEnable(IMenuItem item, bool enable)
        {
            if (item == null)
                return;

            item.SetEnabled(enable);
            // A disabled item is drawn at alpha 128 out of 255, about half opacity.
            item.Icon.Alpha = enable ? 255 : 128;
        }

        public virtual void DoneTool()
        {
            ReturnSelectTool();
        }

        /// <summary>
        /// Returns true for every item, so any click counts as handled; items other than undo and
        /// redo do nothing here.
        /// </summary>
        public virtual bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            if (item.ItemId == R.Id.tool_action_undo)
            {
                var name = FirebaseAnalyticsHelper.GetObjectClickName(this, "undo_menu");
                Host.Activity.LogClickEvent(name);
                CommandContainer.Undo();
            }              
            else if (item.ItemId == R.Id.tool_action_redo)
            {
                var name = FirebaseAnalyticsHelper.GetObjectClickName(this, "redo_menu");
                Host.Activity.LogClickEvent(name);
                CommandContainer.Redo();
            }
            return true;
        }

        public void OnDestroyActionMode(ActionMode mode)
        {
            // Clearing the recorded menu id lets ShowActionMode and RestoredFrom start a fresh
            // action mode next time.
            DiscreteHost.CurrentContextMenuId = null;
            _undoButton = null;
            _redoButton = null;
        }

        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            mode.MenuInflater.Inflate(MenuResource, menu);
            RegisterMenuItems(menu);
            // Records which menu is showing, so a tool with the same MenuResource can reuse the
            // running action mode.
            DiscreteHost.CurrentContextMenuId = MenuResource;
            return true;
        }

        protected virtual void RegisterMenuItems(IMenu menu)
        {
            _undoButton = menu.FindItem(R.Id.tool_action_undo);
            _redoButton = menu.FindItem(R.Id.tool_action_redo);
            // Sets the initial state, since the CanUndo/CanRedo events only fire on later changes.
            SetMenuItemEnable(_undoButton, CommandContainer.CanUndo);
            SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);
        }

        protected virtual void CommandCommitted()
        {
            RefreshToolView();
            UpdateBarItems();
        }

        /// <summary>
        /// Clearing the stack means undo history does not survive leaving the tool.
        /// </summary>
        public override void Leave()
        {
            HideKeyboard();
            CommandContainer.Clear();
            DiscreteHost.FinishActionMode();
        }

        public virtual void InputLength(double length)
        {

        }

        public void WrapModelCommand()
        {
            // Pushes a command whose two actions are CommandManager.Redo and CommandManager.Undo,
            // so this tool's undo and redo also step the command passed in that way.
            var command = new ZeroArgumentCommand(CommandManager.Redo, CommandManager.Undo);
            CommandContainer.Push(command);
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            // Runs after base.Enter; the action mode and hint popup are then set up anew on each
            // entry.
            InitializeBarItems();
            ShowActionMode();
            InitializeHintPopupWindow();
        }

        public override void RestoredFrom(System.Type toolType, params object[] args)
        {
            // Restarts the action mode only if the visible menu is not this tool's MenuResource.
            if (DiscreteHost.CurrentContextMenuId != MenuResource)
                DiscreteHost.StartActionMode();
        }

        protected void ShowActionMode()
        {
            // Starts a new action mode if none exists or if another menu resource is showing.
            if (DiscreteHost.ToolActionMode == null ||
                DiscreteHost.CurrentContextMenuId != MenuResource)
            {
                DiscreteHost.StartActionMode();
            }
        }

        protected virtual void CreateBarItems()
        {

        }

        protected virtual void SetupBarItems()
        {

        }

        protected virtual void InitializeBarItems()
        {
            UpdateBarItems();
        }

        protected virtual void InitializeHintPopupWindow()
        {
            // Builds the hint content: a 100dp-high row with 10dp padding holding one white
            // TextView.
            var hintLinearLayout = new LinearLayout(Host.Activity);
            hintLinearLayout.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, DeviceUtil.Dip2Px(Host.Activity, 100));
            var padding = DeviceUtil.Dip2Px(Host.Activity, 10);
            hintLinearLayout.SetPadding(padding, padding, padding, padding);

            _hintTextView = new TextView(Host.Activity);
            _hintTextView.SetTextColor(Color.White);
            hintLinearLayout.AddView(_hintTextView);

            _popupWindow = new PopupWindow(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Not focusable and not touchable, so the popup does not take input from the drawing
            // view.
            _popupWindow.Focusable = false;
            _popupWindow.Touchable = false;
            _popupWindow.ContentView = hintLinearLayout;
            _popupWindow.SetBackgroundDrawable(ContextCompat.GetDrawable(Host.Activity, R.Drawable.hint_window_background));
        }

        protected virtual void UpdateBarItems()
        {
        }

        private PopupWindow _popupWindow;
        private TextView _hintTextView;

        /// <summary>
        /// False when no keyboard window has been created yet.
        /// </summary>
        public bool IsKeyBoardVisible => KeyboardWindow != null && KeyboardWindow.IsShowing;

        protected void StartDistanceMeterActivity()
        {
            // The BLE device list is opened only through the host's login gate.
            Host.LoginForAction(() => {
                var intent = BleDeviceListActivity.CreateIntent(Host.Activity);
                Host.Activity.StartActivity(intent);
            });
        }

        public void ToggleKeyboard()
        {
            if (IsKeyBoardVisible)
                KeyboardWindow.Dismiss();
            else
                ShowKeyboard();
        }

        public void HideKeyboard()
        {
            if(IsKeyBoardVisible)
            {
                KeyboardWindow.Dismiss();
            }
        }

        public void ShowKeyboard()
        {
            // Created lazily once. Because it is stored on the host, the Applied handler parses
            // the text and routes the length to whichever tool is current, not to the tool that
            // created it.
            if (KeyboardWindow == null)
            {
                KeyboardWindow = new KeyboardPopupWindow(Host.Activity);
                KeyboardWindow.Applied += (s, e) =>
                {
                    var length = Gartatec.Measurement.Measure.StringToDoubleLength(KeyboardWindow.EditText.Text);
                    (ToolManager.CurrentTool as DiscreteTool)?.InputLength(length);
                };
            }

            // Measure(0, 0) gives MeasuredHeight before the window is shown. The negative y offset
            // lifts the drop-down by its own height so it sits over the bottom of the tool view.
            KeyboardWindow.ContentView.Measure(0, 0);
            KeyboardWindow.ShowAsDropDown(DiscreteHost.ToolView, 0, -KeyboardWindow.ContentView.MeasuredHeight);
        }

        protected string GetString(int res)
        {
            return Host.Activity.GetString(res);
        }

        protected virtual void ShowHintPopupWindow(string hint)
        {

        }
        

        private void PreDismissPopupWindow()
        {
            System.Threading.Thread.Sleep(1500);
            DismissPopupWindow();
        }

        protected void DismissPopupWindow()
        {
            // Dismissal is posted to the UI thread, so this method may be called from another
            // thread.
            Host.Activity.RunOnUiThread(() => _popupWindow.Dismiss());
        }
    }

    /// <summary>
    /// Tool that builds a polygon point by point from pan gestures with alignment snapping, length
    /// entry, arcs and triangle/minus sub-states.
    /// </summary>
    public class PolygonBaseTool : DiscreteTool
    {        
        protected PolygonMeasurer _measure;
             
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
        protected ToggleOptionBarItem _switchMeasureArcItem;



        /// <summary>
        /// Field initializers run before the base constructor, so these rules already exist when
        /// CreateBarItems is called from it.
        /// </summary>
        protected OrthoParallelRule _orthoRule = new OrthoParallelRule();
        protected CornerRule _cornerRule = new CornerRule();
        protected PointToPointRule _p2pRule = new PointToPointRule();
        protected HorzVert45Rule _horzVert45Rule = new HorzVert45Rule();
        protected SnapToLineRule _snapToLineRule = new SnapToLineRule();
        protected SnapToCornerRule _snapToCornerRule = new SnapToCornerRule();
        protected MidPointRule _midPointRule = new MidPointRule();

        protected AlignRule _alignRule;

        protected PolygonBaseTool(ToolManager toolManager) : base(toolManager)
        {
            InitializeMeasurer();

            // By C# precedence & binds tighter than |, so this is p2p | snapToCorner | midPoint |
            // ((horzVert45 | ortho) & (snapToLine | corner)).
            _alignRule = _p2pRule | _snapToCornerRule | _midPointRule | (_horzVert45Rule | _orthoRule) & (_snapToLineRule | _cornerRule);
        }

        protected virtual void InitializeMeasurer()
        {
            _measure = new PolygonMeasurer();
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            InitializeAlignRules();
        }



        protected virtual IReadOnlyList<Point2d> GetArcReferencePoints()
        {
            // The measurer itself is returned, being usable as an IReadOnlyList of Point2d.
            return _measure;
        }

        public override void Draw(Canvas canvas)
        {
            DrawMeasuring(canvas);
            DrawAlignRules(canvas);
            DrawMeasureState(canvas);
        }

        protected virtual void DrawMeasuring(Canvas canvas)
        {
            PolygonMeasurerDrawing.Draw(_measure, canvas, Coordinate, View.Width, View.Height);
        }

        private void DrawAlignRules(Canvas canvas)
        {
            AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _measure.CurrentPoint, View.Width, View.Height);
        }

        private void DrawMeasureState(Canvas canvas)
        {
            // Measure-state overlays are drawn only when this instance is the current discrete
            // tool.
            if (ToolManager.GetCurrentDiscreteTool() != this)
                return;

            var locateState = _measure.CurrentLocateState;
            var resizeState = _measure.CurrentResizeState;

            if (locateState != null)
            {
                MeasureStateDrawerManager.Draw(locateState, canvas, Coordinate, View.Width, View.Height);
            }
            // The resize state is drawn only if it is not the same object as the locate state, so
            // a shared state is not drawn twice.
            if (resizeState != locateState && resizeState != null)
                MeasureStateDrawerManager.Draw(resizeState, canvas, Coordinate, View.Width, View.Height);
        }

        protected override void CreateBarItems()
        {
            _distoItem = OptionBarHelper.CreateDisto();
            _distoItem.Clicked += (a, b) => StartDistanceMeterActivity();

            _keyboardItem = OptionBarHelper.CreateKeypad();
            _keyboardItem.Clicked += (a, b) => ToggleKeyboard();

            _switchStartPointItem = OptionBarHelper.CreateSwitchStartPoint();
            _switchStartPointItem.Clicked += (a, b) => {
                SwitchStartPoint();
                ShowHintPopupWindow(GetString(R.String.switch_start_point));
            };

            _triangleItem = OptionBarHelper.CreateTriangle(Host.Activity);
            // Triangle and minus modes exclude each other. For example, selecting triangle sets
            // minus to false, which fires minus's handler with false and disables MinusState.
            _triangleItem.IsSelectedChanged += (s, isSelected) => {
                if(isSelected)
                {
                    _minusDistanceItem.IsSelected = !isSelected;
                }
                _measure.NewTriangleState.Enable = isSelected;
                RefreshToolView();

                if (isSelected)
                {
                    ShowHintPopupWindow(GetString(R.String.new_triangle_state));
                }
            };

            _alignOptionItem = OptionBarHelper.CreateAlignOption();
            _alignOptionItem.Clicked += (a, b) => ShowAlignOption();

            _measureArcItem = OptionBarHelper.CreateDrawArc();
            _measureArcItem.Clicked += (a, b) => {
                MeasureArc();
                ShowHintPopupWindow(GetString(R.String.measure_arc));
            };

            _lockHorzVert45Item = OptionBarHelper.CreateLock4590();
            // Reads the item's IsSelected at click time and persists it as the HorzVert45 align
            // option.
            _lockHorzVert45Item.Clicked += (s, e) => SetLockHorzVert45(_lockHorzVert45Item.IsSelected);

            _switchMeasureDirectionItem = OptionBarHelper.CreateSwitchDirection();
            _switchMeasureDirectionItem.IsSelectedChanged += (s, e) =>
            {
                _measure.AlignLineState.IsReverse = e;
                RefreshToolView();
            };

            _closeShapeItem = OptionBarHelper.CreateCloseShape();
            _closeShapeItem.Clicked += (a, b) => DoneTool();

            _minusDistanceItem = OptionBarHelper.CreateMinusDistance(null);
            _minusDistanceItem.IsSelectedChanged += (s, isSelected) =>
            {
                if (isSelected)
                    _triangleItem.IsSelected = !isSelected;
                _measure.MinusState.Enabled  = isSelected;
                RefreshToolView();
                 
                if (isSelected)
                {
                    ShowHintPopupWindow(GetString(R.String.minus_state));
                }
            };
        }

        protected void SetLockHorzVert45(bool enable)
        {
            // Loads, changes and saves the align options in default shared preferences, then
            // reloads all rules from them.
            var setting = Host.Activity.GetDefaultSharedPreferences();
            var alignOption = setting.GetAlignOption();
            alignOption.HorzVert45 = enable;
            setting.SaveAlignOption(alignOption);

            InitializeAlignRules();
        }

        protected override void SetupBarItems()
        {
            // Only these five items appear in the bar; the other created items are still kept
            // enabled or disabled by UpdateBarItems.
            OptionBarItems = new[] { 
                _keyboardItem, 
                _switchStartPointItem, 
                _triangleItem,                 
                _alignOptionItem,
                _minusDistanceItem,
            };
        }

        protected override void InitializeBarItems()
        {
            base.InitializeBarItems();
            // The keypad toggle follows the real keyboard visibility. Triangle and minus modes
            // always start off on entry.
            _keyboardItem.IsSelected = IsKeyBoardVisible;
            _triangleItem.IsSelected = false;
            _minusDistanceItem.IsSelected = false;
        }

        protected override void UpdateBarItems()
        {
            // Each item's enablement follows the measurer's current capabilities; this runs after
            // every commit and on each InitializeAlignRules.
            _switchStartPointItem.Enabled = _measure.CanSwitchStartPoint;
            _triangleItem.Enabled = _measure.NewTriangleState.CanEnter;
            _measureArcItem.Enabled = _measure.CanMeasureArc;
            _minusDistanceItem.Enabled = _measure.MinusState.CanEnter;             
            _switchMeasureDirectionItem.Enabled = _measure.AlignLineState.IsCurrent;
        }

        protected virtual void ShowAlignOption()
        {
            var builder = new AlignOptionDialogBuilder(Host.Activity, true);
            builder.SetPositiveButton(R.String.ok, (s, e) => InitializeAlignRules());
            builder.Show();
        }

        protected virtual void SwitchStartPoint()
        {
            if (_measure.Points.Count <= 1)
                return;

            _measure.IsReversed = !_measure.IsReversed;
            RefreshToolView();
            UpdateBarItems();
        }

        protected virtual void InitializeAlignRules()
        {
            UpdateBarItems();
            var options = AlignOption;

            // Copies each saved option onto its rule; _midPointRule's Enable is not set here.
            _p2pRule.Enable = options.AutoClose;
            _orthoRule.Enable = options.Ortho;
            _cornerRule.Enable = options.Corner;
            _horzVert45Rule.Enable = options.HorzVert45;
            _snapToCornerRule.Enable = options.RoomCorner;
            _snapToLineRule.Enable = options.RoomSide;
        }

        protected virtual void ConfigAlignArgs()
        {
            var lastPoint = _measure.GetLastPoint();
            var lastButOnePoint = _measure.GetLastButOnePoint();
            var firstPoint = _measure.GetFirstPoint();
            _horzVert45Rule.ReferencePoint = lastPoint;

            // If either of the last two points is a key in ArcDictionary, the ortho rule gets no
            // reference segment.
            if ((lastPoint != null && _measure.ArcDictionary.ContainsKey(lastPoint.Value)) ||
                (lastButOnePoint != null && _measure.ArcDictionary.ContainsKey(lastButOnePoint.Value)))
            {
                _orthoRule.P1 = null;
                _orthoRule.P2 = null;
            }
            else
            {
                _orthoRule.P1 = lastButOnePoint;
                _orthoRule.P2 = lastPoint;
            }

            // The auto-close rule uses 48 device units converted to logical units as its Length.
            _p2pRule.Length = Coordinate.DeviceToLogical(48);

            // Closing is only offered with three or more points. For example, with points A, B, C
            // the reference is A; with two points it is null.
            if (_measure.Points.Count > 2)
            {
                _p2pRule.ReferencePoint = firstPoint;
            }
            else
            {
                _p2pRule.ReferencePoint = null;
            }

            _cornerRule.Points = _measure.GetAligningPointsForCornerRule();
        }

        protected virtual void ClearMeasure()
        {
            _measure.Clear();
        }

        protected virtual Point2d Align(Point2d point)
        {
            // Rule arguments are rebuilt from the current points before every alignment.
            ConfigAlignArgs();

            return _alignRule.Align(point);
        }


        protected virtual void Locate()
        {
            _measure.CurrentLocateState.Locate(CommandContainer);
        }
        
        protected override void CommandCommitted()
        {
            base.CommandCommitted();

            _triangleItem.IsSelected = false;
            _minusDistanceItem.IsSelected = false;
        }


        public override void InputLength(double length)
        {
            if (_measure.CurrentResizeState != null)
            {
                // An invalid length leaves the shape unchanged and shows the validation message as
                // a toast.
                var result = _measure.CurrentResizeState.ValidateLength(length);
                if (result.IsValid)
                    _measure.CurrentResizeState.Resize(CommandContainer, length);
                else
                {
                    Toast.MakeText(Host.Activity, result.Message, ToastLength.Short).Show();
                }
            }
        }

        public override void Tap(Gartatec.Droid.Gestures.TapGestureRecognizer gestureRecognizer)
        {
            // Taps only matter while a resize state exists; the view refreshes only if that state
            // reports a change.
            if(_measure.CurrentResizeState!=null)
            {
                var point = gestureRecognizer.GetLocation(0).ToPoint2d();
                if (_measure.CurrentResizeState.Tap(point,Coordinate))
                    RefreshToolView();
            }          
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // During the drag, CurrentPoint follows the aligned finger position. On release a
            // valid point is committed, and an invalid one is discarded.
            if (!gestureRecognizer.IsDone)
            {
                var point = GetScreenPoint(gestureRecognizer);
                var logicalPoint = DeviceToLogical(point);
                _measure.CurrentPoint = Align(logicalPoint);
                RefreshToolView();
            }
            else
            {
                if (_measure.IsCurrentPointValid)
                {
                    // The line snapped by SnapToLineRule, if any, is handed to AlignLineState
                    // before the point is located.
                    _measure.AlignLineState.Enter(CommandContainer, _snapToLineRule.AlignedLine, _measure.CurrentPoint);

                    // If the point-to-point rule snapped, the polygon is closed and the tool
                    // finishes instead of adding a point.
                    if (_p2pRule.IsAligned)
                        DoneTool();
                    else
                        Locate();
                }
                else
                {
                    _measure.CurrentPoint = null;
                    RefreshToolView();
                }
            }


            // Rule state is reset after every pan event, both mid-drag and at release.
            _alignRule.Reset();
        }

        protected virtual void MeasureArc()
        {
            if(_measure.CanMeasureArc)
            {
                // Both sub-modes are cleared, then AddArcTool is pushed with the measurer and the
                // current undo/redo items as arguments.
                _minusDistanceItem.IsSelected = false;
                _triangleItem.IsSelected = false;
                Push(typeof(AddArcTool), _measure, _undoButton, _redoButton);
                RefreshToolView();
            }       
        }

        public override void DoneTool()
        {
            // Ends the action mode instead of returning to the select tool as DiscreteTool does.
            DiscreteHost.FinishActionMode();
        }

        protected Point2d GetScreenPoint(GestureRecognizer gestureRecognizer)
        {
            var toolType = gestureRecognizer.MotionEvent.GetToolType(0);

            // For finger input the location is offset by -96 on both axes; other tool types such
            // as a stylus use the unshifted location.
            var fingerOffset = toolType == MotionEventToolType.Finger ?
                -96 : 0;

            var location = gestureRecognizer.MotionEvent.GetOffsetLocation(fingerOffset, fingerOffset);
            return location;
        }
    }
}
