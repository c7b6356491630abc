/*
 * Shows a wall dialog with a single Details item and reports the tap to the caller. Create stores
 * the wall and managers in the activity's ShapeDataContextViewModel<IWall> and registers a result
 * listener under the request key packed into the arguments. The item sets an empty result bundle.
 * The listener ignores the bundle's contents and calls detailClicked with the dialog.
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
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;

using Gartatec.Fep.Views;


namespace Gartatec.Fep.Widget
{
    public class WallActionsDialogFragment : ListDialogFragment
    {
        protected override string Title => GetString(Resource.String.wall_details);

        public static WallActionsDialogFragment Create(
            FragmentActivity activity,
            ToolManager toolManager,
            ShapeManager shapeManager,
            IWall wall,
            Action<WallActionsDialogFragment> detailClicked
            )
        {
            ShapeDataContextViewModel<IWall>.Create(activity, toolManager, shapeManager, wall);

            var bundle = CreateDefaultRequestBundle(out var requestKey);
            var dialog = new WallActionsDialogFragment { Arguments = bundle };
            activity.SupportFragmentManager.SetFragmentResultListener(
                requestKey,
                activity,
                new FragmentResultListener((k, b) =>
                {
                    detailClicked?.Invoke(dialog);
                }));

            return dialog;
        }
    
        protected override List<DialogItem> CreateListItems()
        {
            // Any result under this dialog's key counts as a Details tap, so the empty bundle
            // carries nothing the listener needs.
            var list = new List<DialogItem>
            {
                new DialogItem(Resource.String.details, Resource.Drawable.ic_info_outline_black_24dp) { ItemClick = () => SetResult(new Bundle()) }
            };

            return list;
        }
    }
}
