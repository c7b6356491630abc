/*
 * Shows the resize menu for a room. It offers reopen to draw, resize by drag, create arc, divide
 * floor, split wall, edit wall, draw wall, vertical and horizontal flips, split room when the
 * floor has several plan regions, and punch out. Create sets up an activity-level view model and
 * registers a fragment result listener that decodes the chosen flip and calls itemClicked with the
 * dialog. OnCreate fetches the view model from the activity again. The flips are reported to the
 * caller, and every other item runs a view-model method through PerformAndDismiss.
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
    public class RoomResizeActionsDialogFragment : ListDialogFragment
    {
        /// <summary>
        /// Bundle key shared by SetResult(Type) and the listener in Create.
        /// </summary>
        private const string TYPE_KEY = "type_key";

        /// <summary>
        /// Values start at 1, so a missing key, read as 0, matches neither flip.
        /// </summary>
        public enum Type
        {
            FlipVertical = 1,
            FlipHorizontal = 2
        }

        RoomResizeActionViewModel _viewModel;
        public static RoomResizeActionsDialogFragment Create(FragmentActivity activity, ToolManager toolManager, ShapeManager shapeManager, IRoom room, Action<RoomResizeActionsDialogFragment, Type> itemClicked)
        {
            var viewModel = activity.CreateViewModel<RoomResizeActionViewModel>();
            viewModel.SetShapeAndManager(toolManager, shapeManager, room);
            var args = CreateDefaultRequestBundle(out var key);
            var dialog = new RoomResizeActionsDialogFragment()
            {
                Arguments = args
            };

            // Decodes the int under TYPE_KEY, so for example 2 becomes FlipHorizontal, and passes
            // it with this dialog to itemClicked.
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
            _viewModel = Activity.CreateViewModel<RoomResizeActionViewModel>();
        }

        protected override string Title
            => GetString(Resource.String.resize);

        protected override List<DialogItem> CreateListItems()
        {
            var dialogItems = new List<DialogItem>();
            // The room must be an IFepRoom whose Floor is an IFepFloor. The floor is read only to
            // decide whether split room is offered.
            var floor = (_viewModel.Shape as IFepRoom).Floor as IFepFloor;
            dialogItems.Add(new DialogItem(Resource.String.reopen_to_draw, Resource.Drawable.ic_reopen_black)
            {
                ItemClick = () => PerformAndDismiss(_viewModel.ReopenToDraw)
            });
            dialogItems.Add(new DialogItem(Resource.String.resize_by_drag, Resource.Drawable.ic_resize_by_drag_black)
            {
                ItemClick = () => PerformAndDismiss(_viewModel.ResizeByDrag)
            });
            dialogItems.Add(new DialogItem(Resource.String.create_arc, Resource.Drawable.ic_arc_black_24dp)
            {
                ItemClick = () => PerformAndDismiss(_viewModel.CreateArc)
            });
            dialogItems.Add(new DialogItem(Resource.String.divide_floor, Resource.Drawable.ic_divide_black)
            {
                ItemClick = () => PerformAndDismiss(_viewModel.DivideFloor)
            });
            dialogItems.Add(new DialogItem(Resource.String.split_wall, Resource.Drawable.ic_divide_black)
            {
                ItemClick = () => PerformAndDismiss(_viewModel.SplitWall)
            });
            dialogItems.Add(new DialogItem(Resource.String.edit_wall, Resource.Drawable.ic_divide_black)
            {
                ItemClick = () => PerformAndDismiss(_viewModel.EditWall)
            });
            dialogItems.Add(new DialogItem(Resource.String.draw_wall, Resource.Drawable.ic_divide_black)
            {
                ItemClick = () => PerformAndDismiss(_viewModel.DrawWall)
            });
            dialogItems.Add(new DialogItem(Resource.String.flip_vertical, Resource.Drawable.ic_flip_v_black)
            {
                ItemClick = () => SetResult(Type.FlipVertical)
            });
            dialogItems.Add(new DialogItem(Resource.String.flip_horizontal, Resource.Drawable.ic_flip_h_black)
            {
                ItemClick = () => SetResult(Type.FlipHorizontal)
            });

            // Split room appears only when the floor has two or more plan regions. For example,
            // with two regions the list has eleven items, and with one it has ten.
            if (floor.PlanRegions.Count > 1)
            {
                dialogItems.Add(new DialogItem(Resource.String.split_room, Resource.Drawable.ic_divide_black)
                {
                    ItemClick = () => PerformAndDismiss(() => _viewModel.SplitRoom(this.Context))
                });
            }

            dialogItems.Add(new DialogItem(Resource.String.punch_out, Resource.Drawable.ic_punchout_25)
            {
                ItemClick = () => PerformAndDismiss(() => _viewModel.PunchOut())
            });

            return dialogItems;
        }

        /// <summary>
        /// Runs the view-model action before dismissing. A null action is skipped, and the dialog
        /// is still dismissed.
        /// </summary>
        void PerformAndDismiss(Action action)
        {
            action?.Invoke();
            Dismiss();
        }

        /// <summary>
        /// Writes the flip as an int under TYPE_KEY and passes the bundle to the base
        /// SetResult(Bundle); the flip items do not dismiss the dialog here.
        /// </summary>
        void SetResult(Type type)
        {
            var result = new Bundle();
            result.PutInt(TYPE_KEY, (int)type);
            SetResult(result);
        }
    }
}
