using System;
using Android.Graphics;
using Android.OS;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;
using Gartatec.ValvoLio.Models;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Base of the catalog and assignment fragments: the project they work on (its id in the
    /// arguments, its model from the project pool), the app's catalogs, and the actions they share.
    /// </summary>
    public abstract class BaseProductsFragment : Fragment
    {
        private const string PROJECT_ID_KEY = "project_id_key";

        protected ModelContext _modelContext;
        protected IFepModel _fepModel;

        public string ProjectId => Arguments?.GetString(PROJECT_ID_KEY);

        protected ProductDatabaseManager ProductDatabaseManager => AppContext.Default.ProductDatabaseManager;

        /// <summary>
        /// The paint a dragged product's shadow is drawn with.
        /// </summary>
        protected Paint Paint { get; } = new Paint();

        protected static Bundle CreateArguments(string projectId)
        {
            var bundle = new Bundle();
            bundle.PutString(PROJECT_ID_KEY, projectId);
            return bundle;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (!string.IsNullOrEmpty(ProjectId))
            {
                _modelContext = AppContext.Default.ProjectPool.Get(ProjectId);
                _fepModel = _modelContext?.FepModel;
            }
        }

        /// <summary>
        /// Reloads the fragment's list; the base has none.
        /// </summary>
        public virtual void RefreshData()
        {
        }

        /// <summary>
        /// Starts adding a product to the list the fragment shows; the base shows none.
        /// </summary>
        public virtual void AddNewProduct()
        {
        }

        /// <summary>
        /// Every change to the catalog goes through here; on a read-only catalog the user is told
        /// so and the action is not run.
        /// </summary>
        protected void ModifyData(Action action)
        {
            if (ProductDatabaseManager.IsCurrentProductDatabaseReadonly())
            {
                MessageDialogFragment.Create(this, GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_cannot_modify_readonly_products), d => d.Dismiss(), false)
                    .Show(ChildFragmentManager, string.Empty);
                return;
            }
            action?.Invoke();
        }

        protected void ShowAssignProductDialog(IProduct product)
        {
            new AssignShapeDialog(Activity, _fepModel, product).Show();
        }

        /// <summary>
        /// A product that conflicts with the project is refused with a message; a failed add shows
        /// a toast.
        /// </summary>
        protected void AddProductToProject(IProduct product)
        {
            if (_fepModel.IsConflictWithProject(product))
            {
                MessageDialogFragment.Create(this, GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_match_pattern_in_shape_conflict_with_project, product.FepID), d => d.Dismiss(), false)
                    .Show(ChildFragmentManager, string.Empty);
                return;
            }
            if (!_fepModel.AddProductToProject(product))
            {
                NotificationHelper.ShowToast(Resource.String.message_add_product_to_project_failed);
            }
        }
    }
}
