/*
 * Wires the diagram screen's controls to model edits, tools and other screens. Toolbar buttons,
 * created in InitializeToolbar, open popup menus. Each menu-item handler switches on the item id,
 * logs a named click event, and then starts an activity or fragment, runs a model command, or
 * pushes a tool onto ToolManager. The shape helpers near the top act on the shared ModelContext
 * selection and on ToolView's tapped shape, and the shape-action panels call them. After most
 * edits the tap selection is cleared. Tool selection from the tools dialog and the door, stair and
 * shower template pickers end in the same ToolManager calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using Android.Views;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Tools;
using Gartatec.Droid.App;
using Gartatec.Fep.Drawing;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Views;
using Gartatec.Fep.Dialogs.Tool;
using Gartatec.Fep.App.Phone.ShapeActions;
using Gartatec.Fep.Widget;
using System.IO;
using Environment = System.Environment;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using System.Collections.Generic;
using Gartatec.Utilities;
using Gartatec.M2CloudClient;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;

namespace Gartatec.Fep.App
{
    public partial class DiagramActivity
    {

        /// <summary>
        /// Panel host for the per-shape action layouts; it is built in InitializeViews, and the
        /// Show*Actions methods swap its content through SetShapeActionsContent.
        /// </summary>
        private ShapeActionsContainerLayout _shapeActionsContainerLayout;

        /// <summary>
        /// The drag itself is handled by DragElevationTool, which receives the elevation as its
        /// push argument.
        /// </summary>
        private void ResizeElevation(IElevation shape)
        {
            ToolManager.Push(typeof(DragElevationTool), shape);
        }

        /// <summary>
        /// Offers a Left and a Right entry; each one opens the assignment screen for that stringer
        /// of the stairway and then clears the tapped shape.
        /// </summary>
        private void ShowStringerPopupWindow(View view, IStairway stairway)
        {
            var popupWindow = new MenuPopupWindow(this);
            popupWindow.AddMenuItem(GetString(Resource.String.left), () =>
            {
                StartAssignShapeActivtiy(stairway.LeftStringer);
                ToolView.UnSelectTapShape();
            });
            popupWindow.AddMenuItem(GetString(Resource.String.right), () =>
            {
                StartAssignShapeActivtiy(stairway.RightStringer);
                ToolView.UnSelectTapShape();
            });
            // GetLocationOnScreen fills x into index 0 and y into index 1. With Top|Left gravity
            // those become absolute offsets, so the popup's corner lands on the anchor view's
            // top-left corner.
            var location = new int[2];
            view.GetLocationOnScreen(location);
            popupWindow.ShowAtLocation(view, GravityFlags.Top | GravityFlags.Left, location[0], location[1]);
        }

        private void ToggleUnderlay(IDrawImage shape)
        {
            // Only an exact alpha of 1 switches to 0.5; any other value, such as 0.5 or 0.8, goes
            // back to 1. ShowDrawImageActions treats any alpha other than 1 as underlay mode, so
            // the two stay consistent.
            _modelView.Alpha = 1 == _modelView.Alpha ? 0.5f : 1;
        }

        private void MergeRooms(IList<IRoom> rooms)
        {
            // The selection is cleared after the merge, so nothing stays selected once the rooms
            // have been combined.
            FepShapeCmds.MergeRooms(rooms);
            ModelContext.SelectedLayer.Clear();
        }

        /// <summary>
        /// Flattens the plan regions of every given room into one list for SetPatternPositionTool.
        /// An empty room list still pushes the tool, with no regions.
        /// </summary>
        private void SetPatternPosition(IList<IRoom> roomList)
        {
            var planRegions = new List<IPlanRegion>();
            foreach (var room in roomList)
            {
                planRegions.AddRange(RoomHelper.GetPlanRegions(room));
            }
            // The current tool's state is restored before the pattern tool is pushed on top of it.
            ToolManager.CurrentTool.TryRestoreState();
            ToolManager.Push(typeof(SetPatternPositionTool), planRegions);
        }

        private void CutShapes()
        {
            // Copy has to run before Delete, because afterwards the shapes are no longer in the
            // model to be captured.
            ModelContext.Copy();
            ModelContext.Delete();
            ToolView.UnSelectTapShape();
        }

        private void CopyShapes()
        {
            ModelContext.Copy();
        }

        private void ClearPhotos(IList<IShape> list)
        {
            foreach (var item in list)
            {
                // A stair unit has its photos cleared on its parent stairway rather than on the
                // unit itself; the continue skips the plain clear for that item.
                if (item is IStairUnit)
                {
                    Shape.ClearPhotos(item.Parent);
                    continue;
                }
                Shape.ClearPhotos(item);
            }
            // The model view is invalidated once after the loop, not once per shape.
            ModelView.Invalidate();
        }

        /// <summary>
        /// The isActive default of false means a call without the flag deactivates the shapes.
        /// Top-level shapes are set directly. Stair units set the flag on their parent stairway, so
        /// several units of one stairway all set that same stairway. Shapes of any other kind are
        /// skipped.
        /// </summary>
        private void ActivateShape(IList<IShape> list, bool isActive = false)
        {
            try
            {
                // All flag changes share one CommandMgr transaction, so the batch is committed as
                // one command; Commit runs inside the using block, before the transaction is
                // disposed.
                using (var disposer = this.FepModel.CommandMgr.Start(String.Empty, false, "ActivateShape"))
                {
                    foreach (var item in list)
                    {
                        if (item is ITopLevelShape topLevelShape)
                        {
                            topLevelShape.IsActive = isActive;
                            // Each changed shape has its usage flagged dirty right after its
                            // IsActive flag changes.
                            FepShape.NotifyShapeUsageDirty(topLevelShape, null, true);
                        }
                        else if (item is IStairUnit && item.Parent is IStairway stairway)
                        {
                            stairway.IsActive = isActive;
                            FepShape.NotifyShapeUsageDirty(stairway, null, true);
                        }
                    }
                    this.FepModel.CommandMgr.Commit(false);
                }
            }
            catch (Exception ex)
            { }
        }

        private void DeleteShapes()
        {
            ModelContext.Delete();
            ToolView.UnSelectTapShape();
        }

        private void InitializeToolbar()
        {
            // The generated view id is what ShowToolBar passes to AddViewAboveRule as the anchor
            // for the model and tool views' Above rule, so the toolbar needs a real id.
            _toolBar = new DiagramToolBar(_viewContainer.Context)
            {
                Id = View.GenerateViewId()
            };
            _toolBar.ProductButton.Click += ProductButtonClick;
            _toolBar.EstimateButton.Click += EstimateButtonClick;
            _toolBar.AddImageView.Click += EditButtonClick;
            _toolBar.ReportsButton.Click += ReportButtonClick;
            _toolBar.ShareButton.Click += ShareButtonClick;
        }

        private void EditButtonClick(object sender, EventArgs e)
        {
            this.LogClickEvent("tools_menu");
            // The dialog reports the chosen tool as a string resource id, which OnToolClicked
            // switches on.
            new ToolsDialog
            {
                OnToolClicked = (id) => OnToolClicked(id)
            }.Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// The full product menu is inflated and then the add-new-product and add-on-list entries
        /// are removed, so only catalogs and assignment can be picked from this popup.
        /// </summary>
        private void ProductButtonClick(object sender, EventArgs e)
        {
            this.LogClickEvent("products_menu");
            // The sender is cast to MenuView so the popup can anchor under the pressed toolbar
            // button.
            var view = (MenuView)sender;
            var popup = new PopupMenu(this, view);
            popup.MenuItemClick += OnProductMenuItemClick;
            popup.Inflate(Resource.Menu.menu_more_products);
            popup.Menu.RemoveItem(Resource.Id.action_add_new_product);
            popup.Menu.RemoveItem(Resource.Id.action_add_on_list);
            popup.Show();
        }

        private void EstimateButtonClick(object sender, EventArgs e)
        {
            this.LogClickEvent("estimate_menu");
            var view = (MenuView)sender;
            var popup = new PopupMenu(this, view);
            popup.MenuItemClick += OnEstimateMenuItemClick;
            popup.Inflate(Resource.Menu.menu_diagram_estimate);
            popup.Show();
        }

        private void ReportButtonClick(object sender, EventArgs e)
        {
            this.LogClickEvent("reports_menu");
            var view = (MenuView)sender;
            var popup = new PopupMenu(this, view);
            popup.MenuItemClick += OnReportMenuItemClick;
            popup.Inflate(Resource.Menu.menu_diagram_report);
            // Project info is removed from the reports popup, leaving print, forms and work sheet
            // as the entries that can be picked here.
            popup.Menu.RemoveItem(Resource.Id.action_project_info);
            popup.Show();
        }

        private void ShareButtonClick(object sender, EventArgs e)
        {
            this.LogClickEvent("share_menu");
            var view = (MenuView)sender;
            var popup = new PopupMenu(this, view);
            popup.MenuItemClick += OnShareMenuItemClick;
            popup.Inflate(Resource.Menu.menu_diagram_share);
            // The DXF entry is shown only when the current M2Client license allows CAD export;
            // otherwise only project-file sharing remains.
            if (!LicenseExtension.IsCADExportEnabled(M2Client.Instance.License))
            {
                popup.Menu.RemoveItem(Resource.Id.action_export_dxf);
            }
            popup.Show();
        }

        /// <summary>
        /// Anchors to _moreItem, which InitMenu sets when the options menu is created, so this
        /// handler relies on the menu being built first.
        /// </summary>
        private void MoreButtonClick(object sender, EventArgs e)
        {
            this.LogClickEvent("more_menu");
            var popup = new PopupMenu(this, _moreItem);
            popup.MenuItemClick += OnMoreMenuItemClick;
            popup.Inflate(Resource.Menu.menu_more);
            popup.Show();
        }

        /// <summary>
        /// Item ids without a case are ignored. Every case logs its analytics event before it opens
        /// the matching products or assignment screen.
        /// </summary>
        private void OnProductMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.action_add_new_product:

                    this.LogClickEvent("products_add_product_button");
                    StartAddNewProduct();
                    break;
                case Resource.Id.action_product_catalogs:
                    this.LogClickEvent("products_product_catalogs_button");
                    StartProductsActivity();                    
                    break;
                case Resource.Id.action_add_on_list:
                    this.LogClickEvent("products_add_on_product_button");
                    StartAddOnList();
                    break;
                case Resource.Id.action_assignment:
                    this.LogClickEvent("products_assignment_button");
                    StartAssignmentActivity();
                    break;
            }
        }

        private void OnShareMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.action_export_dxf:
                    this.LogClickEvent("share_export_dxf_menu");
                    // ExportDxfAsync is called without awaiting, so the menu handler returns
                    // before the export finishes.
                    ExportDxfAsync();
                    break;
                case Resource.Id.action_share_project_file:
                    this.LogClickEvent("share_share_project_file_menu");
                    ShareProjectFile();
                    break;
            }
        }


        /// <summary>
        /// Maps report menu items to their screens. The forms entry (action_bill) opens the
        /// quotation screen.
        /// </summary>
        private void OnReportMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.action_print:
                    this.LogClickEvent("reports_print_menu");
                    StartReportActivity();
                    break;
                case Resource.Id.action_project_info:
                    this.LogClickEvent("reports_project_info_menu");
                    StartProjectInfoActivity();
                    break;
                case Resource.Id.action_bill:
                    this.LogClickEvent("reports_forms_menu");
                    StartQuotationActivity();
                    break;
                case Resource.Id.action_work_sheet:
                    this.LogClickEvent("reports_work_sheet_menu");
                    StartWorkSheetActivity();
                    break;
            }
        }

        /// <summary>
        /// Dispatches the overflow menu. Help does not open a screen itself; it shows a second
        /// popup anchored at the same more button.
        /// </summary>
        private void OnMoreMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.action_view_options:
                    this.LogClickEvent("more_view_option_button");
                    ShowViewOption();
                    break;

                case Resource.Id.action_setting:
                    this.LogClickEvent("more_setting_button");
                    StartProjectSettingActivity();
                    break;

                case Resource.Id.action_3d:
                    this.LogClickEvent("more_3d_view_button");
                    StartThreeDActivity();
                    break;

                case Resource.Id.action_tango_measurement:
                    this.LogClickEvent("more_tango_measurement_button");
                    StartTangoMeasurement();
                    break;

                case Resource.Id.action_zoom_to_fit:
                    this.LogClickEvent("more_zoom_to_fit_button");
                    ZoomToFit();
                    break;

                case Resource.Id.action_help:
                    this.LogClickEvent("more_help_button");
                    ShowHelp();
                    break;
            }
        }
        #region Tools

        protected override void SelectFreeDrawTool()
        {
            SelectTool(typeof(FreeDrawTool));
        }

        /// <summary>
        /// The select tool is made current before the room-by-size dialog opens.
        /// </summary>
        protected override void SelectRoomBySizeTool()
        {
            SelectTool(typeof(SelectTool));
            ShowRoomBySizeDialog();
        }

        /// <summary>
        /// The id is the tool's label string resource, as delivered by ToolsDialog. Door and stair
        /// fall through to StartTemplateFragment without logging an event, while shower logs first
        /// and then takes the same path. Unknown ids do nothing.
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
                    StartTemplateFragment(id);
                    break;

                case Resource.String.tool_elevation:
                    this.LogClickEvent("tools_elevation_button");
                    SelectTool(typeof(AddElevationTool));
                    break;

                case Resource.String.tool_tabs:
                    this.LogClickEvent("tools_tabs_button");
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
                    SelectTool(typeof(SetBlueprintScaleTool));
                    break;
                
                case Resource.String.tool_pdf:
                    this.LogClickEvent("tools_import_pdf_button");
                    ImportPdf();
                    break;

                case Resource.String.tool_shower:
                    this.LogClickEvent("tools_shower_button");
                    StartTemplateFragment(id);
                    break;

            }
        }
        #endregion Tools

        #region Estimate

        /// <summary>
        /// Horizontal and vertical entries re-run the estimate in the chosen roll direction. Seam
        /// entries push the matching seam tool. The seams entry itself only logs its event and
        /// takes no action here.
        /// </summary>
        private void OnEstimateMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.action_set_horizontal_layout:
                    this.LogClickEvent("estimate_set_horizontal_layout_menu");
                    Estimate(RollEstDirection.Horizontal);
                    break;
                case Resource.Id.action_set_vertical_layout:
                    this.LogClickEvent("estimate_set_vertical_layout_menu");
                    Estimate(RollEstDirection.Vertical);
                    break;
                case Resource.Id.action_optimize:
                    this.LogClickEvent("estimate_optimize_menu");
                    StartOptimizeActivity();
                    break;
                case Resource.Id.action_seams:
                    this.LogClickEvent("estimate_seams_menu");
                    break;
                case Resource.Id.action_t_seam:
                    this.LogClickEvent("estimate_seams_add_tseam_menu");
                    SelectTool(typeof(AddTSeamTool));
                    break;
                case Resource.Id.action_discrete_add_even_t_seam:
                    this.LogClickEvent("estimate_seams_add_even_tseam_menu");
                    SelectTool(typeof(DiscreateAddEvenTSeamTool));
                    break;
                case Resource.Id.action_b_seam:
                    this.LogClickEvent("estimate_seams_add_bseam_menu");
                    SelectTool(typeof(AddBSeamTool));
                    break;
                case Resource.Id.action_cut_sheet:
                    this.LogClickEvent("estimate_seams_cut_sheet_menu");
                    StartCutSheetFragment();
                    break;
            }
        }

        private void ShowHelp()
        {
            this.LogClickEvent("help_menu");
            var popup = new PopupMenu(this, _moreItem);
            popup.MenuItemClick += OnHelpMenuItemClick;
            popup.Inflate(Resource.Menu.menu_help_items);
            popup.Show();
        }

        /// <summary>
        /// Takes the first roll estimate result of the estimate area. If there is none, a toast is
        /// shown and no fragment opens.
        /// </summary>
        private void StartCutSheetFragment()
        {
            var rollEstimateResult = ModelContext.GetEstimateArea().EstimateResults.FirstOrDefault(er => er is IRollEstimateResult) as IRollEstimateResult;
            if (rollEstimateResult == null)
            {
                NotificationHelper.ShowToast(Resource.String.error_no_cut_for_cut_sheet);
                return;
            }

            // The view model's RollEstimateResult is the hand-off between screens. It is set
            // before the cut sheet opens and replaced with the clicked result before the cut list
            // opens, and the cut list is created with only the project id.
            DiagramViewModel.RollEstimateResult = rollEstimateResult;
            var fragment = CutSheetFragment.NewInstance(this.Project.Id);
            fragment.CutListItemClick += r =>
            {
                DiagramViewModel.RollEstimateResult = r;
                StartCutListFragment();
            };
            AddFragmentToBackStack(fragment);
        }

        private void ShowViewOption()
        {
            this.LogClickEvent("view_option_menu");
            // The callback applies the changed view options first and then dismisses the dialog.
            ViewOptionDialogFragment.Create(this, DrawerManager.ViewOption, d =>
            {
                OnViewOptionChanged();
                d.Dismiss();
            }).Show(SupportFragmentManager, string.Empty);
        }

        private void StartCutListFragment()
        {
            var fragment = CutListFragment.NewInstance(DiagramViewModel.ProjectId);
            AddFragmentToBackStack(fragment);
        }
        /// <summary>
        /// The three product launchers differ only in the start type passed to ProductsActivity:
        /// add new product, add-on list, or all products.
        /// </summary>
        private void StartAddNewProduct()
        {
            var intent = ProductsActivity.CreateIntent(this, this.Project.Id, ProductsActivity.StartType.AddNewProduct);
            StartActivity(intent);
        }
        private void StartAddOnList()
        {
            var intent = ProductsActivity.CreateIntent(this, Project.Id, ProductsActivity.StartType.AddOnList);
            StartActivity(intent);
        }
        private void StartProductsActivity()
        {
            var intent = ProductsActivity.CreateIntent(this, Project.Id, ProductsActivity.StartType.AllProduct);
            StartActivity(intent);
        }
        private void StartAssignmentActivity()
        {
            // The tool manager is passed along with the project id when the assignment intent is
            // built.
            var intent = AssignmentActivity.CreateIntent(this, Project.Id, ToolManager);
            StartActivity(intent);
        }
        /// <summary>
        /// Picks the template fragment and its back-stack title from the tool id. Any id other than
        /// door, stair or shower returns without showing anything.
        /// </summary>
        private void StartTemplateFragment(int itemId)
        {
            TemplateFragment fragment;
            string title = string.Empty;
            switch (itemId)
            {
                case Resource.String.tool_door:
                    fragment = OpeningTemplateFragment.NewInstance();
                    title = GetString(Resource.String.opening);
                    break;
                case Resource.String.tool_stair:
                    fragment = StairTemplateFragment.NewInstance();
                    title = GetString(Resource.String.stair);
                    break;
                case Resource.String.tool_shower:
                    fragment = ShowerTemplateFragment.NewInstance();
                    title = GetString(Resource.String.shower);
                    break;
                default:
                    return;
            }
            fragment.TemplateClickedAction += SelectTemplate;
            // A curb choice pushes AssignCurbsTool with the chosen value and then pops the
            // template fragment, so the diagram is visible for the tool.
            fragment.CurbClickedAction += v => {
                ToolManager.Push(typeof(AssignCurbsTool), v);
                PopFragmentBackStack();
            };
            AddFragmentToBackStack(fragment, title);
        }

        /// <summary>
        /// Doors get AddDoorTool, windows get AddWindowTool, and every other template gets
        /// AddTemplateShapeTool. The template shape and the product database are the push
        /// arguments, and the picker fragment is popped afterwards.
        /// </summary>
        private void SelectTemplate(IShape shape)
        {
            Type type;
            if (shape is IDoor)
                type = typeof(AddDoorTool);
            else if (shape is IWindow)
                type = typeof(AddWindowTool);
            else
                type = typeof(AddTemplateShapeTool);
            ToolManager.Push(type, shape, ProductDatabase);
            PopFragmentBackStack();
        }
        #endregion
    }
}
