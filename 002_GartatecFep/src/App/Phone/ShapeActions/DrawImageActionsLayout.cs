/*
 * Action bar for a drawn image shape. It offers a delete button and a text toggle for underlay
 * status. Whether the label reads "set as underlay" or "set as not underlay" is fixed once, from
 * the underlay flag passed in.
 */
using System;
using Android.Content;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Phone.ShapeActions
{
    public class DrawImageActionsLayout : ShapeActionsLayout
    {
        public DrawImageActionsLayout(Context context, IShape shape, bool underlay) : base(context, shape)
        {
            var view = Android.Views.LayoutInflater.From(context).Inflate(Resource.Layout.shape_actions_drawing, this, true);

            var drawImage = Shape as IDrawImage;

            var titleTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView);
            var topFloorTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.topFloorTextView);
            // Example: underlay true shows the set_as_not_underlay text. The label is not
            // refreshed after a tap, so the bar must be rebuilt to show the new state.
            var text = underlay ? Resource.String.set_as_not_underlay : Resource.String.set_as_underlay;
            topFloorTextView.SetText(text);
            titleTextView.SetText(Resource.String.drawing);

            // The label text view is itself the clickable control for the underlay toggle.
            view.FindViewById(Resource.Id.topFloorTextView).Click += (s, e)
                => UnderlayClicked?.Invoke(drawImage);

             view.FindViewById(Resource.Id.deleteButton).Click += (s, e)
                => DeleteClicked?.Invoke(drawImage);
        }

        public Action<IDrawImage> UnderlayClicked { get; set; }

         public Action<IDrawImage> DeleteClicked { get; set; }
    }
}
