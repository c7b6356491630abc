/*
 * Action bar shown for a selected dimensioning shape. It inflates its layout into itself, sets a
 * fixed title and forwards rotate and delete taps to callbacks with the shape.
 */
using System;
using Android.Content;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Phone.ShapeActions
{
    public class DimensionActionsLayout : ShapeActionsLayout
    {
        public DimensionActionsLayout(Context context, IShape shape) : base(context, shape)
        {
            var view = Android.Views.LayoutInflater.From(context).Inflate(Resource.Layout.shape_actions_dimension, this, true);

            // The as cast gives null when the shape is not an IDimensioning, and the callbacks
            // then receive null.
            var dimensioning = Shape as IDimensioning;

            var titleTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView);
            var detailTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.subtitleTextView);
            titleTextView.SetText(Resource.String.dimension);

            // The handler is read when the tap happens, so it can be assigned after construction;
            // if none is set, the tap does nothing.
            view.FindViewById(Resource.Id.rotateButton).Click += (s, e) 
                => RotateClicked?.Invoke(dimensioning);

            view.FindViewById(Resource.Id.deleteButton).Click += (s, e)
                => DeleteClicked?.Invoke(dimensioning);
        }

        public Action<IDimensioning> RotateClicked { get; set; }

        public Action<IDimensioning> DeleteClicked { get; set; }
    }
}
