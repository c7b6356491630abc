/*
 * Shows a detail-items edit dialog for an IFepModel. Create puts the model in the activity's
 * ProjectMeasurementViewModel and hands doneAction to SetActions. OnCreate reads the model back
 * into DataContext, and CreateEditLayout builds a ProjectMeasurementLayout bound to it.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using System;

namespace Gartatec.Fep.App
{
    public class ProjectMeasurementDialogFragment : DetailItemsDialogFragment<IFepModel>
    {
        ProjectMeasurementViewModel _viewModel;

        public static ProjectMeasurementDialogFragment Create(
            FragmentActivity? activity,
            IFepModel? model,
            Action<DetailItemsDialogFragment<IFepModel>>? doneAction)
        {
            var viewModel = ProjectMeasurementViewModel.CreateViewModel(activity!);
            viewModel.Model = model!;

            var dialog = new ProjectMeasurementDialogFragment();
            dialog.SetActions(activity!, doneAction!);
            return dialog;
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Uses Activity, matching Create, so both reach the activity-scoped view model.
            _viewModel = ProjectMeasurementViewModel.CreateViewModel(Activity!);
            DataContext = _viewModel.Model;
        }

        protected override DetailItemsLayout<IFepModel> CreateEditLayout(IFepModel dataContext)
        {
            return new ProjectMeasurementLayout(Context!)
            {
                DataContext = dataContext
            };
        }
    }
}
