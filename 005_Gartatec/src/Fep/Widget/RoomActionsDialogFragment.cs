/*
 * Shows the action list for one room and reports the chosen action back to the caller. Create puts
 * the tool manager, shape manager and room into the activity's RoomActionViewModel. It also
 * registers a fragment result listener under the request key that it packs into the dialog's
 * arguments. OnCreate fetches that view model again from the same activity. Some items act on the
 * view model directly and then dismiss. Others send a Type number through SetResult, and the
 * caller's itemClicked callback decides what happens next.
 */
using System;
using System.Collections.Generic;
using System.Text;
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
using Gartatec.Utilities;

namespace Gartatec.Fep.Widget
{
    public class RoomActionsDialogFragment : ListDialogFragment
    {
        const string TYPE_KEY = "type_key";

        /// <summary>
        /// Results travel as these int values in the result bundle. The numbers written by
        /// SetResult and the cast in the Create listener must stay in step.
        /// </summary>
        public enum Type
        {
            Detail = 1,
            AssignItem = 2,
            Resize = 3,
            PhotoCleared = 4,
            DeleteRoom = 5,
            SaveTemplate = 6,
            FloorCondition = 7,
        }

        public static RoomActionsDialogFragment Create(
            FragmentActivity activity,
            ToolManager toolManager,
            ShapeManager shapeManager,
            IRoom room,
            Action<RoomActionsDialogFragment, Type> itemClicked
            )
        {
            // The view model is filled before the dialog exists, so the room reaches OnCreate
            // through the activity rather than through the arguments bundle.
            activity.CreateViewModel<RoomActionViewModel>().SetShapeAndManager(toolManager, shapeManager, room);

            var bundle = CreateDefaultRequestBundle(out var requestKey);
            var dialog = new RoomActionsDialogFragment { Arguments = bundle };
            // The listener is registered with the activity as lifecycle owner, under requestKey. A
            // result this dialog sets with the same key reaches the lambda, which reads the Type
            // back and passes it on together with the dialog.
            activity.SupportFragmentManager.SetFragmentResultListener(
                requestKey,
                activity,
                new FragmentResultListener((k, b) =>
                    {
                        var type = (Type)b.GetInt(TYPE_KEY);
                        itemClicked?.Invoke(dialog, type);
                    }));

            return dialog;
        }

        RoomActionViewModel _viewModel;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Fetched from the activity, not the fragment, so it is the activity-level view model
            // that Create filled with the room and managers.
            _viewModel = Activity.CreateViewModel<RoomActionViewModel>();
        }

        protected override string Title => GetString(Resource.String.room_details);

        /// <summary>
        /// Which items appear, and the activate/deactivate label, are decided once, from the view
        /// model's state when the list is built.
        /// </summary>
        protected override List<DialogItem> CreateListItems()
        {
            var list = new List<DialogItem>();

            list.Add(new DialogItem(Resource.String.label_height_coving, Resource.Drawable.ic_info_outline_black_24dp) { ItemClick = () => SetResult(Type.Detail) });

            if (_viewModel.ShowResetLayouDir())
            {
                list.Add(new DialogItem(Resource.String.reset_layout_direction, Resource.Drawable.ic_layout_direction_24dp) { ItemClick = () => { _viewModel.ResetLayoutDirection(); Dismiss(); } });
            }
            list.Add(new DialogItem(Resource.String.layout_direction, Resource.Drawable.ic_layout_direction_24dp) { ItemClick = () => { _viewModel.SetLayoutDirection(); Dismiss(); } });

            // Products, Resize, Details, Floor condition, Save as template and Delete only report
            // a Type; the caller's callback performs the action.
            list.Add(new DialogItem(Resource.String.products, Resource.Drawable.ic_products_black_24dp) { ItemClick = TapProductItem });
            list.Add(new DialogItem(Resource.String.resize, Resource.Drawable.ic_resize_black_24dp, isNew: true) { ItemClick = () => SetResult(Type.Resize) });
            list.Add(new DialogItem(Resource.String.rotate, Resource.Drawable.ic_rotate_right_black_48dp) { ItemClick = () => { _viewModel.Rotate(); Dismiss(); } });
            list.Add(new DialogItem(Resource.String.set_pattern_position, Resource.Drawable.ic_bseam_black_24dp) { ItemClick = () => { _viewModel.SetPatternPosition(); Dismiss(); } });

            list.Add(new DialogItem(Resource.String.photos, Droid.Resource.Drawable.ic_photo_black_24dp) { ItemClick = () => { AddPhoto(); Dismiss(); } });
            if (_viewModel.HasPhotos)
            {
                list.Add(new DialogItem(Resource.String.clear_photos, Resource.Drawable.ic_close_black_24dp) { ItemClick = ConfirmToClearPhotos });
            }

            if (M2AccountHelper.IsHtmlFormExists(_viewModel.Shape))
            {
                list.Add(new DialogItem(Resource.String.floor_condition, Resource.Drawable.ic_info_outline_black_24dp) { ItemClick = () => SetResult(Type.FloorCondition) });
            }

            list.Add(new DialogItem(Resource.String.save_as_template, Resource.Drawable.ic_save_as_template_black_24dp) { ItemClick = () => SetResult(Type.SaveTemplate) });
            // The label follows the shape's current state: an active shape offers Deactivate, an
            // inactive one Activate.
            var titleRes = _viewModel.Shape.IsActive
                ? Resource.String.deactivate
                : Resource.String.activate;
            list.Add(new DialogItem(titleRes, Resource.Drawable.ic_deactivate_black_24dp) { ItemClick = () => { _viewModel.ActivateOrDeactivateShape(); Dismiss(); } });


            list.Add(new DialogItem(Resource.String.delete, Resource.Drawable.ic_delete_black_24dp) { ItemClick = () => SetResult(Type.DeleteRoom) });

            return list;
        }

        private void TapProductItem()
        {
            SetResult(Type.AssignItem);
        }

        private void AddPhoto()
        {
            PhotosActivity.StartShapePhoto(Context, _viewModel.Shape);
        }

        private void ConfirmToClearPhotos()
        {
            // The confirmation goes on the child fragment manager. Only on confirm does it close
            // itself, clear the photos and report PhotoCleared. On cancel the photos stay and no
            // result is sent.
            MessageDialogFragment.Create(
            this,
            GetString(Resource.String.warning),
            Context.GetString(Resource.String.sure_to_clear_photos),
            d =>
            {
                d.Dismiss();

                _viewModel.ClearPhotos();
                SetResult(Type.PhotoCleared);
            }).Show(ChildFragmentManager, string.Empty);
        }

        /// <summary>
        /// Packs the Type as an int under TYPE_KEY, the key the Create listener reads back.
        /// </summary>
        private void SetResult(Type type)
        {
            var bundle = new Bundle();
            bundle.PutInt(TYPE_KEY, (int)type);
            SetResult(bundle);
        }
    }
}
