/*
 * Shows the products assigned to a prism's floor and walls as one list, adds products to them and
 * deletes them. LoadData puts the floor products first and the wall products after them, so a list
 * position below the floor count means a floor item; IsFloorProduct, GetGroupLabel and
 * IsMenuEnable all rely on this split. SelectProduct starts a pick activity with request code 1, 2
 * or 3. OnActivityResult maps that code to a floor, wall or wallbase assignment and then reloads
 * the list. Each change to the model runs inside a transaction of the model's command manager,
 * which is then committed or cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Widget;
using static Gartatec.Droid.Widget.LabelDecoration;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Utilities;
using Android.Content;
using Android.App;
using Gartatec.Revertible;
using AndroidX.Fragment.App;
using Resource = Gartatec.ValvoLio.Resource;
using System;
using Gartatec.GeometryLib;
using ShapeHelper = Gartatec.Fep.FepModel.ShapeHelper;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Also acts as the label callback for LabelDecoration, giving a group heading through
    /// GetGroupLabel.
    /// </summary>
    public class AssignPrismFragment : AssignShapeFragment, IDecorationCallback
    {
        /// <summary>
        /// Prism that owns the assigned shape, resolved in InitParameter; the floor and wall
        /// operations all work on it.
        /// </summary>
        private IPrism _prism;
        /// <summary>
        /// Floor part of the displayed list; its Count is the index at which the wall products
        /// begin.
        /// </summary>
        private List<IProduct> _floorProducts;
        private List<IProduct> _wallProducts;
        /// <summary>
        /// Assignments collected while loading, kept so IsMenuEnable can check where an add-on
        /// product was assigned.
        /// </summary>
        private List<IAssignment> _floorAssignments;
        private List<IAssignment> _wallAssignments;

        /// <summary>
        /// Only sets the model and shape; the prism and product lists are built later in
        /// InitParameter.
        /// </summary>
        public static AssignPrismFragment NewInstance(IFepModel model, IShape shape)
        {
            var fragment = new AssignPrismFragment
            {
                _fepModel = model,
                _shape = shape

            };

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The title is null when the prism is null or is not an ITextShape.
            Activity.Title = (_prism as ITextShape)?.Label;
        }

        protected override void InitParameter()
        {
            base.InitParameter();
            // Walks up from the assigned shape to the nearest parent that is an IPrism.
            _prism = Shape.GetParentShape<IPrism>(_shape);
            _floorProducts = new List<IProduct>();
            _wallProducts = new List<IProduct>();
        }

        protected override RecyclerView.ItemDecoration CreateItemDecoration()
        {
            return new LabelDecoration(Activity, this);
        }

        protected override List<IProduct> LoadData()
        {
            // Floor products must be loaded and added before the wall products, or position-based
            // floor/wall checks would be wrong.
            LoadFloorProducts();
            LoadWallProducts();

            var products = new List<IProduct>();
            products.AddRange(_floorProducts);
            products.AddRange(_wallProducts);

            return products;
        }

        private void LoadFloorProducts()
        {
            _floorProducts.Clear();
            var assignments = new List<IAssignment>();
            // The helper fills the passed list with the floor's assignments and returns the
            // floor's products, so both are kept.
            _floorProducts = ShapeHelper.GetShapeAssignProduct(_prism.Floor, assignments);

            _floorAssignments = assignments;
        }

        private void LoadWallProducts()
        {
            _wallProducts.Clear();

            var assignments = new List<IAssignment>();
            // Assignments from every wall are merged into one list, so each wall product appears
            // once in the combined result.
            foreach (var wall in _prism.Walls)
            {
                FepShape.GetShapeAssignment(wall, assignments);
            }
            // Products are derived without tile-pattern detail, so the tile products can later be
            // matched to a pattern in DeleteWallProduct.
            FepShape.GetAssignedProducts(assignments, _wallProducts, AssignedProductsType.withoutTilePatternDetail);

            _wallAssignments = assignments;
        }

        protected override void SelectProduct()
        {
            // The request codes passed here (1 floor, 2 wall, 3 wallbase) must match the cases in
            // OnActivityResult.
            SelectRoomProductDialog.Create(this, (d, t) =>
            {
                d.Dismiss();

                switch (t)
                {
                    case SelectRoomProductDialog.Type.Floor:
                        StartPickProductActivityForResult(typeof(PickFloorProductActivity), 1);
                        break;
                    case SelectRoomProductDialog.Type.Wall:
                        StartPickProductActivityForResult(typeof(PickWallProductActivity), 2);
                        break;
                    case SelectRoomProductDialog.Type.Wallbase:
                        StartPickProductActivityForResult(typeof(PickProductActivity), 3);
                        break;
                }
            }).Show(ChildFragmentManager, string.Empty);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A cancelled or failed pick leaves the model unchanged and skips the refresh.
            if (resultCode != (int)Result.Ok)
                return;

            IProduct product;

            switch (requestCode)
            {
                case 1:
                    product = PickProductActivity.GetProductFromData(_fepModel.CurrentProductDatabase, data);
                    AssignFloorProduct(product);
                    RefreshData();
                    break;

                case 2:
                    product = PickProductActivity.GetProductFromData(_fepModel.CurrentProductDatabase, data);
                    // For walls the product is resolved here; if no product can be assigned,
                    // nothing is changed but the list is still reloaded.
                    IProduct assignProduct = ProductUtils.GetProductToAssign(_fepModel, product);
                    if (assignProduct != null)
                        AssignWallProduct(_prism, assignProduct);

                    RefreshData();
                    break;

                case 3:
                    product = PickProductActivity.GetProductFromData(_fepModel.CurrentProductDatabase, data);
                    AssignWallbaseProduct(_prism, product);
                    RefreshData();
                    break;
            }
        }

        /// <summary>
        /// Non-add-on products, and empty positions, always get the menu. An add-on gets it only if
        /// an assignment in its own group (floor or wall) contains it directly. For example, an
        /// add-on reached only through another product's assignment returns false.
        /// </summary>
        protected override bool IsMenuEnable(int position)
        {
            IProduct product = _adapter.GetItem(position);

            if (product != null)
            {
                if (product.IsAddon)
                {
                    var assignment = IsFloorProduct(position) ? _floorAssignments : _wallAssignments;
                    if (!assignment.Any(a => a.ContainsDirectly(product)))
                        return false;
                }
            }

            return true;
        }

        protected override void DeleteProduct(int position)
        {
            // The position is read before deletion, since RefreshData rebuilds the list and moves
            // the floor/wall boundary.
            var product = _adapter.GetItem(position);

            if (IsFloorProduct(position))
                DeleteFloorProduct(product);
            else
                DeleteWallProduct(product);

            RefreshData();
        }

        /// <summary>
        /// A tile product on the floor may be held by a tile pattern; if one is found, the whole
        /// pattern is removed instead of the product.
        /// </summary>
        private void DeleteFloorProduct(IProduct product)
        {
            if (product is ITileProduct)
            {
                var tilePattern = ShapeHelper.GetShapeAssignTilePattern(_prism.Floor, product);
                if (tilePattern != null)
                {
                    ShapeHelper.RemoveProduct(_prism.Floor, tilePattern);
                    return;
                }
            }
            ShapeHelper.RemoveProduct(_prism.Floor, product);
        }

        private void DeleteWallProduct(IProduct product)
        {
            // Same rule as for the floor: a tile pattern on the walls that holds this tile is
            // removed in place of the tile itself.
            if(product is ITileProduct tileProd)
            {
                var tilePattern = PrismHelper.GetWallAssignedTilePattern(_prism, tileProd);
                if(tilePattern != null)
                {
                    PrismHelper.RemoveWallProduct(_prism, tilePattern);
                    return;
                }
            }
            PrismHelper.RemoveWallProduct(_prism, product);
        }

        /// <summary>
        /// With 3 floor products, positions 0 to 2 are floor items and position 3 onward are wall
        /// items.
        /// </summary>
        private bool IsFloorProduct(int position)
        {
            return _floorProducts != null && _floorProducts.Count > position;
        }

        private void AssignFloorProduct(IProduct product)
        {
            // A product that conflicts with the project is not assigned; the user only sees a
            // warning.
            if (_fepModel.IsConflictWithProject(product))
            {
                var title = GetString(Resource.String.warning_dialog_title);
                var message = GetString(Resource.String.product_conflict_warning, product.FepID);

                MessageDialogFragment.Create(this, title, message, d => d.Dismiss())
                    .Show(ChildFragmentManager, string.Empty);

                return;
            }

            // The product actually assigned may differ from the one picked, and a null result
            // cancels the assignment before analytics are logged.
            var product2Assign = ProductUtils.GetProductToAssign(_fepModel, product);
            if (product2Assign == null)
                return;

            FirebaseAnalyticsHelper.LogAssignProductEvent(product.GetFirebaseContent(), 
                product.TradeString, FirebaseMethod.ShapeAssignment);

            // The assigned shape may be a single plan region or the whole prism, and each case is
            // handled differently.
            if (_shape is IPlanRegion region)
            {
                // Count products are counted items rather than area coverings, so they are
                // placed as a plan count on the floor instead of filling the region.
                if (product2Assign.AssignType == AssignType.Count)
                {
                    // A count product placed on a region goes onto the region's parent floor, not
                    // onto the region itself.
                    var floor = _shape.Parent as IFepFloor;

                    // random position
                    var rd = new Random();
                    // Two random values, each in [0,1), are turned into an absolute position by
                    // the floor polygon's PolyInfo.
                    var randomPos = floor.GeoRegion.PolyInfo.GetAbsolutePos(new Point2d(rd.NextDouble(), rd.NextDouble()));

                    using var transaction = floor.Model.CommandMgr.Start(description: "AssignFloorProduct");
                    var pc = FepShapeFactory.Instance.CreatePlanCount();
                    pc.Position = randomPos.Value;
                    pc.CountAssignment.Assign(product2Assign, false);
                    floor.PlanCounts.Add(pc);

                    floor.Model.CommandMgr.Commit();
                }
                else
                {
                    // The transaction is committed only if the area assignment reports a change;
                    // otherwise it is cancelled.
                    using var transaction = region.Model.CommandMgr.Start(description: "AssignFloorProduct");
                    if (region.AreaAssignment.Assign(product2Assign, false))
                    {
                        region.Model.CommandMgr.Commit();
                    }
                    else
                    {
                        region.Model.CommandMgr.Cancel();
                    }
                }
            }
            else if (_shape is IPrism prism)
            {
                if (prism.Floor is IFepFloor floor)
                {
                    if (product2Assign.AssignType == AssignType.Count)
                    {
                        // random position
                        var rd = new Random();
                        // As in the region branch, a count product becomes one plan count placed
                        // at a random point on the floor.
                        var randomPos = floor.GeoRegion.PolyInfo.GetAbsolutePos(new Point2d(rd.NextDouble(), rd.NextDouble()));

                        using var transaction = floor.Model.CommandMgr.Start(description: "AssignFloorProduct");

                        var pc = FepShapeFactory.Instance.CreatePlanCount();
                        pc.Position = randomPos.Value;
                        pc.CountAssignment.Assign(product2Assign, false);
                        floor.PlanCounts.Add(pc);

                        floor.Model.CommandMgr.Commit();
                    }
                    else
                    {
                        using var transaction = floor.Model.CommandMgr.Start(description: "AssignFloorProduct");

                        // An area product on a prism is assigned to every plan region of its
                        // floor, and the transaction is committed whatever the Assign results are.
                        foreach (var planRegion in floor.PlanRegions)
                        {
                            planRegion.AreaAssignment.Assign(product2Assign, false);
                        }

                        floor.Model.CommandMgr.Commit();
                    }
                }
            }

        }

        /// <summary>
        /// Assigns the product to every plan region of every layer of every wall. Each region has
        /// its own transaction, committed if Assign reports a change and cancelled otherwise.
        /// </summary>
        private void AssignWallProduct(IPrism prism, IProduct product)
        {
            FirebaseAnalyticsHelper.LogAssignProductEvent(product.GetFirebaseContent(), 
                product.TradeString, FirebaseMethod.ShapeAssignment);

            foreach (var wall in prism.Walls)
            {
                foreach (var layer in wall.WallLayers)
                {
                    foreach (var region in layer.Regions)
                    {
                        // The layer region is cast to IFepWallLayerRegion to reach its plan
                        // regions.
                        foreach (var planRegion in (region as IFepWallLayerRegion).PlanRegions)
                        {
                            using var transaction = planRegion.Model.CommandMgr.Start(description: "AssignWallProduct");
                            if (planRegion.AreaAssignment.Assign(product, false))
                            {
                                planRegion.Model.CommandMgr.Commit();
                            }
                            else
                            {
                                planRegion.Model.CommandMgr.Cancel();
                            }
                        }
                    }
                }
            }
        }

        private void AssignWallbaseProduct(IPrism prism, IProduct product)
        {
            // The substitution is done here for wallbases, so the caller passes the picked product
            // unchanged.
            var product2Assign = ProductUtils.GetProductToAssign(_fepModel, product);
            if (prism == null || product2Assign == null)
                return;

            FirebaseAnalyticsHelper.LogAssignProductEvent(product.GetFirebaseContent(),
                product.TradeString, FirebaseMethod.ShapeAssignment);

            // A single transaction covers all walls; its outcome is decided by the modified flag
            // at the end.
            using var transaction = prism.Model.CommandMgr.Start(description: "AssignWallbaseProduct");

            bool _modified = false;

            foreach (var wall in prism.Walls)
            {
                var wallBases = wall.WallBaseLayer;
                if (wallBases == null)
                {
                    // A wall without a wallbase layer gets one of the minimum layer size, so the
                    // product can be assigned there too.
                    wall.SetWallBaseLayerHeight(Shape.Settings.MinWallLayerSize);
                }

                // The layer is read again because the call above may have created it.
                wallBases = wall.WallBaseLayer;
                if (wallBases != null)
                {
                    foreach (var border in wallBases.TopBorderLines)
                    {
                        if (border is IFepWallLayerBorder fepBorder)
                        {
                            var assignment = (fepBorder as IPlanLine).LinearAssignment;
                            // Borders that already hold the product are skipped, so it is not
                            // assigned twice.
                            if (assignment.Contains(product2Assign))
                                continue;

                            if (assignment.Assign(product2Assign, false))
                                _modified = true;
                        }
                    }
                }
            }

            // If no border changed, the transaction is cancelled, including any wallbase layer
            // created above.
            if (_modified)
                prism.Model.CommandMgr.Commit();
            else
                prism.Model.CommandMgr.Cancel();
        }

        /// <summary>
        /// With 2 floor products, positions 0 and 1 get the floor label and position 2 and beyond
        /// get the wall label. An empty list gives an empty label.
        /// </summary>
        public string GetGroupLabel(int position)
        {
            if (_floorProducts.Count == 0 && _wallProducts.Count == 0)
                return string.Empty;

            // one group label for floor products, another for wall products
            if (position >= 0 && position < _floorProducts.Count)
                return GetString(Resource.String.floor_products);
            else
                return GetString(Resource.String.wall_products);
        }
    }
}
