/*
 * Shows the current product database in a drag-enabled RecyclerView, either as a flat, sorted list
 * with product-type labels or as a folder tree, and lets the user search, filter by type, add,
 * copy, rename and delete products and folders. OnCreate loads _allProductsList through
 * _productPredicate and builds both adapters. InitView then wires the search box, the type window
 * and the drag callbacks, and ShowProductsInRecyclerView picks the adapter from the persisted
 * ProductListStyle. A non-empty search switches to the list adapter, so _currentViewIsListStyle
 * records which adapter is really on screen, and RefreshData follows that flag rather than the
 * setting. Deletes, folder adds and renames save the database through ProductDatabaseManager.Save
 * and then patch or rebuild the adapter rows.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Tree;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Views;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.ValvoLio.Setting;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Gartatec.Fep.App
{
    /// <summary>
    /// Acts as the LabelDecoration callback through GetGroupLabel and as the touch listener of the
    /// RecyclerView.
    /// </summary>
    public class PadAllProductsFragment : BaseProductsFragment, LabelDecoration.IDecorationCallback, View.IOnTouchListener
    {
        const int ADD_PRODUCT_REQUEST_CODE = 0;
        const int ADD_TREE_PRODUCT_REQUEST_CODE = 1;

        /// <summary>
        /// A single RecyclerView that swaps between _listAdapter and _folderAdapter; its drag
        /// callbacks check which adapter is attached before they map a position to a product.
        /// </summary>
        DragRecyclerView _dragRecyclerView;

        TextView _calalogTitle;
        ImageView _selectCalalogButton;
        SearchView _searchView;

        LabelDecoration _labelDecoration;
        DividerItemDecoration _lineDecoration;
        ProductsRecyclerViewAdapter _listAdapter;
        ProductTreeRecyclerViewAdapter _folderAdapter;
        SelectProductTypeWindow _productLabelWindow;

        /// <summary>
        /// Holds the products left after the type filter and search predicates, sorted by
        /// ProductUtils.SortProduct. LoadProducts replaces it with a new list, so the list adapter
        /// is given it again through RefreshListAdapter after each reload. GetGroupLabel indexes
        /// into it.
        /// </summary>
        List<IProduct> _allProductsList;

        /// <summary>
        /// Holds the types last chosen in SelectProductTypeWindow. It is null until the first
        /// choice and is passed back to the window, together with the type list, each time the
        /// window opens.
        /// </summary>
        List<ProductType> _selectTypes;
        /// <summary>
        /// Holds the type-filter and search predicates that LoadProducts applies; it is built in
        /// OnCreate with LoadProducts as its callback.
        /// </summary>
        protected ProductPredicate _productPredicate;

        /// <summary>
        /// Half the side of the square drag shadow, in pixels, converted from 30 dp.
        /// </summary>
        int _productShadowSize;

        /// <summary>
        /// view在重建时会恢复历史记录，避免恢复历史视图模式需要记录状态
        /// </summary>
        bool _currentViewIsListStyle = true;

        /// <summary>
        /// Read fresh on every access, so it is null whenever the manager has no database loaded;
        /// most methods check for that before they touch products.
        /// </summary>
        IProductDatabase ProductDatabase => ProductDatabaseManager.CurrentProductDatabase;

        /// <summary>
        /// 列表视图样式
        /// </summary>
        private ProductListStyle ProductListStyle
        {
            // Persisted through Setting, so the user's list or folder choice outlives this
            // fragment. It differs from _currentViewIsListStyle while a search shows the list over
            // the folder view.
            get { return Setting.ProductListStyle; }
            set { Setting.ProductListStyle = value; }
        }

        /// <summary>
        /// 添加产品后，更新产品列表
        /// </summary>
        public Action UpdateProductAction
        {
            get; set;
        }

        /// <summary>
        /// The project id is handed over through Arguments via CreateArguments.
        /// </summary>
        public static PadAllProductsFragment NewInstance(string projectId)
        {
            return new PadAllProductsFragment
            {
                Arguments = CreateArguments(projectId),
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // For example, at a screen density of 2.0, 30 dp gives 60 px, so the shadow square is
            // 120 px wide.
            _productShadowSize = DeviceUtil.Dip2Px(Activity, 30);
            // The predicate must exist before LoadProducts runs, because LoadProducts filters
            // through it.
            _productPredicate = new ProductPredicate(LoadProducts);
            ProductDatabaseManager.CurrentProductDatabaseChanged += ProductDataBaseChanged;

            // Loading comes before the adapters are built, so InitailzerProductList can hand
            // _allProductsList to the list adapter.
            LoadProducts();

            InitailzerProductList();
            InitailzerProductFolder();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Removes the handler added in OnCreate, so database switches no longer reach a
            // destroyed fragment.
            ProductDatabaseManager.CurrentProductDatabaseChanged -= ProductDataBaseChanged;
        }

        void ProductDataBaseChanged(object sender, EventArgs e)
        {
            // The title view exists only after InitView, so changes raised before the view is
            // created are ignored here; InitView then reads the current catalog name itself.
            if (_calalogTitle != null)
            {
                _calalogTitle.Text = ProductDatabaseManager.GetSelectedCatalogName();

                // Search text, type filter and label reload flag are reset because they belonged
                // to the previous database.
                ClearPredicate();

                RefreshData();
                ShowProductsInRecyclerView(ProductListStyle);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_pad_all_products, null);

            InitView(view);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The adapter is chosen only once the view exists, because ShowProductsInRecyclerView
            // works on _dragRecyclerView and the decorations.
            ShowProductsInRecyclerView(ProductListStyle);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Keeps the title in step with the catalog selected at the moment the fragment
            // resumes.
            if (_calalogTitle != null)
            {
                _calalogTitle.Text = ProductDatabaseManager.GetSelectedCatalogName();
            }
        }

        private void InitView(View view)
        {
            // 产品视图
            View productViewSwitch = view.FindViewById<ImageView>(Resource.Id.product_view_switch);
            productViewSwitch.Click += ClickItemShowType;
            _dragRecyclerView = view.FindViewById<DragRecyclerView>(Resource.Id.recycler_view);
            _dragRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _searchView = view.FindViewById<SearchView>(Resource.Id.search_view);

            // 选择类库
            _calalogTitle = view.FindViewById<TextView>(Resource.Id.project_selector_text);

            _calalogTitle.Text = ProductDatabaseManager.GetSelectedCatalogName();
            _selectCalalogButton = view.FindViewById<ImageView>(Resource.Id.project_selector_button);

            _selectCalalogButton.Click += CalalogClick;

            SetSearchView();
            // The drag view asks these three callbacks for the product at a position, for whether
            // a drag may start, and for how to paint the shadow.
            _dragRecyclerView.DragDataFunc = GetProductByPosition;
            _dragRecyclerView.CanPerformDragFunc = CanPerFormDrag;
            _dragRecyclerView.DrawDragShadowAction = DrawDragShadow;
            // OnTouch returns false, so this listener only clears search focus and never consumes
            // the touch.
            _dragRecyclerView.SetOnTouchListener(this);

            _productLabelWindow = new SelectProductTypeWindow(Activity);
            // Choosing types stores the selection and replaces the filter predicate, so only
            // products whose ProdType is in the chosen list are kept when the data is refreshed.
            _productLabelWindow.ShowSelectedProducts += selectedTypes =>
            {
                _selectTypes = selectedTypes;

                _productPredicate.FilterPrediacate = value => selectedTypes.Contains(value.ProdTypeExt.ProdType);

                RefreshData();
            };
        }

        /// <summary>
        /// 加载数据到列表
        /// </summary>
        public void LoadProducts()
        {
            ProductDatabaseManager.Load();

            // When no database is found, a message dialog is shown and _allProductsList keeps its
            // previous value, which is null on the first load.
            if (ProductDatabase == null)
            {
                MessageDialogFragment
                    .Create(
                        this, GetString(Resource.String.not_find_products_database_content_title),
                        GetString(Resource.String.not_find_products_database_content_msg),
                        d => d.Dismiss(),
                        false, null
                    ).Show(ChildFragmentManager, string.Empty);
                return;
            }

            var allProducts = GetAllProducts();

            // Filtering and sorting run on a temporary list, and the field is replaced only at the
            // end, so the field never holds a half-sorted list.
            var tmpProductList = _productPredicate.Filter(allProducts).ToList();

            ProductUtils.SortProduct(tmpProductList);

            _allProductsList = tmpProductList;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only a finger lifted over the RecyclerView itself clears the search focus; down and
            // move events pass through untouched.
            if ((v != null) && (v is RecyclerView) && (e.Action == MotionEventActions.Up))
            {
                ClearSearchFocus();
            }

            return false;
        }

        private List<IProduct> GetAllProducts()
        {
            // Returns null, not an empty list, when no database is loaded; OpenListLabelMenu
            // checks for that.
            if (ProductDatabase == null)
            {
                return null;
            }

            return ProductDatabase.Products.Where(p =>
            {
                // Add-ons are hidden except Count types, which are listed as products.
                return (!p.IsAddon) || (p.ProdTypeExt.ProdType == ProductType.Count);
            }).ToList();
        }

        private void ClickItemShowType(object sender, EventArgs e)
        {
            // The popup marks the currently persisted style as checked.
            var selectMenuId = IsListStyle() ? Resource.Id.action_show_list : Resource.Id.action_show_folder;

            var popupMenu = new PopupMenu(Activity, sender as View);
            popupMenu.Inflate(Resource.Menu.product_view_menu);
            popupMenu.Menu.FindItem(selectMenuId).SetChecked(true);
            popupMenu.MenuItemClick += ClickShowType;
            popupMenu.Show();
        }

        private void ClickShowType(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            ProductListStyle = (e.Item.ItemId == Resource.Id.action_show_list) ? ProductListStyle.List : ProductListStyle.Folder;

            // Choosing a style from the menu also ends the temporary list shown by a search, so
            // the flag is synced to the setting.
            _currentViewIsListStyle = IsListStyle();

            ShowProductsInRecyclerView(ProductListStyle);
        }

        /// <summary>
        /// recyclerView 除了分类和搜索情况，都是全部显示
        /// </summary>
        /// <param name="productListStyle"></param>
        private void ShowProductsInRecyclerView(ProductListStyle productListStyle)
        {
            // Search text and predicates are cleared before the style is switched.
            ClearPredicate();

            // Both decorations are removed first, so ShowListProducts can add the label decoration
            // again without stacking a second copy.
            _dragRecyclerView.RemoveItemDecoration(_labelDecoration);
            _dragRecyclerView.RemoveItemDecoration(_lineDecoration);

            switch (productListStyle)
            {
                case ProductListStyle.List:
                    ShowListProducts(_allProductsList);
                    break;

                case ProductListStyle.Folder:
                    ShowFolderProducts();
                    break;
            }
        }

        /// <summary>
        /// 更新类库菜单
        /// </summary>
        private void CalalogClick(object sender, EventArgs e)
        {
            // Only catalogs that are not marked deleted in their sync metadata are offered.
            var productCaralogs = M2Client.Instance.ProfileMgr.ProductDBs.Where(m => !m.CloudSyncMeta.IsDeleted).ToList();
            var calateLogWindow = new ProductCalalogWindow(Activity) { Data = productCaralogs };

            calateLogWindow.ShowAsDropDown(_selectCalalogButton, 0, 0);

            // Picking a catalog only sets SelectedCatalog. This handler refreshes nothing itself;
            // the fragment reacts to a database switch in ProductDataBaseChanged.
            calateLogWindow.CalalogItemClicked = (id, text) =>
            {
                ProductDatabaseManager.SelectedCatalog = id;
            };
        }

        /// <summary>
        /// 清空搜索条件
        /// </summary>
        private void ClearPredicate()
        {
            // Does nothing until InitView has created the search view, so predicates set before
            // that survive.
            if (_searchView != null)
            {
                _searchView.SetQuery(string.Empty, false);

                _productPredicate.FilterPrediacate = null;
                _productPredicate.SearchPrediacate = null;

                _productLabelWindow.IsReLoadLabel = true;
            }
        }

        private void SetSearchView()
        {
            _searchView.QueryTextChange += (s, e) =>
            {
                // An emptied search box restores the view that matches the persisted style.
                if (string.IsNullOrEmpty(e.NewText))
                {
                    if (IsListStyle())
                    {
                        _productPredicate.SearchPrediacate = null;
                        RefreshListAdapter(_allProductsList);
                    }
                    else
                    {
                        // When the search is cleared in folder style, the flag goes back to false
                        // and the folder adapter replaces the list the search had shown.
                        _currentViewIsListStyle = false;
                        //列表视图value的索引一直在变化，所以计算label坐标不正确
                        _dragRecyclerView.RemoveItemDecoration(_labelDecoration);

                        ShowFolderProducts();
                    }
                }
                else
                {
                    // Matches products whose FepID contains the typed text anywhere, ignoring case
                    // under the current culture; for example, "ab" matches "XAB-1".
                    _productPredicate.SearchPrediacate = p => p.FepID.IndexOf(e.NewText, StringComparison.CurrentCultureIgnoreCase) >= 0;

                    // A search started in folder view switches to the flat list with labels,
                    // because matching products are shown without their folders; the flag flip
                    // then records that the list is on screen.
                    if (!_currentViewIsListStyle)
                    {
                        _dragRecyclerView.AddItemDecoration(_labelDecoration);

                        _dragRecyclerView.SetAdapter(_listAdapter);

                        _currentViewIsListStyle = !_currentViewIsListStyle;
                    }

                    // The whole list is rebound on each change of the search text.
                    RefreshListAdapter(_allProductsList);
                }
            };

            _searchView.QueryTextSubmit += (s, e) =>
            {
                ClearSearchFocus();
            };
        }

        private void OnProductAdded()
        {
            RefreshData();

            UpdateProductAction?.Invoke();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results other than Ok are ignored.
            if ((int)Android.App.Result.Ok != resultCode)
            {
                return;
            }

            // Only ADD_PRODUCT_REQUEST_CODE triggers a refresh here.
            if (requestCode == ADD_PRODUCT_REQUEST_CODE)
            {
                OnProductAdded();
            }
        }

        private void DrawDragShadow(Canvas canvas, PointF point, int position)
        {
            var product = GetProductByPosition(position);

            if (product == null)
            {
                return;
            }

            // The shared Paint is reset to the default fill before the product colour is applied
            // at alpha 128 of 255, which is about half transparent.
            DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
            Paint.Color = product.DisplayColor.ToColor();
            Paint.Alpha = 128;

            // Draws a square centred on the touch point. For example, with _productShadowSize at
            // 60, a touch at (200, 300) fills from (140, 240) to (260, 360).
            canvas.DrawRect(
                point.X - _productShadowSize,
                point.Y - _productShadowSize,
                point.X + _productShadowSize,
                point.Y + _productShadowSize,
                Paint
            );
        }

        private bool CanPerFormDrag(int position)
        {
            if (position < 0)
            {
                return false;
            }

            // In the list every row is a product, so any non-negative position may be dragged.
            if (_dragRecyclerView.GetAdapter() == _listAdapter)
            {
                return true;
            }

            // In the folder tree only leaf nodes may be dragged, so folder rows never start a
            // drag.
            return _folderAdapter.GetItem(position).IsLeaf;
        }

        private IProduct GetProductByPosition(int position)
        {
            if (position < 0)
            {
                return null;
            }

            if (_dragRecyclerView.GetAdapter() == _listAdapter)
            {
                // Returns null when the adapter is empty instead of indexing into it.
                return (_listAdapter.ItemCount == 0) ? null : _listAdapter.GetItem(position);
            }

            // For tree rows this returns the node's Product, which is what the drag carries.
            return (_folderAdapter.ItemCount == 0) ? null : _folderAdapter.GetItem(position).Product;
        }

        public override void AddNewProduct()
        {
            // List style opens the product editor directly; on save, OnProductAdded refreshes the
            // data and notifies the host through UpdateProductAction.
            if (IsListStyle())
            {
                EditProductDialogFragment.Create(Activity, d => { OnProductAdded(); d.Dismiss(); }, null, null)
                    .Show(Activity.SupportFragmentManager, string.Empty);
            }
            else
            {
                // In folder style, when the top child fragment is an opened folder, adding is
                // handed to it so the product lands in that folder. Otherwise the choice dialog
                // offers a product or a folder at the root.
                if (GetProductTreeLastFragment() is ProductTreeFragment fragment)
                {
                    fragment.AddNewProduct();
                }
                else
                {
                    ShowAddNodeDialog(_folderAdapter.RootNode);
                }
            }
        }

        /// <summary>
        /// 获取PRoductTree树当前最低处的文件夹，如果没有则返回null
        /// </summary>
        /// <returns></returns>
        private ProductTreeFragment GetProductTreeLastFragment()
        {
            var fragments = ChildFragmentManager.Fragments;

            if (fragments == null || fragments.Count == 0)
            {
                return null;
            }

            // Walks from the newest child fragment backwards and stops at the first non-null one.
            // If that one is not a ProductTreeFragment, the result is null even when an older
            // ProductTreeFragment exists.
            for (int i = fragments.Count - 1; i >= 0; i--)
            {
                var fragment = fragments[i];
                if (fragment != null)
                {
                    return fragment as ProductTreeFragment;
                }
            }

            return null;
        }

        /// <summary>
        /// List style opens the product-type filter; folder style opens the expand and collapse
        /// menu.
        /// </summary>
        internal void OpenLabelWindow(View view)
        {
            if (IsListStyle())
            {
                OpenListLabelMenu(view);
            }
            else
            {
                OpenFolderListMenu(view);
            }
        }

        public string GetGroupLabel(int position)
        {
            // Positions outside the list get an empty label rather than an exception.
            if ((position < 0) || (position >= _allProductsList.Count))
            {
                return string.Empty;
            }

            return ProductUtils.GetProductTypeLabel(_allProductsList[position], Context);
        }

        private bool IsListStyle()
        {
            return ProductListStyle == ProductListStyle.List;
        }

        public override void RefreshData()
        {
            // Nothing is refreshed before OnCreate builds the predicate or while no database is
            // loaded.
            if ((ProductDatabase == null) || (_productPredicate == null))
            {
                return;
            }

            // Follows the adapter that is actually on screen: the list reloads through the
            // predicates, and the folder view rebuilds its tree from the database.
            if (_currentViewIsListStyle)
            {
                LoadProducts();

                RefreshListAdapter(_allProductsList);
            }

            else
            {
                RefreshFolderData();
            }
        }

        private void DeleteFavoriteProduct(IProduct product)
        {
            var favoriteManager = AppContext.Default.FavoriteProductManager;

            // Favorites are matched by ProductId against the product's FepID. Only the first match
            // is removed, and a product that is not a favorite is ignored.
            var info = favoriteManager.FavoriteProducts.FirstOrDefault(p => p.ProductId == product.FepID);
            if (info == null)
            {
                return;
            }

            favoriteManager.Remove(info);
        }

        private void ClearSearchFocus()
        {
           _searchView?.ClearFocus();
        }

        #region ProductFolder

        private void InitailzerProductFolder()
        {
            _lineDecoration = new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);

            _folderAdapter = new ProductTreeRecyclerViewAdapter();
            _folderAdapter.ItemClicked += (s, e) =>
            {
                ClearSearchFocus();

                var node = _folderAdapter.GetItem(e.Position);

                // Folder rows open a nested ProductTreeFragment for that folder path in
                // product_content_frame, added to the back stack so Back returns here; product
                // rows only clear search focus.
                if (node.IsFolder)
                {
                    var productPath = node.GetFolderPath();
                    var fragment = ProductTreeFragment.NewInstance(node.Title, ProjectId, productPath);

                    FragmentHelper.AddFragmentToBackStack(this, fragment, Resource.Id.product_content_frame, null);
                }
            };

            _folderAdapter.ItemMenuClicked += (s, e) =>
            {
                // Product nodes get the product menu, and every other node gets the folder menu.
                var node = _folderAdapter.GetItem(e.Position);

                if (node.IsProduct)
                {
                    ShowTreeProductMenu(node, e.View);
                }
                else
                {
                    ShowTreeFolderMenu(node, e.View);
                }
            };
        }

        private void OpenFolderListMenu(View view)
        {
            var popupMenu = new PopupMenu(Activity, view);
            popupMenu.Inflate(Resource.Menu.actions_product_folder_menu);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.action_collapsed:
                        _folderAdapter.CollaspeAll();
                        break;
                    case Resource.Id.action_expanded:
                        _folderAdapter.ExpandAll();
                        break;
                }

                // Expand or collapse applies to this fragment's tree and is also forwarded, by
                // menu id, to every open ProductTreeFragment child, so nested folder pages follow
                // the same state.
                var fragments = ChildFragmentManager.Fragments;

                if ((fragments == null) || (fragments.Count == 0))
                {
                    return;
                }

                foreach (var f in fragments)
                {
                    if (f is ProductTreeFragment fragment)
                    {
                        fragment.ExpandOrCollaspeAll(e.Item.ItemId);
                    }
                }
            };

            popupMenu.Show();
        }

        private void ShowFolderProducts()
        {
            _dragRecyclerView.RemoveItemDecoration(_lineDecoration);

            // The tree is rebuilt from the database on every switch to folder view, so edits made
            // in list view appear in it.
            _folderAdapter.RootNode = ProductTreeHelper.GetProductTree(ProductDatabase);

            _dragRecyclerView.SetAdapter(_folderAdapter);
        }

        /// <summary>
        /// 弹出菜单（编辑产品、复制产品、删除产品等）
        /// </summary>
        /// <param name="node"></param>
        /// <param name="view"></param>
        private void ShowTreeProductMenu(ProductTreeNode node, View view)
        {
            var product = node.Product;
            var popupMenu = new PopupMenu(Activity, view);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.action_property:
                        // Edit, copy and delete run through ModifyData; the properties, favorite
                        // and add-to-project actions are called directly.
                        ModifyData(() => EditProductInfo(product));
                        break;

                    case Resource.Id.action_properties:
                        ShowAssignProductDialog(product);
                        break;

                    case Resource.Id.action_copy:
                        ModifyData(() => DuplicateProduct(node));
                        break;

                    case Resource.Id.action_favorite:
                        AddProductToFavorite(product);
                        break;

                    case Resource.Id.action_delete:
                        ModifyData(() => ConfirmToDeleteNode(node));
                        break;

                    case Resource.Id.action_add_to_project:

                        AddProductToProject(product);
                        break;
                }
            };

            popupMenu.Inflate(Resource.Menu.actions_tree_product_menu);
            popupMenu.Show();
        }

        private void ShowTreeFolderMenu(ProductTreeNode node, View view)
        {
            var popupMenu = new PopupMenu(Activity, view);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.action_add_node:
                        ModifyData(() => AddTreeProduct(node));
                        break;

                    case Resource.Id.action_add_folder:
                        ModifyData(() => InputFolderName(name => AddTreeFolder(node, name)));
                        break;

                    case Resource.Id.action_rename:
                        ModifyData(() => InputFolderName(text => RenameFolder(node, text), node.Title, true));
                        break;

                    case Resource.Id.action_delete:
                        ModifyData(() => ConfirmToDeleteNode(node));
                        break;
                }
            };

            popupMenu.Inflate(Resource.Menu.actions_tree_folder_menu);

            // Adding a product or folder is offered only on top-level folders; deeper rows keep
            // rename and delete.
            if (node.IndentLevel != 0)
            {
                popupMenu.Menu.FindItem(Resource.Id.action_add_node).SetVisible(false);
                popupMenu.Menu.FindItem(Resource.Id.action_add_folder).SetVisible(false);
            }

            popupMenu.Show();
        }

        private void ShowAddNodeDialog(ProductTreeNode node)
        {
            AddProductTreeNodeDialog
                .Create(
                    this,
                    (d, t) =>
                    {
                        d.Dismiss();

                        // After the dialog is dismissed, a product choice opens the editor for
                        // this node and a folder choice asks for a name.
                        switch (t)
                        {
                            case AddProductTreeNodeDialog.Type.Product:
                                AddTreeProduct(node);
                                break;

                            case AddProductTreeNodeDialog.Type.Folder:
                                InputFolderName(s => AddTreeFolder(node, s));
                                break;
                        }
                    }
                )
                .Show(ChildFragmentManager, string.Empty);
        }

        /// <summary>
        /// 添加产品到树节点
        /// </summary>
        /// <param name="node"></param>
        private void AddTreeProduct(ProductTreeNode node)
        {
            // The editor is pre-filled with the node's folder path. On save, the product in
            // d.DataContext is placed in the tree by its own ProductPath.
            EditProductDialogFragment
                .Create(
                    Activity,
                    d =>
                    {
                        AddTreeProduct(d.DataContext);

                        d.Dismiss();
                    },
                    null,
                    node.GetFolderPath()
                )
                .Show(Activity.SupportFragmentManager, string.Empty);
        }

        private void AddTreeProduct(IProduct product)
        {
            // FindNode resolves the product's ProductPath against the shown tree. Its ParentNode
            // receives the new row, and TargetNode is passed to the node constructor.
            var findResult = ProductTreeHelper.FindNode(_folderAdapter.RootNode, product.ProductPath);
            var productNode = new ProductTreeNode(findResult.TargetNode, ProductDatabase) { Product = product };

            AddNode(findResult.ParentNode, productNode);
        }

        private void AddTreeFolder(ProductTreeNode parentNode, string name)
        {
            // Blank or whitespace-only names are dropped without a message.
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            // Paths are joined with a backslash. Under a folder whose path is Pipes, the name
            // Steel gives Pipes\Steel; at the root, whose path is empty, it gives just Steel.
            var path = string.IsNullOrEmpty(parentNode.GetFolderPath()) ? name : $"{parentNode.GetFolderPath()}\\{name}";

            var database = ProductDatabaseManager.CurrentProductDatabase;
            // A name is refused when a sibling folder already has it or when the database already
            // holds the full path; the message names the folder.
            if (parentNode.ContainsFolder(name) || database.PredefinedPaths.Contains(path))
            {
                var title = GetString(Resource.String.folder_path_exist_title);
                var msg = GetString(Resource.String.folder_path_exist_msg, name);

                MessageDialogFragment
                    .Create(
                        this,
                        title,
                        msg,
                        d => d.Dismiss(),
                        false,
                        null
                    )
                    .Show(ChildFragmentManager, string.Empty);
            }
            else
            {
                // The folder is saved and shown only when AddPredefinedPath reports success;
                // otherwise nothing visible happens.
                if (database.AddPredefinedPath(path))
                {
                    ProductDatabaseManager.Save(database);

                    var folderNode = new ProductTreeNode(parentNode, database) { Title = name };

                    AddNode(parentNode, folderNode);
                }
            }
        }

        private void InputFolderName(Action<string> doneAction, string defaultText = "", bool isRename = false)
        {
            // Rename and add use different prompt strings, and the default text pre-fills the box
            // with the old name on rename.
            var msgId = isRename ? Resource.String.input_folder_name_msg : Resource.String.add_folder;

            NotificationHelper.ShowEditTextDialog(Activity, GetString(msgId), doneAction, defaultText);
        }

        private void AddNode(ProductTreeNode parentNode, ProductTreeNode node)
        {
            var comparer = new ProductNodeComparer();
            // New nodes go before the first sibling that ProductNodeComparer ranks after them,
            // which keeps the children sorted; -1 means there is no such sibling.
            var tmpIndex = parentNode.Children.FindIndex(n => comparer.Compare(n, node) > 0);
            if (tmpIndex == -1)
            {
                // 放到最后
                tmpIndex = parentNode.Children.Count;
            }
            parentNode.Children.Insert(tmpIndex, node);

            var positionStart = 0;
            // Root children are top-level rows, so the adapter position is the count of earlier
            // siblings plus the shown children of each expanded folder among them. Example:
            // siblings [F1 expanded with 3 children, P1, F2 collapsed] and insert index 3 give
            // 1+3, then +1, then +1, which is 6.
            if (parentNode == _folderAdapter.RootNode)
            {
                // 根节点时，在原来的基础上前移
                node.IndentLevel = 0;
                for (int i = 0; i < tmpIndex; i++)
                {
                    positionStart++;

                    var localNode = parentNode.Children[i];
                    if (localNode.IsFolder && localNode.Expanded)
                    {
                        positionStart += parentNode.Children[i].Children.Count;
                    }
                }
            }
            else
            {
                // A child of a folder sits right after its parent's row, plus its index among the
                // siblings: a parent at row 4 and insert index 2 give row 7.
                var lastIndex = _folderAdapter.Data.FindLastIndex(i => i == parentNode);
                positionStart = tmpIndex + lastIndex + 1;

                node.IndentLevel = 1;
            }

            // If the parent is collapsed, the node is added to the tree only and the adapter rows
            // stay as they are.
            if (parentNode.Expanded)
            {
                _folderAdapter.Data.Insert(positionStart, node);

                _folderAdapter.NotifyItemInserted(positionStart);

                // 滚动到能显示完全的位置
                if (_dragRecyclerView.GetLayoutManager() is LinearLayoutManager layoutManager)
                {
                    layoutManager.ScrollToPositionWithOffset(positionStart, 0);
                }
            }
        }

        private void DuplicateProduct(ProductTreeNode node)
        {
            var srcProduct = node.Product;

            // Duplication is done by ProductUtils. A null result means it failed, and a toast
            // names the source FepID.
            var product = ProductUtils.DuplicateProduct(Activity, ProductDatabaseManager, srcProduct);
            if (product == null)
            {
                NotificationHelper.ShowToast(string.Format(GetString(Resource.String.duplicate_product_failed), srcProduct.FepID));
                return;
            }

            // The copy becomes a sibling of the source node and is sorted into place by AddNode.
            var productNode = new ProductTreeNode(node.Parent, ProductDatabaseManager.CurrentProductDatabase) { Product = product };

            AddNode(node.Parent, productNode);
        }

        /// <summary>
        /// 激删除节点产品，非产品的子节点一起删除
        /// </summary>
        /// <param name="node"></param>
        private void ConfirmToDeleteNode(ProductTreeNode node)
        {
            var title = GetString(Resource.String.delete_product_title);
            // Folders get a message about deleting their contents, and products get the
            // single-product message.
            var msgId = node.IsFolder ? Resource.String.delete_product_folder_msg : Resource.String.delete_product_msg;

            MessageDialogFragment
                .Create(this, title, GetString(msgId), d => { d.Dismiss(); DeleteNode(node); }, true)
                .Show(ChildFragmentManager, string.Empty);
        }

        private void DeleteNode(ProductTreeNode node)
        {
            if (node.IsFolder)
            {
                DeleteTreeFolder(node);
            }
            else
            {
                // The product is removed from the tree, the adapter and the database, and the
                // database is saved, as in the list view delete.
                node.RemoveFromParent();

                _folderAdapter.RemoveData(node);

                ProductDatabase.RemoveProduct(node.Product, false);
                ProductDatabaseManager.Save(ProductDatabase);

                DeleteFavoriteProduct(node.Product);
            }
        }

        /// <summary>
        /// 删除文件夹（包含这个文件夹下的所有文件夹和产品）
        /// </summary>
        /// <param name="node"></param>
        private void DeleteTreeFolder(ProductTreeNode node)
        {
            // Takes the nodes that ProductTreeHelper.ToList returns for the folder, adds the
            // folder itself, and clears each one's path and the products stored directly under
            // that path.
            var nodes = ProductTreeHelper.ToList(node).Where(i => node.IsFolder).ToList();
            nodes.Add(node);

            foreach (var treeNode in nodes)
            {
                RemoveFolder(treeNode.GetFolderPath());
            }

            // A single save follows all the removals.
            ProductDatabaseManager.Save(ProductDatabase);

            // Rows of the folder's direct children are removed from the adapter data first. The
            // folder's index is read after that, and it does not move, because children come after
            // their folder.
            var datas = _folderAdapter.Data.Where(i => i.Parent == node).ToArray();
            foreach (var treeNode in datas)
            {
                _folderAdapter.Data.Remove(treeNode);
            }

            var positionStart = _folderAdapter.Data.IndexOf(node);
            _folderAdapter.Data.Remove(node);
            node.RemoveFromParent();

            // The notified range is the folder row plus its children when it was expanded; for
            // example, an expanded folder with four children removes 1 + 4 = 5 rows.
            var itemCount = 1;
            if (node.Expanded)
            {
                itemCount += node.Children.Count;
            }

            _folderAdapter.NotifyItemRangeRemoved(positionStart, itemCount);
        }

        private void RemoveFolder(string path)
        {
            if (ProductDatabase.PredefinedPaths.Contains(path))
            {
                ProductDatabase.RemovePredefinedPath(path);
            }

            // Only products whose ProductPath equals path exactly are removed. ToArray takes a
            // snapshot, so the loop does not iterate the collection that RemoveProduct changes.
            var folderProducts = ProductDatabase.Products.Where(p => p.ProductPath == path).ToArray();
            foreach (var product in folderProducts)
            {
                ProductDatabase.RemoveProduct(product, false);

                DeleteFavoriteProduct(product);
            }
        }

        private void RenameFolder(ProductTreeNode node, string name)
        {
            // An unchanged name does nothing.
            if (string.Equals(name, node.Title))
            {
                return;
            }

            // A name already used by a sibling folder is refused unless it differs from the
            // current title only in case, which lets pipes be renamed to Pipes.
            if (node.Parent.ContainsFolder(name) && !string.Equals(name, node.Title, StringComparison.OrdinalIgnoreCase))
            {
                var title = GetString(Resource.String.folder_path_exist_title);
                var msg = GetString(Resource.String.folder_path_exist_msg, name);

                MessageDialogFragment
                    .Create(
                        this,
                        title,
                        msg,
                        d => d.Dismiss(),
                        false,
                        null
                    )
                    .Show(ChildFragmentManager, string.Empty);

                return;
            }

            // The old path is read before Title changes. Predefined paths and product paths equal
            // to it or below it are matched ignoring case; the added backslash makes A\B match
            // A\B\C but not A\BC. Empty folders have no products, which is why their paths are
            // collected and renamed separately.
            var path = node.GetFolderPath();

            // 文件夹可能为空文件夹，所以也要更新路径
            var folderPaths = ProductDatabase.PredefinedPaths.Where(p => string.Equals(p, path, StringComparison.OrdinalIgnoreCase) || p.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase)).ToArray();
            // path下的文件
            var folderProducts = ProductDatabase.Products.Where(p => string.Equals(p.ProductPath, path, StringComparison.OrdinalIgnoreCase) || p.ProductPath.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase));

            // folderProducts is a lazy query; it is evaluated in the loop below, still against the
            // old path captured above.
            node.Title = name;
            var newPath = node.GetFolderPath();

            foreach (var p in folderPaths)
            {
                // Only the old prefix is swapped: renaming A\B to A\C turns A\B\D into A\C\D.
                var tmpPath = newPath + p.Substring(path.Length, p.Length - path.Length);

                ProductDatabase.RenamePath(p, tmpPath);
            }

            foreach (var p in folderProducts)
            {
                p.ProductPath = newPath + p.ProductPath.Substring(path.Length);
            }

            ProductDatabaseManager.Save(ProductDatabase);

            var positionStart = _folderAdapter.Data.IndexOf(node);
            // Only the folder row is redrawn; its children keep their rows.
            _folderAdapter.NotifyItemChanged(positionStart);
        }

        private void RefreshFolderData()
        {
            // Rebuilds the whole tree from the database and rebinds every row.
            _folderAdapter.RootNode = ProductTreeHelper.GetProductTree(ProductDatabase);

            _folderAdapter.NotifyDataSetChanged();
        }

        #endregion ProductFolder

        #region ProductList

        private void InitailzerProductList()
        {
            // The decoration calls back into GetGroupLabel to draw the product-type headers.
            _labelDecoration = new LabelDecoration(Activity, this);
            // Starts on _allProductsList as loaded in OnCreate, with the item menu enabled for
            // every row.
            _listAdapter = new ProductsRecyclerViewAdapter
            {
                Data = _allProductsList,
                MenuEnableFunc = (i) => true,
            };
            _listAdapter.ItemMenuClicked += (s, e) => ProductListInfoClicked(e.Position, e.View);
            _listAdapter.ItemClicked += (s, e) => { ClearSearchFocus(); };
        }

        /// <summary>
        /// 列表视图筛选窗口
        /// </summary>
        /// <param name="view"></param>
        private void OpenListLabelMenu(View view)
        {
            // Types are gathered from all products, not from the filtered list, so types hidden by
            // the current filter can still be chosen again.
            var tmpList = GetAllProducts();
            if (tmpList == null)
            {
                return;
            }

            ProductUtils.SortProduct(tmpList);

            // Distinct keeps first-seen order, so the types follow the sorted product order.
            var productTypes = tmpList.Select(i => i.ProdTypeExt.ProdType).Distinct().ToList();

            _productLabelWindow.SetData(productTypes, _selectTypes);

            _productLabelWindow.ShowAsDropDown(view, 0, 0);
        }

        private void ShowListProducts(List<IProduct> list)
        {
            _dragRecyclerView.AddItemDecoration(_labelDecoration);

            _listAdapter.Data = list;

            _dragRecyclerView.SetAdapter(_listAdapter);
        }

        private void ProductListInfoClicked(int position, View view)
        {
            var product = _listAdapter.GetItem(position);

            var popupMenu = new PopupMenu(Activity, view);

            AllProductItemMenu(product, position, popupMenu);
        }

        /// <summary>
        /// 弹出菜单（编辑产品、复制产品、删除产品等）
        /// </summary>
        /// <param name="product"></param>
        /// <param name="position"></param>
        /// <param name="popupMenu"></param>
        private void AllProductItemMenu(IProduct product, int position, PopupMenu popupMenu)
        {
            popupMenu.Inflate(Resource.Menu.actions_product_menu);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.action_property:
                        ModifyData(() => EditProductInfo(product));
                        break;

                    case Resource.Id.action_properties:
                        ShowAssignProductDialog(product);
                        break;

                    case Resource.Id.action_copy:
                        ModifyData(() => DuplicateListProduct(position));
                        break;

                    case Resource.Id.action_favorite:
                        AddProductToFavorite(product);
                        break;

                    case Resource.Id.action_delete:
                        ModifyData(() => ConfirmToDeleteProduct(position, product));
                        break;

                    case Resource.Id.action_add_to_project:

                        AddProductToProject(product);
                        break;
                }
            };

            popupMenu.Show();
        }

        private void EditProductInfo(IProduct product)
        {
            EditProductDialogFragment
                .Create(Activity, d => { OnProductAdded(); d.Dismiss(); }, product, null)
                .Show(Activity.SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// 复制选中的产品
        /// </summary>
        private void DuplicateListProduct(int position)
        {
            var srcProduct = _listAdapter.GetItem(position);

            var product = ProductUtils.DuplicateProduct(Activity, ProductDatabaseManager, srcProduct);
            if (product == null)
            {
                NotificationHelper.ShowToast(string.Format(GetString(Resource.String.duplicate_product_failed), srcProduct.FepID));
            }
            else
            {
                // The copy is inserted directly below its source in the adapter, without
                // re-sorting, and only that row is announced.
                var tmpPosition = position + 1;
                _listAdapter.Data.Insert(tmpPosition, product);

                _listAdapter.NotifyItemInserted(tmpPosition);
            }
        }

        private void AddProductToFavorite(IProduct product)
        {
            AppContext.Default.AddToFavorite(product);
        }

        /// <summary>
        /// 激删除选中产品
        /// </summary>
        private void ConfirmToDeleteProduct(int position, IProduct product)
        {
            var title = GetString(Resource.String.delete_product_title);
            var msg = GetString(Resource.String.delete_product_msg);

            // On confirm, the row is removed by position and the favorite by the captured product.
            MessageDialogFragment
                .Create(this, title, msg, d => { d.Dismiss(); DeleteProduct(position); DeleteFavoriteProduct(product); }, true)
                .Show(ChildFragmentManager, string.Empty);

        }

        private void DeleteProduct(int position)
        {
            // The product is read again at position, so the row must not have moved between
            // opening the menu and confirming.
            var product = _listAdapter.GetItem(position);

            ProductDatabase.RemoveProduct(product, false);
            ProductDatabaseManager.Save(ProductDatabase);

            _listAdapter.RemoveData(product);
        }

        private void RefreshListAdapter(List<IProduct> dataList)
        {
            // Rebinds every row instead of announcing single changes, so it fits any amount of
            // change.
            _listAdapter.Data = dataList;

            _listAdapter.NotifyDataSetChanged();
        }

        #endregion ProductList
    }
}
