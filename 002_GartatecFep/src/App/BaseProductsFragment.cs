using Android.Graphics;
using Android.OS;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;
using System;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Base for the product and assignment lists of one project: finds the project's model through
    /// the project id in its arguments, and holds what the lists share (the catalogue manager, the
    /// read-only check, assigning a product to shapes or to the project).
    /// </summary>
    public abstract class BaseProductsFragment : Fragment
    {
        const string PROJECT_ID_KEY = "project_id";

        protected ModelContext _modelContext;
        protected IFepModel _fepModel;

        protected string ProjectId { get; private set; }

        protected ProductDatabaseManager ProductDatabaseManager => AppContext.Default.ProductDatabaseManager;

        /// <summary>
        /// Paint for the drag shadows of product rows.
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

            ProjectId = Arguments?.GetString(PROJECT_ID_KEY);
            _modelContext = AppContext.Default.ProjectPool.Get(ProjectId);
            _fepModel = _modelContext?.FepModel;
        }

        public virtual void RefreshData()
        {
        }

        public virtual void AddNewProduct()
        {
        }

        /// <summary>
        /// Every edit of the catalogue is routed through here; on a read-only catalogue the user
        /// sees a message and the action is not run.
        /// </summary>
        protected void ModifyData(Action action)
        {
            if (ProductDatabaseManager.IsCurrentProductDatabaseReadonly())
            {
                MessageDialogFragment.Create(this,
                    GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_cannot_modify_readonly_products),
                    d => d.Dismiss(), false).Show(ChildFragmentManager, string.Empty);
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
                MessageDialogFragment.Create(this,
                    GetString(Resource.String.dialog_title_confirm),
                    GetString(Resource.String.message_match_pattern_in_shape_conflict_with_project, product.FepID),
                    d => d.Dismiss(), false).Show(ChildFragmentManager, string.Empty);
                return;
            }

            if (!_fepModel.AddProductToProject(product))
            {
                NotificationHelper.ShowToast(Resource.String.message_add_product_to_project_failed);
            }
        }
    }
}
