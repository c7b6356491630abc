/*
 * Shows the wall layer menu for one wall. Copy profile is always offered; when a profile is on the
 * clipboard, it can also be applied to this wall or to all walls. Create fills the activity's
 * WallLayerActionViewModel with the wall and managers and returns a dialog with no arguments or
 * result listener. OnCreate fetches that view model from the activity. Each item calls the view
 * model and then dismisses.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

using Gartatec.Commands;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;

using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;

using Gartatec.Xmlable;

namespace Gartatec.Fep.Widget
{
    public class WallLayerActionsDialogFragment : ListDialogFragment
    {
        WallLayerActionViewModel _viewModel;

        public static WallLayerActionsDialogFragment Create(
            FragmentActivity activity,
            ToolManager toolManager,
            ShapeManager shapeManager,
            IWall wall)
        {
            activity.CreateViewModel<WallLayerActionViewModel>().SetShapeAndManager(toolManager, shapeManager, wall);
            return new WallLayerActionsDialogFragment();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _viewModel = Activity.CreateViewModel<WallLayerActionViewModel>();
        }

        protected override string Title => GetString(Resource.String.wall_layer_details);

        protected override List<DialogItem> CreateListItems()
        {
            var list = new List<DialogItem>();
            list.Add(new DialogItem(Resource.String.copy_profile, Resource.Drawable.ic_copy_profile_black_24dp) { ItemClick = () => PerformAndDismiss(() => _viewModel.CopyProfile()) });

            // Checked when the list is built, so the apply items appear only if a profile was
            // copied before this dialog opened.
            if (_viewModel.ShowApplySettings())
            {
                list.Add(new DialogItem(Resource.String.apply_profile, Resource.Drawable.ic_apply_profile_black_24dp) { ItemClick = () => PerformAndDismiss(() => _viewModel.ApplyProfile()) });
                list.Add(new DialogItem(Resource.String.apply_all, Resource.Drawable.ic_apply_all_black_24dp) { ItemClick = () => PerformAndDismiss(() => _viewModel.ApplyAll()) });
            }

            return list;
        }

        /// <summary>
        /// The action runs before Dismiss, so the edit is finished by the time the dialog closes.
        /// An exception from the action skips the Dismiss.
        /// </summary>
        private void PerformAndDismiss(Action action)
        {
            action?.Invoke();
            Dismiss();
        }
    }
}
