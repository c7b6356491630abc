/*
 * Opens a product edit dialog. Create sets up the activity's EditProductViewModel with the working
 * product, and CreateEditLayout binds an EditProductLayout to that product. Clicking the grout
 * chart opens a coverage dialog, and confirming it refreshes the layout.
 */
using System;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Lifecycle;
using Gartatec.Production;

namespace Gartatec.Fep.App;

public class EditProductDialogFragment : BaseEditProductDialogFragment
{

    public static EditProductDialogFragment Create(FragmentActivity activity, Action<DetailItemsDialogFragment<IProduct>> okAction, IProduct product = null, string productPath = null)
    {
        var viewModel = activity.CreateViewModel<EditProductViewModel>();
        // The working product is set on the view model before the dialog exists, so the layout
        // built later in CreateEditLayout edits this product.
        viewModel.InitWorkingProduct(product, productPath);

        var dlg = new EditProductDialogFragment();
        dlg.SetActions(activity, okAction);

        return dlg;
    }



    protected override DetailItemsLayout<IProduct> CreateEditLayout(IProduct dataContext)
    {
        // The product type can be changed only while IsCreate is true.
        var result = new EditProductLayout(Context)
        {
            ProductDatabaseManager = _viewModel.ProductDatabaseManager,
            CanChangeProductType = _viewModel.IsCreate,
            DataContext = _viewModel.WorkingProduct
        };

        result.GroutChartClicked += (s, p) => ShowGroutChart(p);

        return result;
    }

    protected override BaseEditProductViewModel CreateViewModel()
    {
        return Activity.CreateViewModel<EditProductViewModel>();
    }


    void ShowGroutChart(IVolumeProduct product)
    {
        // The coverage dialog is shown through ChildFragmentManager. Its OK action dismisses it
        // and refreshes every layout item, so the layout shows the product's current values.
        GroutCoverageDialogFragment.Create(this, product,
            d =>
            {
                d.Dismiss();
                EditLayout.RefreshAllItems();
            }).Show(ChildFragmentManager, string.Empty);
    }

}
