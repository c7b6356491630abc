/*
 * Dialog for editing a wall. Create stores the model and wall in the activity-scoped
 * WallDetailViewModel; no arguments bundle is used. OnCreate builds WallDetailsInfo from that
 * shape and sets IsPad from Setting. Done saves only when the layout validates.
 */
using System;
using Android.OS;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.Dialogs;

public class WallDetailsDialogFragment : DetailItemsDialogFragment<WallDetailsInfo>
{
    private WallDetailsLayout _layout;
    private WallDetailViewModel _viewModel;
        
    public static WallDetailsDialogFragment Create(FragmentActivity activity, IModel model, IWall wall, Action<DetailItemsDialogFragment<WallDetailsInfo>> doneAction)
    {
        WallDetailViewModel model1 = WallDetailViewModel.CreateViewModel(activity);
        model1.Model = model;
        model1.Shape = wall;

        WallDetailsDialogFragment dialogFragment = new WallDetailsDialogFragment();

        dialogFragment.SetActions(activity, doneAction, null);

        return dialogFragment;
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        _viewModel = WallDetailViewModel.CreateViewModel(Activity);

        // IsPad is read from Setting each time the fragment is created.
        DataContext = new WallDetailsInfo(_viewModel.Shape)
        {
            IsPad = Setting.IsPad()
        };
    }

    protected override DetailItemsLayout<WallDetailsInfo> CreateEditLayout(WallDetailsInfo info)
    {
        _layout = new WallDetailsLayout(Context)
        {
            DataContext = info
        };

        return _layout;
    }

    /// <summary>
    /// The base handling runs before SaveShape here, the reverse of the stair dialog's order; if
    /// validation fails, neither runs.
    /// </summary>
    protected override void DoneButtonClicked(object sender, EventArgs e)
    {
        if (EditLayout.Validate())
        {
            base.DoneButtonClicked(sender, e);
 
            _viewModel.SaveShape(DataContext);
        }
     }
}
