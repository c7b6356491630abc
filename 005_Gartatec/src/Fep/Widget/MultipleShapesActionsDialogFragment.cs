/*
 * Shows a list dialog of actions for a selection of several shapes, and the entries depend on the
 * selection. Merge room, set pattern position and clear photos appear only when the view model
 * allows them, while copy, cut and delete are always offered. Create sets up an activity-level
 * view model and registers a fragment result listener that calls clearPhotos, and OnCreate fetches
 * the view model from the activity again. Every item except clear photos calls the view model and
 * dismisses; clear photos only sends an empty result so the caller handles it.
 */
using Android.Content;
using Android.OS;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.ValvoLio;
using System.Collections.Generic;
using System;
using AndroidX.Fragment.App;

namespace Gartatec.Fep.Widget
{
    public class MultipleShapesActionsDialogFragment : ListDialogFragment
    {
        MultipleShapeActionViewModel _viewModel;

        public static MultipleShapesActionsDialogFragment Create(FragmentActivity activity, ToolManager toolManager, ShapeManager shapeManager, IShape shape, Action<MultipleShapesActionsDialogFragment> clearPhotos)
        {
            var viewModel = activity.CreateViewModel<MultipleShapeActionViewModel>();
            viewModel.SetShapeAndManager(toolManager, shapeManager, shape);
            var args = CreateDefaultRequestBundle(out var key);
            var dialog = new MultipleShapesActionsDialogFragment()
            {
                Arguments = args
            };

            // The result bundle carries no data. Any result arriving for this key is taken as a
            // request to clear photos.
            activity.SupportFragmentManager.SetFragmentResultListener(key, activity, new FragmentResultListener((k, b) =>
            {
                clearPhotos?.Invoke(dialog);
            }));

            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = Activity.CreateViewModel<MultipleShapeActionViewModel>();
        }

        protected override string Title
            => GetString(Resource.String.details);
        protected override List<DialogItem> CreateListItems()
        {
            var dilogItems = new List<DialogItem>();

            // Items are added in a fixed order with the conditional ones first. For example, with
            // no mergeable room, no room and no photo, the list holds just copy, cut and delete.
            if (_viewModel.CanMergeRoom())
            {
                dilogItems.Add(new DialogItem(Resource.String.merge_room, Resource.Drawable.ic_merge_room_black_24dp)
                {
                    ItemClick = () => { _viewModel.MergeRoom(); Dismiss(); }
                });
            }

            if (_viewModel.HasRoom())
            {
                dilogItems.Add(new DialogItem(Resource.String.set_pattern_position, Resource.Drawable.ic_bseam_black_24dp)
                {
                    ItemClick = () => { _viewModel.SetPatternPosition(); Dismiss(); }
                });
            }

            if (_viewModel.HasPhoto())
            {
                dilogItems.Add(new DialogItem(Resource.String.clear_photos, Resource.Drawable.ic_close_black_24dp)
                {
                    ItemClick = () => SetResult()
                });
            }

            dilogItems.Add(new DialogItem(Resource.String.copy, Resource.Drawable.ic_crop_din_black_24dp)
            {
                ItemClick = () => { _viewModel.CopyShapes(); Dismiss(); }
            });

            dilogItems.Add(new DialogItem(Resource.String.cut, Resource.Drawable.ic_crop_din_black_24dp)
            {
                ItemClick = () => { _viewModel.CutShapes(); Dismiss(); }
            });

            dilogItems.Add(new DialogItem(Resource.String.delete, Resource.Drawable.ic_delete_black_24dp)
            {
                ItemClick = () => { _viewModel.DeleteShapes(); Dismiss(); }
            });

            return dilogItems;
        }

        /// <summary>
        /// Sends an empty bundle through the base SetResult(Bundle). The listener in Create reacts
        /// to the result arriving, not to its contents.
        /// </summary>
        void SetResult()
        {
            var result = new Bundle();
            SetResult(result);
        }
    }
}
