/*
 * Runs the tablet diagram editor: a toolbar of popup menus, a sliding sidebar of tabbed fragments,
 * a cut-sheet panel with sheet and list tabs, and an option bar that takes the place of the
 * sidebar and cut sheet while a discrete tool with option items is active. Taps and long presses
 * reach TapShape and LongPressShape, which change the selected layer's selection and the tool
 * view's tap shape. TapShape also looks up the area assignment under the point, which picks the
 * current product and its roll estimate result. That result is held in DiagramViewModel, is set
 * from model events, and is cleared when the estimate area no longer contains it. Sidebar and
 * cut-sheet fragments are created the first time their tab is chosen, then hidden or shown inside
 * one fragment transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Animation;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Newtonsoft.Json;
using AndroidX.AppCompat.Widget;
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Droid;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Dialogs.Tool;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.Fep.Widget;
using Gartatec.GeometryLib;
using Gartatec.M2CloudClient;
using Gartatec.Production;
using Gartatec.Utilities;
using Gartatec.Revertible;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;


namespace Gartatec.Fep.App
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so rotation does not recreate
    /// the activity and OnConfigurationChanged must resize the container itself. AdjustPan pans the
    /// window when the soft keyboard opens instead of resizing it.
    /// </summary>
    [Activity(Theme = "@style/ToolBarTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize
        , WindowSoftInputMode = SoftInput.AdjustPan
    )]
    public class PadDiagramActivity : BaseDiagramActivity, AndroidX.AppCompat.View.ActionMode.ICallback
    {
        /// <summary>
        /// The tool overlay returned by the ToolView override. Its TapShape is the shape that the
        /// info button, the long-press menu and the detail dialogs act on.
        /// </summary>
        private Views.PadToolView _toolView;
        private TextView _diagramName;
        /// <summary>
        /// Holds the model view and the tool view. Its width is pinned to the screen width, it
        /// slides when the sidebar toggles, and the option bar is added to it at the bottom.
        /// </summary>
        private RelativeLayout _viewContainer;

        /// <summary>
        /// Set only in CreateSideBarFragment when a tab is first chosen. They stay null until then,
        /// which is why most callers check for null.
        /// </summary>
        private WidgetsContainerFragment _widgetsContainerFragment;
        private ProductsContainerFragment _productsContainerFragment;
        private AssignmentContainerFragment _assignmentContainerFragment;

        /// <summary>
        /// Created in SwitchCutSheetFragment on first use of tab 0 and tab 1. Once both exist they
        /// are hidden and shown rather than replaced.
        /// </summary>
        private CutSheetFragment _cutSheetFragment;
        private CutListFragment _cutListFragment;
        private CutSheetLayout _cutSheetLayout;

        /// <summary>
        /// The tab ids are the radio buttons' own view ids, so the RadioGroup's CheckedId serves
        /// both as the key into _sidebarFragmentArray and as the switch value in
        /// CreateSideBarFragment.
        /// </summary>
        private const int WIDGETS_TAB_ID = Resource.Id.widgets;
        private const int PRODUCTS_TAB_ID = Resource.Id.products;
        private const int ASSIGNMENT_TAB_ID = Resource.Id.assignment;
        private const int PATTERN_TAB_ID = Resource.Id.patterns;

        /// <summary>
        /// Maps a checked radio id to its fragment. Entries are appended and never removed, so each
        /// tab gets one fragment for the life of the activity.
        /// </summary>
        private SparseArray<AndroidX.Fragment.App.Fragment> _sidebarFragmentArray;

        private View _sidebar;
        private ImageView _sideBarButton;
        private RadioGroup _sidebarGroup;
        private RadioButton _widgetButton;
        private RadioButton _productButton;
        private RadioButton _assignmentButton;
        private RadioButton _patternButton;

        /// <summary>
        /// Records the open or closed choice made through ToggleSideBar. ToolTypeChanged reads it
        /// before restoring the sidebar after a tool, OffsetBySideBar reads it to shift popup
        /// coordinates, and hiding the panels for a tool leaves it unchanged.
        /// </summary>
        bool _sidebarIsOpen = true;

        public override ToolView ToolView { get { return _toolView; } }
        public override int ContainerId { get { return Resource.Id.container_main; } }
        protected override int LayoutId => Resource.Layout.diagram_pad;

        /// <summary>
        /// Builds the launch intent with the project id and a tool value under TOOL_KEY; the tool
        /// defaults to 0.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId, int tool = 0)
        {
            return new Intent(context, typeof(PadDiagramActivity))
                .PutExtra(PROJECT_ID_KEY, projectId)
                .PutExtra(TOOL_KEY, tool);
        }

        /// <summary>
        /// Passes this activity as the callback, so the ICallback methods below forward menu
        /// handling to the current discrete tool. The returned mode is kept so FinishActionMode can
        /// end it.
        /// </summary>
        public override void StartActionMode()
        {
            ToolActionMode = StartSupportActionMode(this);
        }

        /// <summary>
        /// Uses a null-conditional call and then clears the field, so calling this when no mode is
        /// running, or calling it twice, does nothing.
        /// </summary>
        public override void FinishActionMode()
        {
            ToolActionMode?.Finish();
            ToolActionMode = null;
        }

        public override void HighLightRollCut(ICut cut)
        {
            // Has no effect until cut-sheet tab 0 has been shown once and the fragment exists.
            _cutSheetFragment?.HighLightRollCut(cut);
        }

        /// <summary>
        /// Each tap first runs SelectPlanRegion, which may change the current product and roll
        /// result, and only then handles either the info button or a plain selection.
        /// </summary>
        public override void TapShape(Model.IShape shape, Point2d point)
        {
            SelectPlanRegion(shape, point);

            // When the tap lands on the tool view's info button, the earlier tap shape is kept.
            // With two or more selected shapes the first one becomes the tap shape and the
            // multi-shape dialog opens. Otherwise the selection is reset to the tap shape and its
            // detail dialog shows, unless there is no tap shape.
            if (_toolView.IsClickInfoButtonBounds(point))
            {
                var layerSelection = ModelContext.SelectedLayer.Selection;
                if (layerSelection.Count >= 2)
                {
                    ToolView.TapShape = layerSelection[0];
                    MultipleShapesSelect();
                }
                else
                {
                    var tapShape = _toolView.TapShape;
                    ModelContext.SelectedLayer.Select(tapShape);
                    if (tapShape == null)
                    {
                        return;
                    }
                    ShowShapeDetailDialog(tapShape);
                }
            }
            else
            {
                // A plain tap clears the selection first, so each tap leaves at most one selected
                // shape. Tapping empty space (shape null) clears both the selection and the tap
                // shape.
                ModelContext.SelectedLayer.Clear();

                if (shape == null)
                {
                    _toolView.TapShape = shape;
                    return;
                }

                if (shape != _toolView.TapShape)
                {
                    _toolView.TapShape = shape;
                }

                ModelContext.SelectedLayer.Select(shape);
            }
        }

        /// <summary>
        /// The dialog acts through ToolManager and ShapeManager on the first selected shape, or
        /// null if nothing is selected. Its callback dismisses the dialog and then asks the user
        /// about clearing photos.
        /// </summary>
        protected override void MultipleShapesSelect()
        {
            this.LogClickEvent("multiple_shapes_info");
            var shape = ModelContext.SelectedLayer.Selection.FirstOrDefault();
            MultipleShapesActionsDialogFragment.Create(this, ToolManager, ShapeManager, shape,
                d =>
                {
                    d.Dismiss();
                    ConfirmToClearPhotos();
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        public override void LongPressShape(Model.IShape shape, Point2d point)
        {
            // The pressed shape is kept as the tap shape. A pressed shape is replaced below by its
            // owner, which is selected unless the selection already holds it, so the Cut, Copy and
            // Delete actions work on that owner.
            ToolView.TapShape = shape;
            // A pressed shape gets Cut, Copy and Delete. Empty space gets Select all, plus Paste
            // when the clipboard holds something.
            var menu = new MenuPopupWindow(this);
            if (shape != null)
            {
                switch (shape.ShapeType)
                {
                    // Case guards are tested in order, so the first case takes plan regions that
                    // are neither stair regions nor on a wall (IsShapeOnWall is null) and uses
                    // their direct parent. Stair regions, plan regions on a wall and wall layer
                    // regions reach the later labels and resolve to the enclosing room.
                    case ShapeType.Extended when shape is IPlanRegion r && !(r is IStairPlanRegion) && r.IsShapeOnWall() == null:
                        shape = shape.Parent;
                        break;
                    case ShapeType.Extended when shape is IStairPlanRegion:
                    case ShapeType.WallLayerRegion:
                    case ShapeType.Extended when shape is IPlanRegion:
                        shape = Shape.GetParentShape<IRoom>(shape);
                        break;
                }

                // Plan lines also resolve to their room. If GetParentShape finds no room, shape
                // becomes null, the selection stays as it was, and the menu items are still added.
                if (shape is IPlanLine)
                {
                    shape = Shape.GetParentShape<IRoom>(shape);
                }

                if (shape != null && !ModelContext.SelectedLayer.Selection.Contains(shape))
                {
                    ToolView.TapShape = shape;
                    ModelContext.SelectedLayer.Clear();
                    ModelContext.SelectedLayer.Select(shape);
                }

                // Cut is Copy followed by Delete on the current selection. TapShape is cleared
                // first so the tool view no longer refers to a shape that is about to be removed.
                menu.AddMenuItem(Resources.GetString(Resource.String.menu_cut), () =>
                {
                    _toolView.TapShape = null;
                    ModelContext.Copy();
                    ModelContext.Delete();
                });
                menu.AddMenuItem(Resources.GetString(Resource.String.menu_copy), () =>
                {
                    ModelContext.Copy();
                });
                menu.AddMenuItem(Resources.GetString(Resource.String.menu_delete), () =>
                {
                    _toolView.TapShape = null;
                    ModelContext.Delete();
                });
            }
            else
            {
                // Every selected shape is highlighted and the first becomes the tap shape. All
                // three views are invalidated so the highlight appears on the drawing, model and
                // tool layers.
                menu.AddMenuItem(Resources.GetString(Resource.String.menu_select_all), () =>
                {
                    ModelContext.SelectAll();
                    var selection = ModelContext.SelectedLayer.Selection;
                    foreach (var s in selection)
                    {
                        ModelContext.SelectedLayer.HighlightShape(s, true);
                    }

                    ToolView.TapShape = selection.FirstOrDefault();

                    DrawingView.Invalidate();
                    ModelView.Invalidate();
                    ToolView.Invalidate();
                });

                if (!ClipContainer.IsEmpty)
                {
                    // The paste position is the long-press point itself; only the popup position
                    // below is shifted by the sidebar.
                    menu.AddMenuItem(Resources.GetString(Resource.String.menu_paste), () =>
                    {
                        ModelContext.Paste(point);
                    });
                }
            }
            // The popup is placed relative to ModelView, and while the sidebar is open x is moved
            // right by the sidebar width. For example, a press at (100, 50) with a 300 px sidebar
            // shows the menu at (400, 50).
            var offsetPoint = OffsetBySideBar(point);
            menu.ShowAtLocation(ModelView, GravityFlags.Left | GravityFlags.Top, (int)offsetPoint.X, (int)offsetPoint.Y);
        }

        /// <summary>
        /// Both observers use this activity as lifecycle owner, so AndroidX LiveData stops calling
        /// them once the activity is destroyed.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();

            // Cut-sheet tab clicks only write CurrentCutSheetTabIndex (see
            // InitializeCutSheetLayout). This observer does the tab highlight and the fragment
            // swap, so every change of the index, from any source, ends in the same switch.
            DiagramViewModel.LdCurrentCutSheetTabIndex.Observe(this, new CustomObserver(ld =>
            {
                _cutSheetLayout.UpdateSelectedTab(DiagramViewModel.CurrentCutSheetTabIndex);
                SwitchCutSheetFragment(DiagramViewModel.CurrentCutSheetTabIndex);
            }));

            // Keeps the cut-sheet menu icon's visibility in step with the view model flag.
            DiagramViewModel.LdCutSheetMenuVisible.Observe(this, new CustomObserver(ld =>
            {
                RefreshCutSheetMenu();
            }));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }


        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // Rotation does not recreate the activity, so the container width pinned in
            // InitializeViews is set again to the new screen width; without this it would keep the
            // old width.
            _viewContainer.LayoutParameters.Width = DeviceUtil.GetScreenWidth(this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Inflates the menu and wires the action views each time the options menu is created.
            InitializeToolBarMenu(menu);
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnDestroy()
        {
            // The model is detached before base teardown, which also removes the handlers added in
            // RegisterModelEvents.
            DetachModel();
            base.OnDestroy();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_diagram_project_settings:
                    this.LogClickEvent("project_setting_menu");
                    StartProjectSettingActivity();
                    break;
                case Resource.Id.menu_diagram_help:
                    // The help and view popups need an anchor view; when opened from the options
                    // item they are anchored to the redo item's view.
                    ShowHelpItem(_redoItem, null);
                    break;
                case Resource.Id.menu_diagram_view:
                    ShowViewItem(_redoItem, null);
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or failed result is ignored for every request code. The request code is
            // cast to RequestCode to choose the handler.
            if (resultCode != Result.Ok)
            {
                return;
            }

            switch ((RequestCode)requestCode)
            {
                case RequestCode.RESULT_ADD_IMAGE:
                    var imagePath = PhotoActivity.GetImageCachePathFromData(data);
                    ImportImage(imagePath);
                    break;

                case RequestCode.RESULT_TANGO_DATA:
                    MeasurementFromTango(data);
                    break;

                case RequestCode.RESULT_ROLL_ESTIMATE_OPTION:
                    OnRollEstimateOption(data);
                    break;

                case RequestCode.RESULT_PRODUCT_UPDATE:
                    // After a product update the visible product and assignment panels are
                    // refreshed, the tap shape is unselected and the title is rebuilt.
                    RefreshProductParameters();
                    _toolView.UnSelectTapShape();
                    UpdateTitle();
                    break;

                case RequestCode.RESULT_PROJECT_SETTING:
                    RefreshProductParameters();
                    break;

                case RequestCode.RESULT_PROJECT_INFO:
                    SaveProjectInfoAsync(data);
                    break;

                case RequestCode.RESULT_LEGEND_SELECT:
                    var label = LegendSelectActivity.GetResultLabel(data);
                    // The label returned by the legend picker is passed on when AddLegendTool is
                    // selected.
                    SelectTool(typeof(AddLegendTool), label);
                    break;
            }
        }

        /// <summary>
        /// The option bar and the sidebar with cut sheet never show together. With no discrete
        /// tool, the bar is removed if attached and the panels come back when they were hidden, the
        /// sidebar only if the user left it open. With a discrete tool and no bar attached, the
        /// panels are hidden and the bar shown if the tool has items, otherwise the panels stay
        /// hidden with no bar. With the bar already attached, its items are swapped, or the panels
        /// return if the new tool has none.
        /// </summary>
        protected override void ToolTypeChanged()
        {
            var discreteTool = ToolManager.GetCurrentDiscreteTool();
            if (discreteTool == null)
            {
                // A non-null Parent is how the code tells that the option bar is attached;
                // ShowOptionBar adds it to the container and HideOptionBar removes it.
                if (_optionBar.Parent != null)
                {
                    HideOptionBar();
                }

                // A Gone cut sheet is the mark that a tool hid the panels, so the panels are
                // restored only in that case.
                if (_cutSheetLayout.Visibility == ViewStates.Gone)
                {
                    if (_sidebarIsOpen)
                    {
                        _sidebar.Visibility = ViewStates.Visible;
                        _sideBarButton.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _sideBarButton.Visibility = ViewStates.Visible;
                    }

                    _cutSheetLayout.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                if (_optionBar.Parent == null)
                {
                    _sidebar.Visibility = ViewStates.Gone;
                    _sideBarButton.Visibility = ViewStates.Gone;
                    _cutSheetLayout.Visibility = ViewStates.Gone;
                    if (discreteTool.OptionBarItems != null)
                    {
                        ShowOptionBar(discreteTool.OptionBarItems);
                    }
                }
                else
                {
                    if (discreteTool.OptionBarItems != null)
                    {
                        _optionBar.SetItems(discreteTool.OptionBarItems);
                    }
                    else
                    {
                        _sidebar.Visibility = ViewStates.Visible;
                        _sideBarButton.Visibility = ViewStates.Visible;
                        _cutSheetLayout.Visibility = ViewStates.Visible;
                        HideOptionBar();
                    }

                }
            }

        }

        /// <summary>
        /// Views are looked up first, then the cut-sheet layout, toolbar, sidebar and option bar
        /// are set up. InitializeSideBar checks the widgets tab, which creates the widgets fragment
        /// during this call. The product summary offset is 40 dp converted to pixels by
        /// DeviceUtil.Dip2Px.
        /// </summary>
        protected override void InitializeViews()
        {
            base.InitializeViews();

            _toolView = FindViewById<PadToolView>(Resource.Id.toolview);
            _toolView.ToolManager = ToolManager;
            _toolView.ProdocutSummaryOffset = new Point2d(0, DeviceUtil.Dip2Px(this, 40));
            _diagramName = FindViewById<TextView>(Resource.Id.diagram_name);
            _viewContainer = FindViewById<RelativeLayout>(Resource.Id.view_container);
            _viewContainer.LayoutParameters.Width = DeviceUtil.GetScreenWidth(this);
            BleConnectionView = FindViewById<BleConnectionView>(Resource.Id.bluetooth_connect);
            BleConnectionView.Click += (s, e) => { StartBleActivity(); };

            InitializeCutSheetLayout();
            InitializeToolBar();
            InitializeSideBar();
            InitializeOptionBar();
        }

        /// <summary>
        /// The toolbar's built-in title is turned off in InitializeToolBar, so the title is also
        /// written to _diagramName. The null check covers calls made before InitializeViews has
        /// found that view.
        /// </summary>
        protected override void UpdateTitle()
        {
            base.UpdateTitle();
            if (_diagramName != null)
            {
                _diagramName.Text = DiagramTitle();
            }
        }

        /// <summary>
        /// Once the base class has attached the model, the current roll result is seeded with the
        /// model's first roll estimate result.
        /// </summary>
        protected override void AttachModel()
        {
            base.AttachModel();
            UpdateRollResult(ModelContext.GetFirstRollEstimateResult());
        }

        /// <summary>
        /// These two handlers must stay paired with the removals in UnregisterModelEvents, so that
        /// a detached model no longer calls into this activity.
        /// </summary>
        protected override void RegisterModelEvents()
        {
            base.RegisterModelEvents();
            FepModel.ProductCollectionChanged += ProductCollectionChanged;
            FepModel.EstimateResultChanged += EstimateResultChanged;
        }

        protected override void UnregisterModelEvents()
        {
            base.UnregisterModelEvents();
            FepModel.ProductCollectionChanged -= ProductCollectionChanged;
            FepModel.EstimateResultChanged -= EstimateResultChanged;
        }

        /// <summary>
        /// When the product collection changes and the current roll result is no longer among the
        /// estimate area's results, it is cleared. ClearCutSheet uses the same test.
        /// </summary>
        private void ProductCollectionChanged(object sender, System.EventArgs e)
        {
            if (!ModelContext.GetEstimateArea().EstimateResults.Contains(DiagramViewModel.RollEstimateResult))
            {
                DiagramViewModel.RollEstimateResult = null;
            }
        }

        /// <summary>
        /// The work is posted to run 50 ms later on _handler. A roll result as sender becomes the
        /// current result. Any other sender clears the current result only when FepModel no longer
        /// returns a roll estimate product for the current product. In both cases the assignment
        /// panel is refreshed and the tool view redrawn.
        /// </summary>
        private void EstimateResultChanged(object sender, EstimateResultChangedEventArgs e)
        {
            _handler.PostDelayed(() =>
            {
                if (sender is IRollEstimateResult rollResult)
                {
                    UpdateRollResult(rollResult);
                }
                else
                {
                    var product = DiagramViewModel.RollEstimateResult?.Product;

                    var rollProduct = FepModel.GetRollEstimateProduct(product);
                    if (rollProduct == null)
                    {
                        UpdateRollResult(null);
                    }
                }

                _assignmentContainerFragment?.RefreshData();

                ToolView.Invalidate();
            }, 50);
        }

        /// <summary>
        /// All changes to the current roll result in this activity go through here or assign
        /// DiagramViewModel.RollEstimateResult directly; the cut-sheet observers react to that view
        /// model.
        /// </summary>
        private void UpdateRollResult(IRollEstimateResult rollResult)
        {
            DiagramViewModel.RollEstimateResult = rollResult;
        }

        /// <summary>
        /// Finds the assignment under the tap in this order: a plan region hit at the point, then a
        /// stair-step region when the shape's parent is a stairway, then the first assignment found
        /// on a tapped wall. A non-empty assignment makes its first product the current one. The
        /// roll estimate result for ModelHelper.CurrentProduct, if any, then becomes the current
        /// roll result.
        /// </summary>
        private void SelectPlanRegion(Model.IShape shape, Point2d point)
        {
            IAssignment assignment = null;

            var hitPlanRegion = ModelContext.SelectedLayer.HitTestPlanRegion(point);
            if (hitPlanRegion != null)
            {
                assignment = hitPlanRegion.AreaAssignment;
            }
            else
            {
                // No plan region was hit and no shape was tapped, so nothing changes.
                if (shape == null)
                {
                    return;
                }

                if (shape.Parent is IStairway)
                {
                    assignment = ModelContext.SelectedLayer.HitTestStairStepPlanRegion(point)?.AreaAssignment;
                }
                else if (shape is IFepWall wall && wall != null)
                {
                    assignment = GetWallAssignment(wall);
                }
            }

            if (assignment == null)
            {
                return;
            }

            // An empty assignment leaves CurrentProduct unchanged, so the lookup below uses
            // whatever product was current before.
            if (!assignment.IsEmpty)
            {
                ModelHelper.CurrentProduct = assignment.FirstProduct;
            }

            var rollResult = ModelContext.GetEstimateArea().GetEstimateResult(ModelHelper.CurrentProduct) as IRollEstimateResult;
            if (rollResult != null)
            {
                UpdateRollResult(rollResult);
            }
        }

        /// <summary>
        /// Walks layers, then regions, then plan regions in their stored order and returns the
        /// first non-null AreaAssignment. A wall with none returns null.
        /// </summary>
        private IAssignment GetWallAssignment(IFepWall wall)
        {
            foreach (var layer in wall.WallLayers)
            {
                foreach (var r in layer.Regions)
                {
                    foreach (var p in (r as IFepWallLayerRegion).PlanRegions)
                    {
                        if (p.AreaAssignment != null)
                        {
                            return p.AreaAssignment;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the sidebar width only while _sidebarIsOpen is true; see the example in
        /// LongPressShape.
        /// </summary>
        private Point2d OffsetBySideBar(Point2d point)
        {
            if (_sidebarIsOpen)
            {
                return new Point2d(point.X + _sidebar.Width, point.Y);
            }
            else
            {
                return point;
            }
        }

        /// <summary>
        /// The assignment panel is refreshed only when visible; a hidden one is refreshed by
        /// RefreshFragment when its tab is chosen again. The current roll result is cleared in
        /// every case.
        /// </summary>
        protected override void RefreshAndClearAssignedProduct()
        {
            if (_assignmentContainerFragment != null && !_assignmentContainerFragment.IsHidden)
            {
                _assignmentContainerFragment.RefreshData();
            }

            DiagramViewModel.RollEstimateResult = null;
        }

        /// <summary>
        /// Created once and kept detached until ShowOptionBar. The generated id serves as the
        /// anchor for the Above layout rules.
        /// </summary>
        private void InitializeOptionBar()
        {
            _optionBar = new OptionBar(_viewContainer.Context) { Id = View.GenerateViewId() };
            _optionBar.SetBackgroundResource(Resource.Drawable.bg_toolbar_gradient);
        }

        /// <summary>
        /// The bar fills the container width at the bottom. The model view and the tool view are
        /// ruled above it, so they shrink instead of being covered by it.
        /// </summary>
        private void ShowOptionBar(OptionBarItem[] items)
        {
            var layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentBottom, RelativeLayout.True);

            _optionBar.SetItems(items);

            AddViewAboveRule(_optionBar.Id);

            _viewContainer.AddView(_optionBar, layoutParams);
        }

        private void HideOptionBar()
        {
            _viewContainer.RemoveView(_optionBar);
            RemoveViewAboveRule();
        }

        /// <summary>
        /// The changed params are assigned back to each view so that the new rule takes effect in
        /// the next layout pass.
        /// </summary>
        private void AddViewAboveRule(int anchor)
        {
            var modelParams = (RelativeLayout.LayoutParams)_modelView.LayoutParameters;
            var toolParams = (RelativeLayout.LayoutParams)_toolView.LayoutParameters;

            modelParams.AddRule(LayoutRules.Above, anchor);
            toolParams.AddRule(LayoutRules.Above, anchor);

            _modelView.LayoutParameters = modelParams;
            _toolView.LayoutParameters = toolParams;
        }

        /// <summary>
        /// Undoes AddViewAboveRule after the bar is removed, so both views reach the container
        /// bottom again.
        /// </summary>
        private void RemoveViewAboveRule()
        {
            var modelParams = (RelativeLayout.LayoutParams)_modelView.LayoutParameters;
            var toolParams = (RelativeLayout.LayoutParams)_toolView.LayoutParameters;

            modelParams.RemoveRule(LayoutRules.Above);
            toolParams.RemoveRule(LayoutRules.Above);

            _modelView.LayoutParameters = modelParams;
            _toolView.LayoutParameters = toolParams;
        }

        /// <summary>
        /// When the action mode ends, the current discrete tool is finished. Undo and redo items
        /// are refreshed unless a tool is still pushed.
        /// </summary>
        public override void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
        {
            base.OnSupportActionModeFinished(mode);
            if (ToolManager.CurrentTool is DiscreteTool tool)
            {
                tool.Finish();
            }

            if (!ToolManager.IsToolPushed)
            {
                UpdateUndoRedoItem();
            }
        }

        public bool OnCreateActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
        {
            // A tool that is not discrete always gets the action mode; a discrete tool decides and
            // fills the menu itself.
            return !(ToolManager.CurrentTool is DiscreteTool tool) || tool.OnCreateActionMode(mode, menu);
        }

        public bool OnPrepareActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
        {
            // Returns false, so the action menu is never changed during prepare.
            return false;
        }

        public bool OnActionItemClicked(AndroidX.AppCompat.View.ActionMode mode, IMenuItem item)
        {
            // Only a discrete tool can handle an action item; for any other tool the click is
            // reported as not handled.
            return ToolManager.CurrentTool is DiscreteTool tool && tool.OnActionItemClicked(mode, item);
        }

        public void OnDestroyActionMode(AndroidX.AppCompat.View.ActionMode mode)
        {
            if (ToolManager.CurrentTool is DiscreteTool tool)
            {
                tool.OnDestroyActionMode(mode);
            }
        }

        protected override void OnViewOptionChanged()
        {
            base.OnViewOptionChanged();

            // View options also drive the cut-sheet drawing, so its model view is redrawn if the
            // fragment exists.
            if (_cutSheetFragment != null)
            {
                _cutSheetFragment.ModelView.Invalidate();
            }
        }

        private void InitializeCutSheetLayout()
        {
            _cutSheetLayout = FindViewById<CutSheetLayout>(Resource.Id.cutSheetLayout);
            // The click only stores the index; the observer set in InitParameters performs the
            // switch.
            _cutSheetLayout.TabItemClickAction = (s, tabIndex) =>
            {
                DiagramViewModel.CurrentCutSheetTabIndex = tabIndex;
            };

            _cutSheetLayout.MenuImageView.Click += CutSheetMenuClick;
        }

        /// <summary>
        /// The popup is anchored to the clicked menu icon. Each time it opens, the overlap item's
        /// check mark is set from the general setting, and choosing that item flips the setting.
        /// The T-seam tools are pushed on the cut-sheet fragment's own tools, not on the activity's
        /// ToolManager.
        /// </summary>
        private void CutSheetMenuClick(object sender, EventArgs er)
        {
            var popupMenu = new PopupMenu(this, sender as View);
            popupMenu.Inflate(Resource.Menu.popup_cut_sheet);
            popupMenu.Menu.FindItem(Resource.Id.popup_cut_sheet_allow_cut_overlapping).SetChecked(FepShapeSettings.GeneralSetting.AllowCutOverlapping);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.popup_cut_sheet_relayout:
                        DiagramViewModel.RelayoutCutSheet();
                        break;
                    case Resource.Id.popup_cut_sheet_add_t_seam:
                        _cutSheetFragment.PushTool(typeof(CutSheetAddTSeamTool));
                        break;
                    case Resource.Id.popup_cut_sheet_add_even_t_seam:
                        _cutSheetFragment.PushTool(typeof(CutSheetAddEvenTSeamTool));
                        break;
                    case Resource.Id.popup_cut_sheet_optimize:
                        OptimizeEstimate();
                        break;
                    case Resource.Id.popup_cut_sheet_allow_cut_overlapping:
                        FepShapeSettings.GeneralSetting.AllowCutOverlapping = !FepShapeSettings.GeneralSetting.AllowCutOverlapping;
                        break;
                }
            };
            popupMenu.Show();
        }

        /// <summary>
        /// Tab 0 is the cut sheet and tab 1 the cut list. On first use a fragment is created and
        /// added to the cut-sheet container, the other one is hidden, and the chosen one shown, all
        /// in one commit. Any other index commits an empty transaction. The sheet fragment draws
        /// with ModelView as its DiagramView.
        /// </summary>
        private void SwitchCutSheetFragment(int tabIndex)
        {
            var transaction = SupportFragmentManager.BeginTransaction();

            switch (tabIndex)
            {
                case 0:
                    if (_cutSheetFragment == null)
                    {
                        _cutSheetFragment = CutSheetFragment.NewInstance(Project.Id);
                        _cutSheetFragment.DiagramView = ModelView;
                        transaction.Add(_cutSheetLayout.ContainerId, _cutSheetFragment);
                    }

                    if (_cutListFragment != null)
                    {
                        transaction.Hide(_cutListFragment);
                    }

                    transaction.Show(_cutSheetFragment);
                    break;
                case 1:
                    if (_cutListFragment == null)
                    {
                        _cutListFragment = CutListFragment.NewInstance(DiagramViewModel.ProjectId);
                        transaction.Add(_cutSheetLayout.ContainerId, _cutListFragment);
                    }

                    if (_cutSheetFragment != null)
                    {
                        transaction.Hide(_cutSheetFragment);
                    }

                    transaction.Show(_cutListFragment);
                    break;
            }

            transaction.Commit();
        }

        private void RefreshCutSheetMenu()
        {
            // Invisible rather than Gone, so the hidden icon still takes its space in the layout.
            var visible = DiagramViewModel.CutSheetMenuVisible ? ViewStates.Visible : ViewStates.Invisible;
            _cutSheetLayout.MenuImageView.Visibility = visible;
        }

        /// <summary>
        /// Without a roll estimate product for the current result's product, nothing opens.
        /// Otherwise the option activity gets a one-product list, and its result returns through
        /// RESULT_ROLL_ESTIMATE_OPTION to OnRollEstimateOption.
        /// </summary>
        private void OptimizeEstimate()
        {
            var product = DiagramViewModel.RollEstimateResult?.Product;
            var rollProduct = FepModel.GetRollEstimateProduct(product);
            if (rollProduct == null)
            {
                return;
            }

            IList<IProduct> products = new List<IProduct>() { rollProduct };
            var rollEstimateOption = RollEstimateOptionActivity.CreateRollEstimateOption(FepModel, rollProduct);
            var intent = RollEstimateOptionActivity.CreateIntent(this, rollEstimateOption, FepModel, products, Title, true, false, rollProduct);

            StartActivityForResult(intent, (int)RequestCode.RESULT_ROLL_ESTIMATE_OPTION);
        }

        /// <summary>
        /// The product is read from the current roll result when the result arrives, not when the
        /// options activity was opened. The re-estimate runs inside a CommandMgr scope that is
        /// committed before the using block disposes it.
        /// </summary>
        private void OnRollEstimateOption(Intent data)
        {
            var product = DiagramViewModel.RollEstimateResult?.Product;
            IList<IProduct> products = new List<IProduct>() { product };

            var options = RollEstimateOptionActivity.GetRollEstimateOptionData(data);
            using (FepModel.Model.CommandMgr.Start())
            {
                ModelHelper.ReestimateRollResult(FepModel, commandEnabled: true, products, options);
                FepModel.Model.CommandMgr.Commit();
            }
        }

        /// <summary>
        /// The sidebar is brought to the front so it draws above the sliding container. The
        /// CheckedChange handler is attached before ShowWidget, because checking the widgets button
        /// fires that event, and that creates the widgets fragment during startup.
        /// </summary>
        private void InitializeSideBar()
        {
            _sidebarFragmentArray = new SparseArray<AndroidX.Fragment.App.Fragment>();
            _sidebar = FindViewById(Resource.Id.sidebar);
            _sidebar.BringToFront();

            _sideBarButton = FindViewById<ImageView>(Resource.Id.sidebar_button);
            _sideBarButton.Click += (s, e) => { ToggleSideBar(_sideBarButton, _sidebar, _viewContainer); };

            _widgetButton = FindViewById<RadioButton>(WIDGETS_TAB_ID);
            _productButton = FindViewById<RadioButton>(PRODUCTS_TAB_ID);
            _assignmentButton = FindViewById<RadioButton>(ASSIGNMENT_TAB_ID);
            _patternButton = FindViewById<RadioButton>(PATTERN_TAB_ID);
            _sidebarGroup = FindViewById<RadioGroup>(Resource.Id.sidebar_group);
            _sidebarGroup.CheckedChange += (s, e) =>
            {
                SwitchSideBarFragment(e.CheckedId);
            };

            ShowWidget();
        }

        /// <summary>
        /// Direction comes from the sidebar's current visibility, not from _sidebarIsOpen. Closing
        /// slides the sidebar from 0 to -width and sets it Gone, while the container slides from
        /// +width to 0. Opening slides both from -width to 0. For example, a 300 px sidebar closing
        /// moves 0 to -300 and the container 300 to 0. Both animations take 200 ms with
        /// acceleration.
        /// </summary>
        private void ToggleSideBar(ImageView sideBarButton, View sideBar, View container)
        {
            var offset = sideBar.Width;
            int fromX, toX, fromX2, toX2;
            ViewStates viewStates;
            int image;
            if (sideBar.Visibility == ViewStates.Visible)
            {
                _sidebarIsOpen = false;
                fromX = 0;
                toX = -offset;
                viewStates = ViewStates.Gone;
                fromX2 = offset;
                toX2 = 0;

                image = Resource.Drawable.pad_btn_sidebar_open;
            }
            else
            {
                _sidebarIsOpen = true;
                fromX = -offset;
                toX = 0;
                viewStates = ViewStates.Visible;
                fromX2 = -offset;
                toX2 = 0;

                image = Resource.Drawable.pad_btn_sidebar_close;
            }

            TranslateAnimation animation = new TranslateAnimation(fromX, toX, 0, 0);
            var accInterpolator = new AccelerateInterpolator();
            animation.Interpolator = accInterpolator;
            animation.Duration = 200;

            TranslateAnimation animation2 = new TranslateAnimation(fromX2, toX2, 0, 0);
            animation2.Interpolator = accInterpolator;
            animation2.Duration = 200;

            sideBarButton.SetImageResource(image);
            sideBar.Animation = animation;
            sideBar.Visibility = viewStates;
            container.StartAnimation(animation2);
        }

        /// <summary>
        /// Every fragment created so far is hidden, then the requested one is shown, all in one
        /// commit. A tab chosen for the first time gets a new fragment, recorded and added to the
        /// sidebar container; a tab chosen again is refreshed through RefreshFragment.
        /// </summary>
        private void SwitchSideBarFragment(int checkedId)
        {
            var transaction = SupportFragmentManager.BeginTransaction();

            for (var i = 0; i < _sidebarFragmentArray.Size(); i++)
            {
                var f = _sidebarFragmentArray.ValueAt(i);
                transaction.Hide(f);
            }

            var fragment = _sidebarFragmentArray.Get(checkedId);
            if (fragment == null)
            {
                fragment = CreateSideBarFragment(checkedId);
                _sidebarFragmentArray.Append(checkedId, fragment);
                transaction.Add(Resource.Id.sidebar_container, fragment);
            }
            else
            {
                RefreshFragment(checkedId);
            }

            transaction.Show(fragment);
            transaction.Commit();
        }

        /// <summary>
        /// The widgets, products and assignment fragments are also kept in typed fields so menu
        /// handlers can call into them; the patterns fragment is kept only in the array. Deleting a
        /// product from the assignment panel runs ClearCutSheet. An unknown id returns null.
        /// </summary>
        private AndroidX.Fragment.App.Fragment CreateSideBarFragment(int checkedId)
        {
            AndroidX.Fragment.App.Fragment fragment = null;
            switch (checkedId)
            {
                case WIDGETS_TAB_ID:
                    _widgetsContainerFragment = WidgetsContainerFragment.NewInstance();
                    fragment = _widgetsContainerFragment;
                    break;
                case PRODUCTS_TAB_ID:
                    _productsContainerFragment = ProductsContainerFragment.NewInstance(Project.Id);
                    fragment = _productsContainerFragment;
                    break;
                case ASSIGNMENT_TAB_ID:
                    _assignmentContainerFragment = AssignmentContainerFragment.NewInstance(Project.Id, ToolManager);
                    _assignmentContainerFragment.DeleteProductAction = () => ClearCutSheet();
                    fragment = _assignmentContainerFragment;
                    break;
                case PATTERN_TAB_ID:
                    fragment = PatternsFragment.NewInstance();
                    break;
            }

            return fragment;
        }

        /// <summary>
        /// Of all the tabs, only the assignment tab reloads its data when chosen again.
        /// </summary>
        private void RefreshFragment(int checkedId)
        {
            switch (checkedId)
            {
                case ASSIGNMENT_TAB_ID:
                    _assignmentContainerFragment.RefreshData();
                    break;
            }
        }

        /// <summary>
        /// These set the radio button, which fires the group's CheckedChange and so
        /// SwitchSideBarFragment. Under CompoundButton rules, checking a button that is already
        /// checked fires nothing.
        /// </summary>
        private void ShowWidget()
        {
            _widgetButton.Checked = true;
        }

        private void ShowProduct()
        {
            _productButton.Checked = true;
        }

        private void ShowAssignment()
        {
            _assignmentButton.Checked = true;
        }

        private void ShowPattern()
        {
            _patternButton.Checked = true;
        }

        /// <summary>
        /// Refreshes only the panels that exist and are visible; hidden ones are left for their
        /// next tab switch.
        /// </summary>
        public void RefreshProductParameters()
        {
            if (_productsContainerFragment != null && !_productsContainerFragment.IsHidden)
            {
                _productsContainerFragment.RefreshData();
            }

            if (_assignmentContainerFragment != null && !_assignmentContainerFragment.IsHidden)
            {
                _assignmentContainerFragment.RefreshData();
            }
        }

        /// <summary>
        /// Called after the assignment panel deletes a product. It drops the current roll result
        /// once the estimate area no longer contains it.
        /// </summary>
        private void ClearCutSheet()
        {
            if (!ModelContext.GetEstimateArea().EstimateResults.Contains(DiagramViewModel.RollEstimateResult))
            {
                DiagramViewModel.RollEstimateResult = null;
            }
        }

        /// <summary>
        /// The toolbar's title display is turned off because the title is shown in _diagramName.
        /// Its custom buttons open popup menus anchored to themselves.
        /// </summary>
        private void InitializeToolBar()
        {
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            toolbar.FindViewById(Resource.Id.btn_project_list).Click += (s, e) =>
            {
                BackToHome();
            };

            toolbar.FindViewById(Resource.Id.menu_tools).Click += ShowToolsMenu;
            toolbar.FindViewById(Resource.Id.menu_products).Click += ShowProductMenu;
            toolbar.FindViewById(Resource.Id.menu_estimate).Click += ShowEstimateMenu;
            toolbar.FindViewById(Resource.Id.menu_report).Click += ShowReportMenu;
            toolbar.FindViewById(Resource.Id.menu_share).Click += ShowShareMenu;
        }

        /// <summary>
        /// Each item uses an action view. The undo and redo MenuViews are kept in _undoItem and
        /// _redoItem and also get click handlers. UpdateUndoRedoItem runs last, after both fields
        /// are set, so their first state matches the command history.
        /// </summary>
        private void InitializeToolBarMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.activity_diagram_pad, menu);
            _undoItem = menu.FindItem(Resource.Id.menu_diagram_undo).ActionView
                .FindViewById<Views.MenuView>(Resource.Id.toolbar_menu_view);
            menu.FindItem(Resource.Id.menu_diagram_undo).ActionView
                .FindViewById<Views.MenuView>(Resource.Id.toolbar_menu_view).Click += (s, e) => { Undo(); };
            _redoItem = menu.FindItem(Resource.Id.menu_diagram_redo).ActionView
                .FindViewById<Views.MenuView>(Resource.Id.redo_menu_view);
            menu.FindItem(Resource.Id.menu_diagram_redo).ActionView
                .FindViewById<Views.MenuView>(Resource.Id.redo_menu_view).Click += (s, e) => { Redo(); };

            menu.FindItem(Resource.Id.menu_diagram_view).ActionView
                .FindViewById(Resource.Id.view_menu_view).Click += ShowViewItem;

            menu.FindItem(Resource.Id.menu_diagram_project_settings).ActionView
                .FindViewById(Resource.Id.btn_project_settings).Click += (s, e) => { StartProjectSettingActivity(); };

            menu.FindItem(Resource.Id.menu_diagram_help).ActionView
                .FindViewById(Resource.Id.toolbar_img_help).Click += ShowHelpItem;

            UpdateUndoRedoItem();
        }

        private void BackToHome()
        {
            this.LogClickEvent("home_menu");
            Finish();
        }

        private void ShowToolsMenu(object sender, EventArgs e)
        {
            this.LogClickEvent("tools_menu");
            // The tools popup reports the string resource id of the chosen tool to OnToolClicked.
            var menu = new ToolsPopupWindow(this) { OnToolClicked = OnToolClicked };
            menu.ShowAsDropDown(sender as View);
        }

        private void ShowProductMenu(object sender, EventArgs e)
        {
            this.LogClickEvent("products_menu");
            var popupMenu = new PopupMenu(this, sender as View);
            popupMenu.MenuItemClick += OnProductMenuItemClick;
            popupMenu.Inflate(Resource.Menu.diagram_pad_products);
            popupMenu.Show();
        }

        private void ShowEstimateMenu(object sender, EventArgs e)
        {
            this.LogClickEvent("estimate_menu");
            var popupMenu = new PopupMenu(this, sender as View);
            popupMenu.MenuItemClick += OnEstimateMenuItemClick;
            popupMenu.Inflate(Resource.Menu.diagram_pad_estimate);
            popupMenu.Show();
        }

        private void ShowReportMenu(object sender, EventArgs e)
        {
            this.LogClickEvent("reports_menu");
            var popupMenu = new PopupMenu(this, sender as View);
            popupMenu.MenuItemClick += OnReportMenuItemClick;
            popupMenu.Inflate(Resource.Menu.diagram_pad_reports);

            popupMenu.Menu.RemoveItem(Resource.Id.menu_report_project_info);

            popupMenu.Show();
        }

        private void ShowShareMenu(object sender, EventArgs e)
        {
            this.LogClickEvent("share_menu");
            var popupMenu = new PopupMenu(this, sender as View);
            popupMenu.MenuItemClick += OnShareMenuItemClick;
            popupMenu.Inflate(Resource.Menu.diagram_pad_share);

            // The DXF export item is removed unless the license enables CAD export.
            if (!M2Client.Instance.License.IsCADExportEnabled())
            {
                popupMenu.Menu.RemoveItem(Resource.Id.menu_share_export_dxf);
            }

            popupMenu.Show();
        }

        /// <summary>
        /// Guarded by CanUndo, so a tap with nothing to undo neither logs nor acts. After undoing,
        /// the tap shape is cleared if the selection became empty.
        /// </summary>
        private void Undo()
        {
            if (FepModel.CommandMgr.CanUndo)
            {
                this.LogClickEvent("undo_menu");
                FepModel.CommandMgr.Undo();
                HideInfoButton();
            }
        }

        /// <summary>
        /// Works the same way as Undo, using the redo side of the command history.
        /// </summary>
        private void Redo()
        {
            if (FepModel.CommandMgr.CanRedo)
            {
                this.LogClickEvent("redo_menu");
                FepModel.CommandMgr.Redo();
                HideInfoButton();
            }
        }

        private void ShowViewItem(object sender, EventArgs e)
        {
            this.LogClickEvent("views_menu");
            var popupMenu = new PopupMenu(this, sender as View);
            popupMenu.MenuItemClick += OnViewMenuItemClick;
            popupMenu.Inflate(Resource.Menu.diagram_pad_views);
            popupMenu.Show();
        }

        private void ShowHelpItem(object sender, EventArgs e)
        {
            this.LogClickEvent("help_menu");
            var popupMenu = new PopupMenu(this, sender as View);
            popupMenu.MenuItemClick += OnHelpMenuItemClick;
            popupMenu.Inflate(Resource.Menu.diagram_pad_help);
            popupMenu.Show();
        }

        protected override void SelectFreeDrawTool()
        {
            SelectTool(typeof(PadFreeDrawTool));
        }

        protected override void SelectRoomBySizeTool()
        {
            // Selects SelectTool first, then opens the room-by-size dialog.
            SelectTool(typeof(SelectTool));
            ShowRoomBySizeDialog();
        }

        /// <summary>
        /// The ids are string resource ids of the tool labels. Door, stair and shower open a page
        /// in the widgets sidebar instead of selecting a tool. The scale tool is pushed with
        /// PushTool rather than selected, and Tabs clears the tap shape before showing the layers.
        /// </summary>
        protected void OnToolClicked(int id)
        {
            switch (id)
            {
                case Resource.String.tool_free_draw:
                    this.LogClickEvent("tools_free_draw_button");
                    SelectFreeDrawTool();
                    break;

                case Resource.String.tool_room_by_size:
                    this.LogClickEvent("tools_room_by_size_button");
                    SelectRoomBySizeTool();
                    break;

                case Resource.String.tool_drag_to_size:
                    this.LogClickEvent("tools_rect_by_drag_button");
                    SelectRectByDragTool();
                    break;

                case Resource.String.tool_door:
                case Resource.String.tool_stair:
                    OpenWidgets(id);
                    break;

                case Resource.String.tool_elevation:
                    this.LogClickEvent("tools_elevation_button");
                    SelectTool(typeof(AddElevationTool));
                    break;

                case Resource.String.tool_tabs:
                    this.LogClickEvent("tools_tabs_button");
                    ToolView.TapShape = null;
                    ShowLayers();
                    break;

                case Resource.String.tool_note:
                    this.LogClickEvent("tools_note_button");
                    SelectTool(typeof(AddCommentTool));
                    break;

                case Resource.String.tool_handwriting:
                    this.LogClickEvent("tools_handwriting_button");
                    SelectTool(typeof(AddHandWritingTool));
                    break;

                case Resource.String.tool_legend:
                    this.LogClickEvent("tools_legend_button");
                    StartLegendSelectActivity();
                    break;

                case Resource.String.tool_dimension:
                    this.LogClickEvent("tools_dimension_button");
                    SelectTool(typeof(AddDimensionTool));
                    break;

                case Resource.String.tool_image:
                    this.LogClickEvent("tools_import_image_button");
                    ShowAddPhotoDialog();
                    break;

                case Resource.String.tool_scale:
                    this.LogClickEvent("tools_set_scale_button");
                    PushTool(typeof(SetBlueprintScaleTool));
                    break;

                case Resource.String.tool_pdf:
                    this.LogClickEvent("tools_import_pdf_button");
                    ImportPdf();
                    break;

                case Resource.String.tool_shower:
                    OpenWidgets(id);
                    break;
            }
        }

        /// <summary>
        /// The sidebar opens if closed and the widgets tab is checked before the page call. The
        /// widgets fragment field is already set, because InitializeSideBar created it at startup.
        /// </summary>
        private void OpenWidgets(int itemId)
        {
            CheckSidebarIsOpen();

            ShowWidget();
            switch (itemId)
            {
                case Resource.String.tool_door:
                    this.LogClickEvent("tools_door_and_window_button");
                    _widgetsContainerFragment.ShowDoorPage();
                    break;
                case Resource.String.tool_stair:
                    this.LogClickEvent("tools_stair_button");
                    _widgetsContainerFragment.ShowStairPage();

                    break;
                case Resource.String.tool_shower:
                    this.LogClickEvent("tools_shower_button");
                    _widgetsContainerFragment.ShowShowerPage();
                    break;
            }
        }

        /// <summary>
        /// Toggles only when the user has closed the sidebar. ToggleSideBar then picks its
        /// direction from the sidebar's visibility.
        /// </summary>
        private void CheckSidebarIsOpen()
        {
            if (!_sidebarIsOpen)
            {
                ToggleSideBar(_sideBarButton, _sidebar, _viewContainer);
            }
        }

        /// <summary>
        /// Opens the sidebar and checks the products tab, whose CheckedChange sets
        /// _productsContainerFragment on first use. The page calls are posted to _sidebarGroup so
        /// they run in a later message-loop pass, after this handler and the tab switch have
        /// finished.
        /// </summary>
        private void OnProductMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            CheckSidebarIsOpen();

            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_products_add_product:
                    this.LogClickEvent("products_add_product_button");
                    ShowProduct();
                    _sidebarGroup.Post(() =>
                    {
                        _productsContainerFragment.ShowAllProductPage();
                        _productsContainerFragment.PreAddNewProduct();
                    });
                    break;
                case Resource.Id.menu_products_catalogs:
                    this.LogClickEvent("products_product_catalogs_button");
                    ShowProduct();
                    _sidebarGroup.Post(() =>
                    {
                        _productsContainerFragment.ShowAllProductPage();
                    });
                    break;
                case Resource.Id.menu_products_add_on_product:
                    this.LogClickEvent("products_add_on_product_button");
                    ShowProduct();
                    _sidebarGroup.Post(() =>
                    {
                        _productsContainerFragment.ShowAddonProductPage();
                    });
                    break;
                case Resource.Id.menu_products_assignment:
                    this.LogClickEvent("products_assignment_button");
                    ShowAssignment();
                    break;
            }
        }

        /// <summary>
        /// The layout items call Estimate with a horizontal or vertical direction. The seam items
        /// push their tool on ToolManager, on top of the current tool.
        /// </summary>
        private void OnEstimateMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_estimate_setHorValue:
                    this.LogClickEvent("estimate_set_horizontal_layout_menu");
                    Estimate(RollEstDirection.Horizontal);
                    break;
                case Resource.Id.menu_estimate_setVerValue:
                    this.LogClickEvent("estimate_set_vertical_layout_menu");
                    Estimate(RollEstDirection.Vertical);
                    break;
                case Resource.Id.menu_estimate_optimize:
                    this.LogClickEvent("estimate_optimize_menu");
                    StartOptimizeActivity();
                    break;
                case Resource.Id.menu_estimate_seams:
                    this.LogClickEvent("estimate_seams_menu");
                    break;
                case Resource.Id.menu_estimate_add_tseam:
                    this.LogClickEvent("estimate_seams_add_tseam_menu");
                    ToolManager.Push(typeof(PadAddTSeamTool));
                    break;
                case Resource.Id.menu_estimate_add_even_tseam:
                    this.LogClickEvent("estimate_seams_add_even_tseam_menu");
                    ToolManager.Push(typeof(DiscreateAddEvenTSeamTool));
                    break;
                case Resource.Id.menu_estimate_add_bseam:
                    this.LogClickEvent("estimate_seams_add_bseam_menu");
                    ToolManager.Push(typeof(AddBSeamTool));
                    break;
            }

        }

        /// <summary>
        /// Each report item logs its click and opens the matching activity.
        /// </summary>
        private void OnReportMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_report_quotation:
                    this.LogClickEvent("reports_forms_menu");
                    StartQuotationActivity();
                    break;
                case Resource.Id.menu_report_project_info:
                    this.LogClickEvent("reports_project_info_menu");
                    StartProjectInfoActivity();
                    break;
                case Resource.Id.menu_report_print:
                    this.LogClickEvent("reports_print_menu");
                    StartReportActivity();
                    break;
                case Resource.Id.menu_report_work_sheet:
                    this.LogClickEvent("reports_work_sheet_menu");
                    StartWorkSheetActivity();
                    break;
            }
        }

        /// <summary>
        /// Export runs through ExportDxfAsync without being awaited here, and the project file
        /// share goes through ShareProjectFile.
        /// </summary>
        private void OnShareMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_share_export_dxf:
                    this.LogClickEvent("share_export_dxf_menu");

                    ExportDxfAsync();
                    break;
                case Resource.Id.menu_share_share_project_file:
                    this.LogClickEvent("share_share_project_file_menu");
                    ShareProjectFile();
                    break;
            }
        }

        /// <summary>
        /// Opens the 3D view, the view option dialog, or zooms the diagram to fit.
        /// </summary>
        private void OnViewMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_views_3d_view:
                    this.LogClickEvent("views_3d_view_menu");
                    StartThreeDActivity();
                    break;

                case Resource.Id.menu_views_view_options:
                    this.LogClickEvent("views_view_options_menu");
                    ShowViewOptionDialog();
                    break;

                case Resource.Id.menu_views_zoom_to_fit:
                    this.LogClickEvent("views_zoom_to_fit_menu");
                    ZoomToFit();
                    break;
            }
        }

        /// <summary>
        /// The dialog edits DrawerManager.ViewOption. On close, the tool, model and drawing views
        /// are redrawn, and the cut-sheet view too when it exists.
        /// </summary>
        private void ShowViewOptionDialog()
        {
            this.LogClickEvent("view_option_menu");
            ViewOptionDialogFragment.Create(this, DrawerManager.ViewOption, d =>
                {
                    ToolView.Invalidate();
                    ModelView.Invalidate();
                    DrawingView.Invalidate();
                    _cutSheetFragment?.ModelView.Invalidate();
                    d.Dismiss();
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Clears the tap shape only when nothing is left selected, so the tool view stops marking
        /// a shape that undo or redo has deselected.
        /// </summary>
        protected void HideInfoButton()
        {
            if (ModelContext.SelectedLayer.SelectionCount == 0)
            {
                ToolView.TapShape = null;
                ToolView.Invalidate();
            }
        }
    }
}
