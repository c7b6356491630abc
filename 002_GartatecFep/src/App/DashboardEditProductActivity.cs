/*
 * Lets the user edit a product, or finish a new one, and writes the result into the FEP model.
 * CreateIntent hands over the product and model through the shared ParameterPool, and the
 * from-scratch flag through an intent extra; InitParameters reads them back with the same keys.
 * The edit layout works on a clone of the product, so the original stays untouched for comparison.
 * OnDoneItemSelected then adds the new product, modifies the existing one directly, or asks for
 * confirmation first, and only then finishes with an Ok result.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    [Activity(
        Label = "DashboardEditProductActivity"
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DashboardEditProductActivity : DetailItemsActivity<IProduct>
    {
        /// <summary>
        /// Keys shared by CreateIntent and InitParameters; renaming one side breaks the hand-over.
        /// </summary>
        private const string PRODUCT_KEY = "product_key";
        private const string MODEL_KEY = "model_key";
        private const string FROM_SCRATCH_KEY = "from_scratch_key";
        private IProduct _product;
        /// <summary>
        /// Clone bound to the edit layout; every edit lands here while _product keeps the values
        /// from before editing.
        /// </summary>
        private IProduct _workingProduct;
        private IFepModel _model;
        private bool _fromScratch;
        private ProductDatabaseManager ProductDatabaseManager => AppContext.Default.ProductDatabaseManager;

        public static Intent CreateIntent(Context context, IProduct product, IFepModel model, bool fromScratch)
        {
            var intent = new Intent(context, typeof(DashboardEditProductActivity));
            // Product and model are objects, not extras, so they travel through the process-wide
            // ParameterPool under fixed keys.
            ParameterPool.Instance.PutParameter(PRODUCT_KEY, product);
            ParameterPool.Instance.PutParameter(MODEL_KEY, model);
            intent.PutExtra(FROM_SCRATCH_KEY, fromScratch);

            return intent;
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            _product = ParameterPool.Instance.GetParameter<IProduct>(PRODUCT_KEY);
            // Cloning here is what lets OnDoneItemSelected compare before and after, and lets
            // cancelling leave the original unchanged.
            _workingProduct = _product.Clone();
            _model = ParameterPool.Instance.GetParameter<IFepModel>(MODEL_KEY);
            _fromScratch = Intent.GetBooleanExtra(FROM_SCRATCH_KEY, false);
        }

        protected override DetailItemsLayout<IProduct> CreateEditLayout()
        {
            var layout = new EditProductLayout(this)
            {
                ProductDatabaseManager = ProductDatabaseManager,
                CanChangeProductType = _fromScratch,
                DataContext = _workingProduct,
            };
            // The grout chart button opens a coverage dialog for the clicked volume product.
            layout.GroutChartClicked += (s, p) => ShowGroutChart(p);
            return layout;
        }

        private void ShowGroutChart(IVolumeProduct product)
        {
            var dialog = GroutCoverageDialogFragment.Create(this, product, (d) =>
            {
                d.Dismiss();
                // The dialog's callback refreshes every edit item after dismissing, so the layout
                // redraws from the product's current values.
                EditLayout.RefreshAllItems();
            });
            dialog.Show(this.SupportFragmentManager, string.Empty);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Passes every activity result on to the edit layout, with the result code converted
            // to an int.
            EditLayout.OnActivityResult(requestCode, (int)resultCode, data);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetTitle(Resource.String.layerproperty_new_layer);
        }

        public override void OnDoneItemSelected()
        {
            base.OnDoneItemSelected();

            // Nothing happens on Done while any edit item fails validation.
            if (!EditLayout.Validate())
                return;

            if (_fromScratch)
            {
                var newProduct = EditLayout.DataContext;
                // A product built from scratch is stored with an empty product path.
                newProduct.ProductPath = string.Empty;

                using (_model.DeferCollectionChanged())
                {
                    // If the ID is free, the product is added and kept. If an identical product
                    // already has this ID, nothing is added. If a different product has it, the
                    // new one gets a unique ID derived from its own ID and is added, without the
                    // keep call.
                    var exist = _model.GetProduct(newProduct.FepID);
                    if (exist == null)
                    {
                        if (_model.AddProduct(newProduct))
                            _model?.KeepProduct(newProduct, true, true);
                    }
                    else if (!exist.IsSameWith(newProduct, ProdCompareType.All))
                    {
                        newProduct.FepID = _model.GetUniqueId(newProduct.FepID);
                        _model.AddProduct(newProduct);
                    }
                }

                SetResult(Android.App.Result.Ok);
                Finish();
                return;
            }

            // The edit path checks IDs against the current product database, not against the
            // model.
            var products = ProductDatabaseManager.CurrentProductDatabase.Products;

            // A changed ID is rejected when any other database product already uses it. Comparing
            // with p != _product skips the product being edited, and an unchanged ID skips the
            // check entirely.
            if (_product.FepID != _workingProduct.FepID
                && products.Any(p => p != _product && p.FepID == _workingProduct.FepID))
            {
                var msg = GetString(Resource.String.layerproperty_msg_prod_id_dup, _workingProduct.FepID);
                var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.err_invalid_id_title), msg, (d) => d.Dismiss());
                dialog.Show(this.SupportFragmentManager, string.Empty);
                return;
            }

            // Both copies drop invalid texture paths before the comparison, so a stale path alone
            // does not count as a change.
            _product.RemoveInvalidTextruePath();
            _workingProduct.RemoveInvalidTextruePath();
            // With no real change, the activity finishes with Ok and the model is not touched.
            if (_product.IsSameWith(_workingProduct, ProdCompareType.All))
            {
                SetResult(Android.App.Result.Ok);
                Finish();
                return;
            }

            var affect = _model.GetProductChangeAffect(_product, _workingProduct);
            // A change that affects the model is applied only after the user
            // confirms; cancelling leaves the model as it was.
            if ((affect & ProductChangeAffect.Model) != ProductChangeAffect.None)
            {
                var msg = GetString(Resource.String.layer_change_height_msg);
                var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.layer_change_height_title), msg
                , (d) =>
                {
                    d.Dismiss();
                    IsAddOnProructChanged(_product, _workingProduct);
                    _model.ModifyProduct(_product, _workingProduct);
                    if (_model.AutoEstimate)
                        ModelHelper.Reestimate(_model);
                    SetResult(Android.App.Result.Ok);
                    Finish();
                }
                , showCancelButton: true);

                dialog.Show(this.SupportFragmentManager, string.Empty);
                return;
            }

            // Add-ons removed from the product are handled before ModifyProduct runs.
            IsAddOnProructChanged(_product, _workingProduct);

            // If the modification fails, the user sees an error, but the activity still finishes
            // with an Ok result once that dialog is dismissed.
            if (_model.ModifyProduct(_product, _workingProduct))
            {
                if (_model.AutoEstimate)
                    ModelHelper.Reestimate(_model);
                SetResult(Android.App.Result.Ok);
                Finish();
            }
            else
            {
                var msg = GetString(Resource.String.product_err_modify_failed);
                var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.err_invalid_id_title), msg, (d) =>
                {
                    d.Dismiss();
                    SetResult(Android.App.Result.Ok);
                    Finish();
                });
                dialog.Show(this.SupportFragmentManager, string.Empty);
            }
        }

        /// <summary>
        /// Compares the add-on product sets of both versions with Except, in both directions, and
        /// returns false when neither direction differs. Only the removed add-ons are acted on: one
        /// that no shape assignment directly contains is removed from the model, along with its
        /// redundant entries by FepID. All of this happens in a single command scope, committed
        /// once after the loop.
        /// </summary>
        bool IsAddOnProructChanged(IProduct product, IProduct newProduct)
        {
            var adds1 = newProduct.Addons.Select(ad => ad.Product).Except(product.Addons.Select(ad => ad.Product)).ToArray();
            var removeAdd = product.Addons.Select(ad => ad.Product).Except(newProduct.Addons.Select(ad => ad.Product)).ToArray();
            if (adds1.Length == 0 && removeAdd.Length == 0)
                return false;

            #region 处理RemoveAdd
            if (removeAdd.Length != 0)
            {
                using (_model.CommandMgr.Start())
                {
                    foreach (var removeProduct in removeAdd)
                    {
                        var assignments = new System.Collections.Generic.List<IAssignment>();
                        // Collects the assignments that refer to the removed add-on. An add-on
                        // still directly contained in one of them stays in the model.
                        _model.GetShapeAssignment(assignments, true, removeProduct);
                        if (!assignments.Any(a => a.ContainsDirectly(removeProduct)))
                        {
                            _model.DoRemoveProduct(removeProduct);
                            _model.RemoveRedundantProduct(removeProduct.FepID);
                        }
                    }
                    _model.CommandMgr.Commit();
                }
            }

            #endregion

            return true;
        }
    }
}
