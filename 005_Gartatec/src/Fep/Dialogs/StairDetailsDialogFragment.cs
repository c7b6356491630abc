/*
 * Dialog for editing a stair unit. Create stores the model and unit in the activity-scoped
 * StairDetailViewModel and stores the showEntry flag in the arguments. The layout raises events:
 * the stringer product links open AssignShapeActivity for the left or right stringer. A stringer
 * length change saves at once and then reloads the info. Done saves only if the layout validates,
 * and runs the base handling after saving.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using System;

namespace Gartatec.Fep.Dialogs;

public class StairDetailsDialogFragment : DetailItemsDialogFragment<StairwayInfo>
{
    private const string SHOW_ENTRY = "show_entry";
    private StairDetailViewModel _viewModel;

    public static StairDetailsDialogFragment Create(
        FragmentActivity activity,
        IModel model,
        IStairUnit unit,
        bool showEntry,
        Action<DetailItemsDialogFragment<StairwayInfo>> okAction
    )
    {
        StairDetailViewModel model1 = StairDetailViewModel.CreateViewModel(activity);
        model1.Model = model;
        model1.Shape = unit;

        Bundle bundle = new Bundle();
        bundle.PutBoolean(SHOW_ENTRY, showEntry);

        StairDetailsDialogFragment dialogFragment = new StairDetailsDialogFragment()
        {
            Arguments = bundle
        };

        dialogFragment.SetActions(activity, okAction, null);

        return dialogFragment;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // The Cancel button is always hidden for this dialog.
        ShowCancelButton = false;
        _viewModel = StairDetailViewModel.CreateViewModel(Activity);
        DataContext = StairwayHelper.GetStairwayInfo(_viewModel.Shape);
    }

    protected override DetailItemsLayout<StairwayInfo> CreateEditLayout(StairwayInfo info)
    {
        StairDetailsLayout detailsLayout = new StairDetailsLayout(Context)
        {
            DataContext = info,
            IsCreateShape = Arguments.GetBoolean(SHOW_ENTRY, false)
        };

        detailsLayout.StringerLeftProductClicked += (s, e) => { StringerLeftProductClicked(); };
        detailsLayout.StringerRightProductClicked += (s, e) => { StringerRightProductClicked(); };
        // The event argument is the edited StairwayInfo, which is saved immediately rather than
        // waiting for Done.
        detailsLayout.StringerLengthChanged += (s, e) => { UpdateStairwayInfo(_viewModel.Shape, e); };

        return detailsLayout;
    }

    protected override void DoneButtonClicked(object sender, EventArgs e)
    {
        // If validation fails, nothing is saved and the dialog stays open.
        if (EditLayout.Validate())
        {
            _viewModel.SaveShape(DataContext);

            base.DoneButtonClicked(sender, e);
        }
    }

    /// <summary>
    /// Rebuilds DataContext from the updated unit so the layout shows the values as recomputed
    /// after the save, then rebinds the layout to it.
    /// </summary>
    private void UpdateStairwayInfo(IStairUnit stairUnit, StairwayInfo stairway)
    {
        _viewModel.SaveShape(stairway);

        DataContext = StairwayHelper.GetStairwayInfo(stairUnit);
        EditLayout.DataContext = DataContext;
    }

    private void StringerLeftProductClicked()
    {
        var stairway = _viewModel.Stairway;
        AssignStringerProduct(stairway.LeftStringer);
    }

    private void StringerRightProductClicked()
    {
        var stairway = _viewModel.Stairway;
        AssignStringerProduct(stairway.RightStringer);
    }

    /// <summary>
    /// Opens the assignment screen for one stringer; the model is cast with `as`, so a
    /// non-IFepModel model becomes null.
    /// </summary>
    private void AssignStringerProduct(IStairStringer ss)
    {
        var intent = AssignShapeActivity.CreateIntent(
            Context,
            _viewModel.Model as IFepModel,
            ss
        );

        this.StartActivity(intent);
    }
}
