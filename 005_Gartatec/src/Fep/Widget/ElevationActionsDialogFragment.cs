/*
 * Shows a list dialog of actions for an elevation: details, resize by drag, save as template,
 * rotate and delete. Resize, rotate and delete run directly on an activity-level view model.
 * Details, save as template and a cleared product assignment are reported back to the caller as
 * fragment results. Create sets up the view model, builds the request bundle and registers the
 * result listener on the activity's fragment manager before returning the dialog, and OnCreate
 * later fetches the view model from the activity.
 */
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.ValvoLio;
using System.Collections.Generic;
using System;
using AndroidX.Fragment.App;
using Android.OS;

namespace Gartatec.Fep.Widget
{
    public class ElevationActionsDialogFragment : ListDialogFragment
    {
        /// <summary>
        /// Bundle key under which SetResult(Type) stores the chosen action and from which the
        /// listener in Create reads it back.
        /// </summary>
        private const string TYPE_KEY = "type_key";

        /// <summary>
        /// Values start at 1, so a bundle without TYPE_KEY, which reads back as 0, maps to no
        /// member.
        /// </summary>
        public enum Type
        {
            Detail = 1,
            AssignProductCleared = 2,
            SaveTemplate = 3
        }

        ElevationActionViewModel _viewModel;
        public static ElevationActionsDialogFragment Create(FragmentActivity activity, ToolManager toolManager, ShapeManager shapeManager, IElevation elevation, Action<ElevationActionsDialogFragment, Type> itemClicked)
        {
            var viewModel = activity.CreateViewModel<ElevationActionViewModel>();
            viewModel.SetShapeAndManager(toolManager, shapeManager, elevation);
            var args = CreateDefaultRequestBundle(out var key);
            var dialog = new ElevationActionsDialogFragment()
            {
                Arguments = args
            };

            // The listener is keyed by the request key from CreateDefaultRequestBundle and tied to
            // the activity's lifecycle. Its callback receives the dialog instance built here
            // together with the decoded action.
            activity.SupportFragmentManager.SetFragmentResultListener(key, activity, new FragmentResultListener((k, b) =>
            {
                var type = (Type)b.GetInt(TYPE_KEY);
                itemClicked?.Invoke(dialog, type);
            }));

            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = Activity.CreateViewModel<ElevationActionViewModel>();
        }

        protected override string Title
            => GetString(Resource.String.elevation_details);

        protected override List<DialogItem> CreateListItems() =>
            new List<DialogItem>()
            {
                new DialogItem(Resource.String.details, Resource.Drawable.ic_info_outline_black_24dp)
                {
                    // Details only reports the choice to the caller; this item does not call
                    // Dismiss itself.
                    ItemClick = () => SetResult(Type.Detail),
                },

                new DialogItem(Resource.String.resize_by_drag, Resource.Drawable.ic_resize_black_24dp)
                {
                    ItemClick = () => { _viewModel.Resize(); Dismiss(); }
                },

                new DialogItem(Resource.String.save_as_template, Resource.Drawable.ic_save_as_template_black_24dp)
                {
                    ItemClick = () => SetResult(Type.SaveTemplate),
                },

                new DialogItem(Resource.String.rotate, Resource.Drawable.ic_rotate_right_black_48dp)
                {
                    ItemClick = () => { _viewModel.Rotate(); Dismiss(); }
                },

                new DialogItem(Resource.String.delete, Resource.Drawable.ic_delete_black_24dp)
                {
                    ItemClick = () =>
                    {
                        _viewModel.DeleteElevation(); Dismiss();
                        // Runs after DeleteElevation and Dismiss. When ShapeHelper finds one or
                        // more assigned products on the view model's shape, the caller is sent
                        // AssignProductCleared; with zero, nothing is reported.
                        if(ShapeHelper.GetShapeAssignProduct(_viewModel.Shape).Count > 0)
                        {
                            SetResult(Type.AssignProductCleared);
                        }
                    }
                },
            };

        /// <summary>
        /// Packs the action as an int under TYPE_KEY. For example, SaveTemplate becomes 3, which
        /// the listener in Create casts back to Type.SaveTemplate.
        /// </summary>
        void SetResult(Type type)
        {
            var result = new Bundle();
            result.PutInt(TYPE_KEY, (int)type);
            SetResult(result);
        }
    }
}
