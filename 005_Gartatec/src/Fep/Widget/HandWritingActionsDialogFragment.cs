/*
 * Offers a single delete action for a handwriting shape in a list dialog. Create stores the tool
 * manager, shape manager and shape in a view model obtained from the activity, and OnCreate reads
 * the same view model back. The delete item removes the shape through the shape manager and closes
 * the dialog.
 */
using AndroidX.Fragment.App;

using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using static Gartatec.Resource;

namespace Gartatec.Fep.Widget
{
    public class HandWritingActionsDialogFragment : ListDialogFragment
    {
        protected override string Title => GetString(String.handwriting_details);

        HandWritingActionViewModel _viewModel;
        public static HandWritingActionsDialogFragment Create(FragmentActivity activity,
            Gartatec.Fep.Tools.ToolManager toolManager, Models.ShapeManager shapeManager,
            Gartatec.Fep.Model.IHandwriting handwriting)
        {
            // Sets up the view model before the fragment exists, so the shape does not have to
            // travel through fragment arguments.
            activity.CreateViewModel<HandWritingActionViewModel>().SetShapeAndManager(toolManager,
                shapeManager, handwriting);
            return new HandWritingActionsDialogFragment();
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Obtains the same activity view model that Create filled, which keeps working after
            // the fragment is recreated.
            _viewModel = Activity.CreateViewModel<HandWritingActionViewModel>();
        }

        protected override System.Collections.Generic.List<DialogItem> CreateListItems()
        {
            return new System.Collections.Generic.List<DialogItem>
            {
                new DialogItem(String.delete, Drawable.ic_delete_black_24dp){ ItemClick = () =>
                {
                    // Deletes first and then dismisses, so the shape is gone by the time the
                    // dialog closes.
                    _viewModel.DeleteDrawHandWriting();
                    Dismiss();
                } }
            };
        }
    }

    public class HandWritingActionViewModel : ShapeDataContextViewModel<Gartatec.Fep.Model.IHandwriting>
    {
        public void DeleteDrawHandWriting()
        {
            ShapeManager.DeleteShape(Shape);
        }

    }
}
