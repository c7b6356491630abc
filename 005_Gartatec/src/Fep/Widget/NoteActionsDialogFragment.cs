/*
 * Shows a list dialog for a note with two items, details and delete. Create gives an
 * activity-level view model the managers and note, and registers a fragment result listener that
 * calls detailClicked with the dialog. OnCreate fetches the view model from the activity again,
 * and delete runs through it and dismisses.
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
using System;

namespace Gartatec.Fep.Widget
{
    public class NoteActionsDialogFragment : ListDialogFragment
    {
        NoteActionViewModel _viewModel;
        protected override string Title
            => GetString(Resource.String.note_details);

        public static NoteActionsDialogFragment Create(FragmentActivity activity, ToolManager toolManager, ShapeManager shapeManager, INote note, Action<NoteActionsDialogFragment> detailClicked)
        {
            var viewModel = activity.CreateViewModel<NoteActionViewModel>();
            viewModel.SetShapeAndManager(toolManager, shapeManager, note);
            var args = CreateDefaultRequestBundle(out var key);
            var dialog = new NoteActionsDialogFragment()
            {
                Arguments = args
            };
            // Any result under this request key means details was chosen; the bundle's contents
            // are not read.
            activity.SupportFragmentManager.SetFragmentResultListener(key, activity, new FragmentResultListener((k, b) =>
            {
                detailClicked?.Invoke(dialog);
            }));
            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = Activity.CreateViewModel<NoteActionViewModel>();
        }

        protected override List<DialogItem> CreateListItems()
            => new List<DialogItem>()
            {
                new DialogItem(Resource.String.details, Resource.Drawable.ic_info_outline_black_24dp)
                {
                    // Sends an empty bundle instead of dismissing, which leaves the follow-up to
                    // detailClicked.
                    ItemClick = () => SetResult(new Bundle()),
                },

                new DialogItem(Resource.String.delete, Resource.Drawable.ic_delete_black_24dp)
                {
                    ItemClick = () => { _viewModel.DeleteNote(); Dismiss(); }
                }
            };
    }
}
