/*
 * Shows the room edit dialog for a new or existing room and saves through an activity-scoped
 * RoomDetailViewModel. Create puts the room, model and selected layer on that ViewModel and passes
 * the add, pre-add and outside flags in Arguments. OnCreate reads them back and binds a
 * RoomDetailsInfo built from a clone of the room, so edits stay off the model until Done. Done
 * saves without a validation step and then runs the base handler.
 */
using System;

using Android.Content;
using Android.OS;

using AndroidX.Fragment.App;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.Fep.ViewModels;
using Gartatec.Measurement;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.Dialogs
{
    public class RoomDetailDialogFragment : DetailItemsDialogFragment<RoomDetailsInfo>
    {
        private RoomDetailViewModel _viewModel;
        private const string IS_ADD_KEY = "is_add_key";
        private const string IS_PRE_ADD_ROOM = "is_pre_add_room";
        private const string ADD_ROOM_OUTSIDE = "add_room_outside";

        public static RoomDetailDialogFragment Create(FragmentActivity activity, Action<DetailItemsDialogFragment<RoomDetailsInfo>> okAction, ModelContext context, IRoom room,
            bool isAdd, bool addRoomOutside = false, bool preAddRoom = false)
        {
            var viewModel = RoomDetailViewModel.CreateViewModel(activity);
            viewModel.Shape = room;
            viewModel.Model = context.Model;
            viewModel.Layer = context.SelectedLayer.Layer;

            var bundle = new Bundle();
            bundle.PutBoolean(IS_PRE_ADD_ROOM, preAddRoom);
            bundle.PutBoolean(ADD_ROOM_OUTSIDE, addRoomOutside);
            bundle.PutBoolean(IS_ADD_KEY, isAdd);
            var result = new RoomDetailDialogFragment
            {
                Arguments = bundle
            };
            result.SetActions(activity, okAction, null);

            return result;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Cancel is shown only when editing an existing room; Cancelable false also stops back
            // presses and outside taps from dismissing the dialog.
            ShowCancelButton = !Arguments.GetBoolean(IS_ADD_KEY);
            Cancelable = false;
            _viewModel = RoomDetailViewModel.CreateViewModel(Activity);
            var isPreAddRoom = Arguments.GetBoolean(IS_PRE_ADD_ROOM);
            var addRoomOutside = Arguments.GetBoolean(ADD_ROOM_OUTSIDE);
            DataContext = new RoomDetailsInfo((IRoom)ShapeHelper.Clone(_viewModel.Shape))
            {
                IsPreAddRoom = isPreAddRoom,
                AddRoomOutside = addRoomOutside
            };
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            _viewModel.SaveShape(DataContext);
            base.DoneButtonClicked(sender, e);
        }

        protected override DetailItemsLayout<RoomDetailsInfo> CreateEditLayout(RoomDetailsInfo dataContext)
        {
            return new RoomDetailsLayout(Context) { DataContext = dataContext };
        }
    }
}
