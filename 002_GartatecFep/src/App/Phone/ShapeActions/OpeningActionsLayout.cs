/*
 * Builds the action panel for a single opening such as a window or door, showing its label and
 * formatted width and forwarding details and delete clicks to the owner's callbacks.
 */
using System;
using System.Text;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Model;
using Gartatec.Measurement;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public class OpeningActionsLayout:ShapeActionsLayout {
        public Action<IWallUnit> DetailsClicked { get; set; }
        public Action<IWallUnit> DeleteClicked { get; set; }

        public OpeningActionsLayout(Context context, IShape shape):base(context, shape) {
            Initialize(context);
        }

        private void Initialize(Context context) {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.OpeningActionsLayout, this, true);
            // The shape must be an IWallUnit, because opening is dereferenced below for its label
            // and width.
            var opening = Shape as IWallUnit;

            var txtTitle = view.FindViewById<TextView>(Resource.Id.textView_Title);
            var txtDescription = view.FindViewById<TextView>(Resource.Id.textView_Description);

            txtTitle.Text = GetOpeningLabel(opening);
            txtDescription.Text = MeasureHelper.LengthToString(opening.Width);

            view.FindViewById(Resource.Id.button_Details).Click += (s, e) => DetailsClicked?.Invoke(opening);
            view.FindViewById(Resource.Id.button_Delete).Click += (s, e) => DeleteClicked?.Invoke(opening);
        }

        /// <summary>
        /// Returns the opening's own label when it has one. Otherwise it falls back to the generic
        /// Window or Door string for its shape type, and to an empty string for any other type.
        /// </summary>
        private string GetOpeningLabel(IWallUnit opening) {            
            if(string.IsNullOrEmpty(opening.Label)) {
                switch (opening.ShapeType) {
                    case ShapeType.Window:
                        return Context.GetString(Resource.String.Window);
                    case ShapeType.Door:
                        return Context.GetString(Resource.String.Door);
                    default:
                        return string.Empty;
                }
            }
            return opening.Label;
        }
    }
}
