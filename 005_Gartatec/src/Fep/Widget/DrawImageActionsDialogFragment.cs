/*
 * Shows a list dialog of actions for one drawn image: switching it between overlay and underlay,
 * and deleting it. A static factory gives an activity-level view model the tool manager, shape
 * manager and image, and the fragment fetches that view model again in OnCreate. Each item calls
 * the view model and then dismisses the dialog.
 */
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.ValvoLio;
using System.Collections.Generic;
using AndroidX.Fragment.App;
using Android.OS;

namespace Gartatec.Fep.Widget
{
    public class DrawImageActionsDialogFragment : ListDialogFragment
    {
        DrawImageActionViewModel _viewModel;
        protected override string Title
            => GetString(Resource.String.drawimage_details);

        public static DrawImageActionsDialogFragment Create(FragmentActivity activity, ToolManager toolManager, ShapeManager shapeManager, IDrawImage drawImage)
        {
            var viewModel = activity.CreateViewModel<DrawImageActionViewModel>();
            viewModel.SetShapeAndManager(toolManager, shapeManager, drawImage);
            return new DrawImageActionsDialogFragment();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment keeps no reference from Create. The shape and managers set there reach
            // it only through this lookup on the activity, so Create must have run against the
            // same activity.
            _viewModel = Activity.CreateViewModel<DrawImageActionViewModel>();
        }

        protected override List<DialogItem> CreateListItems()
        {
            // Only the opposite of the current mode is offered. An image whose IsUnderlay is true
            // gets the overlay item; otherwise it gets the underlay item.
            var toggledOverlayItem = _viewModel.IsUnderlay
                ? new DialogItem(Resource.String.overlay_drawings, Resource.Drawable.ic_overlay_drawings_black_24dp)
                {
                    ItemClick = () => { _viewModel.SetOverlay(); Dismiss(); }
                }
                : new DialogItem(Resource.String.underlay_drawings, Resource.Drawable.ic_undelay_drawings_black_24dp)
                {
                    ItemClick = () => { _viewModel.SetUnderlay(); Dismiss(); }
                };

            return new List<DialogItem>()
            {
                toggledOverlayItem,

                new DialogItem(Resource.String.delete, Resource.Drawable.ic_delete_black_24dp)
                {
                    ItemClick = () => { _viewModel.DeleteDrawImage(); Dismiss(); }
                }
            };
        }
    }
}
