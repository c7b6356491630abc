/*
 * Builds the action panel for a single wall: the title shows the Wall string, and the only button
 * forwards the wall to DetailsClicked, which receives null if the shape is not an IWall.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public class WallActionsLayout : ShapeActionsLayout {
        public Action<IWall> DetailsClicked { get; set; }

        public WallActionsLayout(Context context, IShape shape) : base(context, shape) {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.WallActionsLayout, this, true);
            var wall = Shape as IWall;

            var txtTitle = view.FindViewById<TextView>(Resource.Id.textView_Title);

            txtTitle.SetText(Resource.String.Wall);

            view.FindViewById(Resource.Id.button_Details).Click += (s, e) => DetailsClicked?.Invoke(wall);
        }
    }
}
