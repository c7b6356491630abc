/*
 * Shows the door or window edit dialog and saves the result through an activity-scoped
 * OpeningDetailViewModel. Create stores the model, context and real wall unit on that ViewModel
 * and puts the two flags in Arguments. OnCreate reads them back, clones the wall unit so the form
 * edits a copy, and binds the copy. On Done the form is validated first. Only a valid form is
 * saved onto the real shape and passed to the base handler, so an invalid form keeps the dialog
 * open.
 */
using System;

using Android.Content;
using Android.OS;

using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.Fep.ViewModels;
using Gartatec.ValvoLio.Setting;
using Gartatec.Production;
using Gartatec.Revertible;

namespace Gartatec.Fep.Dialogs
{
    public class OpeningDetailDialogFragment : DetailItemsDialogFragment<OpeningDetailInfo>
    {
        private OpeningDetailViewModel _viewModel;
        private const string IS_SHOW_EXTRA_ITEM_KEY = "is_show_extra_item_key";
        private const string IS_ADD_KEY = "is_add_key";


        public static OpeningDetailDialogFragment Create(FragmentActivity activity, ModelContext context, IWallUnit wall, bool showExtraItem, bool isAdd, Action<DetailItemsDialogFragment<OpeningDetailInfo>> doneAction)
        {
            var viewModel = OpeningDetailViewModel.CreateViewModel(activity);
            viewModel.Model = context.Model;
            viewModel.ModelContext = context;
            viewModel.Shape = wall;

            var bundle = new Bundle();
            bundle.PutBoolean(IS_SHOW_EXTRA_ITEM_KEY, showExtraItem);
            bundle.PutBoolean(IS_ADD_KEY, isAdd);
            var result = new OpeningDetailDialogFragment()
            {
                Arguments = bundle,
            };
            // No cancel action is passed; whether the cancel button shows is decided in OnCreate.
            result.SetActions(activity, doneAction, null);

            return result;
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            if(EditLayout.Validate())
            {
                _viewModel.SaveShape(DataContext);
                base.DoneButtonClicked(sender, e);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = OpeningDetailViewModel.CreateViewModel(Activity);
            var wall = _viewModel.Shape.Clone();
            wall.FloorLine = _viewModel.Shape.FloorLine;
            DataContext = new OpeningDetailInfo()
            {
                ShowExtraItem = Arguments.GetBoolean(IS_SHOW_EXTRA_ITEM_KEY),
                Wall = wall,
                IsShowDoorParameterEntry = true,
            };
            // When adding a new opening the cancel button is hidden, leaving Done as the visible
            // way out.
            ShowCancelButton = !Arguments.GetBoolean(IS_ADD_KEY);
        }

        protected override DetailItemsLayout<OpeningDetailInfo> CreateEditLayout(OpeningDetailInfo dataContext)
        {
            var result = new OpeningDetailsLayout(Context) { DataContext = dataContext };
            result.AssignmentClicked += (s, e) =>
            {
                AssignShape();
            };

            return result;
        }

        private void AssignShape()
        {
            // The assignment screen gets the original shape, not the edited copy, so unsaved form
            // changes are not part of it.
            var intent = AssignShapeActivity.CreateIntent(Context, _viewModel.ModelContext.FepModel, _viewModel.Shape);
            Context.StartActivity(intent);
        }
    }
}
