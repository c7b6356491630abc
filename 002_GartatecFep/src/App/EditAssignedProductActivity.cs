/*
 * Edits a product that is already assigned in a project. The product travels through ParameterPool
 * under a fresh GUID key, along with the project id used to find the model. The form edits a
 * clone. On Done, the code checks validity, skips unchanged edits (including grout width) and asks
 * for confirmation only when the change affects the model. ModifyProduct first swaps in a rebuilt
 * pattern if the grout width changed, then applies the product change, re-estimates, clears the
 * thumbnail pool and returns Ok.
 */
using Android.App;
using Android.Content;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Production;
using System;
using AndroidX.Fragment.App;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App
{
    [Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Label="@string/edit_product")]
    public class EditAssignedProductActivity : DetailItemsActivity<IProduct>
    {
        private const string PRODUCT_KEY = "product_key";
        private const string PROJECT_ID_KEY = "project_id_key";

        protected IFepModel _fepModel;

        private ProductDatabaseManager _productDatabaseManager = AppContext.Default.ProductDatabaseManager;

        private IProduct _product;
        private ITilePattern _tilePattern;

        public EditProductLayout EditProductLayout { get { return EditLayout as EditProductLayout; } }

        public static Intent CreateIntent(Context context, string projectId, IProduct product)
        {
            var productKey = Guid.NewGuid().ToString("");
            ParameterPool.Instance.PutParameter(productKey, product);

            var intent = new Intent(context, typeof(EditAssignedProductActivity));
            intent.PutExtra(PRODUCT_KEY, productKey);
            intent.PutExtra(PROJECT_ID_KEY, projectId);
            return intent;
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            var productKey = this.Intent.GetStringExtra(PRODUCT_KEY);
            // If the pool has nothing under the key, the activity finishes at once and skips the
            // model lookup.
            _product = ParameterPool.Instance.GetParameter<IProduct>(productKey);
            if (_product == null)
            {
                Finish();
                return;
            }
            var projectId = this.Intent.GetStringExtra(PROJECT_ID_KEY);
            // The cast yields null when the project's model is not an IFepModel; GetTilePattern
            // then returns null and Done stops before applying a real change.
            _fepModel = AppContext.Default.ProjectPool.Get(projectId).Model as IFepModel;
            _tilePattern = GetTilePattern(_fepModel, _product);
        }

        protected override DetailItemsLayout<IProduct> CreateEditLayout()
        {
            // Edits go to a clone, so _product stays untouched until ModifyProduct applies the
            // working copy.
            var view = new EditProductLayout(this)
            {
                ProductDatabaseManager = _productDatabaseManager,
                CanChangeProductType = false,
                IsAssigned = true,
                DataContext = _product.Clone()
            };

            view.GroutChartClicked += (s,p) => ShowGroutChart(p);

            if (_tilePattern != null)
            {
                // Grout width is only preset when the product belongs to a tile pattern.
                view.GroutWidth = _tilePattern.GroutWidth;
            }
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
            var groutWidth = this.EditProductLayout.GroutWidth;

            // Both sides drop invalid texture paths before comparison, so those entries alone do
            // not count as an edit.
            _product.RemoveInvalidTextruePath();
            workingProduct.RemoveInvalidTextruePath();

            if (_product.IsSameWith(workingProduct))
            {
                // No change and no grout change (or no pattern) closes the activity without
                // setting a result.
                if(_tilePattern == null || _tilePattern.GroutWidth == groutWidth)
                {
                    Finish();
                    return;
                }
            }

            if (_fepModel == null)
            {
                return;
            }

            var affect = _fepModel.GetProductChangeAffect(_product, workingProduct);
            // The change is applied directly when the affect flags lack the Model bit; otherwise
            // the user must confirm first.
            if ((affect & ProductChangeAffect.Model) == 0)
            {
                ModifyProduct(_product, workingProduct, groutWidth);
                return;
            }

            MessageDialogFragment.Create(this, GetString(Resource.String.modify_product), GetString(Resource.String.confirm_to_modify_product), delegate (MessageDialogFragment d)
            {
                d.Dismiss();
                ModifyProduct(_product, workingProduct, groutWidth);
            }
            , true).Show(SupportFragmentManager, string.Empty);
        }

        private void ModifyProduct(IProduct product, IProduct newProduct, double groutWidth)
        {
            // A new grout width means a new pattern, built only from the first tile product, is
            // swapped into the assignments and committed as its own command before the product
            // change.
            if (_tilePattern != null && _tilePattern.GroutWidth != groutWidth)
            {
                using (_fepModel.CommandMgr.Start("", false, nameof(ModifyProduct)))
                {                
                    var tp = ProductFactory.Instance.CreateTilePattern(_tilePattern.TileProducts[0], groutWidth);

                    FepShape.ReplaceAssignmentProduct(_fepModel, _tilePattern, tp);
                    _fepModel.CommandMgr.Commit(false);
                }
            }

            if (_fepModel.ModifyProduct(product, newProduct))
            {
                try
                {
                    // Re-estimation errors are swallowed so the edit still completes and the
                    // activity returns Ok.
                    _fepModel.ReEstimate(true);
                }
                catch
                {

                }
                // Cached pattern thumbnails are dropped so they are redrawn from the changed
                // product.
                AppContext.Default.PatternThumbnailPool.Clear();
                this.SetResult(Result.Ok);
                Finish();
            }
            else
            {
                // When ModifyProduct returns false, the duplicate-name message is shown and the
                // activity stays open for another try.
                MessageDialogFragment.Create(this, GetString(Resource.String.modify_product), GetString(Resource.String.name_duplicated_specify_another_name),
                    delegate (MessageDialogFragment d)
                    {
                        d.Dismiss();
                    }, false).Show(SupportFragmentManager, string.Empty);
            }
  

        }

        private ITilePattern GetTilePattern(IFepModel model, IProduct product)
        {
            // Matches by reference, returning the first pattern in model order that contains the
            // product; null when there is no model or no match.
            if (model == null)
            {
                return null;
            }

            foreach (var pt in model.TilePatterns)
            {
                foreach (var p in pt.TileProducts)
                {
                    if (p == product)
                    {
                        return pt;
                    }
                }
            }
            return null;
        }

        private void ShowGroutChart(IVolumeProduct product)
        {
            GroutCoverageDialogFragment.Create(this, product, (d)=>
            {
                d.Dismiss();
                // After the chart dialog closes, every form item is refreshed so it shows any
                // values the chart may have changed.
                EditLayout.RefreshAllItems();
            }).Show(SupportFragmentManager, string.Empty);
        }

    }
}
