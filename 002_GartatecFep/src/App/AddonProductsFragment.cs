/*
 * Shows the add-on products of the current product database in a searchable, sorted list and lets
 * the user add, edit or delete them. The adapter is built and filled in OnCreate and bound to the
 * RecyclerView once the view is inflated. Search text changes, database-change events and a closed
 * edit dialog each reload the list through RefreshData. Row menu edits and deletes run through
 * ModifyData from the base class. A delete saves the database and then drops only that row instead
 * of reloading. Touches on the list, item clicks and search submits clear the search field's
 * focus.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.App;
using Gartatec.Droid.Views;

namespace Gartatec.Fep.App
{
    public class AddonProductsFragment : BaseProductsFragment, View.IOnTouchListener
    {
        private ProductsRecyclerViewAdapter _adapter;
        private SearchView _searchView;
        /// <summary>
        /// Empty means no title filter. It is replaced on every query change and read by
        /// LoadProducts on each reload.
        /// </summary>
        private string _searchText = string.Empty;

        public static AddonProductsFragment NewInstance(string projectId)
        {
            return new AddonProductsFragment()
            {
                Arguments = CreateArguments(projectId),
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;

            // The matching unsubscribe in OnDestroy stops the manager from calling RefreshData on
            // a destroyed fragment.
            ProductDatabaseManager.CurrentProductDatabaseChanged += CurrentProductDatabaseChanged;

            // The adapter is created and filled here, before any view exists, so RefreshData can
            // always reach it; InitView only attaches it to the list.
            InitAdapter();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ProductDatabaseManager.CurrentProductDatabaseChanged -= CurrentProductDatabaseChanged;
        }

        private void CurrentProductDatabaseChanged(object s, EventArgs e)
        {
            RefreshData();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.AddonProductsFragment, null);
            InitView(view);
            return view;
        }

        private void InitAdapter()
        {
            _adapter = new ProductsRecyclerViewAdapter
            {
                MenuEnableFunc = i => true
            };
            _adapter.ItemClicked += (s, e) =>
            {
                ClearSearchFocus();
            };

            _adapter.ItemMenuClicked += (s, e) =>
            {
                this.LogClickEvent("product_list_menu");
                // The row position from the event is mapped back to its product through the
                // adapter, so the menu acts on the filtered, sorted item the user saw.
                ItemMenuClick(s as View, GetItem(e.Position));
                ClearSearchFocus();
            };

            // This can be null when no product database is loaded, because LoadProducts then
            // returns null.
            _adapter.Data = LoadData();
        }

        protected virtual void InitView(View view)
        {
            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.addonProducts);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.AddItemDecoration(GetItemDecoration());
            recyclerView.SetAdapter(_adapter);
            // The listener only clears search focus and returns false, so scrolling and clicks
            // still reach the list.
            recyclerView.SetOnTouchListener(this);

            var btnNew = view.FindViewById<AddActionButton>(Resource.Id.btnNew);
            btnNew.Click += (a, b) =>
            {
                ModifyData(AddNewProduct);
            };

            _searchView = view.FindViewById<SearchView>(Resource.Id.addon_search_view);
            _searchView.QueryTextChange += (s, e) =>
            {
                // Each keystroke refilters and resorts the whole database, not just the rows
                // already shown.
                _searchText = e.NewText;
                RefreshData();
            };
            _searchView.QueryTextSubmit += (s, e) =>
            {
                ClearSearchFocus();
            };
        }

        public override void AddNewProduct()
        {
            var productCollection = ProductDatabaseManager.CurrentProductDatabase;
            // With no database loaded, an error dialog opens instead of the edit dialog, since
            // there would be nothing to add the product to.
            if (productCollection == null)
            {
                var title = GetString(Resource.String.message_failed);
                var message = GetString(Resource.String.no_correct_productCollection_file);
                MessageDialogFragment
                    .Create(this, title, message, d => d.Dismiss(), false)
                    .Show(ChildFragmentManager, string.Empty);
                return;
            }

            ShowEditProductDialog();
        }

        protected virtual RecyclerView.ItemDecoration GetItemDecoration()
        {
            return new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);
        }

        /// <summary>
        /// Overridable hook; the base version filters and sorts the add-on products.
        /// </summary>
        protected virtual List<IProduct> LoadData()
        {
            return LoadProducts();
        }

        private List<IProduct> LoadProducts()
        {
            var productDataBase = ProductDatabaseManager.CurrentProductDatabase;
            if (productDataBase == null)
            {
                // The toast is the user's only feedback here; the null result goes straight to the
                // adapter.
                NotificationHelper.ShowToast(Resource.String.no_correct_productCollection_file);
                return null;
            }

            List<IProduct> innerData;
            // A non-empty search keeps add-ons whose title contains the text, ignoring case under
            // the current culture; otherwise every add-on is kept.
            if (!string.IsNullOrEmpty(_searchText))
            {
                innerData = productDataBase.Products.Where(p => p.IsAddon && p.GetProductTitle().ComparisonContains(_searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
            }
            else
            {
                innerData = productDataBase.Products.Where(p => p.IsAddon).ToList();
            }

            innerData.Sort(ProductsSort);
            return innerData;
        }

        /// <summary>
        /// Orders by ProdType first, then by FepID with ordinal case-insensitive comparison. For
        /// example, two products of the same type with FepIDs "b2" and "A1" end up as "A1", "b2".
        /// </summary>
        private int ProductsSort(IProduct productA, IProduct productB)
        {
            var result = productA.ProdTypeExt.ProdType.CompareTo(productB.ProdTypeExt.ProdType);
            if (result == 0)
            {
                result = string.Compare(productA.FepID, productB.FepID, StringComparison.OrdinalIgnoreCase);
            }
            return result;
        }

        private void ItemMenuClick(View view, IProduct product)
        {
            var menu = new PopupMenu(Activity, view);
            menu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.action_delete:
                        this.LogClickEvent("product_list_menu_delete");
                        // The product is captured when the menu opens, so the action applies to
                        // that product even if the list reloads before an item is picked.
                        ModifyData(() => ConfirmToDeleteProduct(product));
                        break;
                    case Resource.Id.action_edit:
                        this.LogClickEvent("product_list_menu_edit");
                        ModifyData(() => EditProduct(product));
                        break;
                }
            };
            menu.Inflate(Resource.Menu.menu_swipe);
            menu.Show();
        }

        private void EditProduct(IProduct product)
        {
            ShowEditProductDialog(product);
        }

        /// <summary>
        /// A null product makes the dialog create a new add-on. Its callback reloads the list
        /// before dismissing, so new or edited products appear in order under the current search.
        /// </summary>
        private void ShowEditProductDialog(IProduct product = null)
        {
            EditAddonProductDialogFragment
                .Create(Activity, d =>
                {
                    RefreshData();
                    d.Dismiss();
                }, product)
                .Show(Activity.SupportFragmentManager, string.Empty);
        }

        private void ConfirmToDeleteProduct(IProduct product)
        {
            var title = GetString(Resource.String.action_multi_confirm_delete_title);
            var message = GetString(Resource.String.action_multi_confirm_delete_message);
            MessageDialogFragment
                .Create(this, title, message, d =>
                {
                    FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.DeleteProduct);
                    // Runs only when the user confirms; the dialog's final true argument differs
                    // from the error dialog in AddNewProduct.
                    DeleteProduct(product);
                    d.Dismiss();
                }, true)
                .Show(ChildFragmentManager, string.Empty);
        }

        private void DeleteProduct(IProduct product)
        {
            var db = ProductDatabaseManager.CurrentProductDatabase;
            // The product is removed from the database and the whole database is saved. Then only
            // that row leaves the adapter, and the list keeps its current order and filter without
            // reloading.
            db.RemoveProduct(product, true);
            ProductDatabaseManager.Save(db);

            RemoveData(product);
            NotifyDataSetChanged();
        }

        public override void RefreshData()
        {
            // Reloads from the database with the current search text and sort, then redraws all
            // rows.
            _adapter.Data = LoadData();
            NotifyDataSetChanged();
        }

        protected void NotifyDataSetChanged()
        {
            _adapter.NotifyDataSetChanged();
        }

        protected void RemoveData(IProduct product)
        {
            _adapter.RemoveData(product);
        }

        protected IProduct GetItem(int position)
        {
            return _adapter.GetItem(position);
        }

        private void ClearSearchFocus()
        {
            _searchView?.ClearFocus();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only a finger lift over the list clears focus, so the keyboard closes after a tap or
            // scroll ends, not while it is in progress.
            if (v != null && v is RecyclerView && e.Action == MotionEventActions.Up)
            {
                ClearSearchFocus();
            }

            return false;
        }
    }
}
