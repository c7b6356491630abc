/*
 * Edits view options in a detail-items dialog whose data comes from a view model created through
 * the host activity. Create puts the ViewOption into that view model before the dialog exists.
 * OnCreate reads it back, with the grid flag, into a ViewOptionData that the layout binds to. Done
 * saves the data through the view model before the base handling runs.
 */
using System;
using Android.OS;
using AndroidX.Fragment.App;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Drawing;

namespace Gartatec.Fep.Dialogs
{
    public class ViewOptionDialogFragment : DetailItemsDialogFragment<ViewOptionData>
    {
        ViewOptionLayout _layout;
        EditViewOptionViewModel _viewModel;

        public static ViewOptionDialogFragment Create(FragmentActivity fa, ViewOption viewOption, Action<DetailItemsDialogFragment<ViewOptionData>> doneButton)
        {
            // The input goes through the view model rather than fragment arguments, so OnCreate
            // can read it from the same activity-based view model even after recreation.
            EditViewOptionViewModel.CreateViewModel(fa).ViewOption = viewOption;
            var dialog = new ViewOptionDialogFragment();
            dialog.SetActions(fa, doneButton, null);
            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = EditViewOptionViewModel.CreateViewModel(Activity);
            DataContext = new ViewOptionData(_viewModel.ViewOption, _viewModel.GridVisible);
        }

        protected override DetailItemsLayout<ViewOptionData> CreateEditLayout(ViewOptionData dataContext)
        {
            _layout = new ViewOptionLayout(Context) { DataContext = dataContext };
            return _layout;
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            // Saves before calling base, so the data is stored before the base done handling runs
            // the caller's callback.
            _viewModel.Save(DataContext);
            base.DoneButtonClicked(sender, e);
        }
    }
}
