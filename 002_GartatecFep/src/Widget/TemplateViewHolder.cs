/*
 * Holds the views of a template list row: a shape preview, the name and a more button. A
 * more-button click goes to the callback's OnMenuClick with this holder, the button and the
 * position. This happens only when IsPositionValid accepts the binding position read at click
 * time.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Widget;

namespace Gartatec.Fep.Widget
{
    public class TemplateViewHolder : BaseViewHolder
    {
        public ShapeView ShapeView { get; set; }
        public TextView TextView { get; set; }
        public ImageButton ImageButton { get; set; }

        private static View CreateView(ViewGroup parent)
        {
            return BaseViewHolder.CreateView(parent, Resource.Layout.templatemanageitem);
        }

        public TemplateViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
        {
            ShapeView = ItemView.FindViewById<ShapeView>(Resource.Id.shapeView1);
            TextView = ItemView.FindViewById<TextView>(Resource.Id.templateNameTextView);
            ImageButton = ItemView.FindViewById<ImageButton>(Resource.Id.moreButton);
            ImageButton.Click += (s, e) =>
            {
                if (IsPositionValid(BindingAdapterPosition))
                {
                    callback.OnMenuClick(this, ImageButton, BindingAdapterPosition);
                }
            };
        }
    }
}
