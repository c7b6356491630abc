/*
 * Dialog for editing an elevation's details. Create puts the model and shape into the
 * activity-scoped ElevationDetailViewModel and puts two flags into the arguments bundle. OnCreate
 * fetches that same view model and builds the ElevationDetailsInfo used as DataContext. On Done,
 * the base handling runs first and then the view model saves the info. Create must be called with
 * the activity that later hosts the fragment, or OnCreate finds a view model with no shape.
 */
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using System;

namespace Gartatec.Fep.Dialogs;

public class ElevationDetailsDialogFragment : DetailItemsDialogFragment<ElevationDetailsInfo>
{
    /// <summary>
    /// Bundle keys for the two booleans; the model and shape travel through the view model instead.
    /// </summary>
    private const string SHOW_ENTRY = "show_entry";
    private ElevationDetailViewModel _viewModel;
    private const string IS_ADD_KEY = "is_add_key";

    public static ElevationDetailsDialogFragment Create(
        FragmentActivity activity,
        IModel model,
        IElevation elevation,
        bool isShowCutoutDetailsEntry,
        bool isAdd,
        Action<DetailItemsDialogFragment<ElevationDetailsInfo>> doneAction)
    {
        ElevationDetailViewModel model1 = ElevationDetailViewModel.CreateViewModel(activity);
        model1.Model = model;
        model1.Shape = elevation;
        Bundle bundle = new Bundle();
        bundle.PutBoolean(SHOW_ENTRY, isShowCutoutDetailsEntry);
        bundle.PutBoolean(IS_ADD_KEY, isAdd);

        ElevationDetailsDialogFragment dialogFragment = new ElevationDetailsDialogFragment()
        {
            Arguments = bundle
        };

        dialogFragment.SetActions(activity, doneAction, null);

        return dialogFragment;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // Cancel is hidden when adding a new elevation and shown when editing an existing one.
        ShowCancelButton = !Arguments.GetBoolean(IS_ADD_KEY);
        _viewModel = ElevationDetailViewModel.CreateViewModel(Activity);

        bool showCutoutDetailsEntry = Arguments.GetBoolean(SHOW_ENTRY, false);

        // The flag is given both to the constructor and to the property.
        ElevationDetailsInfo detailsInfo = new ElevationDetailsInfo(_viewModel.Shape, showCutoutDetailsEntry)
        {
            IsShowCutoutDetailsEntry = showCutoutDetailsEntry
        };

        DataContext = detailsInfo;
    }

    protected override DetailItemsLayout<ElevationDetailsInfo> CreateEditLayout(ElevationDetailsInfo info)
    {
        ElevationDetailsLayout layout = new ElevationDetailsLayout(Context)
        {
            DataContext = info,
        };

        layout.OnAssignmentClicked += (s, e) => { AssignShape(); };

        return layout;
    }

    /// <summary>
    /// Unlike the stair and wall dialogs, this one saves without validating, and only after the
    /// base handling.
    /// </summary>
    protected override void DoneButtonClicked(object sender, EventArgs e)
    {
        base.DoneButtonClicked(sender, e);

        _viewModel.SaveShape(DataContext);
    }

    private void AssignShape()
    {
        // The `as` cast yields null if the model is not an IFepModel, and that null is passed on
        // to CreateIntent.
        FepModel.IFepModel model = _viewModel.Model as FepModel.IFepModel;
        Intent intent = AssignShapeActivity.CreateIntent(Context, model, _viewModel.Shape);
        Context.StartActivity(intent);
    }
}
