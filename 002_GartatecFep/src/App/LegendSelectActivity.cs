/*
 * Lets the user pick one product from a list and returns that product's title as the legend label.
 * The list does not travel as an intent extra: CreateIntent puts it in ParameterPool under
 * PRODUCTS_KEY, and InitParameters reads it back before the list loads. The adapter allows a
 * single check. Done returns the checked product's title under LABEL_KEY.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Lists the products given by the editor; the one checked when Done is chosen comes back as
    /// the legend label.
    /// </summary>
    [Activity(Label = "@string/legend", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LegendSelectActivity : RecyclerViewActivity<IProduct>
    {
        /// <summary>
        /// ParameterPool key, distinct from the intent extra key LABEL_KEY below.
        /// </summary>
        private const string PRODUCTS_KEY = "LegendSelectActivityproducts";
        private const string LABEL_KEY = "label_key";

        private List<IProduct> _products;
        private LegendRecyclerViewAdapter _adapter;

        public static Intent CreateIntent(Context context, List<IProduct> products)
        {
            // The list is only available to the activity if it is started with the intent from
            // this method.
            ParameterPool.Instance.PutParameter(PRODUCTS_KEY, products);
            return new Intent(context, typeof(LegendSelectActivity));
        }

        public static string GetResultLabel(Intent data)
        {
            return data?.GetStringExtra(LABEL_KEY);
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            // A missing pool entry shows an empty list instead of failing.
            _products = ParameterPool.Instance.GetParameter<List<IProduct>>(PRODUCTS_KEY) ?? new List<IProduct>();
        }

        public override RecyclerViewAdapter<IProduct> CreateAdapter()
        {
            // A single check means that CheckedItems[0] is the one pick whenever CheckCount > 0.
            _adapter = new LegendRecyclerViewAdapter { CheckType = ItemCheckType.Single };
            return _adapter;
        }

        protected override List<IProduct> LoadData()
        {
            return _products;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_done, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Done with nothing checked closes the screen without a result.
            if (item.ItemId == Resource.Id.action_done && _adapter.CheckCount > 0)
            {
                var data = new Intent();
                // The caller gets the product's title string, not the product itself.
                data.PutExtra(LABEL_KEY, ProductHelper.GetProductTitle(_adapter.CheckedItems[0]));
                SetResult(Result.Ok, data);
                Finish();
                return true;
            }
            if (item.ItemId == Resource.Id.action_done)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
