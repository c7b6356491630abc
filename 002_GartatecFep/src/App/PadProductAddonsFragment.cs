/*
 * Lists the add-on products of the current product database, filtered by search text and sorted by
 * type and id, and lets the user edit, delete or add them. OnCreate subscribes to the database
 * manager's change event and builds the adapter. OnCreateView inflates the layout and wires up the
 * recycler view and the search view. A new query text, a database change, a closed edit dialog or
 * a successful activity result each reload the whole list through LoadAddonProducts. Taps on items
 * and item menus, and lifting a finger over the list, clear the search field's focus.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Fragment.App;
using System.Linq;
using static Gartatec.Droid.Widget.LabelDecoration;
using Gartatec.Fep.Views;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App.Products;
using Gartatec.Production;
using Gartatec.Droid.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.App.Products.Widges;

namespace Gartatec.Fep.App
{
    public class PadProductAddonsFragment : BaseProductsFragment, IDecorationCallback, View.IOnTouchListener
    {
        /// <summary>
        /// An empty string means no filter, so every add-on is listed.
        /// </summary>
        private string _searchText = string.Empty;
        private DragRecyclerView _recyclerView;
        private ProductsRecyclerViewAdapter _adapter;
        private DividerItemDecoration _labelDecoration;
        private SearchView _searchView;
        private int _productShadowSize;

        public static PadProductAddonsFragment NewInstance(string projectId)
        {
            return new PadProductAddonsFragment { Arguments = CreateArguments(projectId) };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this._productShadowSize = Gartatec.Droid.Utils.DeviceUtil.Dip2Px((Context)this.Activity, 30f);

            // Detached again in OnDestroy, since the database manager is not owned by this
            // fragment.
            ProductDatabaseManager.CurrentProductDatabaseChanged += this.CurrentProductDatabaseChanged;

            this._adapter = new ProductsRecyclerViewAdapter
            {
                MenuEnableFunc = (i => true),
                Data = LoadAddonProducts()
            };

            this._adapter.ItemClicked += (s, e) =>
            {
                this.ClearSearchFocus();
            };
            this._adapter.ItemMenuClicked += (s, e) =>
            {
                this.ClearSearchFocus();
                ProductInfoClicked(e.Position, e.View);
            };
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ProductDatabaseManager.CurrentProductDatabaseChanged -= this.CurrentProductDatabaseChanged;
        }

        private void CurrentProductDatabaseChanged(object s, EventArgs e)
        {
            this.RefreshData();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.product_addons_fragment, null);
            InitView(view);

            return view;
        }

        private void InitView(View view)
        {
            this._labelDecoration = new DividerItemDecoration(Activity, AndroidX.RecyclerView.Widget.DividerItemDecoration.Vertical);
            _recyclerView = view.FindViewById<DragRecyclerView>(Resource.Id.recyclerview);
            this._recyclerView.AddItemDecoration(_labelDecoration);
            this._recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            this._recyclerView.DragDataFunc = new Func<int, object>(this.GetProductByPosition);
            this._recyclerView.CanPerformDragFunc = new Func<int, bool>(this.CanPerFormDrag);
            this._recyclerView.DrawDragShadowAction = new Action<Canvas, PointF, int>(this.DrawDragShadow);
            this._recyclerView.SetAdapter((RecyclerView.Adapter)this._adapter);
            // OnTouch always returns false, so the recycler view still handles scrolling and
            // dragging after this listener runs.
            this._recyclerView.SetOnTouchListener(this);

            this._searchView = view.FindViewById<Android.Widget.SearchView>(Resource.Id.search_view);
            this._searchView.QueryTextChange += (s, e) =>
            {
                // Every keystroke stores the text and reloads from the database, so the list
                // filters as the user types.
                this._searchText = e.NewText;
                this.RefreshData();
            };

            this._searchView.QueryTextSubmit += (s, e) =>
            {
                // Filtering has already happened on text change, so a submit only clears focus.
                this._searchView.ClearFocus();
            };
        }

        protected void ProductInfoClicked(int position, View view)
        {
            IProduct product = _adapter.GetItem(position);

            PopupMenu popupMenu = new PopupMenu(Activity, view);
            // The menu is bound to the product captured at click time.
            this.AddonItemMenu(product, popupMenu);
        }

        /// <summary>
        /// Shows a toast and returns null when there is no current database. Otherwise it keeps
        /// add-ons whose title contains the search text, compared in the current culture ignoring
        /// case, and sorts them with ProductsSort.
        /// </summary>
        private List<IProduct> LoadAddonProducts()
        {
            var database = this.ProductDatabaseManager.CurrentProductDatabase;
            if (database == null)
            {
                NotificationHelper.ShowToast(Resource.String.please_creat_database);
                return null;
            }

            List<IProduct> products = null;

            if (!String.IsNullOrEmpty(this._searchText))
            {
                products = database.Products.Where(p => p.IsAddon && p.GetProductTitle().ComparisonContains(this._searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
            }
            else
            {
                products = database.Products.Where(p => p.IsAddon).ToList();
            }

            products.Sort(this.ProductsSort);

            return products;
        }

        /// <summary>
        /// Orders by ProdType first, then by FepID ignoring case and ordinally. For example, with
        /// equal types "a10" comes before "B2", since 'A' &lt; 'B' after case folding, and "A10"
        /// comes before "A2", since '1' &lt; '2'.
        /// </summary>
        private int ProductsSort(IProduct productA, IProduct productB)
        {
            int compare = productA.ProdTypeExt.ProdType.CompareTo(productB.ProdTypeExt.ProdType);

            if (compare == 0)
            {
                compare = String.Compare(productA.FepID, productB.FepID, StringComparison.OrdinalIgnoreCase);
            }

            return compare;
        }

        private void EditProduct(IProduct product)
        {
            ShowEditProductDialog(product);
        }

        /// <summary>
        /// AddNewProduct calls this with no product, and EditProduct passes the chosen one. When
        /// the dialog calls back, the list is reloaded before the dialog is dismissed.
        /// </summary>
        private void ShowEditProductDialog(IProduct product = null)
        {
            var editDialog = EditAddonProductDialogFragment.Create(Activity, (d) =>
             {
                 this.RefreshData();
                 d.Dismiss();
             }, product);

            editDialog.Show(Activity.SupportFragmentManager, string.Empty);
        }

        private void ConfirmToDeleteAddonProduct(IProduct product)
        {
            // Deletion waits for the positive button, and the negative button only closes the
            // dialog.
            new AlertDialog.Builder(Activity)
                .SetTitle(Resource.String.technic_denglu_correction)
                .SetMessage(Resource.String.is_confirm_delete_this_product)
                .SetPositiveButton(Resource.String.main_Ok, (a, b) =>
                {
                    DeleteAddonProduct(product);
                })
                .SetNegativeButton(Resource.String.main_cancel, (a, b) => { })
                .Show();
        }

        private void AddonItemMenu(IProduct product, PopupMenu popupMenu)
        {
            popupMenu.Inflate(Resource.Menu.addon_popup_menu);
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.del:
                        // Both menu actions are passed as callbacks to the inherited ModifyData
                        // instead of being run directly.
                        this.ModifyData(() =>
                        {
                            ConfirmToDeleteAddonProduct(product);
                        });
                        break;
                    case Resource.Id.edit:
                        this.ModifyData(() =>
                        {
                            this.EditProduct(product);
                        });
                        break;
                }
            };
            popupMenu.Show();
        }

        private void DeleteAddonProduct(IProduct product)
        {
            var productDatabse = this.ProductDatabaseManager.CurrentProductDatabase;
            // The product is removed from the database and the database is saved before the list
            // is touched.
            productDatabse.RemoveProduct(product, true);
            this.ProductDatabaseManager.Save(productDatabse);

            // Only this product is taken out of the adapter, with no reload. Setting the same
            // adapter again makes the recycler view rebind all its rows.
            this._adapter.RemoveData(product);
            this._recyclerView.SetAdapter(this._adapter);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results leave the list unchanged.
            if (resultCode != (int)Result.Ok)
            {
                return;
            }

            this._adapter.Data = LoadAddonProducts();
            this._adapter.NotifyDataSetChanged();
        }

        private void DrawDragShadow(Canvas canvas, PointF point, int position)
        {
            var product = GetProductByPosition(position);
            if (product == null)
            {
                return;
            }

            DrawerManager.DrawScheme.SetDefaultFillPaint(this.Paint);

            Paint.Color = product.DisplayColor.ToColor();
            Paint.Alpha = 128;

            canvas.DrawRect(
                point.X - _productShadowSize, point.Y - _productShadowSize,
               point.X + _productShadowSize, point.Y + _productShadowSize,
               Paint);
        }

        private bool CanPerFormDrag(int position)
        {
            // Every row can be dragged.
            return true;
        }

        private IProduct GetProductByPosition(int position)
        {
            return _adapter.GetItem(position);
        }

        public string GetGroupLabel(int position)
        {
            return string.Empty;
        }

        public override void AddNewProduct()
        {
            this.ShowEditProductDialog();
        }

        public override void RefreshData()
        {
            // RefreshData can be called by event handlers and by callers outside this class, so it
            // does nothing until the manager and the adapter both exist.
            if (this.ProductDatabaseManager != null && this._adapter != null)
            {
                this._adapter.Data = LoadAddonProducts();
                this._adapter.NotifyDataSetChanged();
            }
        }

        private void ClearSearchFocus()
        {
            this._searchView?.ClearFocus();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Runs only when the finger lifts over the list, so taps and the ends of scrolls both
            // clear the search field's focus.
            if (v != null && v is RecyclerView && e.Action == MotionEventActions.Up)
            {
                this.ClearSearchFocus();
            }

            return false;
        }
    }
}
