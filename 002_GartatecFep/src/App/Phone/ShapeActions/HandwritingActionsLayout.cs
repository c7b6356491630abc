/*
 * Action bar for a handwriting shape. It shows a fixed title and passes delete taps, with the
 * shape cast to IHandwriting, to DeleteClicked.
 */
using System;
using Android.Content;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Phone.ShapeActions
{
    public class HandwritingActionsLayout : ShapeActionsLayout
    {
        public HandwritingActionsLayout(Context context, IShape shape) : base(context, shape)
        {
            var view = Android.Views.LayoutInflater.From(context).Inflate(Resource.Layout.shape_actions_handwriting, this, true);

            var handwriting = Shape as IHandwriting;

            view.FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView).SetText(Resource.String.handwriting);

            // If the shape is not an IHandwriting, the callback receives null.
            view.FindViewById(Resource.Id.deleteButton).Click += (s, e) 
                => DeleteClicked?.Invoke(handwriting);
        }

        public Action<IHandwriting> DeleteClicked { get; set; }
    }
}
