/*
 * Lists the catalogs in the cloud client's profile and checks the one currently selected. A tap
 * stores the tapped catalog's id as ProductDatabaseManager.SelectedCatalog and closes the screen
 * with Ok. The caller reads the new choice from the manager, not from the result intent.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Gartatec.Droid.App;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Widget;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The account's product catalogs; tapping one makes it the catalog the app works with.
    /// </summary>
    [Activity(Label = "@string/product_catalogs", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ProductCatalogsActivity : RecyclerViewActivity<IProductDBMetas>
    {
        private ProductCatalogAdapter _adapter;

        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(ProductCatalogsActivity));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var selected = AppContext.Default.ProductDatabaseManager.SelectedCatalog;
            // Relies on base.OnCreate having run CreateAdapter and filled Data. FindIndex gives -1
            // when no listed catalog has the selected id, for example when that catalog is marked
            // deleted and was left out.
            _adapter.CheckItemAt(_adapter.Data.FindIndex(p => p.CloudSyncMeta.Id == selected), true);
        }

        public override RecyclerViewAdapter<IProductDBMetas> CreateAdapter()
        {
            _adapter = new ProductCatalogAdapter();
            return _adapter;
        }

        /// <summary>
        /// Deleted catalogs are left out and the rest sorted by name, as ProductDatabaseManager
        /// lists them.
        /// </summary>
        protected override List<IProductDBMetas> LoadData()
        {
            return M2Client.Instance.ProfileMgr.ProductDBs
                .Where(m => !m.CloudSyncMeta.IsDeleted)
                .OrderBy(m => m.CloudSyncMeta.Name)
                .ToList();
        }

        protected override void OnItemClicked(View view, ItemClickEventArgs e)
        {
            base.OnItemClicked(view, e);
            // The position indexes the filtered, sorted list from LoadData.
            AppContext.Default.ProductDatabaseManager.SelectedCatalog = GetItem(e.Position).CloudSyncMeta.Id;
            // No data is attached, because the selection is already stored in
            // ProductDatabaseManager.
            SetResult(Result.Ok);
            Finish();
        }
    }
}
