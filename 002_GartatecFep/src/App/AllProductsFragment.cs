/*
 * Shows the products of the currently selected product database either as a flat, filtered and
 * sorted list or as a folder tree, and lets the user add, edit, duplicate, delete, favorite and
 * assign products and add, rename and delete folders. OnCreate builds both adapters and subscribes
 * to catalog changes, then OnCreateView wires the views and calls LoadProducts, which reloads the
 * database and hands off to ShowProducts according to Setting.ProductListStyle. Every edit is made
 * on ProductDatabaseManager.CurrentProductDatabase and saved with Save. Afterwards the on-screen
 * data is either reloaded or patched in place with matching notify calls on the active adapter.
 * Edit, duplicate, delete and rename actions, and the add button, are passed through the base
 * class's ModifyData before they run.
 */
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products;
using Gartatec.Fep.App.Products.Tree;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Setting;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Implements LabelDecoration.IDecorationCallback so the list decoration can ask GetGroupLabel
    /// for each row's header, and View.IOnTouchListener so touching the list drops search focus.
    /// </summary>
    public class AllProductsFragment : BaseProductsFragment, LabelDecoration.IDecorationCallback, View.IOnTouchListener
    {
        /// <summary>
        /// Also acts as a marker that the views exist: CurrentProductDatabaseChanged does nothing
        /// while it is null.
        /// </summary>
        protected TextView _catalogTextView;
        protected SearchView _searchView;
        private RecyclerView _recyclerView;
        private LabelDecoration _labelDecoration;

        private IMenuItem _expandAllMenu;
        private IMenuItem _collapseMenu;

        /// <summary>
        /// Both adapters are created once in OnCreate, and ShowProducts only switches which one the
        /// RecyclerView uses.
        /// </summary>
        private ProductsRecyclerViewAdapter _listAdapter;

        private ProductTreeRecyclerViewAdapter _treeAdapter;

        /// <summary>
        /// Holds the search and filter predicates that ShowProducts applies in list mode, and is
        /// given LoadProducts as its callback.
        /// </summary>
        protected ProductPredicate _productPredicate;

        /// <summary>
        /// Filled only by the list branch of ShowProducts, and is the same list the list adapter
        /// shows; GetGroupLabel indexes it by row position.
        /// </summary>
        private List<IProduct> _products;

        /// <summary>
        /// Only ADD_PRODUCT_REQUEST_CODE is handled in OnActivityResult.
        /// </summary>
        private const int ADD_PRODUCT_REQUEST_CODE = 0;
        private const int ADD_TREE_PRODUCT_REQUEST_CODE = 1;
        /// <summary>
        /// Argument key for the flag read and cleared by InitAddNewProduct.
        /// </summary>
        protected const string IS_ADD_NEW_PRODUCT = "is_add_new_product";

        private FavoriteProductManager FavoriteProductManager => AppContext.Default.FavoriteProductManager;

        /// <summary>
        /// Invoked after a product is added or edited, so the host can refresh whatever depends on
        /// the product set.
        /// </summary>
        public Action UpdateProductAction { get; set; }

        /// <summary>
        /// Builds the base arguments for the project and adds the flag that makes the fragment
        /// start the add flow as soon as its view is created.
        /// </summary>
        public static AllProductsFragment NewInstance(string projectId, bool isAddNewProduct = false)
        {
            var bundle = CreateArguments(projectId);
            bundle.PutBoolean(IS_ADD_NEW_PRODUCT, isAddNewProduct);

            return new AllProductsFragment() { Arguments = bundle };
        }

        /// <summary>
        /// The adapters are created here, before OnCreateView, because InitViews and LoadProducts
        /// assign data to them.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without this OnCreateOptionsMenu is not called, and the expand/collapse items would
            // never be found.
            HasOptionsMenu = true;
            _productPredicate = new ProductPredicate(LoadProducts);

            // Paired with the unsubscribe in OnDestroy so the manager does not keep calling a
            // destroyed fragment.
            ProductDatabaseManager.CurrentProductDatabaseChanged += CurrentProductDatabaseChanged;

            InitListAdapter();
            InitTreeAdapter();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            ProductDatabaseManager.CurrentProductDatabaseChanged -= CurrentProductDatabaseChanged;
        }

        /// <summary>
        /// Clears the search text and predicates before reloading so that a query typed for the old
        /// catalog is not applied to the new one.
        /// </summary>
        private void CurrentProductDatabaseChanged(object s, EventArgs e)
        {
            if (_catalogTextView != null)
            {
                _catalogTextView.Text = ProductDatabaseManager.GetSelectedCatalogName();
                ClearPredicate();
                LoadProducts();
            }
        }

        private void InitListAdapter()
        {
            // Returning true for every index shows the menu button on every row.
            _listAdapter = new ProductsRecyclerViewAdapter
            {
                MenuEnableFunc = i => true
            };

            _listAdapter.ItemClicked += (s, e) =>
            {
                this.LogClickEvent("product_list");
                // e.Position indexes the list adapter's current data, which is the filtered and
                // sorted _products.
                IProduct product = _listAdapter.GetItem(e.Position);
                ClearSearchFocus();
                ShowAssignProductDialog(product);
            };

            _listAdapter.ItemMenuClicked += (s, e) =>
            {
                this.LogClickEvent("product_list_menu");
                ProductInfoClicked(e.Position, e.View);
            };
        }

        /// <summary>
        /// Inflates the layout, wires the views and shows the products before the add flag is
        /// checked.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_all_products, container, false);

            InitViews(view);

            LoadProducts();
            // Runs after the products are loaded, so when the fragment is opened with the add flag,
            // the add flow starts once the view and the tree are built.
            InitAddNewProduct();

            return view;
        }
        /// <summary>
        /// UpdateMenu runs last because it needs both menu items to have been found.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.products_optoins, menu);

            _expandAllMenu = menu.FindItem(Resource.Id.menu_expand);
            _collapseMenu = menu.FindItem(Resource.Id.menu_collapse);

            UpdateMenu(Setting.ProductListStyle);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_expand:
                    ExpandAll();
                    break;

                case Resource.Id.menu_collapse:
                    CollaspeAll();
                    break;

                // The chooser's index is cast straight to ProductListStyle, and the current style
                // cast to int is the preselected index, so the order of the two strings must match
                // the enum's numeric order.
                case Resource.Id.menu_fav:
                    NotificationHelper.ShowSingleChoiceItemsDialog(Activity, GetString(Resource.String.fep_list_mode), new string[]
                    {
                        GetString(Resource.String.fep_list_mode_list),
                        GetString(Resource.String.fep_list_mode_tree),
                    }, (int)Setting.ProductListStyle, i =>
                    {
                        var productListStyle = (ProductListStyle)i;
                        // Persisting the choice first means ShowProducts, ExpandAll and
                        // CollaspeAll all read the new style.
                        Setting.ProductListStyle = productListStyle;
                        UpdateMenu(productListStyle);
                        ShowProducts(productListStyle);
                    }, true);
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// In list mode the product dialog opens with no product; in tree mode the user first
        /// chooses between a product and a folder at the root node.
        /// </summary>
        public override void AddNewProduct()
        {
            if (Setting.ProductListStyle == ProductListStyle.List)
            {
                EditProductDialogFragment.Create(Activity, d =>
                {
                    OnProductAdded();
                    d.Dismiss();
                }).Show(Activity.SupportFragmentManager, string.Empty);
            }
            else
            {
                ShowAddNodeDialog(_treeAdapter.RootNode);
            }
        }

        /// <summary>
        /// Returns false so the RecyclerView still gets the event for scrolling and item clicks.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (v != null && v is RecyclerView && e.Action == MotionEventActions.Up)
            {
                ClearSearchFocus();
            }
            return false;
        }

        /// <summary>
        /// Expand and collapse make sense only for the tree, so they are shown only in Folder
        /// style.
        /// </summary>
        private void UpdateMenu(ProductListStyle option)
        {
            bool showMenu = option == ProductListStyle.Folder;
            _expandAllMenu.SetVisible(showMenu);
            _collapseMenu.SetVisible(showMenu);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results are ignored, and only ADD_PRODUCT_REQUEST_CODE triggers
            // a reload.
            if ((int)Android.App.Result.Ok != resultCode)
            {
                return;
            }

            switch (requestCode)
            {
                case ADD_PRODUCT_REQUEST_CODE:
                    OnProductAdded();
                    break;
            }
        }

        /// <summary>
        /// Reloads everything instead of inserting one row, so the new product appears in its
        /// sorted place and passes through the current filter.
        /// </summary>
        private void OnProductAdded()
        {
            LoadProducts();
            UpdateProductAction?.Invoke();
        }

        /// <summary>
        /// Virtual so subclasses can extend the wiring of the same layout.
        /// </summary>
        protected virtual void InitViews(View view)
        {
            _catalogTextView = view.FindViewById<TextView>(Resource.Id.catalogTextview);
            _searchView = view.FindViewById<SearchView>(Resource.Id.searchView);
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            view.FindViewById(Resource.Id.catalogButton).Click += (s, e) =>
            {
                this.LogClickEvent("product_catalog_button");
                ClearSearchFocus();
                ShowSelectProductCatalogDialog(s as View);
            };

            view.FindViewById(Resource.Id.addButton).Click += (s, e) =>
            {
                this.LogClickEvent("add_button");
                ModifyData(() => AddNewProduct());
            };

            _catalogTextView.Text = ProductDatabaseManager.GetSelectedCatalogName();
            _searchView.QueryTextChange += (s, e) =>
            {
                // An empty query removes the search predicate, which lets ShowProducts use the
                // tree again when the style is Folder.
                if (string.IsNullOrEmpty(e.NewText))
                {
                    _productPredicate.SearchPrediacate = null;
                }
                else
                {
                    // Matches any FepID that contains the query, ignoring case; for example "ab"
                    // matches "XAB12".
                    _productPredicate.SearchPrediacate = (p) => p.FepID.IndexOf(e.NewText, StringComparison.OrdinalIgnoreCase) >= 0;
                }
            };

            _searchView.QueryTextSubmit += (s, e) =>
            {
                ClearSearchFocus();
            };

            // Created once here but attached only by the list branch of ShowProducts.
            _labelDecoration = new LabelDecoration(Activity, this);

            _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _recyclerView.SetOnTouchListener(this);
        }

        /// <summary>
        /// The flag is reset in Arguments before the add flow starts, because Arguments outlive the
        /// view, and a re-created view would otherwise open the add dialog again.
        /// </summary>
        private void InitAddNewProduct()
        {
            if (GetValueOfAddNewProduct())
            {
                Arguments.PutBoolean(IS_ADD_NEW_PRODUCT, false);
                ModifyData(() => AddNewProduct());
            }
        }

        private bool GetValueOfAddNewProduct()
        {
            return Arguments.GetBoolean(IS_ADD_NEW_PRODUCT, false);
        }

        /// <summary>
        /// The decoration is removed first so the tree never draws list labels and the list never
        /// gets the decoration twice.
        /// </summary>
        private void ShowProducts(ProductListStyle option)
        {
            _recyclerView.RemoveItemDecoration(_labelDecoration);
            // An active search forces the flat list even in Folder style, since only the list
            // branch applies _productPredicate.
            if (option == ProductListStyle.List || this._productPredicate.SearchPrediacate != null)
            {
                // Add-on products are hidden unless their type is Count.
                IEnumerable<IProduct> products = ProductDatabaseManager.CurrentProductDatabase.Products.Where(p =>
                (p.IsAddon == false || p.ProdTypeExt.ProdType == ProductType.Count));

                _products = _productPredicate.Filter(products).ToList();
                // Sorts in place, and that order is what GetGroupLabel reads for the headers.
                _products.SortProduct();
                _listAdapter.Data = _products;
                _recyclerView.AddItemDecoration(_labelDecoration);
                _recyclerView.SetAdapter(_listAdapter);
            }
            else
            {
                IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
                // The tree is rebuilt from the database on each call, so expand state held by
                // earlier nodes is not carried over.
                _treeAdapter.RootNode = ProductTreeHelper.GetProductTree(productDatabase, null);
                _recyclerView.SetAdapter(_treeAdapter);
            }
        }

        /// <summary>
        /// Does nothing before InitViews has found the search view. SetQuery with false clears the
        /// text without submitting it.
        /// </summary>
        protected void ClearPredicate()
        {
            if (_searchView != null)
            {
                _searchView.SetQuery(string.Empty, false);
                _productPredicate.FilterPrediacate = null;
                _productPredicate.SearchPrediacate = null;
            }
        }

        private void ShowSelectProductCatalogDialog(View view)
        {
            // Catalogs whose sync metadata marks them deleted are left out of the choices.
            var catalogs = M2Client.Instance.ProfileMgr.ProductDBs.Where(m => !m.CloudSyncMeta.IsDeleted).ToList();
            var popupWindow = new Dialogs.ProductCalalogWindow(Activity)
            {
                Data = catalogs,
            };

            popupWindow.ShowAsDropDown(view, 0, 0);
            // Picking a catalog only sets SelectedCatalog on the manager.
            popupWindow.CalalogItemClicked = (id, text) =>
            {
                ProductDatabaseManager.SelectedCatalog = id;
            };
        }

        /// <summary>
        /// Re-reads the database before each display, so every caller sees the saved state, not the
        /// adapter's in-memory edits.
        /// </summary>
        protected void LoadProducts()
        {
            ProductDatabaseManager.Load();

            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            // With no database to show, the message's button also finishes the hosting activity.
            if (productDatabase == null)
            {
                string title = GetString(Resource.String.app_name);
                string content = GetString(Resource.String.fep_msg_load_cat_fail);
                MessageDialogFragment.Create(this, title, content, d => { d.Dismiss(); Activity?.Finish(); }).Show(ChildFragmentManager, string.Empty);
            }
            else
            {
                ShowProducts(Setting.ProductListStyle);
            }
        }

        /// <summary>
        /// Edit, assign, favorite and project actions use the product captured when the menu opens,
        /// but duplicate and delete pass the position and read the adapter again when they run.
        /// </summary>
        protected void ProductInfoClicked(int position, View view)
        {
            IProduct product = _listAdapter.GetItem(position);
            var popupMenu = new PopupMenu(Activity, view);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.menu_edit:
                        this.LogClickEvent("product_list_menu_edit");
                        ModifyData(() => { EditProductInfo(product); });
                        break;

                    case Resource.Id.menu_add_project:
                        this.LogClickEvent("product_list_menu_assign");
                        ShowAssignProductDialog(product);
                        break;

                    case Resource.Id.menu_duplicate:
                        this.LogClickEvent("product_list_menu_duplicate");
                        ModifyData(() => { DuplicateProduct(position); });
                        break;

                    case Resource.Id.menu_add_to_fev:
                        this.LogClickEvent("product_list_menu_add_to_fevorite");
                        AddProductToFavorite(product);
                        break;

                    case Resource.Id.menu_delete:
                        this.LogClickEvent("product_list_menu_delete");
                        ModifyData(() => { ConfirmToDeleteProduct(position); });
                        break;

                    case Resource.Id.menu_add_to_project:
                        this.LogClickEvent("product_list_menu_add_to_project");
                        AddProductToProject(product);
                        break;
                }
            };

            popupMenu.Inflate(Resource.Menu.product_info_options);
            popupMenu.Show();
        }

        private void EditProductInfo(IProduct product)
        {
            EditProductDialogFragment.Create(Activity, d =>
            {
                LoadProducts();
                UpdateProductAction?.Invoke();
                d.Dismiss();
            }, product).Show(Activity.SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// A null result from ProductUtils is reported as a product with the same FepID already
        /// existing.
        /// </summary>
        private void DuplicateProduct(int position)
        {
            IProduct product = _listAdapter.GetItem(position);
            IProduct newProduct = ProductUtils.DuplicateProduct(Activity, ProductDatabaseManager, product);

            if (newProduct == null)
            {
                NotificationHelper.ShowToast(string.Format(GetString(Resource.String.fep_msg_add_fail_product_exist), product.FepID));
            }
            else
            {
                // The copy is inserted just below the original, for example row 3 gives row 4,
                // without re-sorting or reloading.
                int newPosition = position + 1;
                _listAdapter.Data.Insert(newPosition, newProduct);
                _listAdapter.NotifyItemInserted(newPosition);
            }
        }

        private void AddProductToFavorite(IProduct product)
        {
            AppContext.Default.AddToFavorite(product);
        }

        /// <summary>
        /// Deletion happens only through the confirmation dialog's positive action.
        /// </summary>
        private void ConfirmToDeleteProduct(int position)
        {
            string title = GetString(Resource.String.app_name);
            string content = GetString(Resource.String.fep_msg_delete_product);
            MessageDialogFragment.Create(this, title, content, d =>
            {
                DeleteProduct(position);
                d.Dismiss();
            }, true).Show(ChildFragmentManager, string.Empty);
        }

        /// <summary>
        /// The product is read from the adapter before it is removed from the database, the
        /// favorites and then the adapter, in that order.
        /// </summary>
        private void DeleteProduct(int position)
        {
            IProduct product = _listAdapter.GetItem(position);

            DeleteProductFromDatabase(product);

            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.DeleteProduct);
            _listAdapter.RemoveData(product);
        }

        /// <summary>
        /// The database is saved right after the removal, then the product's favorite entry for the
        /// selected catalog is dropped by FepID.
        /// </summary>
        private void DeleteProductFromDatabase(IProduct product)
        {
            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            productDatabase.RemoveProduct(product, false);
            ProductDatabaseManager.Save(productDatabase);

            FavoriteProductManager.Remove(product.FepID, ProductDatabaseManager.SelectedCatalog);
        }

        /// <summary>
        /// Returns false and shows the "already exists" message when the database rejects the
        /// product; it saves only on success.
        /// </summary>
        public bool AddProduct(IProduct product)
        {
            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            if (!productDatabase.AddProduct(product))
            {
                NotificationHelper.ShowToast(string.Format(GetString(Resource.String.fep_msg_add_fail_product_exist), product.FepID));
                return false;
            }


            ProductDatabaseManager.Save(productDatabase);
            return true;
        }

        /// <summary>
        /// Positions outside _products give an empty label rather than throwing.
        /// </summary>
        public string GetGroupLabel(int position)
        {
            if (position < 0 || position >= _products.Count)
            {
                return string.Empty;
            }

            return _products[position].GetProductTypeLabel(Context);
        }

        /// <summary>
        /// Null-conditional because touch and click handlers can run while the search view is not
        /// set.
        /// </summary>
        private void ClearSearchFocus()
        {
            _searchView?.ClearFocus();
        }

        #region Tree Fragment

        /// <summary>
        /// A product node opens the assign dialog, while a folder node opens ProductTreeActivity
        /// for that folder's path within the current project.
        /// </summary>
        private void InitTreeAdapter()
        {
            _treeAdapter = new ProductTreeRecyclerViewAdapter();

            _treeAdapter.ItemClicked += (s, e) =>
            {
                this.LogClickEvent("product_tree");
                ProductTreeNode node = _treeAdapter.GetItem(e.Position);
                if (node.IsProduct)
                {
                    var product = node.Product;
                    ShowAssignProductDialog(product);
                }
                else
                {
                    var path = node.GetFolderPath();
                    var intent = ProductTreeActivity.CreateIntent(Activity, node.Title, ProjectId, path);
                    StartActivity(intent);
                }
            };


            _treeAdapter.ItemMenuClicked += (s, e) =>
            {
                this.LogClickEvent("product_tree_menu");
                ProductTreeNode node = _treeAdapter.GetItem(e.Position);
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

        /// <summary>
        /// Does nothing unless the tree style is active.
        /// </summary>
        private void ExpandAll()
        {
            if (Setting.ProductListStyle == ProductListStyle.Folder)
            {
                _treeAdapter.ExpandAll();
            }
        }

        private void CollaspeAll()
        {
            if (Setting.ProductListStyle == ProductListStyle.Folder)
            {
                _treeAdapter.CollaspeAll();
            }
        }

        /// <summary>
        /// Same actions as the list menu, but duplicate and delete work on the tree node instead of
        /// a list position.
        /// </summary>
        private void ShowTreeProductMenu(ProductTreeNode node, View view)
        {
            var product = node.Product;
            var popupMenu = new AndroidX.AppCompat.Widget.PopupMenu(Activity, view);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.menu_edit:
                        this.LogClickEvent("product_tree_menu_edit_product");
                        ModifyData(() => EditProductInfo(product));
                        break;

                    case Resource.Id.menu_add_project:
                        this.LogClickEvent("product_tree_menu_assign_product");
                        ShowAssignProductDialog(product);
                        break;

                    case Resource.Id.menu_duplicate:
                        this.LogClickEvent("product_tree_menu_duplicate_product");
                        ModifyData(() => DuplicateProduct(node));
                        break;

                    case Resource.Id.menu_add_to_fev:
                        this.LogClickEvent("product_tree_menu_add_product_to_favorite");
                        AddProductToFavorite(product);
                        break;

                    case Resource.Id.menu_delete:
                        this.LogClickEvent("product_tree_menu_delete_product");
                        ModifyData(() => ConfirmToDeleteNode(node));
                        break;

                    case Resource.Id.menu_add_to_project:
                        this.LogClickEvent("product_tree_menu_add_to_project");
                        AddProductToProject(product);
                        break;
                }
            };

            popupMenu.Inflate(Resource.Menu.product_tree_product_options);
            popupMenu.Show();
        }

        /// <summary>
        /// The copy gets a new node under the same parent, and AddNode places it in sorted order
        /// rather than right after the original.
        /// </summary>
        private void DuplicateProduct(ProductTreeNode node)
        {
            IProduct product = node.Product;
            IProduct newProduct = ProductUtils.DuplicateProduct(Activity, ProductDatabaseManager, product);

            if (newProduct == null)
            {
                ToastUtils.ShowShort(string.Format(GetString(Resource.String.fep_msg_add_fail_product_exist), product.FepID));
            }
            else
            {
                // Built with node.Parent so it sits at the original's level.
                var newNode = new ProductTreeNode(node.Parent, ProductDatabaseManager.CurrentProductDatabase)
                {
                    Product = newProduct
                };
                AddNode(node.Parent, newNode);
            }
        }

        /// <summary>
        /// Folders with an IndentLevel other than 0 cannot get new products or subfolders from this
        /// menu, since AddNode only produces levels 0 and 1.
        /// </summary>
        private void ShowTreeFolderMenu(ProductTreeNode node, View view)
        {
            var popupMenu = new AndroidX.AppCompat.Widget.PopupMenu(Activity, view);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.item_add_product:
                        this.LogClickEvent("product_tree_menu_add_product");
                        AddTreeProduct(node);
                        break;

                    case Resource.Id.item_add_folder:
                        this.LogClickEvent("product_tree_menu_add_folder");
                        InputFolderName((text) => { AddTreeFolder(node, text); });
                        break;

                    case Resource.Id.item_rename_folder:
                        this.LogClickEvent("product_tree_menu_rename_folder");
                        ModifyData(() =>
                        {
                            InputFolderName((text) => { RenameFolder(node, text); }, node.Title, true);
                        });
                        break;

                    case Resource.Id.menu_delete:
                        this.LogClickEvent("product_tree_menu_delete_folder");
                        ModifyData(() => ConfirmToDeleteNode(node));
                        break;
                }
            };

            popupMenu.Inflate(Resource.Menu.product_tree_folder_optiond);
            if (node.IndentLevel != 0)
            {
                popupMenu.Menu.FindItem(Resource.Id.item_add_product).SetVisible(false);
                popupMenu.Menu.FindItem(Resource.Id.item_add_folder).SetVisible(false);
            }
            popupMenu.Show();
        }

        /// <summary>
        /// The dialog is dismissed before acting on the choice, so the next dialog does not open on
        /// top of it.
        /// </summary>
        private void ShowAddNodeDialog(ProductTreeNode node)
        {
            AddProductTreeNodeDialog.Create(this, (d, t) =>
            {
                d.Dismiss();
                switch (t)
                {
                    case AddProductTreeNodeDialog.Type.Product:
                        AddTreeProduct(node);
                        break;
                    case AddProductTreeNodeDialog.Type.Folder:
                        InputFolderName((s) => { AddTreeFolder(node, s); });
                        break;
                }
            }).Show(ChildFragmentManager, string.Empty);
        }

        /// <summary>
        /// The message text depends on whether a folder or a product is being deleted.
        /// </summary>
        private void ConfirmToDeleteNode(ProductTreeNode node)
        {
            string title = GetString(Resource.String.app_name);
            int contentId = node.IsFolder ? Resource.String.fep_msg_delete_folder : Resource.String.fep_msg_delete_product;

            MessageDialogFragment.Create(this, title, GetString(contentId), d =>
            {
                d.Dismiss();
                DeleteTreeNode(node);
            }, true).Show(ChildFragmentManager, string.Empty);
        }

        /// <summary>
        /// A name identical to the current one, compared exactly, changes nothing.
        /// </summary>
        private void RenameFolder(ProductTreeNode node, string name)
        {
            if (string.Equals(name, node.Title, StringComparison.Ordinal))
            {
                return;
            }

            // The second test lets through a name that differs from the current title only in
            // case, for example "Pumps" to "pumps", even when ContainsFolder reports it.
            if (node.Parent.ContainsFolder(name) && !string.Equals(name, node.Title, StringComparison.OrdinalIgnoreCase))
            {
                string title = GetString(Resource.String.app_name);
                string content = GetString(Resource.String.fep_msg_path_already_exist, name);
                MessageDialogFragment.Create(this, title, content, d => d.Dismiss()).Show(ChildFragmentManager, string.Empty);
                return;
            }

            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            // The old path must be read before node.Title changes, because GetFolderPath is built
            // from the title.
            string path = node.GetFolderPath();
            // Matching on path + '\\' catches the folder and everything under it; for example
            // "A\B" matches "A\B" and "A\B\C" but not "A\BC".
            string[] foldersNeedModify = productDatabase.PredefinedPaths.Where(p => string.Equals(p, path, StringComparison.OrdinalIgnoreCase) || p.StartsWith(path + '\\', StringComparison.OrdinalIgnoreCase)).ToArray();
            // This query is deferred and runs in the loop below, after the title change, but it
            // still compares against the old path string captured here.
            var productsNeedModify = productDatabase.Products.Where(p => string.Equals(p.ProductPath, path, StringComparison.OrdinalIgnoreCase) || p.ProductPath.StartsWith(path + '\\', StringComparison.OrdinalIgnoreCase));

            node.Title = name;

            string newPath = node.GetFolderPath();
            foreach (string folder in foldersNeedModify)
            {
                // Swaps the old prefix for the new one; for example path "A\B", new path "A\X" and
                // folder "A\B\C" give "A\X\C".
                string newFolder = newPath + folder.Substring(path.Length, folder.Length - path.Length);
                productDatabase.RenamePath(folder, newFolder);
            }

            foreach (var product in productsNeedModify)
            {
                product.ProductPath = newPath + product.ProductPath.Substring(path.Length);
            }

            ProductDatabaseManager.Save(productDatabase);

            // Only the renamed row is refreshed, because children show their own titles and not
            // full paths.
            int index = _treeAdapter.Data.IndexOf(node);
            _treeAdapter.NotifyItemChanged(index);
        }

        private void DeleteTreeNode(ProductTreeNode node)
        {
            if (node.IsFolder)
            {
                DeleteTreeFolder(node);
            }
            else
            {
                DeleteTreeProduct(node);
            }
        }

        /// <summary>
        /// Removes the stored paths and products of the collected nodes, saves once, and only then
        /// updates the adapter.
        /// </summary>
        private void DeleteTreeFolder(ProductTreeNode node)
        {
            List<ProductTreeNode> folderNodes = ProductTreeHelper.ToList(node).Where(i => node.IsFolder).ToList();
            // The folder itself is added last so its own path and products are removed too.
            folderNodes.Add(node);

            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;

            foreach (ProductTreeNode childNode in folderNodes)
            {
                RemoveFolder(childNode.GetFolderPath(), productDatabase);
            }
            ProductDatabaseManager.Save(productDatabase);

            // remove childs from view
            foreach (ProductTreeNode childNode in _treeAdapter.Data.Where(i => (i.Parent == node)).ToArray())
            {
                _treeAdapter.Data.Remove(childNode);
            }

            // remove node from view
            int index = _treeAdapter.Data.IndexOf(node);
            _treeAdapter.Data.Remove(node);
            node.RemoveFromParent();

            // Counts the rows that were on screen: the folder plus its children if it was
            // expanded; for example an expanded folder with three children removes four rows.
            int itemCount = 1;
            if (node.Expanded)
            {
                itemCount += node.Children.Count;
            }
            _treeAdapter.NotifyItemRangeRemoved(index, itemCount);
        }

        /// <summary>
        /// Removes only products whose path equals this exact folder path; deeper folders are
        /// handled by their own entries in the caller's list.
        /// </summary>
        private void RemoveFolder(string path, IProductDatabase productDatabase)
        {
            if (productDatabase.PredefinedPaths.Contains(path))
            {
                productDatabase.RemovePredefinedPath(path);
            }

            foreach (IProduct product in productDatabase.Products.Where(p => p.ProductPath == path).ToArray())
            {
                productDatabase.RemoveProduct(product, false);
            }
        }

        private void DeleteTreeProduct(ProductTreeNode node)
        {
            // The database and favorites are updated before the node leaves the tree and the
            // adapter.
            DeleteProductFromDatabase(node.Product);
            node.RemoveFromParent();

            _treeAdapter.RemoveData(node);
        }

        /// <summary>
        /// A rename uses the other hint text and pre-fills the current name through defaultText.
        /// </summary>
        private void InputFolderName(Action<string> doneAction, string defaultText = "", bool isRename = false)
        {
            int hintId = isRename ? Resource.String.fep_enter_new_folder_name : Resource.String.fep_enter_folder_name;

            NotificationHelper.ShowEditTextDialog(Activity, GetString(hintId), doneAction, defaultText,
                inputType: InputTypes.ClassText);
        }

        private void AddTreeFolder(ProductTreeNode parentNode, string name)
        {
            // Blank or whitespace-only names are ignored silently.
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            // Child paths are joined with a backslash, so parent "A" and name "B" give "A\B", and
            // a root with an empty path gives just "B".
            string path = string.IsNullOrEmpty(parentNode.GetFolderPath()) ? name : parentNode.GetFolderPath() + '\\' + name;
            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;

            // A name is rejected if it is already in the tree or already stored as a path. If
            // AddPredefinedPath returns false, nothing happens and no message is shown.
            if (parentNode.ContainsFolder(name) || productDatabase.PredefinedPaths.Contains(path))
            {
                string title = GetString(Resource.String.app_name);
                string content = GetString(Resource.String.fep_msg_path_already_exist, name);
                MessageDialogFragment.Create(this, title, content, d => d.Dismiss()).Show(ChildFragmentManager, string.Empty);
            }
            else if (productDatabase.AddPredefinedPath(path))
            {
                ProductDatabaseManager.Save(productDatabase);
                var node = new ProductTreeNode(parentNode, productDatabase)
                {
                    Title = name
                };
                AddNode(parentNode, node);
            }
        }

        /// <summary>
        /// The folder path is passed to the product dialog so the new product is created in that
        /// folder; the full reload afterwards rebuilds the tree.
        /// </summary>
        private void AddTreeProduct(ProductTreeNode node)
        {
            EditProductDialogFragment.Create(Activity, d =>
            {
                OnProductAdded();
                d.Dismiss();
            }, null, node.GetFolderPath())
                .Show(Activity.SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Inserts the node into the model in sorted order, works out its flat row index and adds
        /// it to the adapter only if the parent's rows are visible.
        /// </summary>
        private void AddNode(ProductTreeNode parentNode, ProductTreeNode node)
        {
            var comparer = new ProductNodeComparer();
            // Finds the first child that sorts after the new node; -1 means none does, so the node
            // is appended.
            int nodeIndex = parentNode.Children.FindIndex((n) => { return comparer.Compare(n, node) > 0; });
            if (nodeIndex == -1)
            {
                nodeIndex = parentNode.Children.Count;
            }
            parentNode.Children.Insert(nodeIndex, node);

            int index = 0;
            if (parentNode == _treeAdapter.RootNode)
            {
                node.IndentLevel = 0;
                // Each earlier sibling takes one row, plus its children's rows if it is an
                // expanded folder; for example siblings [expanded folder with 2 children, product]
                // and nodeIndex 2 give index 1 + 2 + 1 = 4.
                for (int i = 0; i < nodeIndex; i++)
                {
                    ++index;
                    var n = parentNode.Children[i];
                    if (n.IsFolder && n.Expanded)
                    {
                        index += parentNode.Children[i].Children.Count;
                    }
                }
            }
            else
            {
                // Below the root, rows are counted as the parent's row plus one per earlier child,
                // so the children are taken to be single rows directly under their parent.
                int parentIndex = _treeAdapter.Data.FindLastIndex(i => i == parentNode);
                index = nodeIndex + parentIndex + 1;

                node.IndentLevel = 1;
            }

            // Under a collapsed parent the node is added only to the model and appears when the
            // parent is expanded; otherwise the list scrolls so the new row is at the top.
            if (parentNode.Expanded)
            {
                _treeAdapter.Data.Insert(index, node);
                _treeAdapter.NotifyItemInserted(index);

                var layoutManager = _recyclerView.GetLayoutManager() as LinearLayoutManager;
                layoutManager?.ScrollToPositionWithOffset(index, 0);
            }
        }
        #endregion
    }
}
