/*
 * Builds the action panel for a single room: a header with its label, area and perimeter, and
 * buttons that each pass the room to a matching public callback. Several entries depend on the
 * room's state. The activate/deactivate text follows IsActive. The reset-layout, clear-photos and
 * floor-condition entries appear only when the room has a custom layout direction, photos, or an
 * HTML form, respectively.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.Utilities;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public class RoomActionsLayout : ShapeActionsLayout{
        public Action<IRoom> DetailsClicked { get; set; }
        public Action<IRoom> EditClicked { get; set; }
        public Action<IRoom> PhotosClicked { get; set; }
        public Action<IRoom> ProductsClicked { get; set; }
        public Action<IRoom> SetLayoutDirectionClicked { get; set; }
        public Action<IRoom> ResetLayoutDirectionClicked { get; set; }
        public Action<IRoom> SetPatternPositionClicked { get; set; }
        public Action<IRoom> RotateClicked { get; set; }
        public Action<IRoom> DeactivateClicked { get; set; }
        public Action<IRoom> DeleteClicked { get; set; }
        public Action<IRoom> ClearPhotosClicked { get; set; }
        public Action<IRoom> SaveAsTemplateClicked { get; set; }
        public Action<IRoom> FloorConditionClicked { get; set; }

        public RoomActionsLayout(Context context, IShape shape) : base(context, shape) {
            Initialize(context);
        }

        private void Initialize(Context context) {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.RoomActionsLayout, this, true);
            // The shape must be an IRoom, since room is read directly for its activity, label and
            // photos.
            var room = Shape as IRoom;

            var txtTitle = view.FindViewById<TextView>(Resource.Id.textView_Title);
            var txtDescription = view.FindViewById<TextView>(Resource.Id.textView_Description);
            var btnDeactivate = view.FindViewById<TextView>(Resource.Id.button_Deactivate);

            // One button serves both directions. Its text reads Deactivate for an active room and
            // Activate for an inactive one, but it always fires DeactivateClicked, so the handler
            // has to check IsActive itself.
            var toggleLabelId = room.IsActive ? Resource.String.Deactivate : Resource.String.Activate;
            btnDeactivate.SetText(toggleLabelId);
            txtTitle.Text = room.Label;
            // Area and perimeter come from RoomHelper and are formatted by MeasureHelper. Both are
            // computed once, when the panel is built.
            txtDescription.Text =
                $"{MeasureHelper.AreaToString(RoomHelper.GetArea(room))}, {MeasureHelper.LengthToString(RoomHelper.GetPemimeter(room))}";

            view.FindViewById(Resource.Id.button_Details).Click += (s, e) => DetailsClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_Edit).Click += (s, e) => EditClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_Photos).Click += (s, e) => PhotosClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_Products).Click += (s, e) => ProductsClicked?.Invoke(room);
            var btnResetLayoutDir = view.FindViewById(Resource.Id.button_ResetLayoutDir);
            btnResetLayoutDir.Click += (s, e) => ResetLayoutDirectionClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_SetLayoutDir).Click += (s, e) => SetLayoutDirectionClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_SetPatternPosition).Click += (s, e) => SetPatternPositionClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_Rotate).Click += (s, e) => RotateClicked?.Invoke(room);
            btnDeactivate.Click += (s, e) => DeactivateClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_Delete).Click += (s, e) => DeleteClicked?.Invoke(room);
            view.FindViewById(Resource.Id.button_SaveAsTemplate).Click += (s, e) => SaveAsTemplateClicked?.Invoke(room);

            // Reset is offered only when at least one plan region has AutoLayoutDir turned off. A
            // room whose regions all use the automatic direction has nothing to reset.
            bool hasCustomLayout = RoomHelper.GetPlanRegions(room).Any(pr => !pr.AutoLayoutDir);
            btnResetLayoutDir.Visibility = hasCustomLayout ? ViewStates.Visible : ViewStates.Gone;

            var btnClearPhotos = view.FindViewById<TextView>(Resource.Id.button_ClearPhotos);
            btnClearPhotos.Click += (s, e) => ClearPhotosClicked?.Invoke(room);
            btnClearPhotos.Visibility =
                room.Photos.Any() ? ViewStates.Visible : ViewStates.Gone;

            var txtFloorCondition = view.FindViewById<TextView>(Resource.Id.textView_FloorCondition);
            // Shown only when M2AccountHelper.IsHtmlFormExists reports a form for this room. The
            // click handler is attached either way, but a view that is Gone receives no touches.
            txtFloorCondition.Visibility = M2AccountHelper.IsHtmlFormExists(room) ? ViewStates.Visible : ViewStates.Gone;
            txtFloorCondition.Click += (s,e)=> FloorConditionClicked?.Invoke(room);
        }
    }
}
