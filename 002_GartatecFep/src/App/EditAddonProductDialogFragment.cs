/*
 * Builds the add-on product dialog on top of the shared create and edit base. Create prepares an
 * EditAddonProductViewModel through the activity before the fragment exists. In OnCreate, the
 * fragment's own CreateViewModel then fetches that view model type through its activity.
 */
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Lifecycle;
using Gartatec.Production;
using System;

namespace Gartatec.Fep.App
{
    public class EditAddonProductDialogFragment : BaseEditProductDialogFragment
    {
        public static EditAddonProductDialogFragment Create(FragmentActivity activity,
            Action<DetailItemsDialogFragment<IProduct>> okAction, IProduct product = null, string productPath = null)
        {
            EditAddonProductViewModel viewModel = activity.CreateViewModel<EditAddonProductViewModel>();
            // Runs here, before OnCreate, because Title and CreateEditLayout read IsCreate and
            // WorkingProduct from the view model the fragment obtains.
            viewModel.InitWorkingProduct(product, productPath);
            EditAddonProductDialogFragment f = new EditAddonProductDialogFragment();
            f.SetActions(activity, okAction, null);
            return f;
        }

        protected override DetailItemsLayout<IProduct> CreateEditLayout(IProduct dataContext)
        {
            // The product type can be changed only while creating. The layout edits the view
            // model's working product, not the dataContext argument.
            EditAddonProductLayout editAddonProductLayout = new EditAddonProductLayout(Context)
            {
                CanChangeProductType = _viewModel.IsCreate,
                DataContext = _viewModel.WorkingProduct
            };
            editAddonProductLayout.GroutChartClicked += (s, p) => ShowGroutChart(p);
            return editAddonProductLayout;
        }

        protected override BaseEditProductViewModel CreateViewModel()
        {
            return Activity.CreateViewModel<EditAddonProductViewModel>();
        }

        private void ShowGroutChart(IVolumeProduct product)
        {
            GroutCoverageDialogFragment.Create(this, product, (d) =>
            {
                d.Dismiss();
                // Refreshes every item once the chart dialog closes, so the layout redraws from
                // the product that dialog was given.
                EditLayout.RefreshAllItems();
            }).Show(ChildFragmentManager, string.Empty);
        }
    }
}
