/*
 * Shows the folders and products of the current product database as a tree in a drag-capable list,
 * rooted at the folder path passed in the arguments. Tapping a folder pushes a new instance of
 * this fragment for that folder onto the parent fragment's child back stack, and tapping the title
 * pops it again. Row popup menus run add, rename, duplicate and delete actions, most of them
 * through ModifyData. Each change updates and saves the product database, then changes both the
 * tree nodes and the adapter's flat Data list, and sends the matching notify call. In that flat
 * list the visible children of an expanded folder come directly after the folder's row, and insert
 * and remove positions are worked out from that layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid;
using Gartatec.Droid.Widget;
using Gartatec.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Production;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.App.Products.Tree;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.App
{
    public class ProductTreeFragment : BaseProductsFragment
    {
        #region Constants and Fields

        /// <summary>
        /// Argument keys used by NewInstance to store the values that OnCreate reads back.
        /// </summary>
        private const string TITLE_KEY = "title";
        private const string FOLDER_PATH_KEY = "folder_path";
        
        private const int ADD_PRODUCT_REQUEST_CODE = 0;
        /// <summary>
        /// The only request code that OnActivityResult acts on.
        /// </summary>
        private const int EDIT_PRIDUCT_REQUEST_CODE = 1;

        private FavoriteProductManager _faviriteProductManager;

        private DragRecyclerView _dragRecyclerView;
        private ProductTreeRecyclerViewAdapter _adapter;
        private string _title;
        private string _folderPath;
        /// <summary>
        /// Row index that is refreshed when an activity returns a successful edit result.
        /// </summary>
        private int _editItemPosition;

        /// <summary>
        /// Half the side length, in pixels, of the square drag shadow, so the square is 60 dp wide.
        /// </summary>
        private int _productShadowSize;
        #endregion

        #region Public Methods

        /// <summary>
        /// Values are kept in the fragment's Arguments bundle, so the framework restores them when
        /// it recreates the fragment. OnCreate expects all three, which means the fragment must be
        /// created through this method.
        /// </summary>
        public static ProductTreeFragment NewInstance(string title, string projectId, string folderPath)
        {
            Bundle args = BaseProductsFragment.CreateArguments(projectId);
            args.PutString(TITLE_KEY, title);
            args.PutString(FOLDER_PATH_KEY, folderPath);

            return new ProductTreeFragment
            {
                Arguments = args,
            };
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Comes from the adapter, so it is only valid after InitTree has run in OnCreateView.
        /// </summary>
        private ProductTreeNode RootNode
        {
            get { return _adapter.RootNode; }
        }

        #endregion

        #region Override Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _faviriteProductManager = AppContext.Default.FavoriteProductManager;
            _title = Arguments.GetString(TITLE_KEY);
            _folderPath = Arguments.GetString(FOLDER_PATH_KEY);
            
            _productShadowSize = DeviceUtil.Dip2Px(Activity, 30);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_product_tree, container, false);
            _dragRecyclerView = view.FindViewById<DragRecyclerView>(Resource.Id.recyclerView);
            
            TextView titleTextView = view.FindViewById<TextView>(Resource.Id.titleView);
            titleTextView.Text = _title;
            // The title acts as a back button for moving up one folder level.
            titleTextView.Click += (s, e) => PopBackStack();

            _adapter = new ProductTreeRecyclerViewAdapter();
            _adapter.ItemClicked += (s, e) =>
                {
                    var node = _adapter.GetItem(e.Position);
                    // Taps on product rows do nothing here. Folder taps add a new fragment to the
                    // parent's child back stack in the productTreeFragment container, so
                    // navigation stays inside the parent fragment.
                    if (node.IsFolder)
                    {
                        var folderPath = node.GetFolderPath();
                        ProductTreeFragment fragment = ProductTreeFragment.NewInstance(node.Title, ProjectId, folderPath);
                        FragmentHelper.AddFragmentToBackStack(ParentFragment, fragment, Resource.Id.productTreeFragment);
                    }
                };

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

            // The adapter is given its root before it is attached to the list, so the first layout
            // already has rows.
            InitTree();
            _dragRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _dragRecyclerView.SetAdapter(_adapter);

            // These three callbacks let the list decide which rows can be dragged, what data a
            // drag carries and how its shadow is drawn.
            _dragRecyclerView.DragDataFunc = GetProductByPosition;
            _dragRecyclerView.CanPerformDragFunc = CanPerFormDrag;
            _dragRecyclerView.DrawDragShadowAction = DrawDragShadow;

            return view;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results other than OK are ignored, and among OK results only an edit refreshes a
            // row.
            if ((int)Result.Ok != resultCode)
            {
                return;
            }

            switch (requestCode)
            {
                case EDIT_PRIDUCT_REQUEST_CODE:
                    _adapter.NotifyItemChanged(_editItemPosition);
                    break;
                default:
                    return;
            }
        }

        public override void AddNewProduct()
        {
            ShowAddNodeDialog(RootNode);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns null for an empty list. Otherwise the position is passed to GetItem without a
        /// range check, and for a folder row the result is whatever that node's Product holds.
        /// </summary>
        private IProduct GetProductByPosition(int position)
        {
            if (_adapter.ItemCount == 0)
            {
                return null;
            }

            ProductTreeNode node = _adapter.GetItem(position);
            return node.Product;
        }

        private bool CanPerFormDrag(int position)
        {
            // A negative position, such as RecyclerView's NoPosition of -1 when no row is under
            // the touch, can never start a drag. Otherwise only leaf nodes can be dragged.
            if (position < 0)
            {
                return false;
            }

            return _adapter.GetItem(position).IsLeaf;
        }

        private void DrawDragShadow(Canvas canvas, PointF point, int position)
        {
            IProduct product = GetProductByPosition(position);
            if (null == product)
            {
                return;
            }

            // The shared Paint from the base class is reset to the default fill paint, then tinted
            // with the product's display colour at half alpha. The square reaches
            // _productShadowSize on each side of the touch point.
            Fep.Drawing.DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
            Paint.Color = product.DisplayColor.ToColor();
            Paint.Alpha = 128;

            canvas.DrawRect(point.X - _productShadowSize, point.Y - _productShadowSize, point.X + _productShadowSize, point.Y + _productShadowSize, Paint);
        }

        private void PopBackStack()
        {
            AndroidX.Fragment.App.FragmentManager fragmentManager = ParentFragment.ChildFragmentManager;
            // At the top folder the back stack is empty, so tapping the title has no effect.
            if (fragmentManager.BackStackEntryCount > 0)
            {
                fragmentManager.PopBackStack();
            }
        }
        private void ShowTreeProductMenu(int position, ProductTreeNode node, View view)
        {
            IProduct product = node.Product;
            PopupMenu popupMenu = new PopupMenu(Activity, view);
            // Actions that change data are wrapped in ModifyData. Edit, favourite and
            // add-to-project run directly. The calculate and quotation items are handled but do
            // nothing.
            popupMenu.MenuItemClick += (s, e) =>
                {
                    switch (e.Item.ItemId)
                    {
                        case Resource.Id.menuEditInfo:
                            ModifyData(() => EditProductInfo(position, node));
                            break;
                        case Resource.Id.menuEdit:
                            ShowAssignProductDialog(product);
                            break;
                        case Resource.Id.menuProperties:
                            ModifyData(() => DuplicateProduct(node));
                            break;
                        case Resource.Id.menuAddFavorite:
                            AddProductToFavorite(product);
                            break;
                        case Resource.Id.menuDelete:
                            ModifyData(() => ConfirmToDeleteNode(node));
                            break;
                        case Resource.Id.menuAddToProject:
                            AddProductToProject(product);
                            break;
                        case Resource.Id.menuCalculate:
                        case Resource.Id.menuShowQuotation:
                            break;
                        default:
                            return;
                    }
                };

            popupMenu.Inflate(Resource.Menu.menu_product);
            popupMenu.Show();
        }

        private void ShowTreeFolderMenu(int position, ProductTreeNode node, View view)
        {
            PopupMenu popupMenu = new PopupMenu(Activity, view);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.menuAddProduct:
                        ModifyData(() => AddTreeProduct(node));
                        break;
                    case Resource.Id.menuAddFolder:
                        ModifyData(() => InputFolderName(text => AddTreeFolder(node, text)));
                        break;
                    case Resource.Id.menuRename:
                        ModifyData(() => InputFolderName(text => RenameFolder(node, text), node.Title));
                        break;
                    case Resource.Id.menuDelete:
                        ModifyData(() => ConfirmToDeleteNode(node));
                        break;
                    default:
                        return;
                }
            };

            popupMenu.Inflate(Resource.Menu.menu_tree_folder);
            // Add product and add folder are only shown for top-level folders (IndentLevel 0).
            // Because AddNode gives any node under a non-root parent IndentLevel 1, folders can
            // only be nested one level below the root folders.
            bool isRootFolder = 0 == node.IndentLevel;
            popupMenu.Menu.FindItem(Resource.Id.menuAddProduct).SetVisible(isRootFolder);
            popupMenu.Menu.FindItem(Resource.Id.menuAddFolder).SetVisible(isRootFolder);
            popupMenu.Show();
        }

        private void RenameFolder(ProductTreeNode node, string name)
        {
            // Renaming to exactly the same title does nothing.
            if (string.Equals(name, node.Title, StringComparison.Ordinal))
            {
                return;
            }

            // The clash check skips names that differ from the current title only in case, so
            // "Doors" can be renamed to "doors" even though the parent already holds this folder.
            if (node.Parent.ContainsFolder(name) && !string.Equals(name, node.Title, StringComparison.OrdinalIgnoreCase))
            {
                string title = GetString(Resource.String.common_warning);
                string message = GetString(Resource.String.common_folder_exists, name);
                MessageDialogFragment dialog = MessageDialogFragment.Create(this, title, message, d => d.Dismiss(), false);
                dialog.Show(ChildFragmentManager, string.Empty);
                return;
            }


            // Matching paths and products are collected before the title changes, because
            // GetFolderPath is built from the title. Adding the "\" to the prefix stops "A\B" from
            // also matching "A\BC".
            var productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            string folderPath = node.GetFolderPath();
            var paths = productDatabase.PredefinedPaths.Where(p => string.Equals(p, folderPath, StringComparison.OrdinalIgnoreCase) || p.StartsWith(folderPath + "\\", StringComparison.OrdinalIgnoreCase)).ToArray();
            var products = productDatabase.Products.Where(p => string.Equals(p.ProductPath, folderPath, StringComparison.OrdinalIgnoreCase) || p.ProductPath.StartsWith(folderPath + "\\", StringComparison.OrdinalIgnoreCase));

            node.Title = name;
            string newFolderPath = node.GetFolderPath();
            foreach (var path in paths)
            {
                // Only the renamed prefix is replaced and the rest of the path is kept. Renaming
                // folder "A\B" to "C" turns "A\B\X" into "A\C\X".
                string newPath = newFolderPath + path.Substring(folderPath.Length);
                productDatabase.RenamePath(path, newPath);
            }
            foreach (var product in products)
            {
                product.ProductPath = newFolderPath + product.ProductPath.Substring(folderPath.Length);
            }

            ProductDatabaseManager.Save(productDatabase);
            int position = _adapter.Data.IndexOf(node);
            _adapter.NotifyItemChanged(position);
        }

        private void ShowAddNodeDialog(ProductTreeNode node)
        {
            // Lets the user choose whether to add a product or a folder under the given node.
            // AddNewProduct uses this with the root node.
            AddProductTreeNodeDialog dialog = AddProductTreeNodeDialog.Create(this, (d, type) =>
                {
                    d.Dismiss();
                    switch (type)
                    {
                        case AddProductTreeNodeDialog.Type.Product:
                            AddTreeProduct(node);
                            break;
                        case AddProductTreeNodeDialog.Type.Folder:
                            InputFolderName(s => AddTreeFolder(node, s));
                            break;
                        default:
                            break;
                    }
                });


            dialog.Show(ChildFragmentManager, string.Empty);
        }

        private void AddTreeProduct(ProductTreeNode node)
        {
            FragmentActivity activity = this.Activity;
            EditProductDialogFragment dialog = EditProductDialogFragment.Create(activity, d =>
                {
                    // The new product's saved path has the root title's length cut from its start,
                    // which assumes the path begins with the root title. The rest is used to find
                    // the parent node, so the node is placed by the path the user saved rather
                    // than by the folder whose menu was used.
                    string productRelativePath = d.DataContext.ProductPath.Substring(RootNode.Title.Length);
                    var result = ProductTreeHelper.FindNode(RootNode, productRelativePath);
                    var newProductNode = new ProductTreeNode(result.ParentNode, ProductDatabaseManager.CurrentProductDatabase) { Product = d.DataContext };
                    AddNode(result.ParentNode, newProductNode);
                    d.Dismiss();
                }, productPath:node.GetFolderPath());

            dialog.Show(Activity.SupportFragmentManager, string.Empty);
        }

        private void AddTreeFolder(ProductTreeNode parentNode, string name)
        {
            // Blank or whitespace-only names are ignored without any message.
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            // Under a parent with an empty path, the new path is the name alone. Otherwise it is
            // joined with a backslash, so parent "Doors" and name "Steel" give "Doors\Steel".
            string newFolderPath = string.IsNullOrEmpty(parentNode.GetFolderPath()) ? name : string.Format("{0}{1}{2}", parentNode.GetFolderPath(), '\\', name);
            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            if (parentNode.ContainsFolder(name) || productDatabase.PredefinedPaths.Contains(newFolderPath))
            {
                string title = GetString(Resource.String.common_warning);
                string message = GetString(Resource.String.common_folder_exists, name);
                MessageDialogFragment dialog = MessageDialogFragment.Create(this, title, message, d => d.Dismiss(), false);
                dialog.Show(ChildFragmentManager, string.Empty);
                return;
            }

            // The database is only saved and the node only added when the database accepts the new
            // path.
            if (productDatabase.AddPredefinedPath(newFolderPath))
            {
                ProductDatabaseManager.Save(productDatabase);
                var newFolderNode = new ProductTreeNode(parentNode, productDatabase) { Title = name };
                AddNode(parentNode, newFolderNode);
            }
        }

        private void InputFolderName(Action<string> doneAction, string defaultText = "")
        {
            // defaultText is empty when creating a folder and holds the current title when
            // renaming.
            NotificationHelper.ShowEditTextDialog(Activity, GetString(Resource.String.product_new_folder_name), doneAction, defaultText);
        }
        
        private void EditProductInfo(int position, ProductTreeNode node)
        {
            // The row position is the one captured when the menu was opened, and the row is
            // refreshed in place once the dialog saves.
            EditProductDialogFragment dialog = EditProductDialogFragment.Create(Activity, d =>
                {
                    _adapter.NotifyItemChanged(position);
                    d.Dismiss();
                }, node.Product, node.GetFolderPath());

            dialog.Show(Activity.SupportFragmentManager, string.Empty);
        }

        private void DuplicateProduct(ProductTreeNode node)
        {
            IProduct product = node.Product;
            var returnProduct = Utilities.ProductUtils.DuplicateProduct(Activity, ProductDatabaseManager, product);
            // A null result means the duplicate could not be made, and the toast reports the
            // original product's id.
            if (null == returnProduct)
            {
                NotificationHelper.ShowToast(string.Format(GetString(Resource.String.product_dialog_product_id_error), product.FepID));
                return;
            }

            // The copy becomes a sibling of the original, and AddNode puts it in sorted position.
            var newNode = new ProductTreeNode(node.Parent, ProductDatabaseManager.CurrentProductDatabase) { Product = returnProduct };
            AddNode(node.Parent, newNode);
        }

        private void AddProductToFavorite(IProduct product)
        {
            AppContext.Default.AddToFavorite(product);
        }

        private void ConfirmToDeleteNode(ProductTreeNode node)
        {
            int messageId = node.IsFolder ? Resource.String.product_folder_delete_message : Resource.String.product_delete_this_product;
            // The message depends on whether a folder or a product is being deleted, and choosing
            // No does nothing.
            new AlertDialog.Builder(Activity)
                .SetTitle(Resource.String.common_ok).SetMessage(messageId)
                .SetPositiveButton(Resource.String.common_yes, (a, b) => DeleteTreeNode(node))
                .SetNegativeButton(Resource.String.common_no, (a, b) => { }).Show();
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

        private void DeleteTreeFolder(ProductTreeNode node)
        {
            // The folder itself is added to the list, so its own path and the products stored
            // directly in it are removed as well. The database is saved once, after all paths are
            // removed.
            List<ProductTreeNode> nodes = node.ToList().Where(i => node.IsFolder).ToList();
            nodes.Add(node);
            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            foreach (var folderNode in nodes)
            {
                RemoveFolder(folderNode.GetFolderPath(), productDatabase);
            }
            ProductDatabaseManager.Save(productDatabase);

            // Child rows come after the folder row, so removing them first leaves the folder's
            // index unchanged. That index is then the start of the removed range.
            var currentNodes = _adapter.Data.Where(i => i.Parent == node).ToArray();
            foreach (var item in currentNodes)
            {
                _adapter.Data.Remove(item);
            }

            int position = _adapter.Data.IndexOf(node);
            _adapter.Data.Remove(node);
            node.RemoveFromParent();

            // The removed range is the folder row plus, when the folder was expanded, one row for
            // each child, matching the rows taken out of Data above.
            int itemCount = 1;
            if (node.Expanded)
            {
                itemCount += node.Children.Count;
            }

            _adapter.NotifyItemRangeRemoved(position, itemCount);
        }

        private void RemoveFolder(string path, IProductDatabase productDatabase)
        {
            // The path is removed from the predefined paths if it is there. Products are only
            // removed when their path matches the folder path exactly and case-sensitively, and
            // the list is copied with ToArray first so the collection is not changed while it is
            // being enumerated.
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
            // The product is removed from the database, the database is saved and the product is
            // dropped from favourites for the selected catalog, all before the node is detached
            // and its row removed.
            DeleteProduct(node.Product);

            node.RemoveFromParent();
            _adapter.RemoveData(node);
        }

        private void DeleteProduct(IProduct product)
        {
            IProductDatabase productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            productDatabase.RemoveProduct(product, false);
            ProductDatabaseManager.Save(productDatabase);

            _faviriteProductManager.Remove(product.FepID, ProductDatabaseManager.SelectedCatalog);
        }

        private void AddNode(ProductTreeNode parentNode, ProductTreeNode node)
        {
            ProductNodeComparer comparer = new ProductNodeComparer();
            // Inserts before the first child that sorts after the new node, so the children stay
            // ordered by ProductNodeComparer. When no child sorts after it, the node goes at the
            // end.
            int index = parentNode.Children.FindIndex(n => comparer.Compare(n, node) > 0);
            if (-1 == index)
            {
                index = parentNode.Children.Count;
            }

            parentNode.Children.Insert(index, node);

            // The flat row position must be worked out by hand. At root level each earlier sibling
            // takes one row, plus its children's rows if it is an expanded folder. With a product,
            // then an expanded folder of 3, then the new node, the position is 1 + 1 + 3 = 5.
            int position = 0;
            if (parentNode == RootNode)
            {
                node.IndentLevel = 0;
                for (int i = 0; i < index; i++)
                {
                    position++;
                    if (parentNode.Children[i].IsFolder && parentNode.Children[i].Expanded)
                    {
                        position += parentNode.Children[i].Children.Count;
                    }
                }
            }
            else
            {
                // Under a non-root parent, the children's rows follow the parent's row directly,
                // so the row is the parent's row plus 1 plus the child index. A parent at row 4
                // and child index 2 give row 7.
                int parentNodeIndex = _adapter.Data.FindLastIndex(i => i == parentNode);
                position = index + parentNodeIndex + 1;
                node.IndentLevel = 1;
            }
            
            // When the parent is collapsed, only the tree changes, and the row appears once the
            // folder is expanded.
            if (parentNode.Expanded)
            {
                
                _adapter.Data.Insert(position, node);
                _adapter.NotifyItemInserted(position);
            }
        }

        private void InitTree()
        {
            // Builds the tree from the current database, limited to this fragment's folder path.
            var root = ProductTreeHelper.GetProductTree(ProductDatabaseManager.CurrentProductDatabase, _folderPath);
            _adapter.RootNode = root;
        }

        /// <summary>
        /// Called with a menu item id; any id other than expand or collapse is ignored.
        /// </summary>
        public void ExpandOrCollaspeAll(int itemId)
        {
            switch (itemId)
            {
                case Resource.Id.menuCollpase:
                    _adapter.CollaspeAll();
                    break;
                case Resource.Id.menuExpand:
                    _adapter.ExpandAll();
                    break;
            }
        }
        #endregion
    }
}
