/*
 * Shows one colour swatch per entry in Colors. The swatch at SelectColorIndex gets the select
 * drawable and all others get the unselect one. ItemCount reads Colors.Count directly, so Colors
 * must be assigned before the list is shown. A click only reports its position through ItemClick.
 * The adapter never changes SelectColorIndex itself, so the listener must update it and rebind for
 * the highlight to move.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Content;

namespace Gartatec.Sketchs.Adapters
{
    public class SelectColorAdapter : RecyclerView.Adapter
    {
        public override int ItemCount => Colors.Count;

        public IList<Android.Graphics.Color> Colors { get; set; }

        public int SelectColorIndex { get; set; }

        public event EventHandler<int> ItemClick;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemholder = holder as ItemHolder;

            var color = Colors[position];
            var resource = position == SelectColorIndex ? Resource.Drawable.color_button_select : Resource.Drawable.color_button_unselect;
            var drawable = ContextCompat.GetDrawable(holder.ItemView.Context, resource);

            // A fresh drawable is fetched for every bind and tinted with the swatch colour in
            // Overlay mode, so swatches do not share one tinted drawable.
            drawable.SetBackgroundColorFilter(color, Android.Graphics.PorterDuff.Mode.Overlay);
            itemholder.Image.Background = drawable;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = ItemHolder.Create(parent);

            holder.ItemView.Click += (s, e) => {
                var pos = holder.BindingAdapterPosition;
                ItemClick?.Invoke(this, pos);
            };

            return holder;
        }
    }
}
