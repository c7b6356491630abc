/*
 * Builds the action panel for a stair unit, passing both the unit and the stairway that owns it to
 * every callback. The header shows the stairway's label. The activate/deactivate text follows the
 * stairway's IsActive. Clear photos is shown only when the stairway has photos.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Model;
using Gartatec.Measurement;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public class StairActionsLayout : ShapeActionsLayout {
        public Action<IStairway, IStairUnit> DetailsClicked { get; set; }
        public Action<IStairway, IStairUnit> PhotosClicked { get; set; }
        public Action<IStairway, IStairUnit> ProductsClicked { get; set; }
        public Action<View, IStairway, IStairUnit> StringerClicked { get; set; }
        public Action<IStairway, IStairUnit> RotateClicked { get; set; }
        public Action<IStairway, IStairUnit> DeactivateClicked { get; set; }
        public Action<IStairway, IStairUnit> SaveAsTemplateClicked { get; set; }
        public Action<IStairway, IStairUnit> DeleteClicked { get; set; }
        public Action<IStairway, IStairUnit> ClearPhotosClicked { get; set; }

        public StairActionsLayout(Context context, IShape shape) : base(context, shape) {
            Initialize(context);
        }

        private void Initialize(Context context) {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.StairActionsLayout, this, true);
            // The selected shape must be an IStairUnit whose Parent is an IStairway, because both
            // are dereferenced below.
            var stairUnit = Shape as IStairUnit;
            var stair = stairUnit.Parent as IStairway;

            var txtTitle = view.FindViewById<TextView>(Resource.Id.textView_Title);
            var txtDescription = view.FindViewById<TextView>(Resource.Id.textView_Description);
            var btnDeactivate = view.FindViewById<TextView>(Resource.Id.button_Deactivate);

            // Activity is read from the stairway, not the unit. Either label fires
            // DeactivateClicked, so the handler must check the state itself.
            var toggleLabelId = stair.IsActive ? Resource.String.Deactivate : Resource.String.Activate;

            btnDeactivate.SetText(toggleLabelId);
            txtTitle.Text = stair.Label;

            view.FindViewById(Resource.Id.button_Details).Click += (s, e) => DetailsClicked?.Invoke(stair, stairUnit);
            view.FindViewById(Resource.Id.button_Photos).Click += (s, e) => PhotosClicked?.Invoke(stair, stairUnit);
            view.FindViewById(Resource.Id.button_Products).Click += (s, e) => ProductsClicked?.Invoke(stair, stairUnit);
            // Unlike the other callbacks, this one also receives the clicked button as the sender
            // view.
            view.FindViewById(Resource.Id.button_Stringer).Click +=
                (s, e) => StringerClicked?.Invoke(s as View, stair, stairUnit);
            view.FindViewById(Resource.Id.button_Rotate).Click += (s, e) => RotateClicked?.Invoke(stair, stairUnit);
            btnDeactivate.Click += (s, e) => DeactivateClicked?.Invoke(stair, stairUnit);
            view.FindViewById(Resource.Id.button_SaveAsTemplate).Click +=
                (s, e) => SaveAsTemplateClicked?.Invoke(stair, stairUnit);
            view.FindViewById(Resource.Id.button_Delete).Click += (s, e) => DeleteClicked?.Invoke(stair, stairUnit);

            var btnClearPhotos = view.FindViewById<TextView>(Resource.Id.button_ClearPhotos);
            btnClearPhotos.Click += (s, e) => ClearPhotosClicked?.Invoke(stair, stairUnit);
            // Photos are checked on the whole stairway, so the button appears even for a unit
            // without photos when the stairway has any.
            btnClearPhotos.Visibility =
                stair.Photos.Any() ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
