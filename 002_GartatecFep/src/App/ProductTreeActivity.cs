/*
 * Shows one level of the current product database as an expandable tree of folders and products,
 * and lets the user open folders, edit, duplicate, delete, favorite and assign products, and add,
 * rename or delete folders. The screen is opened through CreateIntent. InitParameters reads the
 * title, project and folder path from the intent, and OnCreate builds the adapter, then loads the
 * tree for that folder path. Tapping a folder opens a new instance of this activity scoped to that
 * folder's path. Edits are routed through ModifyData, which refuses them for a read-only database.
 * Each edit changes the database, saves it, changes the node tree, and then inserts, removes or
 * refreshes the matching rows in the adapter's flat Data list.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products;
using Gartatec.Fep.App.Products.Tree;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio.Models;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Handling orientation and screen-size changes itself keeps Android from recreating the
    /// activity on rotation, so the adapter and its expanded or collapsed tree survive.
    /// </summary>
    [Activity(Label = "@string/product_tree_activity_title", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ProductTreeActivity : BaseActivity
    {
        /// <summary>
        /// Supplies CurrentProductDatabase; every structural change below edits that database and
        /// then writes it back with Save.
        /// </summary>
        protected ProductDatabaseManager _productDatabaseManager;
        private FavoriteProductManager _faviriteProductManager;

        /// <summary>
        /// Folder path whose subtree this screen shows; it comes from the intent and is passed to
        /// ProductTreeHelper.GetProductTree.
        /// </summary>
        private string _folderPath;

        private string _projectID;
        /// <summary>
        /// Project model looked up by _projectID; the 'as' cast leaves it null when the pooled
        /// model is not an IFepModel.
        /// </summary>
        protected IFepModel _fepModel;

        private RecyclerView _recyclerView;
        private ProductTreeRecyclerViewAdapter _adapter;

        /// <summary>
        /// Delegates to the adapter, so it is only usable after InitViews has created _adapter.
        /// </summary>
        private ProductTreeNode RootNode { get { return _adapter.RootNode; } }

        private const string TITLE_KEY = "title";
        private const string PROJECT_ID_KEY = "project_id";
        private const string FOLDER_PATH_KEY = "folder_path";

        private const int ADD_PRODUCT_REQUEST_CODE = 0;

        /// <summary>
        /// Packs the title, project ID and folder path as extras under the key constants that
        /// InitParameters reads back. The folder tap handler also calls it to drill into a
        /// subfolder.
        /// </summary>
        public static Intent CreateIntent(Context context, string title, string projectId, string folderPath)
        {
            Intent intent = new Intent(context, typeof(ProductTreeActivity));
            intent.PutExtra(TITLE_KEY, title);
            intent.PutExtra(PROJECT_ID_KEY, projectId);
            intent.PutExtra(FOLDER_PATH_KEY, folderPath);
            return intent;
        }
        protected override void InitParameters()
        {
            base.InitParameters();

            _productDatabaseManager = AppContext.Default.ProductDatabaseManager;
            _faviriteProductManager = AppContext.Default.FavoriteProductManager;
            Title = Intent.GetStringExtra(TITLE_KEY);
            _projectID = Intent.GetStringExtra(PROJECT_ID_KEY);
            _folderPath = Intent.GetStringExtra(FOLDER_PATH_KEY);

            // Resolves the project by the ID just read from the intent, so it depends on
            // PROJECT_ID_KEY having been set by CreateIntent.
            _fepModel = AppContext.Default.ProjectPool.Get(_projectID).Model as IFepModel;
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.product_tree_activity);

            // InitViews must run before InitTree, because InitTree assigns RootNode on the adapter
            // that InitViews creates.
            InitViews();
            InitTree();
        }
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_product_tree_activity, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // Expand and collapse act on the whole adapter; the base handler still runs for every
            // item, including unmatched ones.
            switch (item.ItemId)
            {
                case Resource.Id.action_collapse:
                    _adapter.CollaspeAll();
                    break;
                case Resource.Id.action_expand:
                    _adapter.ExpandAll();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
        /// <summary>
        /// Gatekeeper for every action that changes the database: with a read-only database it
        /// shows a message and drops the action, otherwise it invokes it. Assigning, favoriting and
        /// adding to the project skip this gate.
        /// </summary>
        private void ModifyData(Action action)
        {
            if (_productDatabaseManager.IsCurrentProductDatabaseReadonly())
            {
                var message = MessageDialogFragment.Create(
                    this,
                    GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_cannot_modify_readonly_products),
                    d => d.Dismiss(),
                    false,
                    null);
                message.Show(this.SupportFragmentManager, string.Empty);
                return;
            }
            action?.Invoke();
        }

        private void InitViews()
        {
            _adapter = new ProductTreeRecyclerViewAdapter();
            // A product tap opens the assign dialog, while a folder tap starts another
            // ProductTreeActivity rooted at that folder's path with the same project.
            _adapter.ItemClicked += (s, e) =>
            {
                var node = _adapter.GetItem(e.Position);

                if (node.IsProduct)
                {
                    var product = node.Product;
                    ShowAssignProductDialog(product);
                }
                else
                {
                    string path = node.GetFolderPath();
                    Intent intent = CreateIntent(this, node.Title, _projectID, path);
                    StartActivity(intent);
                }
            };
            // The overflow button gets a product menu or a folder menu depending on the node type;
            // the position and anchor view are passed along for later row refreshes.
            _adapter.ItemMenuClicked += (s, e) =>
            {
                var node = _adapter.GetItem(e.Position);
                if (node.IsProduct)
                {
                    ShowTreeProductMenu(e.Position, node, e.View);
                }
                else
                {
                    ShowTreeFolderMenu(e.Position, node, e.View);
                }
            };

            _recyclerView = FindViewById<RecyclerView>(Resource.Id.product_tree_recyclerview);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            _recyclerView.SetAdapter(_adapter);

            FindViewById(Resource.Id.product_tree_button_add).Click += (s, e) =>
            {//點+號
                // The + button always adds under RootNode, meaning the folder this screen shows.
                ModifyData(() => ShowAddNodeDialog(RootNode));
            };
        }
        private void InitTree()
        {
            // Builds the node tree for _folderPath from the current database; setting RootNode
            // hands it to the adapter for display.
            var node = ProductTreeHelper.GetProductTree(
                _productDatabaseManager.CurrentProductDatabase,
                _folderPath);
            _adapter.RootNode = node;
        }
        private void ShowTreeProductMenu(int position, ProductTreeNode node, Android.Views.View view)
        {
            var product = node.Product;
            PopupMenu popupMenu = new PopupMenu(this, view);
            // Edit, duplicate and delete go through ModifyData. Assign, add-to-favorite and
            // add-to-project act directly on the product.
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.product_tree_menu_product_edit:
                        ModifyData(() => EditProductInfo(position, node));
                        break;

                    case Resource.Id.product_tree_menu_product_assign:
                        ShowAssignProductDialog(product);
                        break;
                    case Resource.Id.product_tree_menu_product_duplicate:
                        ModifyData(() => DuplicateProduct(node));
                        break;
                    //管理生產清單-我的最愛
                    case Resource.Id.product_tree_menu_product_add_favorite:
                        AddProductToFavorite(product);
                        break;
                    case Resource.Id.product_tree_menu_product_delete:
                        ModifyData(() => ConfirmToDeleteNode(node));
                        break;
                    case Resource.Id.product_tree_menu_product_add:
                        AddProductToProject(product);
                        break;

                }
            };
            popupMenu.Inflate(Resource.Menu.menu_product_tree_product);
            popupMenu.Show();
        }
        /// <summary>
        /// The conflict check runs first and reports the product's FepID in a dialog. Only when
        /// there is no conflict is the add attempted, and a false result shows a toast.
        /// </summary>
        private void AddProductToProject(IProduct product)
        {
            if (_fepModel.IsConflictWithProject(product))
            {
                var dialog = MessageDialogFragment.Create(
                    this,
                    GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_match_pattern_in_shape_conflict_with_project, product.FepID),
                    d => d.Dismiss(),
                    false,
                    null);
                dialog.Show(this.SupportFragmentManager, string.Empty);
                return;
            }

            if (!_fepModel.AddProductToProject(product))
            {
                NotificationHelper.ShowToast(Resource.String.message_add_product_to_project_failed);
            }
        }
        /// <summary>
        /// Opens the editor on the existing product and its folder path; on completion it refreshes
        /// only the row at the captured position.
        /// </summary>
        private void EditProductInfo(int position, ProductTreeNode node)
        {
            var productEditDialog = EditProductDialogFragment.Create(
                this,
                d =>
                {
                    _adapter.NotifyItemChanged(position);
                    d.Dismiss();
                },
                node.Product,
                node.GetFolderPath());
            productEditDialog.Show(this.SupportFragmentManager, string.Empty);
        }

        //管理生產清單-我的最愛
        private void AddProductToFavorite(IProduct product)
        {
            // Goes through AppContext.Default rather than the _faviriteProductManager field.
            AppContext.Default.AddToFavorite(product);
        }

        /// <summary>
        /// ProductUtils.DuplicateProduct returns null when the copy cannot be created, and the
        /// toast reports this as an existing product by FepID. On success the copy becomes a new
        /// sibling node inserted in sorted order under the same parent.
        /// </summary>
        private void DuplicateProduct(ProductTreeNode node)
        {
            var product = node.Product;
            var newProduct = ProductUtils.DuplicateProduct(this, _productDatabaseManager, product);
            if (newProduct == null)
            {
                NotificationHelper.ShowToast(string.Format(GetString(Resource.String.message_product_exists), product.FepID));
                return;
            }

            var newNode = new ProductTreeNode(node.Parent, _productDatabaseManager.CurrentProductDatabase) { Product = newProduct };
            AddNode(node.Parent, newNode);
        }
        private void ShowTreeFolderMenu(int position, ProductTreeNode node, Android.Views.View view)
        {
            PopupMenu popupMenu = new PopupMenu(this, view);
            // Each folder action is logged to Firebase Analytics before running. Rename pre-fills
            // the input with the current title.
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.product_tree_menu_folder_add_product:
                        FirebaseAnalyticsExtension.LogClickEvent(this, "product_tree_menu_add_product");
                        ModifyData(() => AddTreeProduct(node));
                        break;
                    case Resource.Id.product_tree_menu_folder_add_child:
                        FirebaseAnalyticsExtension.LogClickEvent(this, "product_tree_menu_add_folder");
                        ModifyData(() => InputFolderName(s_name =>
                        {
                            AddTreeFolder(node, s_name);
                        }));
                        break;
                    case Resource.Id.product_tree_menu_folder_rename:
                        FirebaseAnalyticsExtension.LogClickEvent(this, "product_tree_menu_rename");
                        ModifyData(() =>
                        {
                            InputFolderName(text =>
                            {
                                RenameFolder(node, text);
                            }, node.Title);
                        });
                        break;
                    case Resource.Id.product_tree_menu_folder_delete:
                        FirebaseAnalyticsExtension.LogClickEvent(this, "product_tree_menu_delete");
                        ModifyData(() => ConfirmToDeleteNode(node));
                        break;
                }
            };
            popupMenu.Inflate(Resource.Menu.menu_product_tree_folder);
            // Only root-level folders (IndentLevel 0) offer add product and add child, so this
            // menu never creates folders or products below the second level.
            if (node.IndentLevel != 0)
            {
                popupMenu.Menu.FindItem(Resource.Id.product_tree_menu_folder_add_product).SetVisible(false);
                popupMenu.Menu.FindItem(Resource.Id.product_tree_menu_folder_add_child).SetVisible(false);
            }
            popupMenu.Show();
        }
        /// <summary>
        /// An ordinally identical name is a no-op. The duplicate check is skipped when the new name
        /// differs from the current title only by case, so renaming "doors" to "Doors" goes through
        /// even though ContainsFolder may match.
        /// </summary>
        private void RenameFolder(ProductTreeNode node, string name)
        {
            if (string.Equals(name, node.Title, StringComparison.Ordinal))
            {
                return;
            }
            if (node.Parent.ContainsFolder(name) && !string.Equals(name, node.Title, StringComparison.OrdinalIgnoreCase))
            {
                var dialog = MessageDialogFragment.Create(
                    this,
                    GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_foler_all_ready_exists, name),
                    d => d.Dismiss(),
                    false,
                    null);
                dialog.Show(this.SupportFragmentManager, string.Empty);
                return;
            }

            var db = _productDatabaseManager.CurrentProductDatabase;
            var path = node.GetFolderPath();
            // Matches the folder itself or anything beneath it. With path "A\B" it matches "A\B"
            // and "A\B\C" but not "A\BC", because the descendant test requires the backslash.
            bool isInPath(string p) => string.Equals(p, path, StringComparison.OrdinalIgnoreCase) || p.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase);
            // ToArray takes a snapshot of the matching predefined paths before any of them is
            // renamed.
            var predefinedPaths = db.PredefinedPaths.Where(isInPath).ToArray();
            var products = db.Products.Where(p => isInPath(p.ProductPath));

            // The old path was captured above, so the title must change only afterwards;
            // GetFolderPath then yields the new path.
            node.Title = name;

            var newPath = node.GetFolderPath();
            foreach (var pPath in predefinedPaths)
            {
                // Keeps the suffix below the renamed folder. Old "A\B", new "A\X":
                // "A\B\C".Substring(3) is "\C", which gives "A\X\C".
                var targetPath = newPath + pPath.Substring(path.Length);
                db.RenamePath(pPath, targetPath);
            }

            foreach (var p in products)
            {
                // Products are re-homed with the same prefix swap; all changes are saved once
                // below.
                p.ProductPath = newPath + p.ProductPath.Substring(path.Length);
            }

            _productDatabaseManager.Save(db);

            int index = _adapter.Data.IndexOf(node);
            _adapter.NotifyItemChanged(index);
        }
        /// <summary>
        /// The message depends on whether the node is a folder or a product. Only the Yes button
        /// deletes, and No just closes the dialog.
        /// </summary>
        private void ConfirmToDeleteNode(ProductTreeNode node)
        {
            new Android.App.AlertDialog.Builder(this)
                .SetTitle(Resource.String.dialog_title_confirm_delete)
                .SetMessage(node.IsFolder ? Resource.String.message_delete_folder : Resource.String.message_delete_product)
                .SetPositiveButton(Resource.String.dialog_confirm_yes, delegate
                {
                    DeleteTreeNode(node);
                })
                .SetNegativeButton(Resource.String.dialog_confirm_no, delegate
                {
                })
                .Show();
        }
        protected void ShowAssignProductDialog(IProduct product)
        {
            new AssignShapeDialog(this, _fepModel, product).Show();
        }
        /// <summary>
        /// Dispatches on node type; folders remove their predefined paths and their products, while
        /// products remove only themselves and their favorite entry.
        /// </summary>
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
        private void DeleteTreeFolder(ProductTreeNode node)
        {
            bool isFolderContains(ProductTreeNode i) => node.IsFolder;
            bool isChildOfNode(ProductTreeNode i) => i.Parent == node;

            // The folders collected from the node's subtree, plus the node itself, each get
            // RemoveFolder. The database is saved once after the loop.
            var folders = node.ToList().Where(isFolderContains).ToList();
            folders.Add(node);
            var db = _productDatabaseManager.CurrentProductDatabase;
            foreach (var f in folders)
            {
                RemoveFolder(f.GetFolderPath(), db);
            }

            _productDatabaseManager.Save(db);

            // Direct children are dropped from the flat list first, so the node's index read
            // afterwards is its own row. The notified range starts there.
            foreach (var child in _adapter.Data.Where(isChildOfNode).ToArray())
            {
                _adapter.Data.Remove(child);
            }
            int index = _adapter.Data.IndexOf(node);
            _adapter.Data.Remove(node);
            node.RemoveFromParent();

            // Rows removed: the folder plus its children if it was expanded. An expanded folder
            // with 3 children at flat index 2 gives NotifyItemRangeRemoved(2, 4).
            int count = 1;
            if (node.Expanded)
            {
                count += node.Children.Count;
            }
            _adapter.NotifyItemRangeRemoved(index, count);
        }
        private void RemoveFolder(string path, IProductDatabase productDatabase)
        {
            // Products are matched only when their ProductPath equals the folder path exactly with
            // case-sensitive ==, so products in deeper subfolders are left to those folders' own
            // RemoveFolder calls.
            bool isEqual(IProduct p) => p.ProductPath == path;

            if (productDatabase.PredefinedPaths.Contains(path))
            {
                productDatabase.RemovePredefinedPath(path);
            }

            // ToArray snapshots the matches so RemoveProduct can change Products while the loop
            // runs.
            foreach (var p in productDatabase.Products.Where(isEqual).ToArray())
            {
                productDatabase.RemoveProduct(p, false);
            }
        }
        private void DeleteTreeProduct(ProductTreeNode node)
        {
            // The product is removed from the database first, then the node is detached from the
            // tree, and then the row is removed from the adapter.
            DeleteProduct(node.Product);

            node.RemoveFromParent();//刪掉節點

            _adapter.RemoveData(node);
        }
        private void DeleteProduct(IProduct product)
        {
            var db = _productDatabaseManager.CurrentProductDatabase;
            db.RemoveProduct(product, false);
            _productDatabaseManager.Save(db);
            // The favorite entry is keyed by FepID together with the selected catalog, so it is
            // dropped along with the product.
            _faviriteProductManager.Remove(product.FepID, _productDatabaseManager.SelectedCatalog);
        }
        /// <summary>
        /// The chooser closes itself before branching: Product opens the product editor for this
        /// node, and Folder asks for a name and then creates the folder under it.
        /// </summary>
        private void ShowAddNodeDialog(ProductTreeNode node)
        {
            var dialog = AddProductTreeNodeDialog.Create(
                this,
                (d, type) =>
                {
                    d.Dismiss();
                    switch (type)
                    {
                        case AddProductTreeNodeDialog.Type.Product:
                            AddTreeProduct(node);
                            break;

                        case AddProductTreeNodeDialog.Type.Folder:
                            InputFolderName(s =>
                            {
                                AddTreeFolder(node, s);
                            });
                            break;
                    }
                });

            dialog.Show(this.SupportFragmentManager, string.Empty);
        }
        /// <summary>
        /// defaultText pre-fills the input; rename passes the current title, while creation leaves
        /// it empty.
        /// </summary>
        private void InputFolderName(Action<string> doneAction, string defaultText = "")
        {
            this.ShowEditTextDialog(GetString(Resource.String.product_list_input_folder_name), doneAction, defaultText,  null);
        }
        private void AddTreeFolder(ProductTreeNode parentNode, string name)
        {
            // Blank or whitespace names are ignored silently.
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            // A root-level parent with an empty path yields just the name; otherwise the name is
            // joined with a backslash, so parent "Doors" and name "Fixed" give "Doors\Fixed".
            var path = string.IsNullOrEmpty(parentNode.GetFolderPath()) ? name : $"{parentNode.GetFolderPath()}{'\\'}{name}";

            var db = _productDatabaseManager.CurrentProductDatabase;
            // Duplicates are checked against both the in-memory children and the database's
            // predefined paths, and either hit shows the already-exists dialog.
            if (parentNode.ContainsFolder(name) ||
                db.PredefinedPaths.Contains(path))
            {
                var dialog = MessageDialogFragment.Create(
                    this,
                    GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_foler_all_ready_exists, name),
                    d => d.Dismiss(),
                    false,
                    null);
                dialog.Show(this.SupportFragmentManager, string.Empty);
                return;
            }

            // Only a successful AddPredefinedPath is saved and reflected in the tree; a false
            // result changes nothing and gives no feedback.
            if (db.AddPredefinedPath(path))
            {
                _productDatabaseManager.Save(db);

                var node = new ProductTreeNode(parentNode, db) { Title = name };

                AddNode(parentNode, node);
            }
        }
        private void AddTreeProduct(ProductTreeNode node)
        {
            // The path is captured now; when the editor completes, the node is found again from
            // RootNode by that path, and the new product is attached under the ParentNode that
            // FindNode reports.
            var productPath = node.GetFolderPath();
            var productEditDialog = EditProductDialogFragment.Create(
                this,
                 d =>
                 {
                     var nodeResult = ProductTreeHelper.FindNode(RootNode, productPath);

                     var newNode = new ProductTreeNode(nodeResult.ParentNode, _productDatabaseManager.CurrentProductDatabase);
                     // The editor's DataContext is the product just created, since this editor was
                     // opened with a null product.
                     newNode.Product = d.DataContext;
                     AddNode(nodeResult.ParentNode, newNode);

                     d.Dismiss();
                 },
                null,
                productPath);
            productEditDialog.Show(this.SupportFragmentManager, string.Empty);
        }
        /// <summary>
        /// Keeps siblings ordered by ProductNodeComparer and mirrors the insert into the adapter's
        /// flat Data list.
        /// </summary>
        private void AddNode(ProductTreeNode parentNode, ProductTreeNode node)
        {
            var productAndProductFolderComparer = new ProductNodeComparer();

            // Inserts before the first child that sorts after the new node, or appends when there
            // is none (-1). With children [A, C] and new node B, the index is 1.
            int index = parentNode.Children.FindIndex(n => productAndProductFolderComparer.Compare(n, node) > 0);
            if (index == -1)
            {
                index = parentNode.Children.Count;
            }

            parentNode.Children.Insert(index, node);

            // A root-level child's flat position counts every earlier sibling plus, for each
            // earlier expanded folder, all of its children, since expanded folders at the root
            // show their children directly beneath them. Example: siblings [expanded FolderA with
            // 3 children, Product1] and an insert at index 2 give dataIndex 1 + 3 + 1 = 5.
            int dataIndex = 0;
            if (parentNode == RootNode)
            {
                node.IndentLevel = 0;
                for (int i = 0; i < index; i++)
                {
                    dataIndex++;
                    if (parentNode.Children[i].IsFolder && parentNode.Children[i].Expanded)
                    {
                        dataIndex += parentNode.Children[i].Children.Count;
                    }
                }
            }
            else
            {
                // A non-root parent sits at parentIndex in the flat list, with its children right
                // after it, so child index 2 under a parent at flat index 4 gives dataIndex 7. New
                // nodes here get IndentLevel 1.
                int parentIndex = _adapter.Data.FindLastIndex(i => i == parentNode);
                dataIndex = index + parentIndex + 1;
                node.IndentLevel = 1;
            }

            // A collapsed parent gets the node only in its Children; no row is inserted until it
            // is expanded.
            if (parentNode.Expanded)
            {
                _adapter.Data.Insert(dataIndex, node);
                _adapter.NotifyItemInserted(dataIndex);
            }
        }
    }
}
