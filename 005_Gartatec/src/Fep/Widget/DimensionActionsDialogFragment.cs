/*
 * Offers rotate and delete actions for one dimension shape in a list dialog. Create stores the
 * tool manager, shape manager and dimension in a view model obtained from the activity. The new
 * fragment then reads that view model back in OnCreate, so no arguments bundle is needed. Each
 * item calls the view model and then closes the dialog.
 */
using AndroidX.Fragment.App;

using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using static Gartatec.Resource;

namespace Gartatec.Fep.Widget
{
    public class DimensionActionsDialogFragment : ListDialogFragment
    {
        protected override string Title => GetString(String.dimension_details);

        DimensionActionViewModel _viewModel;
        public static DimensionActionsDialogFragment Create(FragmentActivity activity, 
            Gartatec.Fep.Tools.ToolManager toolManager, Models.ShapeManager shapeManager, 
            Gartatec.Fep.Model.IDimensioning dimensioning)
        {
            // CreateViewModel is called on the same activity here and in OnCreate, which is how
            // the shape reaches the fragment.
            activity.CreateViewModel<DimensionActionViewModel>().SetShapeAndManager(toolManager,
                shapeManager, dimensioning);
            return new DimensionActionsDialogFragment();
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Re-fetched in OnCreate so the fragment uses the view model set up in Create,
            // including after recreation.
            _viewModel = Activity.CreateViewModel<DimensionActionViewModel>();
        }

        protected override System.Collections.Generic.List<DialogItem> CreateListItems()
        {
            return new System.Collections.Generic.List<DialogItem>
            {
                new DialogItem(String.rotate, Drawable.ic_rotate_right_black_48dp) { ItemClick = () =>
                {
                    _viewModel.Rotate();
                    Dismiss();
                } },
                new DialogItem(String.delete, Drawable.ic_delete_black_24dp){ ItemClick = () =>
                {
                    _viewModel.DeleteDimension();
                    Dismiss();
                } }
            };
        }
    }

    public class DimensionActionViewModel : ShapeDataContextViewModel<Gartatec.Fep.Model.IDimensioning>
    {
        public void Rotate()
        {
            // Pushes RotateTool with the dimension as its argument, so rotation continues
            // interactively in the tool rather than here.
            ToolManager.Push(typeof(Gartatec.Fep.Tools.RotateTool), Shape);
        }


        public void DeleteDimension()
        {
            ShapeManager.DeleteShape(Shape);
        }

    }


}
