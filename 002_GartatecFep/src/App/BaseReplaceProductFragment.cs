/*
 * Base for fragments that let the user pick a replacement for a given product. Tapping a row
 * stores that row's item in ParameterPool under a new GUID, returns the key as the activity's Ok
 * result and finishes the activity. The caller then passes the result Intent to GetProduct to
 * fetch the chosen product by that key.
 */
using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Phone.Assignment;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Utilities;
using Android.Content;

namespace Gartatec.Fep.App
{
    public abstract class BaseReplaceProductFragment: BaseProductRecyclerViewFragment
    {
        const string PRODUCT_KEY = "product_key";

        /// <summary>
        /// The product being replaced; subclasses filter their lists against it.
        /// </summary>
        protected IProduct _product;

        public BaseReplaceProductFragment(string projectId, IProduct product)
        {
            Arguments = CreateArguments(projectId);
            _product = product;
        }

        protected override void OnItemClickListener(View view, ItemClickEventArgs e)
        {
            base.OnItemClickListener(view, e);
            var key = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(key, GetItem(e.Position));
            Activity.SetResult(Android.App.Result.Ok, new Intent().PutExtra(PRODUCT_KEY, key));
            Activity.Finish();
        }

        public static IProduct GetProduct(Intent data)
        {
            // Expects an Intent produced by OnItemClickListener, whose extra holds the pool key.
            return ParameterPool.Instance.GetParameter<IProduct>(data.GetStringExtra(PRODUCT_KEY));
        }
    }
}
