/*
 * Android view model that lists a project's products with the model shapes using each one, grouped
 * per layer in by-layer estimation mode or as one flat list otherwise. The constructor looks up
 * the project info and model context by project id and subscribes to the command manager's
 * CommandDone, which OnCleared undoes. Delete and import run their edits and then call ReloadData;
 * replace runs its edits inside a command and then returns. ReloadData rebuilds the active list,
 * carries fold states over, recomputes IsAllExpand, signals DataLoaded and saves the project when
 * the model is modified. When auto-estimate is on, each finished command re-estimates the model
 * and reloads.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;
using Gartatec.Revertible;
using Boolean = Java.Lang.Boolean;
using Object = Java.Lang.Object;

namespace Gartatec.Fep.App
{
	public class DashboardProductViewModel : ViewModel
	{
	    /// <summary>
	    /// Factory for ViewModelProvider that ignores the requested class and builds a
	    /// DashboardProductViewModel for the project id it was given.
	    /// </summary>
	    public class DashboardProductViewModelFactory : Object,ViewModelProvider.IFactory
	    {
	        private string _projectId;

	        public DashboardProductViewModelFactory(string projectId)
	        {
	            _projectId = projectId;
	        }

	        public Object Create(Class p0)
	        {
	            return new DashboardProductViewModel(_projectId);
	        }

	    }

        /// <summary>
        /// Reloaded on each flat-list reload, so the list picks up shapes from layers added or
        /// removed since the last load.
        /// </summary>
        private IEnumerable<ILabelShape> _allShapes;
        /// <summary>
        /// Set while ReestimateModel runs, so any call that arrives during a re-estimate returns at
        /// once instead of nesting.
        /// </summary>
        private bool reestimating;

        /// <summary>
        /// 数据是否处于展开状态
        /// </summary>
        public CustomMutableLiveData<Boolean> IsAllExpand { get; private set; }
        /// <summary>
		/// 数据是否已经加载
		/// </summary>
		public MutableLiveData DataLoaded { get; private set; }
        /// <summary>
        /// Filled only in by-layer mode; in flat mode a reload leaves it unchanged.
        /// </summary>
        public List<ProductLayerData> Layers { get; private set; }
        /// <summary>
        /// Filled only in flat mode; in by-layer mode a reload leaves it unchanged.
        /// </summary>
        public List<ProductItemData> Products { get; private set; }
        /// <summary>
        /// 模块对象用于获取图纸数据
        /// </summary>
        public ModelContext ModelContext { get; private set; }
        /// <summary>
        /// 项目信息用于保存图纸数据
        /// </summary>
        public ProjectInfo ProjectInfo { get; private set; }
        /// <summary>
        /// 模块对象是否是按层估价模式
        /// </summary>
        public bool IsEstimateByLayer
        {
            // Reads through Model, so ModelContext must be set before this is used.
            get => Model.EstimationMode == EstimateMode.ByLayer;
        }

        /// <summary>
        /// The constructor, every edit and every reload go through this, so it needs a non-null
        /// ModelContext.
        /// </summary>
        public IFepModel Model { get => ModelContext.FepModel; }
        /// <summary>
        /// 全局通用的产品管理器
        /// </summary>
        private ProductDatabaseManager ProductManager => AppContext.Default.ProductDatabaseManager;

		/// <summary>
		/// ViewModelProvider returns the instance already stored for the owner when there is one,
		/// so the factory and its project id only matter on the first call.
		/// </summary>
		public static DashboardProductViewModel CreateViewModel(IViewModelStoreOwner owner, string projectId)
		{
		    DashboardProductViewModelFactory factory = new DashboardProductViewModelFactory(projectId);
            return new ViewModelProvider(owner, factory).Get(Class.FromType(typeof(DashboardProductViewModel))) as DashboardProductViewModel;
		}

		/// <summary>
		/// RegisterEvents comes last because it reaches the command manager through ModelContext,
		/// which is set two lines above.
		/// </summary>
		public DashboardProductViewModel(string projectId)
		{
		    ProjectInfo = AppContext.Default.ProjectManager.LoadProjectInfo(projectId);
            ModelContext = AppContext.Default.ProjectPool.Get(projectId);
            Layers = new List<ProductLayerData>();
		    Products = new List<ProductItemData>();
            IsAllExpand = new CustomMutableLiveData<Boolean>();
		    DataLoaded = new MutableLiveData();
            RegisterEvents();
		}

        /// <summary>
        /// 判断该货品是否未被使用
        /// </summary>
        public bool IsProductNotInUse(IProduct product)
        {
            var assignments = new List<IAssignment>();
            // The product counts as unused when this call yields no assignments for it.
            FepShape.GetShapeAssignment(Model, assignments, true, product, a=> product.IsAddon && !a.ContainsDirectly(product));
            return assignments.Count == 0;
        }

        /// <summary>
        /// 判断该货品是否能被删除
        /// </summary>
        public bool CanDeleteProduct(IProduct product)
        {
            // A product that is not an add-on can always be deleted; only add-ons go through the
            // checks below.
            if (product.IsAddon)
            {
                // A grout add-on can never be deleted.
                if (product.ProdTypeExt.ProdType == ProductType.Grout && product is IVolumeProduct)
                {
                    return false;
                }
                //添加项所绑定的货品并不存在于货品列表中，所以要先从货品列表里的货品中把添加项绑定的货品加入到集合中
                IEnumerable<IProduct> companyProducts = GetAllProductFromModel().SelectMany(p => p.Addons).Select(ad => ad.Product);
                var assignments = new List<IAssignment>();
                FepShape.GetShapeAssignment(ModelContext.Model, assignments, true, product, null);
                //添加项所绑定的货品不能直接使用
                bool entryNoUsed = !assignments.Any(a => a.ContainsDirectly(product));
                //添加项所绑定的货品存在于货品列表的添加项中
                bool isBoundToListedProduct = companyProducts.Contains(product);
                // An add-on that no assignment holds directly but that still hangs off a listed
                // product cannot be deleted. For example, an add-on bound to product A and never
                // assigned on its own gives false, while the same add-on assigned directly to a
                // shape gives true.
                if (entryNoUsed && isBoundToListedProduct)
                {
                    return false;
                } 
            }
            return true;
        }

        /// <summary>
        /// 删除产品
        /// </summary>
        public void DeleteProduct(IProduct product)
        {
            // All removal steps happen inside one command and are committed together.
            using (Model.CommandMgr.Start("", false, "DeleteProduct", @"D:\Project\m2droid\ValvoLio\App\DiagramInfo\Product\DashboardProductViewModel.cs", 88))
            {
                //移除产品相关联的图案材质
                foreach (var pattern in Model.TilePatterns.ToList())
                {
                    // Every pattern holding the product is removed. The loop runs over a copy of
                    // TilePatterns, so the collection is not changed while it is being enumerated.
                    if (pattern.TileProducts.Contains(product))
                    {
                        // Every pattern holding the product is removed; the loop runs over a
                        // copy, which avoids changing TilePatterns while enumerating it.
                        Model.RemoveTilePattern(pattern);
                    }
                }
                // The product is taken off the shapes first and then dropped from the model by its
                // FepID.
                ShapeHelper.DoRemoveProduct(Model, product);
                Model.RemoveRedundantProduct(product.FepID);
                //删除产品的添加项
                DeleteAddOnProducts(product);
                Model.CommandMgr.Commit(false);
            }
            // Runs after the using block has ended, so the lists are rebuilt from the model once
            // the command is finished.
            ReloadData();
        }

        /// <summary>
        /// 删除与该产品相关的添加项
        /// </summary>
        private void DeleteAddOnProducts(IProduct product)
        {
            if (product.Addons.Count == 0)
            {
                return;
            }
            // Each add-on product is removed only when no assignment holds it directly. An add-on
            // that is also assigned on its own is kept.
            foreach (var addOn in product.Addons)
            {
                List<IAssignment> assignments = new List<IAssignment>();
                FepShape.GetShapeAssignment(ModelContext.Model, assignments, true, addOn.Product, null);
                bool entryNoUsed = !assignments.Any(a => a.ContainsDirectly(addOn.Product));
                if (entryNoUsed)
                {
                    ShapeHelper.DoRemoveProduct(Model, addOn.Product);
                    Model.RemoveRedundantProduct(addOn.Product.FepID);
                }
            }
        }

        /// <summary>
        /// 用新货品替换旧货品
        /// </summary>
        public void ReplaceProduct(IProduct product, IProduct assignProduct)
        {
            // The assignments are collected before the old product is removed, so the list still
            // holds every assignment that used it when the new product is assigned.
            assignProduct = Model.GetProductForAssignment(assignProduct, ProductManager.CurrentProductDatabase);
            List<IAssignment> assignments = new List<IAssignment>();
            FepShape.GetShapeAssignment(Model, assignments, true, product, a => (product.IsAddon && !a.ContainsDirectly(product)));
            using (Model.CommandMgr.Start("", false, "ReplaceProduct", @"D:\Project\m2droid\ValvoLio\App\DiagramInfo\Product\DashboardProductViewModel.cs", 131))
            {
                //如果旧产品是数量产品则直接替换分配
                if (product is ICountProduct)
                {
                    bool assigned = false;
                    foreach (var a in assignments)
                    {
                        if (a.Assign(assignProduct, true))
                        {
                            assigned = true;
                        }
                        a.RemoveProduct(product);
                    }
                    if (assigned)
                    {
                        Model.CommandMgr.Commit(false);
                    }
                    else
                    {
                        Model.CommandMgr.Cancel();
                    }
                    // Returning here still disposes the command scope opened by the using
                    // statement.
                    return;
                }
                //移除材质中已经被使用的旧产品
                foreach (var pattern in Model.TilePatterns.ToList())
                {
                    if (pattern.TileProducts.Contains(product))
                    {
                        Model.RemoveTilePattern(pattern);
                    }
                }
                //删除产品
                ShapeHelper.DoRemoveProduct(Model, product);
                Model.RemoveRedundantProduct(product.FepID);
                DeleteAddOnProducts(product);
                //重新赋予新产品
                foreach (var assignment in assignments)
                {
                    assignment.Assign(assignProduct, true);
                }
                Model.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// 重新加载数据
        /// </summary>
        public void ReloadData()
        {
            // Order matters here: the lists are rebuilt first, IsAllExpand is then derived from
            // their fold states, observers are notified, and the project is saved last.
            ReloadLayersOrProducts();
            UpdateExpandStatus();
            // Setting the value notifies observers; ExpandOrCollapseAll sets the same value for
            // the same purpose.
            DataLoaded.SetValue(1);
            UpdateProject();
        }

        /// <summary>
        /// 重新加载层或者产品
        /// </summary>
        private void ReloadLayersOrProducts()
        {
            var allProducts = GetAllProductFromModel();
            if (IsEstimateByLayer)
            {
                // Each layer gets an item for every model product, paired with the shapes of that
                // layer only that have an assignment for the product.
                var datas = Model.Layers.Select(l =>
                {
                    IEnumerable<ILabelShape> allShapes = l.Rooms.Cast<ILabelShape>().Concat(l.Stairs.Cast<ILabelShape>()).Concat(l.TopElevations.Cast<ILabelShape>()).Concat(l.PolyLines.Cast<ILabelShape>());
                    var layer = new ProductLayerData();
                    var products = allProducts.Select(p =>
                    {
                        var result = allShapes.Where(r =>
                        {
                            var assignments = new List<IAssignment> ();
                            FepShape.GetShapeAssignment(r, assignments, true, p, a => a.IsEmpty);
                            return assignments.Count != 0;
                        });
                        // The shape list is a deferred query, so the assignment test runs each
                        // time it is enumerated, not here.
                        return new ProductItemData(p, result) { Parent = layer };
                    }).ToList();
                    layer.Layer = l;
                    layer.Items = products;
                    return layer;
                }).ToList();
                // Must run before Layers.Clear, because it copies fold states from the old
                // contents of Layers.
                ToggleFoldStatus(datas);
                Layers.Clear();
                Layers.AddRange(datas);
            }
            else
            {
                // Refreshes _allShapes so the flat list picks up shapes from layers added or
                // removed since the last load.
                LoadAllShapes();
                var items = allProducts.Select(p =>
                {
                    // This is also a deferred filter over the shape arrays captured when the item
                    // is built.
                    var result = _allShapes.Where(r =>
                    {
                        var assignments = new List<IAssignment>();
                        FepShape.GetShapeAssignment(r, assignments, true, p, a => a.IsEmpty);
                        return assignments.Count != 0;
                    });
                    return new ProductItemData(p, result);
                }).ToList();
                ToggleFoldStatus(items);
                Products.Clear();
                Products.AddRange(items);
            }
        }
        /// <summary>
		/// 读取整个模块对象所有的形状
		/// </summary>
		private void LoadAllShapes()
		{
		    // The shapes are copied into arrays here, so _allShapes does not follow later changes
		    // to the layers until the next load.
		    ILabelShape[] roomShapes = Model.Layers.SelectMany(l => l.Rooms).ToArray();
		    ILabelShape[] stairsShapes = Model.Layers.SelectMany(l => l.Stairs).ToArray();
		    ILabelShape[] topElevationShapes = Model.Layers.SelectMany(l => l.TopElevations).ToArray();
            ILabelShape[] polyLineShapes = Model.Layers.SelectMany(l => l.PolyLines).ToArray();
            _allShapes = roomShapes.Concat(stairsShapes).Concat(topElevationShapes).Concat(polyLineShapes);
        }

        /// <summary>
        /// 读取整个模块对象所有的产品
        /// </summary>
        private IList<IProduct> GetAllProductFromModel()
	    {
	        // Returns the model's own list rather than a copy.
	        return Model.Products;
	    }

        /// <summary>
        /// 展开或折叠
        /// </summary>
        public void ExpandOrCollapseAll()
        {
            // IsAllExpand is true when everything is expanded, and that value is written straight
            // into IsFold. If everything is expanded (true), every entry is folded and the flag
            // becomes false. This relies on UpdateExpandStatus having already set a value.
            bool isExpand = (bool)IsAllExpand.GetValue();
            if (IsEstimateByLayer)
            {
                foreach (var l in Layers)
                {
                    l.IsFold = isExpand;
                    foreach (var item in l.Items)
                    {
                        item.IsFold = isExpand;
                    }
                }
            }
            else
            {
                foreach (var item in Products)
                {
                    item.IsFold = isExpand;
                }
            }
            IsAllExpand.SetValue(!isExpand);
            DataLoaded.SetValue(1);
        }

        public void UpdateExpandStatus()
        {
            bool isAllExpand;
            if (IsEstimateByLayer)
            {
                // An empty list counts as fully expanded, because All returns true on no elements.
                isAllExpand = Layers.All(l => !l.IsFold && l.Items.All(item => !item.IsFold));
            }
            else
            {
                isAllExpand = Products.All(p => !p.IsFold);
            }
            IsAllExpand.SetValue(isAllExpand);
        }

        /// <summary>
        /// Copies fold states into the newly built layer data by matching layers first, then
        /// products within them. Layers and products that have no match keep their default state,
        /// and the first load, with Layers empty, copies nothing.
        /// </summary>
        private void ToggleFoldStatus(IEnumerable<ProductLayerData> datas)
        {
            if (Layers.Count == 0)
            {
                return;
            }
            foreach (var layer in datas)
            {
                var existLayer = Layers.FirstOrDefault(ly => ly.Layer == layer.Layer);
                if (existLayer != null)
                {
                    layer.IsFold = existLayer.IsFold;
                    foreach (var product in layer.Items)
                    {
                        var existProduct = existLayer.Items.FirstOrDefault(p => p.Product == product.Product);
                        if (existProduct != null)
                        {
                            product.IsFold = existProduct.IsFold;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches items by product and copies their fold state. Products with no match keep the
        /// default, and an empty Products list skips the copy.
        /// </summary>
        private void ToggleFoldStatus(IEnumerable<ProductItemData> datas)
        {
            if (Products.Count == 0)
            {
                return;
            }
            foreach (var product in datas)
            {
                var existProduct = Products.FirstOrDefault(p => p.Product == product.Product);
                if (existProduct != null)
                {
                    product.IsFold = existProduct.IsFold;
                }
            }
        }

        private void CommandDone(object sender, CommandDoneEventArgs e)
        {
            // Only EndCommand completions trigger a re-estimate, and only when the model has
            // AutoEstimate on.
            if (Model.AutoEstimate && e.CommandDoneType == CommandDoneType.EndCommand)
            {
                ReestimateModel(true);
            }
        }

        /// <summary>
        /// The flag is cleared before ReloadData, so a command finishing during the reload can
        /// start a new re-estimate.
        /// </summary>
        private void ReestimateModel(bool commandEnabled)
	    {
	        if (reestimating)
	        {
	            return;
	        }
	        reestimating = true;
	        if (Model == null)
	        {
	            reestimating = false;
	            return;
	        }
	        Model.Reestimate(commandEnabled);
	        reestimating = false;
	        ReloadData();
	    }

        private void RegisterEvents ()
        {
            // This subscription lets the command manager reach this view model; UnregisterEvents
            // in OnCleared removes it.
            Model.CommandMgr.CommandDone += CommandDone;
        }

        private void UnregisterEvents()
        {
            Model.CommandMgr.CommandDone -= CommandDone;
        }

        /// <summary>
        /// 从货品库导入
        /// </summary>
        public void AddProductsToProject(IList<IProduct> products)
        {
            foreach (var product in products)
            {
                // Works on a clone with its product path cleared, so the product passed in is left
                // unchanged.
                IProduct p = product.Clone();
                p.ProductPath = string.Empty;
                using (Model.DeferCollectionChanged())
                {
                    // There are three cases. If no product has this FepID, the clone is added and
                    // kept. If one exists and IsSameWith says they match, nothing is added. If one
                    // exists but differs, the clone is added under a unique id from GetUniqueId.
                    // KeepProduct is called only in the first case.
                    IProduct productInModel = Model.GetProduct(p.FepID);
                    if (productInModel == null)
                    {
                        if (Model.AddProduct(p))
                        {
                            Model?.KeepProduct(p, true);
                        }
                    }
                    else
                    {
                        if (!productInModel.IsSameWith(p))
                        {
                            p.FepID = Model.GetUniqueId(p.FepID);
                            Model.AddProduct(p);
                        }
                    }
                }
            }
            ReloadData();
        }

        /// <summary>
        /// 更新项目
        /// </summary>
        private void UpdateProject()
        {
            // ProjectInfo is passed to ChangeProject only when the model reports changes.
            if (Model.Modified)
            {
                AppContext.Default.ProjectManager.ChangeProject(ProjectInfo);
            }
        }

        /// <summary>
        /// 创建产品
        /// </summary>
        public IProduct CreateProduct()
        {
            // Builds a product of the count system type with a dark orange display colour; it is
            // not added to the model here.
            var ext = ProductDatabase.GetSystemTypeExt(ProductType.Count);
            var product = ProductFactory.Instance.CreateProduct(ext);
            product.DisplayColor = Android.Graphics.Color.DarkOrange.ToUInt();
            return product;
        }

        /// <summary>
        /// 当该类不再被使用时执行，此时解除相关事件
        /// </summary>
        protected override void OnCleared()
        {
            // OnCleared unsubscribes from the command manager, so finished commands stop
            // re-estimating and reloading through this view model.
            base.OnCleared();
            UnregisterEvents();
        }
    }
}
