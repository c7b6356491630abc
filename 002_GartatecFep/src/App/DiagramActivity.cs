/*
 * Hosts the diagram editing screen: the drawing, a tool view layered over it, and a swappable bar
 * at the bottom. A tap sets the model selection and the ToolView's tapped shape. ToolView then
 * reports the change to OnTapShapeChanged, which shows either a multi-selection panel or the
 * single-shape detail path; the Show*Actions overrides fill the shape-actions panel with
 * callbacks. ToolTypeChanged switches the bottom bar between the main toolbar and a discrete
 * tool's option bar, and AddViewAboveRule/RemoveViewAboveRule keep the model and tool views
 * anchored above whichever bar is attached. The activity is also the action-mode callback and
 * forwards its events to the current DiscreteTool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Fep.App.Phone.ShapeActions;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.Fep.Widget;
using Gartatec.Utilities;
using ActionMode = AndroidX.AppCompat.View.ActionMode;
using Point2d = Gartatec.GeometryLib.Point2d;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Gartatec.Fep.App
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public partial class DiagramActivity : BaseDiagramActivity, ActionMode.ICallback
    {
        /// <summary>
        /// Added to or removed from _viewContainer as tools change; a null Parent is how
        /// ToolTypeChanged tells that it is not showing.
        /// </summary>
        private DiagramToolBar _toolBar;
        private RelativeLayout _viewContainer;
        private ToolView _toolView;
        /// <summary>
        /// The overflow button inside the options menu's action view; it stays null until InitMenu
        /// runs, and the more and help popups anchor to it.
        /// </summary>
        private MenuView _moreItem;
        /// <summary>
        /// Set only through SelectPlanRegion; when non-null, the room panel's products action uses
        /// it instead of the room.
        /// </summary>
        protected IPlanRegion _planRegion;

        public override ToolView ToolView => _toolView;

        protected override int LayoutId => Resource.Layout.activity_diagram;

        public override int ContainerId => Resource.Id.view_container;

        public override string ActivityTitle => DiagramTitle();

        /// <summary>
        /// A tool of 0 is stored when no tool is given; both extras use key constants from the base
        /// class.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId, int tool = 0)
        {
            return new Intent(context, typeof(DiagramActivity))
                .PutExtra(PROJECT_ID_KEY, projectId)
                .PutExtra(TOOL_KEY, tool);
        }

        public override void StartActionMode()
        {
            ToolActionMode = StartSupportActionMode(this);
        }

        public override void FinishActionMode()
        {
            // The null-conditional call lets FinishActionMode run when no mode is active; clearing
            // the field afterwards prevents a later Finish on a mode that is already gone.
            ToolActionMode?.Finish();
            ToolActionMode = null;
        }

        public override void HighLightRollCut(ICut cut)
        {
        }

        public void SelectPlanRegion(IPlanRegion planRegion)
        {
            _planRegion = planRegion;
        }

        /// <summary>
        /// Any previous selection is dropped first, so a tap leaves at most one selected shape; a
        /// null shape clears both the selection and the tool view's tapped shape.
        /// </summary>
        public override void TapShape(IShape shape, Point2d point)
        {
            ModelContext.SelectedLayer.Clear();
            _toolView.TapShape = shape;
            if (shape != null)
            {
                ModelContext.SelectedLayer.Select(shape);
            }
        }

        /// <summary>
        /// Builds a context popup at the press point. On a shape it offers cut, copy and delete; on
        /// empty space it offers select all, plus paste when the clipboard is not empty.
        /// </summary>
        public override void LongPressShape(IShape shape, Point2d point)
        {
            var popupWindow = new MenuPopupWindow(this);
            if (shape != null)
            {
                // Normalizes the pressed part to the shape the commands should act on. A stair
                // unit becomes its stairway. A floor line, a wall, or an Extended shape that is a
                // plan region becomes its parent room.
                switch (shape.ShapeType)
                {
                    case ShapeType.StairUnit:
                        shape = shape.Parent;
                        break;
                    case ShapeType.FloorLine:
                    case ShapeType.Wall:
                    case ShapeType.Extended when shape is IPlanRegion:
                        shape = Shape.GetParentShape<IRoom>(shape);
                        break;
                }
                // Plan lines of any shape type are also redirected to their parent room.
                if (shape is IPlanLine)
                {
                    shape = Shape.GetParentShape<IRoom>(shape);
                }
                // The selection is replaced only when the target is not already selected, so a
                // long press on one member of a multi-selection keeps the whole group for cut,
                // copy or delete. If normalization gave null, the selection is left as it was.
                if (shape != null && !ModelContext.SelectedLayer.Selection.Contains(shape))
                {
                    ModelContext.SelectedLayer.Clear();
                    ModelContext.SelectedLayer.Select(shape);
                }
                popupWindow.AddMenuItem(GetString(Resource.String.cut), () =>
                {
                    ModelContext.Copy();
                    ModelContext.Delete();
                });
                popupWindow.AddMenuItem(GetString(Resource.String.copy), () =>
                {
                    ModelContext.Copy();
                });
                popupWindow.AddMenuItem(GetString(Resource.String.delete), () =>
                {
                    ModelContext.Delete();
                });
            }
            else
            {
                popupWindow.AddMenuItem(GetString(Resource.String.select_all), () =>
                {
                    ModelContext.SelectAll();
                    // After select all, the tapped shape becomes the first selected room whose
                    // bounds' center lies inside the tool view, or null when no room qualifies;
                    // all three views are then redrawn.
                    ToolView.TapShape = ModelContext.SelectedLayer.Selection.FirstOrDefault(s => s is IRoom && ShapeInToolView(s));
                    DrawingView.Invalidate();
                    ModelView.Invalidate();
                    ToolView.Invalidate();
                });
                if (!ClipContainer.IsEmpty)
                {
                    popupWindow.AddMenuItem(GetString(Resource.String.paste), () =>
                    {
                        ModelContext.Paste(point);
                    });
                }
            }
            popupWindow.ShowAtLocation(ModelView, GravityFlags.Top | GravityFlags.Left, (int)point.X, (int)point.Y);
        }

        /// <summary>
        /// Four cases. With no discrete tool, the option bar is removed if attached and the toolbar
        /// is added if detached. A discrete tool with the option bar detached hides the toolbar and
        /// shows the option bar only when the tool has items, so a tool without items shows neither
        /// bar. With the option bar already attached, its items are replaced, or the bar is removed
        /// when the new tool has none; the toolbar stays hidden in that case.
        /// </summary>
        protected override void ToolTypeChanged()
        {
            var discreteTool = ToolManager.GetCurrentDiscreteTool();
            if (discreteTool == null)
            {
                if (_optionBar.Parent != null)
                {
                    HideOptionBar();
                }
                if (_toolBar.Parent == null)
                {
                    ShowToolBar();
                }
            }
            else if (_optionBar.Parent == null)
            {
                HideToolBar();
                if (discreteTool.OptionBarItems != null)
                {
                    ShowOptionBar(discreteTool.OptionBarItems);
                }
            }
            else if (discreteTool.OptionBarItems != null)
            {
                _optionBar.SetItems(discreteTool.OptionBarItems);
            }
            else
            {
                HideOptionBar();
            }
        }

        /// <summary>
        /// Order matters here. _viewContainer must be found before InitializeToolbar and
        /// InitializeOptionBar, which use its Context. Both bars must exist before ShowToolBar adds
        /// the toolbar, and _toolView must be assigned before ShowToolBar changes its layout
        /// parameters.
        /// </summary>
        protected override void InitializeViews()
        {
            base.InitializeViews();
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            _viewContainer = FindViewById<RelativeLayout>(Resource.Id.view_container);
            var shapeActionsContainer = FindViewById<FrameLayout>(Resource.Id.shape_actions_container);
            _shapeActionsContainerLayout = new ShapeActionsContainerLayout(this)
            {
                OnLayoutClosed = () => _toolView.UnSelectTapShape()
            };
            shapeActionsContainer.AddView(_shapeActionsContainerLayout);
            _toolView = FindViewById<ToolView>(Resource.Id.tool_view);
            _toolView.ToolManager = ToolManager;
            BleConnectionView = FindViewById<BleConnectionView>(Resource.Id.device_connection_view);
            BleConnectionView.Click += (s, e) => StartBleActivity();
            // This hook connects taps in the tool view to the shape-actions panel through
            // OnTapShapeChanged.
            _toolView.OnTapShapeChanged = OnTapShapeChanged;
            InitializeToolbar();
            InitializeOptionBar();
            ShowToolBar();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Cancelled or failed results are dropped before the request code is examined, so none
            // of the handlers below sees them.
            if (resultCode != Result.Ok)
            {
                return;
            }
            switch ((RequestCode)requestCode)
            {
                case RequestCode.ImportImage:
                    ImportImage(PhotoActivity.GetImageCachePathFromData(data));
                    break;
                case RequestCode.Tango:
                    MeasurementFromTango(data);
                    break;
                case RequestCode.ProjectSetting:
                    UpdateTitle();
                    break;
                case RequestCode.ProjectInfo:
                    SaveProjectInfoAsync(data);
                    break;
                case RequestCode.LegendSelect:
                    // The label chosen in the legend screen becomes the argument of AddLegendTool.
                    var label = LegendSelectActivity.GetResultLabel(data);
                    SelectTool(typeof(AddLegendTool), label);
                    break;
            }
        }

        protected override void OnDestroy()
        {
            // Owned resources are released before base.OnDestroy: the handler, then the model
            // attachment, then cached draw-image bitmaps.
            _handler.Dispose();
            DetachModel();
            DrawImageManager.RecycleBitmap();
            base.OnDestroy();
        }

        public override void OnSupportActionModeFinished(ActionMode mode)
        {
            base.OnSupportActionModeFinished(mode);
            // Ending the action mode finishes the current discrete tool. The undo and redo buttons
            // are refreshed only when no tool is pushed on top of the stack.
            var discreteTool = ToolManager.CurrentTool as DiscreteTool;
            if (discreteTool != null)
            {
                discreteTool.Finish();
            }
            if (!ToolManager.IsToolPushed)
            {
                UpdateUndoRedoItem();
            }
        }

        protected override void RegisterModelEvents()
        {
            base.RegisterModelEvents();
            // Paired with the unsubscribe in UnregisterModelEvents so the handler does not stay
            // attached to the model; each estimate change just redraws the tool view.
            this.FepModel.EstimateResultChanged += EstimateResultChanged;
        }

        protected override void UnregisterModelEvents()
        {
            base.UnregisterModelEvents();
            this.FepModel.EstimateResultChanged -= EstimateResultChanged;
        }

        private void EstimateResultChanged(object sender, EventArgs e)
        {
            ToolView.Invalidate();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            InitMenu(menu);
            return true;
        }

        /// <summary>
        /// The undo, redo and more entries use custom action views, so clicks are wired to those
        /// views. _undoItem and _redoItem are kept so UpdateUndoRedoItem can update the buttons
        /// later.
        /// </summary>
        private void InitMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_diagram, menu);

            var undoMenuItem = menu.FindItem(Resource.Id.action_undo);
            _undoItem = undoMenuItem.ActionView.FindViewById<MenuView>(Resource.Id.undo_view);
            undoMenuItem.ActionView.Click += (s, e) =>
            {
                // CanUndo is checked first, so a tap with nothing to undo neither logs nor calls
                // Undo; redo below follows the same pattern.
                if (this.FepModel.CommandMgr.CanUndo)
                {
                    this.LogClickEvent("undo_menu");
                    this.FepModel.CommandMgr.Undo();
                }
            };

            var redoMenuItem = menu.FindItem(Resource.Id.action_redo);
            _redoItem = redoMenuItem.ActionView.FindViewById<MenuView>(Resource.Id.redo_view);
            redoMenuItem.ActionView.Click += (s, e) =>
            {
                if (this.FepModel.CommandMgr.CanRedo)
                {
                    this.LogClickEvent("redo_menu");
                    this.FepModel.CommandMgr.Redo();
                }
            };

            var moreMenuItem = menu.FindItem(Resource.Id.action_more);
            _moreItem = moreMenuItem.ActionView.FindViewById<MenuView>(Resource.Id.more_view);
            moreMenuItem.ActionView.Click += MoreButtonClick;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // Undo and redo are refreshed every time the menu is prepared, so the buttons match
            // the command manager's current state.
            UpdateUndoRedoItem();
            return base.OnPrepareOptionsMenu(menu);
        }

        private void InitializeOptionBar()
        {
            // A generated id is needed because ShowOptionBar uses _optionBar.Id as the Above
            // anchor.
            _optionBar = new OptionBar(_viewContainer.Context)
            {
                Id = View.GenerateViewId()
            };
            _optionBar.SetBackgroundResource(Resource.Color.option_bar_background);
        }

        /// <summary>
        /// The toolbar is pinned to the bottom. The model and tool views go above it with a
        /// negative margin of 15 dp converted to pixels, so their bottom edges extend 15 dp down
        /// over the toolbar's top edge. On a device where 15 dp is 45 px, the margin is -45.
        /// </summary>
        private void ShowToolBar()
        {
            var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentBottom, RelativeLayout.True);
            _viewContainer.AddView(_toolBar, layoutParams);
            AddViewAboveRule(_toolBar.Id, -DeviceUtil.Dip2Px(this, 15f));
        }

        private void HideToolBar()
        {
            _viewContainer.RemoveView(_toolBar);
            RemoveViewAboveRule();
        }

        /// <summary>
        /// Unlike the toolbar, the option bar uses a margin of 0, so the views stop exactly at its
        /// top edge; the rule is set before the bar is added, and RelativeLayout resolves it on the
        /// next layout pass.
        /// </summary>
        private void ShowOptionBar(OptionBarItem[] items)
        {
            var layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentBottom, RelativeLayout.True);
            _optionBar.SetItems(items);
            AddViewAboveRule(_optionBar.Id, 0);
            _viewContainer.AddView(_optionBar, layoutParams);
        }

        private void HideOptionBar()
        {
            _viewContainer.RemoveView(_optionBar);
            RemoveViewAboveRule();
        }

        /// <summary>
        /// Both views get the same Above anchor and bottom margin so they stay aligned; the
        /// parameters are assigned back so the views lay out again with the new rule.
        /// </summary>
        private void AddViewAboveRule(int anchor, int margin = 0)
        {
            var modelViewParams = (RelativeLayout.LayoutParams)_modelView.LayoutParameters;
            var toolViewParams = (RelativeLayout.LayoutParams)_toolView.LayoutParameters;
            modelViewParams.AddRule(LayoutRules.Above, anchor);
            modelViewParams.BottomMargin = margin;
            toolViewParams.AddRule(LayoutRules.Above, anchor);
            toolViewParams.BottomMargin = margin;
            _modelView.LayoutParameters = modelViewParams;
            _toolView.LayoutParameters = toolViewParams;
        }

        /// <summary>
        /// Only the Above rule is removed and BottomMargin keeps its last value; the next
        /// AddViewAboveRule call overwrites it.
        /// </summary>
        private void RemoveViewAboveRule()
        {
            var modelViewParams = (RelativeLayout.LayoutParams)_modelView.LayoutParameters;
            var toolViewParams = (RelativeLayout.LayoutParams)_toolView.LayoutParameters;
            modelViewParams.RemoveRule(LayoutRules.Above);
            toolViewParams.RemoveRule(LayoutRules.Above);
            _modelView.LayoutParameters = modelViewParams;
            _toolView.LayoutParameters = toolViewParams;
        }

        /// <summary>
        /// Action-mode item clicks go to the current DiscreteTool; without one they report as not
        /// handled.
        /// </summary>
        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            var discreteTool = ToolManager.CurrentTool as DiscreteTool;
            return discreteTool != null && discreteTool.OnActionItemClicked(mode, item);
        }

        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            // Creation always succeeds; the menu is filled in OnPrepareActionMode through the
            // tool's OnCreateActionMode.
            return true;
        }

        public void OnDestroyActionMode(ActionMode mode)
        {
            (ToolManager.CurrentTool as DiscreteTool)?.OnDestroyActionMode(mode);
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            var discreteTool = ToolManager.CurrentTool as DiscreteTool;
            // Without a current DiscreteTool this returns false, and the action mode gets no tool
            // items.
            return discreteTool != null && discreteTool.OnCreateActionMode(mode, menu);
        }

        /// <summary>
        /// Converts the shape bounds' center from logical to device coordinates and checks it
        /// strictly against the tool view's edges. With Left 0 and Right 1080, a center at x = 1080
        /// counts as outside.
        /// </summary>
        private bool ShapeInToolView(IShape shape)
        {
            var center = Coordinate.LogicalToDevice(shape.GetBounds(Coordinate).Center);
            return center.X > ToolView.Left && center.X < ToolView.Right
                && center.Y > ToolView.Top && center.Y < ToolView.Bottom;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // After a rotation the panel is rebuilt 200 ms later. Passing null first empties it,
            // so the following call with the same shape no longer finds it showing and builds a
            // fresh layout.
            if (_toolView.TapShape != null)
            {
                _shapeActionsContainerLayout.PostDelayed(() =>
                {
                    OnTapShapeChanged(null);
                    OnTapShapeChanged(_toolView.TapShape);
                }, 200);
            }
        }

        /// <summary>
        /// A null shape empties the panel. With two or more selected shapes the multi-shape panel
        /// is shown; for example, select all on five rooms gives five. Otherwise the single-shape
        /// detail path runs. In both cases nothing is rebuilt when the panel already shows that
        /// selection or shape.
        /// </summary>
        private void OnTapShapeChanged(IShape shape)
        {
            if (shape == null)
            {
                _shapeActionsContainerLayout.SetShapeActionsContent(null);
                return;
            }
            IList<IShape> selection = ModelContext.SelectedLayer.Selection;
            if (selection.Count >= 2)
            {
                if (!_shapeActionsContainerLayout.ShowingCurrentShapeActions(selection))
                {
                    MultipleShapesSelect();
                }
            }
            else if (!_shapeActionsContainerLayout.ShowingCurrentShapeActions(shape))
            {
                ShowShapeDetailDialog(shape);
            }
        }

        /// <summary>
        /// Each callback acts on the current selection and then clears the tapped shape; for
        /// clearing photos, the tap is cleared before the confirmation is asked.
        /// </summary>
        protected override void MultipleShapesSelect()
        {
            this.LogClickEvent("multiple_shapes_info");
            var multiShapeActionsLayout = new MultiShapeActionsLayout(this, ModelContext.SelectedLayer.Selection)
            {
                MergeRoomClicked = l =>
                {
                    MergeRooms(l);
                    ToolView.UnSelectTapShape();
                },
                SetPatternPositionClicked = l =>
                {
                    SetPatternPosition(l);
                    ToolView.UnSelectTapShape();
                },
                ActivateClicked = (l, active) =>
                {
                    ActivateShape(l, active);
                    ToolView.UnSelectTapShape();
                },
                CopyClicked = l =>
                {
                    CopyShapes();
                    ToolView.UnSelectTapShape();
                },
                CutClicked = l =>
                {
                    CutShapes();
                    ToolView.UnSelectTapShape();
                },
                ClearPhotosClicked = l =>
                {
                    ToolView.UnSelectTapShape();
                    ConfirmToClearPhotos();
                },
                DeleteClicked = l =>
                {
                    DeleteShapes();
                    ToolView.UnSelectTapShape();
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(multiShapeActionsLayout);
        }

        /// <summary>
        /// Most room actions clear the tapped shape after running. Delete and floor condition do
        /// not, and save as template uses the shape passed to this method rather than the
        /// callback's argument.
        /// </summary>
        protected override void ShowRoomActions(IShape shape)
        {
            var roomActionsLayout = new RoomActionsLayout(this, shape)
            {
                DetailsClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_details_button");
                    TapRoomDetailsItem(s);
                    ToolView.UnSelectTapShape();
                },
                EditClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_edit_button");
                    TapRoomEditItem(s);
                    ToolView.UnSelectTapShape();
                },
                PhotosClicked = r =>
                {
                    this.LogClickEvent("shape_actions_room_photo_button");
                    PhotosActivity.StartShapePhoto(this, r);
                    ToolView.UnSelectTapShape();
                },
                ProductsClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_products_button");
                    IShape productShape = _planRegion;
                    // A plan region chosen through SelectPlanRegion wins over the tapped room when
                    // products are opened.
                    TapProductItem(productShape ?? s);
                    ToolView.UnSelectTapShape();
                },
                ResetLayoutDirectionClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_reset_layout_direction_button");
                    // The layout direction reset runs through ShapeHelper.Commit on the room's own
                    // model.
                    Gartatec.Fep.FepModel.ShapeHelper.Commit<IModel, IRoom>(s.Model, s, (m, r) => RoomHelper.ResetLayoutDirection(r), true);
                    ToolView.UnSelectTapShape();
                },
                SetLayoutDirectionClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_set_layout_direction_button");
                    SetLayoutDirection();
                    ToolView.UnSelectTapShape();
                },
                SetPatternPositionClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_set_pattern_position_button");
                    SetPatternPosition(s);
                    ToolView.UnSelectTapShape();
                },
                RotateClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_rotate_button");
                    RotateShape(s);
                    ToolView.UnSelectTapShape();
                },
                DeactivateClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_activate_button");
                    ToggleShapeActive(s);
                    ToolView.UnSelectTapShape();
                },
                DeleteClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_delete_button");
                    DiagramViewModel.DeleteShape(s);
                },
                ClearPhotosClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_clear_photos_button");
                    ToolView.UnSelectTapShape();
                    ConfirmToClearPhotos();
                },
                SaveAsTemplateClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_save_as_template_button");
                    ShowSaveAsTemplateDialog(shape);
                    ToolView.UnSelectTapShape();
                },
                FloorConditionClicked = s =>
                {
                    this.LogClickEvent("shape_actions_room_floor_condition");
                    ShowFloorCondition(s);
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(roomActionsLayout);
        }

        protected override void ShowElevationActions(IShape shape)
        {
            var elevationActionsLayout = new ElevationActionsLayout(this, shape)
            {
                DetailsClicked = s =>
                {
                    this.LogClickEvent("shape_actions_elevation_details_button");
                    TapElevationDetailsItem(s);
                    ToolView.UnSelectTapShape();
                },
                ResizeByDragClicked = s =>
                {
                    this.LogClickEvent("shape_actions_elevation_resize_by_drag_button");
                    ResizeElevation(s);
                    ToolView.UnSelectTapShape();
                },
                RotateClicked = s =>
                {
                    this.LogClickEvent("shape_actions_elevation_rotate_button");
                    RotateShape(s);
                    ToolView.UnSelectTapShape();
                },
                SaveAsTemplateClicked = s =>
                {
                    this.LogClickEvent("shape_actions_elevation_save_as_template_button");
                    ShowSaveAsTemplateDialog(shape);
                    ToolView.UnSelectTapShape();
                },
                DeleteClicked = s =>
                {
                    this.LogClickEvent("shape_actions_elevation_delete_button");
                    DiagramViewModel.DeleteShape(s);
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(elevationActionsLayout);
        }

        protected override void ShowOpeningActions(IShape shape)
        {
            var openingActionsLayout = new OpeningActionsLayout(this, shape)
            {
                DetailsClicked = s =>
                {
                    this.LogClickEvent("shape_actions_opening_details_button");
                    StartOpeningDetailActivity(s);
                    ToolView.UnSelectTapShape();
                },
                DeleteClicked = s =>
                {
                    this.LogClickEvent("shape_actions_opening_delete_button");
                    DiagramViewModel.DeleteShape(s);
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(openingActionsLayout);
        }

        /// <summary>
        /// Callbacks receive the stairway and the tapped stair unit. Details and products work on
        /// the unit, while photos, rotate, activate, save as template and delete work on the whole
        /// stairway.
        /// </summary>
        protected override void ShowStairWayActions(IStairUnit shape)
        {
            var stairActionsLayout = new StairActionsLayout(this, shape)
            {
                DetailsClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_details_button");
                    TapStairDetailsItem(su);
                    ToolView.UnSelectTapShape();
                },
                PhotosClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_photos_button");
                    PhotosActivity.StartShapePhoto(this, sw);
                    ToolView.UnSelectTapShape();
                },
                ProductsClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_products_button");
                    TapProductItem(su);
                    ToolView.UnSelectTapShape();
                },
                StringerClicked = (v, sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_stringer_button");
                    // The pressed view is passed on as the popup anchor; the tapped shape is kept
                    // until a stringer is picked.
                    ShowStringerPopupWindow(v, sw);
                },
                RotateClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_rotate_button");
                    RotateShape(sw);
                    ToolView.UnSelectTapShape();
                },
                DeactivateClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_activate_button");
                    ToggleShapeActive(sw);
                    ToolView.UnSelectTapShape();
                },
                SaveAsTemplateClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_save_as_template_button");
                    SaveStairAsTemplate(sw);
                },
                DeleteClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_actions_stair_delete_button");
                    DiagramViewModel.DeleteShape(sw);
                },
                ClearPhotosClicked = (sw, su) =>
                {
                    this.LogClickEvent("shape_action_stair_clear_photo_button");
                    ConfirmToClearPhotos();
                    ToolView.UnSelectTapShape();
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(stairActionsLayout);
        }

        /// <summary>
        /// Neither dimension action clears the tapped shape.
        /// </summary>
        protected override void ShowDimensionActions(IShape shape)
        {
            var dimensionActionsLayout = new DimensionActionsLayout(this, shape)
            {
                RotateClicked = s =>
                {
                    this.LogClickEvent("shape_actions_dimension_rotate_button");
                    RotateShape(s);
                },
                DeleteClicked = s =>
                {
                    this.LogClickEvent("shape_actions_dimension_delete_button");
                    DiagramViewModel.DeleteShape(s);
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(dimensionActionsLayout);
        }

        protected override void ShowNoteActions(IShape shape)
        {
            var noteActionsLayout = new NoteActionsLayout(this, shape)
            {
                DetailsClicked = s =>
                {
                    this.LogClickEvent("shape_actions_note_details_button");
                    StartNoteDetailsActivity(s);
                    ToolView.UnSelectTapShape();
                },
                DeleteClicked = s =>
                {
                    this.LogClickEvent("shape_actions_note_delete_button");
                    DiagramViewModel.DeleteShape(s);
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(noteActionsLayout);
        }

        protected override void ShowHandWritingActions(IShape shape)
        {
            var handwritingActionsLayout = new HandwritingActionsLayout(this, shape)
            {
                DeleteClicked = s =>
                {
                    this.LogClickEvent("shape_actions_handwriting_delete_button");
                    DiagramViewModel.DeleteShape(s);
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(handwritingActionsLayout);
        }

        protected override void ShowDrawImageActions(IShape shape)
        {
            // Any alpha other than 1 counts as underlay mode, the same test ToggleUnderlay uses to
            // switch.
            var isUnderlay = _modelView.Alpha != 1f;
            var drawImageActionsLayout = new DrawImageActionsLayout(this, shape, isUnderlay)
            {
                UnderlayClicked = s =>
                {
                    this.LogClickEvent("shape_actions_draw_image_underlay_button");
                    ToggleUnderlay(s);
                    ToolView.UnSelectTapShape();
                },
                DeleteClicked = s =>
                {
                    this.LogClickEvent("shape_actions_draw_image_delete_button");
                    DiagramViewModel.DeleteShape(s);
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(drawImageActionsLayout);
        }

        protected override void ShowWallActions(IShape shape)
        {
            // The shape must be an IFloorLine; the panel is built for its wall, not for the floor
            // line itself.
            var wallActionsLayout = new WallActionsLayout(this, (shape as IFloorLine).Wall)
            {
                DetailsClicked = s =>
                {
                    this.LogClickEvent("shape_actions_wall_details_button");
                    TapWallDetailsItem(s);
                    ToolView.UnSelectTapShape();
                }
            };
            _shapeActionsContainerLayout.SetShapeActionsContent(wallActionsLayout);
        }
    }
}
