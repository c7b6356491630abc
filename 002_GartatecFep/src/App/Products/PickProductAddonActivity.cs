/*
 * Shows the add-on products still available for a product and returns the one the user taps.
 * CreateIntent puts the product in ParameterPool, and InitParameters reads it back. LoadData lists
 * GetAvailableAddons against the app's product database. A click stores the chosen product under
 * ADDON_KEY and finishes with Result.Ok; the caller then collects it through GetAddonParameter.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Gartatec.Droid.App;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Production;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Products
{
    [Activity(Label = "@string/pick_add_on", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class PickProductAddonActivity : RecyclerViewActivity<IProduct>
    {
        IProduct _product;

        const string PRODUCT_KEY = "PickProductAddonActivityproduct";
        const string ADDON_KEY = "PickProductAddonActivityaddon";
        ProductDatabaseManager _productDatabaseManager => AppContext.Default.ProductDatabaseManager;

        public static Intent CreateIntent(Context context, IProduct product)
        {
            Fep.ParameterPool.Instance.PutParameter(PRODUCT_KEY, product);
            return new Intent(context, typeof(PickProductAddonActivity));
        }

        /// <summary>
        /// Read by the caller after an Ok result; in this class the value is written only in
        /// OnItemClicked.
        /// </summary>
        public static IProduct GetAddonParameter()
        {
            return Fep.ParameterPool.Instance.GetParameter<IProduct>(ADDON_KEY);
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            _product = Fep.ParameterPool.Instance.GetParameter<IProduct>(PRODUCT_KEY);
        }
        public override RecyclerViewAdapter<IProduct> CreateAdapter()
        {
            return new ProductsRecyclerViewAdapter();
        }

        protected override List<IProduct> LoadData()
        {
            return _product.GetAvailableAddons(_productDatabaseManager).ToList(); 
        }

        /// <summary>
        /// Base handling runs first. The tapped product is then stored in the pool before Finish,
        /// so it is already there when the caller handles the Ok result.
        /// </summary>
        protected override void OnItemClicked(View view, ItemClickEventArgs e)
        {
            base.OnItemClicked(view, e);
            IProduct item = GetItem(e.Position);
            Fep.ParameterPool.Instance.PutParameter(ADDON_KEY, item);
            SetResult(Result.Ok);
            Finish();
        }
    }
}
