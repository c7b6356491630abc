/*
 * Opens an edit dialog for a grout coverage item. Create puts a copy of the item, along with the
 * product, into an EditGroutCoverageViewModel taken from the calling fragment. OnCreate then
 * fetches that model again from the parent fragment, so the dialog must be shown as that
 * fragment's child. The copy becomes the dialog's DataContext and feeds the edit layout.
 */
using System;
using Android.Content;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Lifecycle;
using Gartatec.Production;


namespace Gartatec.Fep.App
{
    public class EditGroutCoverageItemDialogFragment: DetailItemsDialogFragment<GroutCoverageItem>
    {
        EditGroutCoverageViewModel _viewModel;
        public static EditGroutCoverageItemDialogFragment Create(Fragment fragment, GroutCoverageItem item, IProduct product, Action<DetailItemsDialogFragment<GroutCoverageItem>> okAction)
        {
            EditGroutCoverageViewModel viewModel = fragment.CreateViewModel<EditGroutCoverageViewModel>();
            // Only these five values are copied, so edits change the copy and leave the caller's
            // item untouched.
            GroutCoverageItem clone = new GroutCoverageItem()
            {
                TileLength = item.TileLength,
                TileThickness = item.TileThickness,
                GroutWidth = item.GroutWidth,
                TileWidth = item.TileWidth,
                AreaPreBox = item.AreaPreBox
            };
            viewModel.Item = clone;
            viewModel.Product = product;
            EditGroutCoverageItemDialogFragment dialogFragment = new EditGroutCoverageItemDialogFragment();
            dialogFragment.SetActions(fragment, okAction);
            return dialogFragment;
        }

        protected override DetailItemsLayout<GroutCoverageItem> CreateEditLayout(GroutCoverageItem dataContext)
        {
            // Relies on OnCreate having set _viewModel before the layout is built.
            return new EditGroutCoverageLayout(Context)
            {
                LogicVolumePerUnit = _viewModel.LogicVolumePerUnit,
                Product = _viewModel.Product,
                DataContext = dataContext
            };

        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = RequireParentFragment().CreateViewModel<EditGroutCoverageViewModel>();
            DataContext = _viewModel.Item;
        }
    }
}
