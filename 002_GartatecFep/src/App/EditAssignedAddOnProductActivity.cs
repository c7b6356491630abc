/*
 * The product arrives through ParameterPool and the project through ProjectPool, both read in
 * InitParameters before the edit layout is built. The layout edits a clone, so the pooled product
 * stays as it was until Done. A grout chart dialog can be opened from the layout and refreshes the
 * items when it closes. On Done the copy is validated and compared with the original. It goes to
 * ModifyProduct only if it differs, and the activity returns Ok only after that call succeeds.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Edits an add-on assigned in a project, on a copy; Done writes the copy back to the project's
    /// model and re-estimates.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Label = "@string/edit_product")]
    public class EditAssignedAddOnProductActivity : DetailItemsActivity<IProduct>
    {
        private const string PRODUCT_KEY = "product_key";
        private const string PROJECT_ID_KEY = "project_id_key";

        private IFepModel _fepModel;
        private IProduct _product;

        /// <summary>
        /// The product goes through ParameterPool under a new GUID key, as for
        /// EditAssignedProductActivity.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId, IProduct product)
        {
            // A fresh key per call gives each launch its own pool entry, and only the key and the
            // project id travel in the intent extras.
            var productKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(productKey, product);

            var intent = new Intent(context, typeof(EditAssignedAddOnProductActivity));
            intent.PutExtra(PRODUCT_KEY, productKey);
            intent.PutExtra(PROJECT_ID_KEY, projectId);
            return intent;
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            _product = ParameterPool.Instance.GetParameter<IProduct>(Intent.GetStringExtra(PRODUCT_KEY));
            // With no product in the pool the activity finishes at once and skips the model
            // lookup.
            if (_product == null)
            {
                Finish();
                return;
            }
            // The as cast yields null when the project's model is not an IFepModel;
            // OnDoneItemSelected then finishes without saving anything.
            _fepModel = AppContext.Default.ProjectPool.Get(Intent.GetStringExtra(PROJECT_ID_KEY)).Model as IFepModel;
        }

        protected override DetailItemsLayout<IProduct> CreateEditLayout()
        {
            // The layout gets a clone, and the product type is locked, so only the other fields of
            // the add-on can change.
            var view = new EditAddonProductLayout(this)
            {
                CanChangeProductType = false,
                DataContext = _product.Clone()
            };
            // The dialog works on the product p raised by the layout; its callback dismisses it
            // and then refreshes all items, so they read the product again.
            view.GroutChartClicked += (s, p) => GroutCoverageDialogFragment.Create(this, p, d =>
            {
                d.Dismiss();
                EditLayout.RefreshAllItems();
            }).Show(SupportFragmentManager, string.Empty);
            return view;
        }

        public override void OnDoneItemSelected()
        {
            base.OnDoneItemSelected();
            if (!EditLayout.Validate())
            {
                return;
            }

            var workingProduct = EditLayout.DataContext;
            // Both products are cleaned the same way before IsSameWith, so the comparison treats
            // them alike.
            _product.RemoveInvalidTextruePath();
            workingProduct.RemoveInvalidTextruePath();
            // Finishing here sets no result, so the caller does not get Ok for an unchanged
            // product or a missing model.
            if (_product.IsSameWith(workingProduct) || _fepModel == null)
            {
                Finish();
                return;
            }

            // A false result means another product already has the name.
            if (!_fepModel.ModifyProduct(_product, workingProduct))
            {
                // The activity stays open after this message, so the user can enter another name
                // and press Done again.
                MessageDialogFragment.Create(this, GetString(Resource.String.modify_product), GetString(Resource.String.name_duplicated_specify_another_name),
                    d => d.Dismiss(), false).Show(SupportFragmentManager, string.Empty);
                return;
            }
            // Any exception from ReEstimate is ignored; the modify has already been applied, so
            // the result is still Ok.
            try
            {
                _fepModel.ReEstimate(true);
            }
            catch
            {
            }
            SetResult(Result.Ok);
            Finish();
        }
    }
}
