/*
 * Hosts one product-list fragment in products_container, chosen by the StartType stored in the
 * intent. The project id from the intent is handed to that fragment. The StackFragmentActivity
 * base manages the container named by ContainerId.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The phone's catalog screen: all products, all products starting a new one, or the add-ons.
    /// </summary>
    [Activity(Label = "@string/products_catalogs", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ProductsActivity : StackFragmentActivity
    {
        /// <summary>
        /// Stored in the intent as its int value, and CreateFragment casts it back.
        /// </summary>
        public enum StartType
        {
            AllProduct,
            AddNewProduct,
            AddOnList
        }

        private const string PROJECT_ID_KEY = "project_id";
        private const string START_TYPE_KEY = "start_type";

        /// <summary>
        /// The view in activity_products where the base activity places its fragments.
        /// </summary>
        public override int ContainerId => Resource.Id.products_container;

        public static Intent CreateIntent(Context context, string projectId, StartType startType)
        {
            return new Intent(context, typeof(ProductsActivity))
                .PutExtra(PROJECT_ID_KEY, projectId)
                .PutExtra(START_TYPE_KEY, (int)startType);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_products);

            // A recreated activity gets its fragment back from the fragment manager.
            if (savedInstanceState == null)
            {
                AddFragment(CreateFragment());
            }
        }

        private AndroidX.Fragment.App.Fragment CreateFragment()
        {
            var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            // A missing extra falls back to AllProduct. An int matching no member also lands in
            // the default branch.
            switch ((StartType)Intent.GetIntExtra(START_TYPE_KEY, (int)StartType.AllProduct))
            {
                case StartType.AddOnList:
                    return AddonProductsFragment.NewInstance(projectId);
                case StartType.AddNewProduct:
                    // Differs from the default case only by the true argument.
                    return AllProductsFragment.NewInstance(projectId, true);
                default:
                    return AllProductsFragment.NewInstance(projectId);
            }
        }
    }
}
