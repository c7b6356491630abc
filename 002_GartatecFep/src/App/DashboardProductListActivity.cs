/*
 * Hosts the project's product list and handles adding products, editing them, replacing them,
 * deleting them, and expanding or collapsing all rows. InitParameters creates the view model and
 * the list adapter and connects the adapter's menu and fold events back to the view model.
 * OnCreate observes the view model's load signal to push either layers or products into the
 * adapter. Product actions start other screens with request codes. On their OK results,
 * OnActivityResult applies a replacement, adds catalog picks or reloads, and marks this screen's
 * own result OK so its caller can see that something changed.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Orientation and screen size changes are handled by this activity itself, so rotating the
    /// device does not recreate it or reload its list.
    /// </summary>
    [Activity(Label = "DashboardProductListActivity", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class DashboardProductListActivity : BaseActivity
    {

        private const string PROJECT_ID_KEYD = "project_id_key";
        private const int EDIT_PRODUCT_REQUEST_CODE = 1;
        private const int REPLACE_PRODUCT_REQUEST_CODE = 2;
        private const int ADD_FROM_CATALOG_CODE = 3;
        private const int ADD_FROM_SCRATCH_CODE = 4;

        private DashboardProductViewModel _viewModel;
        private DashboardProductAdapter _adapter;
        private IProduct _tempProduct;
        private IMenuItem _expandMenu;

        public static Intent CreateIntent(Context context, string projectId)
        {
            return new Intent(context, typeof(DashboardProductListActivity)).PutExtra(PROJECT_ID_KEYD, projectId);
        }

        #region " Override "

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dashboard_product_list_activity);
            InitView();
            // The observers are registered before ReloadData so that the load signal it triggers
            // reaches LoadData.
            _viewModel.DataLoaded.Observe(this, new CustomObserver((value) => LoadData()));
            _viewModel.IsAllExpand.Observe(this, new CustomObserver<Java.Lang.Boolean>((value) =>
            {
                var title = (bool)value ? Resource.String.collapse_all : Resource.String.main_menu_expand_all;
                // The menu may not be inflated yet when this observer fires, so the
                // null-conditional call skips retitling until OnCreateOptionsMenu stores the item.
                _expandMenu?.SetTitle(title);
            }));
            _viewModel.ReloadData();
        }

        private void LoadData()
        {
            if (_viewModel.IsEstimateByLayer)
            {
                _adapter.Layers = _viewModel.Layers;
                // The unused list is cleared because the adapter prefers Layers whenever it is
                // non-null, and leaving stale layers would hide the products. The full data-set
                // change is needed because the row structure may change entirely.
                _adapter.Products = null;
            }
            else
            {
                _adapter.Layers = null;
                _adapter.Products = _viewModel.Products;
            }
            _adapter.NotifyDataSetChanged();
        }

        private void InitView()
        {
            SetTitle(Resource.String.dash_products);
            RecyclerView viewInfos = FindViewById<RecyclerView>(Resource.Id.recycler_view);
            // Relies on InitParameters having already created _adapter.
            viewInfos.SetAdapter(_adapter);
            viewInfos.SetLayoutManager(new LinearLayoutManager(this));
            viewInfos.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
        }

        protected override void InitParameters()
        {
            string projectId = Intent.GetStringExtra(PROJECT_ID_KEYD);
            _viewModel = DashboardProductViewModel.CreateViewModel(this, projectId);
            _adapter = new DashboardProductAdapter()
            {
                ModelContext = _viewModel.ModelContext,
            };
            _adapter.ProductMenuClicked += PopupProductMenu;
            // Any single fold or unfold can change whether all rows are expanded, so the view
            // model recomputes that state, which in turn retitles the expand menu item.
            _adapter.FoldItem += (s, e) => _viewModel.UpdateExpandStatus();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Cancelled or failed results change nothing. Any OK result, including one from an
            // edit, marks this screen's own result OK.
            if ((int)resultCode != (int)Result.Ok)
                return;
            SetResultOK();
            if (requestCode == REPLACE_PRODUCT_REQUEST_CODE)
            {
                IProduct product = BaseReplaceProductFragment.GetProduct(data);
                // _tempProduct is stored by Replace before the replace screen starts. It is
                // cleared after use so a later result cannot apply the same old product again.
                if (_tempProduct is not null)
                {
                    _viewModel.ReplaceProduct(_tempProduct, product);
                    _tempProduct = null;
                }
            }
            else if (requestCode == ADD_FROM_CATALOG_CODE)
            {
                IList<IProduct> products = PickMultiProductActivity.GetResult();
                _viewModel.AddProductsToProject(products);
            }
            else if (requestCode == ADD_FROM_SCRATCH_CODE)
            {
                _viewModel.ReloadData();
            }
        }

        #endregion

        #region " Menu "

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.dashboard_product_menu, menu);
            // Kept so the IsAllExpand observer can switch this item's title between expand all and
            // collapse all.
            _expandMenu = menu.FindItem(Resource.Id.expand);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.add_from_catalog:
                    AddFromCatalog();
                    break;
                case Resource.Id.add_from_scratch:
                    AddFromScratch();
                    break;
                case Resource.Id.expand:
                    _viewModel.ExpandOrCollapseAll();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void AddFromCatalog()
        {
            IProductDatabase currentProductDatabase = AppContext.Default.ProductDatabaseManager.CurrentProductDatabase;
            Intent intent = PickMultiProductActivity.CreateIntent(this, currentProductDatabase);
            StartActivityForResult(intent, ADD_FROM_CATALOG_CODE);
        }

        private void AddFromScratch()
        {
            ProductDatabaseManager databaseManager = AppContext.Default.ProductDatabaseManager;
            // A new product needs a writable working database. Without one, or with a read-only
            // one, an error dialog is shown and nothing is started.
            if (databaseManager.CurrentProductDatabase == null)
            {
                string title = GetString(Resource.String.product_database_error_title);
                string message = GetString(Resource.String.must_select_working_product_database_error);

                var messageDialog = MessageDialogFragment.Create(this, title, message, (d) => d.Dismiss(), false);
                messageDialog.Show(SupportFragmentManager, string.Empty);
                return;
            }
            if (databaseManager.IsCurrentProductDatabaseReadonly())
            {
                string title = GetString(Resource.String.product_database_error_title);
                string message = GetString(Resource.String.read_only_product_database_error);

                var messageDialog = MessageDialogFragment.Create(this, title, message, (d) => d.Dismiss(), false);
                messageDialog.Show(SupportFragmentManager, string.Empty);
                return;
            }
            IProduct product = _viewModel.CreateProduct();
            // The final argument is true here and false in Edit. On return the whole list is
            // reloaded.
            Intent intent = DashboardEditProductActivity.CreateIntent(this, product, _viewModel.Model, true);
            StartActivityForResult(intent, ADD_FROM_SCRATCH_CODE);
        }

        #endregion

        #region " Product Menu Clicked "

        private void PopupProductMenu(object o, DashboardEventArgs<ProductItemData> args)
        {
            PopupMenu popup = new PopupMenu(this, args.View);
            popup.Inflate(Resource.Menu.dashboard_product_popup_menu);
            popup.MenuItemClick += (s, e) =>
            {
                // The result is marked OK as soon as any popup action is picked, even if its
                // confirmation dialog is later dismissed.
                SetResultOK();
                switch (e.Item.ItemId)
                {
                    case Resource.Id.assign_to_shape:
                        Assign(args.Data);
                        break;
                    case Resource.Id.replace_one:
                        Replace(args.Data);
                        break;
                    case Resource.Id.edit_this_product:
                        Edit(args.Data);
                        break;
                    case Resource.Id.delete_this_product:
                        Delete(args.Data);
                        break;
                }
            };
            // Replace is offered only for products in use, and delete only when the view model
            // allows it.
            if (_viewModel.IsProductNotInUse(args.Data.Product))
                popup.Menu.RemoveItem(Resource.Id.replace_one);
            if (!_viewModel.CanDeleteProduct(args.Data.Product))
                popup.Menu.RemoveItem(Resource.Id.delete_this_product);
            popup.Show();
        }

        private void Assign(ProductItemData data)
        {
            AssignShapeDialog dialog = new AssignShapeDialog(this, _viewModel.ModelContext.FepModel, data.Product);
            dialog.Show();
        }

        private void Replace(ProductItemData data)
        {
            var message = GetString(Resource.String.replace_product_confirm);
            var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.replace_product), message, (d) =>
            {
                d.Dismiss();
                // The product being replaced is stored until OnActivityResult receives the pick
                // from the replace screen.
                _tempProduct = data.Product;
                Intent intent = ReplaceProductActivity.CreateIntent(this, data.Product, _viewModel.ProjectInfo.Id);
                StartActivityForResult(intent, REPLACE_PRODUCT_REQUEST_CODE);
            }, true);
            dialog.Show(SupportFragmentManager, string.Empty);
        }

        private void Edit(ProductItemData data)
        {
            Intent intent = DashboardEditProductActivity.CreateIntent(this, data.Product, _viewModel.Model, false);
            StartActivityForResult(intent, EDIT_PRODUCT_REQUEST_CODE);
        }

        private void Delete(ProductItemData data)
        {
            string message = GetString(Resource.String.delete_product_confirm);
            MessageDialogFragment dialog = MessageDialogFragment.Create(this, string.Empty, message, (d) =>
            {
                d.Dismiss();
                _viewModel.DeleteProduct(data.Product);
            }, true);
            dialog.Show(SupportFragmentManager, string.Empty);
        }

        #endregion

        #region " Specials "

        private void SetResultOK()
        {
            SetResult(Result.Ok);
        }

        #endregion

    }
}
