/*
 * An Android activity that lists, layer by layer, the shapes of one project's model (rooms, top
 * elevations, stairs and polylines) with the products assigned to each, and lets the user add,
 * replace or delete those products. Add and replace open other activities with
 * StartActivityForResult. The target row is remembered in _editShape or _editProduct, and
 * OnActivityResult applies the change when the result returns. Each model change runs inside a
 * command opened on the model's CommandMgr and is then committed or cancelled. After a change the
 * affected row is reloaded and the model is re-estimated on the main looper. While the activity is
 * started, every command commit also triggers re-estimation when AutoEstimate is on. The project
 * is saved on stop if the model was modified.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;
using AndroidHUD;

using Gartatec.Fep.App.Diagram;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Projects;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.M2CloudClient;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Revertible;

namespace Gartatec.Fep.App
{
    [Activity(Label = "DashboardRoomListActivity",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class DashboardRoomListActivity : BaseActivity
    {
        private const string PROJECT_ID_KEY = "project_id";
        /// <summary>
        /// Request codes passed to StartActivityForResult; OnActivityResult uses them to tell an
        /// add from the catalog, an add from the products already in use, and a replacement apart.
        /// </summary>
        private const int ADD_FROM_CATALOG_REQUEST_CODE = 1;
        private const int ADD_FROM_CURRENT_PRODUCT_REQUEST_CODE = 2; //from current products
        private const int REPLACE_PRODUCT_REQUEST_CODE = 3;

        /// <summary>
        /// Supplies Project and FepModel. It is set in InitParameters, which must have run before
        /// LoadDatas or any other member that reads FepModel.
        /// </summary>
        DiagramViewModel _viewModel;

        RecyclerView _recyclerView;
        DashboardRoomAdapter _adapter;
        IMenuItem _expandItem;
        /// <summary>
        /// Set while a re-estimation is posted but not yet run, so further requests in that window
        /// are dropped instead of queued.
        /// </summary>
        bool _reestimating;
        Handler _handler;

        /// <summary>
        /// One entry per model layer, built by LoadDatas. The same list object is handed to the
        /// adapter, so fold flags changed here are what the adapter shows.
        /// </summary>
        List<DashboardLayerData> _data;

        /// <summary>
        /// Target of a pending add request. AddFromCatalog or AddFromCurrentProducts sets it, and
        /// OnActivityResult reads it. A non-Ok result returns early and leaves it set until the
        /// next request overwrites it.
        /// </summary>
        DashboardRoomData _editShape;
        /// <summary>
        /// Target of a pending replace request. PickProductToReplace sets it, and OnActivityResult
        /// reads and clears it.
        /// </summary>
        DashboardProductData _editProduct;

        ProjectInfo Project => _viewModel.Project;
        IFepModel FepModel => _viewModel.FepModel;
        ProductDatabaseManager ProductManager => Gartatec.Fep.AppContext.Default.ProductDatabaseManager;

        /// <summary>
        /// Always true; it is passed to ShapeHelper.StartCommand when a count or area product is
        /// assigned to a prism's floor.
        /// </summary>
        bool IsCommitVisible => true;

        /// <summary>
        /// The project id stored here is read back in InitParameters to build the view model.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId)
        {
            return new Intent(context, typeof(DashboardRoomListActivity))
                .PutExtra(PROJECT_ID_KEY, projectId);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DashboardRoomList);

            InitView();

            SetTitle(Resource.String.title_dashboard_room);

            // Fills the list from the model once, at creation. Later edits refresh single rows
            // through ReloadRoomData and the adapter, not through a full rebuild.
            LoadDatas();
        }

        private void InitView()
        {
            SetTitle(Resource.String.title_dashboard_room);

            _adapter = new DashboardRoomAdapter();
            // The adapter raises these events when a row's menu button is tapped; the handlers
            // show popups that start the add, replace and delete flows.
            _adapter.ProductMenuClicked += PopupProductMenu;
            _adapter.RoomMenuClicked += PopupRoomMenu;
            // Folding a single row can change whether any room is folded, so the expand/collapse
            // menu title is recomputed.
            _adapter.FoldItem += (s, e) => UpdateMenuStatus();
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.expandable_list_view);
            _recyclerView.SetAdapter(_adapter);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            _recyclerView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
        }

        protected override void InitParameters()
        {
            base.InitParameters();

            string projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            _viewModel = DiagramViewModel.CreateViewModel(this, projectId);
            _handler = new Handler(MainLooper);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The commit handler is attached only between OnStart and OnStop, so commits made
            // while the activity is stopped do not trigger re-estimation here.
            RegisterModelEvents();
        }

        protected override void OnStop()
        {
            base.OnStop();

            UnregisterModelEvents();

            // Saving happens after unsubscribing, and only when the model reports unsaved changes.
            if (FepModel.Modified)
                M2Client.Instance.ProjectMgr.SaveProject(FepModel);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _handler.Dispose();
        }

        void RegisterModelEvents()
        {
            FepModel.CommandMgr.CommandCommitting += CommandComitted;
        }

        void UnregisterModelEvents()
        {
            FepModel.CommandMgr.CommandCommitting -= CommandComitted;
        }

        void CommandComitted(object sender, EventArgs e)
        {
            // Re-estimates after every committed command, but only when the model's AutoEstimate
            // flag is on. commandEnabled is true here and false when called from ReloadRoomData.
            if (FepModel.AutoEstimate)
                ReestimateModel(commandEnabled: true);
        }

        private void ReestimateModel(bool commandEnabled)
        {
            // Coalesces bursts of requests. For example, three commits in one main-thread turn
            // post one re-estimation, because the flag stays true until the posted work runs.
            if (_reestimating)
                return;
            _reestimating = true;

            // Posting defers the work to a later turn of the main looper instead of running it
            // inside the caller. The HUD is shown, the model re-estimated, the flag cleared and
            // the list refreshed, all on that thread.
            _handler.Post(() =>
            {
                AndHUD.Shared.Show(this, null, maskType: MaskType.Black);
                ModelHelper.Reestimate(FepModel, commandEnabled);
                _reestimating = false;
                _adapter.NotifyDataSetChanged();
                AndHUD.Shared.Dismiss();
            });
        }

        void LoadDatas()
        {
            // Builds one DashboardLayerData per layer, with its shapes in a fixed order: rooms,
            // then top elevations, stairs and polylines. For example, a layer with two rooms and
            // one stair yields three rows, the stair last.
            _data = FepModel.Layers.Select(layer =>
                {
                    var ld = new DashboardLayerData
                    {
                        Layer = layer
                    };
                    var rooms = new List<DashboardRoomData>();
                    rooms.AddRange(layer.Rooms.Select(s => new DashboardRoomData(s)));
                    rooms.AddRange(layer.TopElevations.Select(s => new DashboardRoomData(s)));
                    rooms.AddRange(layer.Stairs.Select(s => new DashboardRoomData(s)));
                    rooms.AddRange(layer.PolyLines.Select(s => new DashboardRoomData(s)));
                    ld.Rooms = rooms;
                    return ld;
                }).ToList();
            _adapter.Data = _data;
            _adapter.NotifyDataSetChanged();
        }

        void ReloadRoomData(DashboardRoomData data)
        {
            // Called after a product change. It refreshes one row's product list, queues a
            // re-estimation, and marks this activity's result as Ok so the caller knows something
            // changed.
            data.ReloadProductsAndAssignments();
            ReestimateModel(false);
            SetResult(Result.Ok);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results change nothing and leave the pending edit target as it
            // was.
            if (resultCode != Result.Ok)
                return;

            if (requestCode == ADD_FROM_CATALOG_REQUEST_CODE || requestCode == ADD_FROM_CURRENT_PRODUCT_REQUEST_CODE)
            {
                // Both add flows use the same picker activity. useAdd is true only for the
                // current-products request, and GetProductFromResult receives it to decide how to
                // resolve the chosen product.
                var useAdd = requestCode == ADD_FROM_CURRENT_PRODUCT_REQUEST_CODE;
                IProduct product = DashboardAddFromCatalogActivity.GetProductFromResult(
                    data, ProductManager.CurrentProductDatabase, FepModel, useAdd);

                if (product != null)
                {
                    // AssignProduct works on _editShape, so the row reloaded is the one the
                    // request was started from. A null product skips both steps, but the target is
                    // still cleared.
                    AssignProduct(product);
                    ReloadRoomData(_editShape);
                }
                _editShape = null;
            }
            else if (requestCode == REPLACE_PRODUCT_REQUEST_CODE)
            {
                IProduct replaceProduct = BaseReplaceProductFragment.GetProduct(data);
                // The row that owns the product being replaced is found before the replacement, so
                // that this row can be reloaded afterwards.
                var room = _data.SelectMany(l => l.Rooms).FirstOrDefault(r => r.Children.Contains(_editProduct));

                ReplaceProduct(_editProduct, replaceProduct);
                ReloadRoomData(room);

                _editProduct = null;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.dashboard_room, menu);
            // Kept so that UpdateMenuStatus can change its title later.
            _expandItem = menu.FindItem(Resource.Id.action_expand);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_expand)
                ExpandOrCollapse();

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Toggles every room at once. If no room is folded, all are folded; if even one is folded,
        /// all are unfolded. For example, with three rooms of which one is folded, noneFolded is
        /// false and all three end up unfolded.
        /// </summary>
        void ExpandOrCollapse()
        {
            var noneFolded = _data.All(item => item.Rooms.All(r => !r.IsFold));

            foreach (var layerData in _data)
            {
                foreach (var roomData in layerData.Rooms)
                    roomData.IsFold = noneFolded;
            }
            _adapter.NotifyDataSetChanged();
            UpdateMenuStatus();
        }

        /// <summary>
        /// Shows the expand string while no room is folded and the collapse string otherwise. It
        /// assumes the options menu has been created, because _expandItem is set in
        /// OnCreateOptionsMenu.
        /// </summary>
        private void UpdateMenuStatus()
        {
            var noneFolded = _data.All(item => item.Rooms.All(r => !r.IsFold));
            _expandItem.SetTitle(noneFolded ? GetString(Resource.String.expand) : GetString(Resource.String.collapse));
        }

        void PopupRoomMenu(object o, EventArgs args)
        {
            // Both add flows need the current product database, so without one only an explanatory
            // dialog is shown and no menu opens.
            var productDatabase = ProductManager.CurrentProductDatabase;
            if (productDatabase == null)
            {
                var title = GetString(Resource.String.message_no_product_database);
                var message = GetString(Resource.String.message_no_product_database_body);
                MessageDialogFragment.Create(this, title, message, d => d.Dismiss())
                    .Show(SupportFragmentManager, string.Empty);
                return;
            }

            // The adapter sends the tapped row and its anchor view in DashboardEventArgs; the
            // popup is anchored to that view.
            var data = args as DashboardEventArgs<DashboardRoomData>;

            var popup = new PopupMenu(this, data.View);
            popup.Inflate(Resource.Menu.dashboard_add_product);

            popup.MenuItemClick += (s, e) =>
            {
                // Both items open DashboardAddFromCatalogActivity. They differ only in
                // onlyAssigned and the request code, which OnActivityResult turns into useAdd.
                if (e.Item.ItemId == Resource.Id.add_from_catalog)
                {
                    AddFromCatalog(data);
                }
                else if (e.Item.ItemId == Resource.Id.add_from_existing)
                {
                    AddFromCurrentProducts(data.Data);
                }
            };

            popup.Show();
        }

        void AddFromCatalog(DashboardEventArgs<DashboardRoomData> data)
        {
            Intent intent = DashboardAddFromCatalogActivity.CreateIntent(this,
                ProductManager.CurrentProductDatabase, data.Data.Shape, onlyAssigned: false);

            // The target is stored just before the picker starts, so the result can be applied to
            // this row in OnActivityResult.
            _editShape = data.Data;
            StartActivityForResult(intent, ADD_FROM_CATALOG_REQUEST_CODE);
        }

        void AddFromCurrentProducts(DashboardRoomData data)
        {
            Intent intent = DashboardAddFromCatalogActivity.CreateIntent(this,
                ProductManager.CurrentProductDatabase, data.Shape, onlyAssigned: true);

            _editShape = data;
            StartActivityForResult(intent, ADD_FROM_CURRENT_PRODUCT_REQUEST_CODE);
        }

        /// <summary>
        /// Resolves the picked product into the one used for assignment, then sends it to the
        /// assign routine for the shape's type.
        /// </summary>
        void AssignProduct(IProduct product)
        {
            if (_editShape == null)
                return;

            var shape = _editShape.Shape;
            // GetProductForAssignment is given the product and the current database and returns
            // the product that is actually assigned.
            IProduct realProduct = (shape.Model as IFepModel).GetProductForAssignment(product, ProductManager.CurrentProductDatabase);
            if (realProduct == null)
            {
                // A tile product that cannot be resolved stops the assignment with a message
                // naming its FepID. A null result for any other product is passed on to the shape
                // routines.
                if (product is ITileProduct)
                {
                    ShowAssignTileProductFailedMessage(product as ITileProduct);
                    return;
                }
            }

            // Rooms and top elevations share the room rules. Shape types not listed here
            // are ignored.
            switch (shape.ShapeType)
            {
                case ShapeType.Room:
                    AssignRoomProduct(realProduct, shape);
                    break;
                case ShapeType.TopElevation:
                    AssignRoomProduct(realProduct, shape);
                    break;
                case ShapeType.Stairway:
                    AssignStariwayProduct(realProduct, shape);
                    break;
                case ShapeType.PolyLine:
                case ShapeType.TopPolyLine:
                    AssignPolyLineProduct(realProduct, shape);
                    break;
            }
        }

        void ShowAssignTileProductFailedMessage(ITileProduct product)
        {
            var title = GetString(Resource.String.message_replace_product_warning);
            var message = GetString(Resource.String.message_assign_post_tile_failed_body, product.FepID);
            MessageDialogFragment.Create(this, title, message, d => d.Dismiss())
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// The predicates are tried in order, and the first match wins. Tracing them: a non-linear
        /// area product with a non-length unit goes to the floor; a Linear product fails both floor
        /// and wall and goes to the wall base; an Area base-molding tile fails all three and is not
        /// assigned.
        /// </summary>
        void AssignRoomProduct(IProduct assignProduct, IShape shape)
        {
            if (FloorProductPredicate(assignProduct))
                AssignFloorProduct(assignProduct, shape);
            else if (WallProdctPredicate(assignProduct))
                AssignWallProduct(assignProduct, shape);
            else if (LinearProductPredicate(assignProduct))
                AssignWallbaseProduct(assignProduct, shape);
        }

        /// <summary>
        /// Places a product on a stairway by its assign type. Count puts one plan count in the
        /// first unit; Area goes on every stair region; Linear goes on every step's tread line. Any
        /// other type is ignored.
        /// </summary>
        void AssignStariwayProduct(IProduct product, IShape shape)
        {
            if (product == null)
                return;

            var stairway = shape as IFepStairway;
            if (stairway == null)
                return;

            if (product.AssignType == AssignType.Count)
            {
                var unit = stairway.Units.FirstOrDefault();
                if (unit != null)
                {
                    using (stairway.Model.CommandMgr.Start())
                    {
                        var random = new Random();
                        // The two random numbers in [0, 1) are given as a relative position inside
                        // the unit's polygon, and GetAbsolutePos turns them into a point in plan
                        // space for the new count marker.
                        var pos = GeoApiPoly.GetAbsolutePos(unit.GeoRegion.PolyInfo, new Point2d(random.NextDouble(), random.NextDouble()));
                        var planCount = FepShapeFactory.Instance.CreatePlanCount();
                        planCount.Position = pos.Value;

                        planCount.CountAssignment.Assign(product, false);
                        // Besides the marker, the count product is also registered on the stairway
                        // itself, inside the same command.
                        stairway.AssignCountProduct(product);

                        stairway.Model.CommandMgr.Commit();
                    }
                }
            }
            else if (product.AssignType == AssignType.Area)
            {
                var added = false;
                using (stairway.Model.CommandMgr.Start())
                {
                    // The |= keeps the loop going after a failure, so every region is tried. The
                    // command is committed if at least one region accepted the product and
                    // cancelled otherwise.
                    foreach (var region in stairway.StairRegions)
                        added |= region.AreaAssignment.Assign(product, false);
                    if (added)
                        shape.Model.CommandMgr.Commit();
                    else
                        shape.Model.CommandMgr.Cancel();
                }
            }
            else if (product.AssignType == AssignType.Linear)
            {
                using (stairway.Model.CommandMgr.Start())
                {
                    var added = false;
                    foreach (var unit in stairway.Units)
                    {
                        // Each step's tread line supplies its linear assignment; the command is
                        // kept only if at least one of them accepted the product.
                        foreach (var assigner in unit.Steps.Select(s => (s.TreadLine as IPlanShape).GetAssignment(AssignType.Linear)))
                            added |= assigner.Assign(product, false);
                    }
                    
                    if (added)
                        shape.Model.CommandMgr.Commit();
                    else
                        shape.Model.CommandMgr.Cancel();
                }
            }
        }

        /// <summary>
        /// Count products go to every segment plus the polyline's end count assignment, and that
        /// command is always committed. Linear products go to every segment and are committed only
        /// if one accepted. Area and other types do nothing.
        /// </summary>
        void AssignPolyLineProduct(IProduct product, IShape shape)
        {
            var polyline = shape as IFepPolyLine;
            if (polyline == null)
                return;

            if (product.AssignType == AssignType.Count)
            {
                using (polyline.Model.CommandMgr.Start())
                {
                    foreach (IFepSegmentLine segment in polyline.Segments.Cast<IFepSegmentLine>())
                        segment.CountAssignment.Assign(product, false);
                    if (polyline != null)
                        polyline.EndCountAssignment.Assign(product, false);

                    polyline.Model.CommandMgr.Commit();
                }
            }
            else if (product.AssignType == AssignType.Linear)
            {
                using (polyline.Model.CommandMgr.Start())
                {
                    var added = false;
                    foreach (var assignment in polyline.Segments.Cast<IFepSegmentLine>().Select(segment => segment.LinearAssignment))
                        added |= assignment.Assign(product, false);
                    if (added)
                        shape.Model.CommandMgr.Commit();
                    else
                        shape.Model.CommandMgr.Cancel();
                }
            }
        }

        /// <summary>
        /// True for anything except base-molding tiles and products measured by length or assigned
        /// linearly. It is checked first in AssignRoomProduct, so most products end up on the
        /// floor.
        /// </summary>
        bool FloorProductPredicate(IProduct p)
        {
            var tile = p as ITileProduct;
            // Base-molding tiles are never floor products, whatever their assign type.
            if (tile != null && tile.PolyType == TilePolyType.BaseMolding)
                return false;
            else if (p.UnitType == ProductUnitType.Length || p.AssignType == AssignType.Linear)
                return false;

            return true;
        }

        /// <summary>
        /// In practice this is reached only by products that the floor predicate rejected, so it
        /// matches an Area product with a Length unit type that is not a base-molding tile.
        /// </summary>
        bool WallProdctPredicate(IProduct p)
        {
            var tile = p as ITileProduct;
            if (tile != null && tile.PolyType == TilePolyType.BaseMolding)
                return false;

            return p.AssignType == AssignType.Area;
        }

        bool LinearProductPredicate(IProduct p)
        {
            return p.AssignType == AssignType.Linear;
        }

        /// <summary>
        /// For a plan region, a count product becomes a plan count in the parent floor, and any
        /// other type goes onto the region's own area assignment, committed only if accepted. For a
        /// prism, the floor is taken from the prism instead.
        /// </summary>
        void AssignFloorProduct(IProduct product, IShape shape)
        {
            if (product == null)
                return;

            if (shape is IPlanRegion)
            {
                var region = shape as IPlanRegion;
                if (product.AssignType == AssignType.Count)
                {
                    //点数プロダクト
                    var floor = shape.Parent as IFepFloor;
                    // As with stairways, random relative coordinates place the count marker
                    // somewhere inside the floor polygon; the marker is added to the floor's
                    // PlanCounts.
                    var random = new Random();

                    var pos = GeoApiPoly.GetAbsolutePos(floor.GeoRegion.PolyInfo, new Point2d(random.NextDouble(), random.NextDouble()));
                    using (floor.Model.CommandMgr.Start())
                    {
                        var planCount = FepShapeFactory.Instance.CreatePlanCount();
                        planCount.Position = pos.Value;

                        planCount.CountAssignment.Assign(product, false);
                        floor.PlanCounts.Add(planCount);
                        floor.Model.CommandMgr.Commit();
                    }
                }
                else
                {
                    using (
                        region.Model.CommandMgr.Start())
                    {
                        if (region.AreaAssignment.Assign(product, false))
                        {
                            region.Model.CommandMgr.Commit();
                        }
                        else
                        {
                            region.Model.CommandMgr.Cancel();
                        }
                    }
                }
            }
            else if (shape is IPrism)
            {
                var prism = shape as IPrism;
                var floor = prism.Floor as IFepFloor;
                if (product.AssignType == AssignType.Count)
                {
                    var random = new Random();
                    var pos = GeoApiPoly.GetAbsolutePos(floor.GeoRegion.PolyInfo, new Point2d(random.NextDouble(), random.NextDouble()));
                    using (ShapeHelper.StartCommand(floor, IsCommitVisible))
                    {
                        var planCount = FepShapeFactory.Instance.CreatePlanCount();
                        planCount.Position = pos.Value;

                        planCount.CountAssignment.Assign(product, false);
                        floor.PlanCounts.Add(planCount);
                        floor.Model.CommandMgr.Commit();
                    }
                }
                else
                {
                    // For a prism, a non-count product is put on every plan region of the floor,
                    // and that command is committed whether or not any region accepted it.
                    using (ShapeHelper.StartCommand(floor, IsCommitVisible))
                    {
                        foreach (var region in floor.PlanRegions)
                            region.AreaAssignment.Assign(product, false);
                        floor.Model.CommandMgr.Commit();
                    }
                }
            }
        }

        void AssignWallProduct(IProduct product, IShape shape)
        {
            // A plan region's grandparent is taken as its prism, so wall products always land on
            // the prism's walls and never on the region itself.
            if (shape is IPrism)
                AssignWallProduct(shape as IPrism, product);
            else if (shape is IPlanRegion)
                AssignWallProduct(shape.Parent.Parent as IPrism, product);
        }

        void AssignWallbaseProduct(IProduct product, IShape shape)
        {
            IPrism prism = null;
            if (shape is IPrism)
                prism = shape as IPrism;
            else if (shape is IPlanRegion)
                prism = (shape.Parent.Parent as IPrism);

            AssignWallbaseProduct(prism, product);
        }

        /// <summary>
        /// Walks every wall, wall layer, layer region and plan region of the prism, and tries the
        /// product on each area assignment. One command covers the whole walk and is kept only if
        /// at least one assignment accepted the product.
        /// </summary>
        void AssignWallProduct(IPrism prism, IProduct product)
        {
            var added = false;
            using (prism.Model.CommandMgr.Start())
            {
                foreach (var wall in prism.Walls)
                    foreach (var layer in wall.WallLayers)
                        foreach (var region in layer.Regions)
                            foreach (var r in (region as IFepWallLayerRegion).PlanRegions)
                            {
                                if (r.AreaAssignment.Assign(product, false))
                                    added = true;
                            }
                if (added)
                {
                    prism.Model.CommandMgr.Commit();
                }
                else
                    prism.Model.CommandMgr.Cancel();
            }
        }

        /// <summary>
        /// Assigns a linear product along the top border lines of each wall's base layer. A null
        /// prism, for example when a plan region has no prism grandparent, ends the call.
        /// </summary>
        void AssignWallbaseProduct(IPrism prism, IProduct product)
        {
            if (prism == null)
                return;
            
            using (prism.Model.CommandMgr.Start())
            {
                var added = false;
                foreach (var wall in prism.Walls)
                {
                    var wallbase = wall.WallBaseLayer;
                    // A wall without a base layer first gets one at the minimum wall layer height,
                    // and the layer is read again so the new one is used.
                    if (wallbase == null)
                        wall.SetWallBaseLayerHeight(Fep.Model.Shape.Settings.MinWallLayerSize);
                    wallbase = wall.WallBaseLayer;

                    if (wallbase != null)
                    {
                        foreach (var topBorder in wallbase.TopBorderLines)
                        {
                            var border = topBorder as IFepWallLayerBorder;
                            if (border != null)
                            {
                                var assignment = border.LinearAssignment;
                                // A non-addon product already on a border is skipped so it is not
                                // added twice. Addon products are offered to Assign even when
                                // already present.
                                if (!product.IsAddon && assignment.Contains(product))
                                    continue;
                                if (assignment.Assign(product, false))
                                    added = true;
                            }
                        }
                    }
                }

                if (added)
                    prism.Model.CommandMgr.Commit();
                else
                    prism.Model.CommandMgr.Cancel();
            }
        }

        /// <summary>
        /// The product row's popup offers replace and delete; the anchor view and row data come
        /// from the adapter's event arguments.
        /// </summary>
        void PopupProductMenu(object o, EventArgs args)
        {
            var data = args as DashboardEventArgs<DashboardProductData>;

            var popup = new PopupMenu(this, data.View);
            popup.Inflate(Resource.Menu.dashboard_product);
            popup.MenuItemClick += (s, e) =>
            {
                if (e.Item.ItemId == Resource.Id.action_replace)
                {
                    PrepareReplaceProduct(data.Data);
                }
                else if (e.Item.ItemId == Resource.Id.action_delete)
                {
                    DeleteProduct(data.Data);
                }
            };

            popup.Show();
        }

        void PrepareReplaceProduct(DashboardProductData data)
        {
            var product = data.Product;

            bool showAlert;
            // Only the out flag is used here. The alert is shown just for addon products that are
            // shared in a way IsAddonProductContainsUseDirectly flags. Confirming continues to the
            // picker, and cancelling does nothing.
            IsAddonProductContainsUseDirectly(product, data.Parent.Shape, out showAlert);

            if (product.IsAddon && showAlert)
            {
                var title = GetString(Resource.String.message_replace_product_warning);
                var message = GetString(Resource.String.message_assign_product_continue_body);
                MessageDialogFragment.Create(this, title, message, d =>
                {
                    d.Dismiss();
                    PickProductToReplace(data);
                }, showCancelButton: true).Show(SupportFragmentManager, string.Empty);
                return;
            }

            PickProductToReplace(data);
        }

        void PickProductToReplace(DashboardProductData data)
        {
            // Stored before the picker starts; OnActivityResult reads it together with the
            // returned product.
            _editProduct = data;
            var intent = ReplaceProductActivity.CreateIntent(this, data.Product, Project.Id);
            StartActivityForResult(intent, REPLACE_PRODUCT_REQUEST_CODE);
        }

        void ReplaceProduct(DashboardProductData data, IProduct replaceProduct)
        {
            var shape = data.Parent.Shape;
            var oldProduct = data.Product;

            //Keep Assignment
            var assignments = new List<IAssignment>();
            // The assignments are collected while oldProduct is still on the shape, so the new
            // product can be put in the same places afterwards.
            FepShape.GetShapeAssignment(shape, assignments, true, oldProduct, a => oldProduct.IsAddon && !a.ContainsDirectly(oldProduct));

            //remove&assign product
            IProduct newProduct = FepModel.GetProductForAssignment(replaceProduct, ProductManager.CurrentProductDatabase);

            // Count products are swapped per assignment: new in, then old out. The command is kept
            // only if at least one assignment accepted the new product. Other products are removed
            // from the whole shape first, then the new one is assigned everywhere, and that
            // command is always committed.
            if (oldProduct is ICountProduct)
            {
                using (FepModel.CommandMgr.Start())
                {
                    var added = false;
                    foreach (var a in assignments)
                    {
                        if (a.Assign(newProduct, true))
                            added = true;

                        a.RemoveProduct(oldProduct);
                    } 
                    if (added)
                        FepModel.CommandMgr.Commit();
                    else
                        FepModel.CommandMgr.Cancel();
                }
            }
            else
            {
                using (FepModel.CommandMgr.Start())
                {
                    DoRemoveProudct(shape, oldProduct);

                    foreach (var assignment in assignments)
                        assignment.Assign(newProduct, true);

                    FepModel.CommandMgr.Commit();
                }
            }
        }

        /// <summary>
        /// Removes a product from a shape by shape kind. For rooms, top elevations and stairways, a
        /// tile product is first swapped for the tile pattern assigned on that shape, if one is
        /// found. Stairways are cleared unit by unit, and unknown shapes use
        /// ShapeHelper.RemoveProduct.
        /// </summary>
        void DoRemoveProudct(IShape shape, IProduct product)
        {
            var room = shape as IFepRoom;
            if (room != null)
            {
                if (product is ITileProduct)
                {
                    var assignPost = ShapeHelper.GetShapeAssignTilePattern(room, product);
                    product = assignPost ?? product;
                }
                ShapeHelper.DoRemoveProduct(shape, product);
            }
            else
            {
                var topElevation = shape as ITopElevation;
                if (topElevation != null)
                {
                    if (product is ITileProduct)
                    {
                        var assignPost = ShapeHelper.GetShapeAssignTilePattern(topElevation, product);
                        product = assignPost ?? product;
                    }
                    ShapeHelper.DoRemoveProduct(shape, product);
                }
                else
                {
                    var stariway = shape as IStairway;
                    if (stariway != null)
                    {
                        if (product is ITileProduct)
                        {
                            var assignPost = ShapeHelper.GetShapeAssignTilePattern(stariway, product);
                            product = assignPost ?? product;
                        }
                        foreach (var unit in stariway.Units)
                        {
                            ShapeHelper.DoRemoveProduct(unit, product);
                        }
                    }
                    else
                    {
                        var polyline = shape as IFepPolyLine;
                        if (polyline != null)
                            ShapeHelper.DoRemoveProduct(polyline, product);
                        else
                            ShapeHelper.RemoveProduct(shape, product);
                    }
                }
            }
        }

        void DeleteProduct(DashboardProductData data)
        {
            var product = data.Product;
            bool showAlert;
            IsAddonProductContainsUseDirectly(product, data.Parent.Shape, out showAlert);

            // The owning row is found before deletion, so it can be reloaded afterwards. The same
            // addon warning as for replacement guards the delete, and both paths delete and then
            // reload.
            var room = _data.SelectMany(l => l.Rooms).FirstOrDefault(r => r.Children.Contains(data));

            if (product.IsAddon && showAlert)
            {
                var title = GetString(Resource.String.message_replace_product_warning);
                var message = GetString(Resource.String.message_assign_product_continue_body);
                MessageDialogFragment.Create(this, title, message, d =>
                {
                    d.Dismiss();

                    DeleteProduct(data.Parent.Shape, product);
                    ReloadRoomData(room);
                }, showCancelButton: true)
                    .Show(SupportFragmentManager, string.Empty);
                return;
            }

            DeleteProduct(data.Parent.Shape, product);
            ReloadRoomData(room);
        }

        /// <summary>
        /// Deletion is a single command that is always committed, even when nothing matched.
        /// </summary>
        void DeleteProduct(IShape shape, IProduct product)
        {
            using (shape.Model.CommandMgr.Start())
            {
                DeleteShapeProduct(shape, product);
                shape.Model.CommandMgr.Commit();
            }
        }

        /// <summary>
        /// Counts the shape's assignments that hold the product directly. The alert is wanted if a
        /// direct holder also has a product using this one as an addon, or if some assignments hold
        /// it only indirectly. For example, three assignments with two direct holders give
        /// showAlert true because 3 &gt; 2. The return value is true when at least one holds it
        /// directly.
        /// </summary>
        bool IsAddonProductContainsUseDirectly(IProduct product, IShape shape, out bool showAlert)
        {
            bool shouldShowAlert = false;
            IList<IAssignment> assignments = new List<IAssignment>();
            FepShape.GetShapeAssignment(shape, assignments, true, product);

            var countDirect = assignments.Count(a =>
            {
                if (a.ContainsDirectly(product))
                {
                    shouldShowAlert |= a.Products.Any(p => p.HasAddon(product));
                    return true;
                }

                return false;
            });

            shouldShowAlert |= assignments.Count > countDirect;
            showAlert = shouldShowAlert;
            return (countDirect > 0);
        }

        /// <summary>
        /// Removes the product wherever it is used on the shape: as itself, or inside a combo whose
        /// child is the product or has it as an addon. In the combo case the whole combo is
        /// replaced with null. The matches are copied into a list before any replacement is made.
        /// </summary>
        void DeleteShapeProduct(IShape shape, IProduct product)
        {
            var products = new List<IProduct>();
            FepShape.GetShapeProducts(shape, products, AssignedProductsType.AssignmentList, true);
            foreach (var p in products
                .Where(p => p == product || (p is IProductCombo && ((p as IProductCombo).ChildProducts.Any(c => c == product || c.HasAddon(product)))))
                .ToList())
            {
                FepShape.ReplaceAssignmentProduct(shape, p, null);
            }
        }
    }
}
