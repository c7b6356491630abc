/*
 * Two-tab screen for picking a replacement for one product: the full product list, and products
 * already assigned in the project. The product travels through ParameterPool under a GUID key; the
 * project id is a plain string extra. Both fragments get the id and product. The pick comes back
 * as this activity's result, to be read with BaseReplaceProductFragment.GetProduct.
 */
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Widget;
using Gartatec.ValvoLio;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    [Android.App.ActivityAttribute(Label = "",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ReplaceProductActivity : FragmentPagerActivity
    {
        const string PROJECT_ID_KEY = "project_id_key";
        /// <summary>
        /// Same string as BaseReplaceProductFragment's result key, but here it carries the pool key
        /// of the incoming product.
        /// </summary>
        const string PRODUCT_KEY = "product_key";

        IProduct _product;
        string _projectId;

        public static Intent CreateIntent(Android.App.Activity activity, IProduct product, string projectId)
        {
            // A fresh GUID per launch gives each launch its own pool entry.
            var key = System.Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(key, product);
            return new Intent(activity, typeof(ReplaceProductActivity))
                .PutExtra(PROJECT_ID_KEY, projectId)
                .PutExtra(PRODUCT_KEY, key);
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            _projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            _product = ParameterPool.Instance.GetParameter<IProduct>(Intent.GetStringExtra(PRODUCT_KEY));
        }

        protected override AndroidX.Fragment.App.Fragment[] GetFragments()
        {
            // Kept in the same order as the titles in GetTabTitle.
            return new AndroidX.Fragment.App.Fragment[]
            {
                ProductListFragment.NewInstance(_projectId, _product),
                AssignedFragment.NewInstance(_projectId, _product)
            };
        }

        protected override string[] GetTabTitle()
        {
            return new string[] { GetString(Resource.String.product_list), GetString(Resource.String.assigned)};
        }
    }
}
