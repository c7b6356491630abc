/*
 * Lists the add-ons attached to one product and lets the user add or remove them. Adding runs two
 * child screens in turn. The menu_add item starts PickProductAddonActivity with
 * PICK_ADDON_REQUEST_CODE. An Ok result leads AddNewAddon to start AddOnInfoActivity with
 * ADD_NEW_ADDON_REQUEST_CODE, and an Ok from that refreshes the list. Deleting goes through a
 * popup menu on each row. Whenever the add-ons change, this screen sets Result.Ok so its own
 * caller knows the product was edited.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using System.Collections.Generic;
using AndroidX.AppCompat.Widget;
using System.Linq;
using Android.Views;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Widget;
using Gartatec.Droid.App;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Utilities;
using Gartatec.Production;
using System;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Products
{
    [Activity(Label = "@string/add_ons", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ProductAddonsActivity : RecyclerViewActivity<IProduct>
    {
        IProduct _product;

        const string PRODUCT_KEY = "ProductAddonsActivity";

        const int ADD_NEW_ADDON_REQUEST_CODE = 0;
        const int PICK_ADDON_REQUEST_CODE = 1;
        ProductDatabaseManager _productDatabaseManager => AppContext.Default.ProductDatabaseManager;

        /// <summary>
        /// Each launch stores the product under a fresh GUID and passes only that id in the intent
        /// extra. Two open instances therefore never share a pool key, unlike the fixed keys the
        /// child screens use.
        /// </summary>
        public static Intent CreateIntent(Context context, IProduct product)
        {
            string id = System.Guid.NewGuid().ToString();
            Fep.ParameterPool.Instance.PutParameter(id, product);

            Intent intent = new Intent(context, typeof(ProductAddonsActivity));
            intent.PutExtra(PRODUCT_KEY, id);

            return intent;
        }

        public override RecyclerViewAdapter<IProduct> CreateAdapter()
        {
            ProductsRecyclerViewAdapter adapter = new ProductsRecyclerViewAdapter();

            adapter.MenuEnableFunc = i => true;

            // Titles index _product.Addons by row position. This lines up because LoadData
            // projects Addons in the same order, so the rows must be reloaded whenever Addons
            // changes.
            adapter.TitleFunc = i =>
            {
                IProductAddon pa = _product.Addons[i];
                return FormatAddonTitle(pa);
            };

            // The popup is anchored to the tapped menu view, and the row's add-on product is
            // looked up from the adapter position.
            adapter.ItemMenuClicked += (s, e) => 
            {
                ShowAddonMenu(s as View, GetItem(e.Position));
            };

            return adapter;
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            string id = Intent.GetStringExtra(PRODUCT_KEY);
            _product = Fep.ParameterPool.Instance.GetParameter<IProduct>(id);
        }

        protected override List<IProduct> LoadData()
        {
            return _product.Addons.Select(pa => pa.Product).ToList();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.product_addons_activity_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_add)
            {
                Intent intent = PickProductAddonActivity.CreateIntent(this, _product);
                StartActivityForResult(intent, PICK_ADDON_REQUEST_CODE);
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Any result other than Ok, such as a cancelled pick or edit, returns early and changes
        /// nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (Result.Ok != resultCode)
            {
                return;
            }

            switch (requestCode)
            {
                case ADD_NEW_ADDON_REQUEST_CODE:
                    UpdateAddonsInfo();
                    break;

                case PICK_ADDON_REQUEST_CODE:
                    AddNewAddon();
                    break;
            }
        }


        void ShowAddonMenu(View view, IProduct addon)
        {
            PopupMenu popupMenu = new PopupMenu(this, view);
            popupMenu.Inflate(Resource.Menu.list_item_product_menu);
            popupMenu.MenuItemClick += (s, e) =>
            {
                if (e.Item.ItemId == Resource.Id.menu_delete)
                {
                    DeleteAddon(addon);
                }
            };
            popupMenu.Show();
        }

        /// <summary>
        /// Removes the add-on from the product in memory, then marks this screen's result Ok and
        /// reloads the rows.
        /// </summary>
        void DeleteAddon(IProduct addon)
        {
            _product.RemoveAddon(addon);
            UpdateAddonsInfo();
        }

        void UpdateAddonsInfo()
        {
            SetResult(Result.Ok);
            RefreshData();
        }


        /// <summary>
        /// If no add-ons are available, a message is shown and the method returns before reading
        /// the picked add-on. Otherwise the picked add-on gets, as a default, the first method the
        /// product offers for its unit; First throws if there is none. The pair then goes to
        /// AddOnInfoActivity to be confirmed.
        /// </summary>
        void AddNewAddon()
        {
            if(!_product.GetAvailableAddons(_productDatabaseManager).Any())
            {
                MessageDialogFragment
                        .Create(this, GetString(Resource.String.no_item_yet), GetString(Resource.String.close), d => d.Dismiss())
                        .Show(this.SupportFragmentManager, string.Empty);
                return;
            }
            IProduct addon = PickProductAddonActivity.GetAddonParameter();

            Production.AddonMethod method = _product.GetAddonMethods(addon.Unit).First();
            AddonInfo info = new AddonInfo(addon, method);

            Intent intent = AddOnInfoActivity.CreateIntent(this, _product, info);
            StartActivityForResult(intent, ADD_NEW_ADDON_REQUEST_CODE);
        }

        /// <summary>
        /// Example: an add-on titled "T" whose method formats as "M" gives "T  M", with two spaces
        /// between.
        /// </summary>
        string FormatAddonTitle(IProductAddon pa)
        {
            return ProductHelper.GetProductTitle(pa.Product) + "  " + ProductUtils.FormatProductAddOnMethod(this, pa.Method);
        }
    }
}
