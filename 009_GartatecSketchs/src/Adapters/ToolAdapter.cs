/*
 * Displays the tool bar. Position 0 is a swatch tinted with Color, and every later position n
 * shows the icon from ResourcesData entry n - 1. Every click raises ItemClick with the position
 * and the item view. Only clicks on tool positions move the selection highlight. ResourcesData
 * must be assigned before ItemCount is read.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Sketchs.Adapters
{
    public class ToolAdapter : RecyclerView.Adapter
    {
        public Color Color { get; set; }

        public List<(int, Type)> ResourcesData { get; set; }

        public event EventHandler<(int, View)> ItemClick;

        /// <summary>
        /// Starts on position 1, the first tool. Position 0 is the swatch and is never marked as
        /// selected.
        /// </summary>
        int _selectPosition = 1;

        public ToolAdapter()
        {
        }

        public override int ItemCount
        {
            get
            {
                // One extra item for the colour swatch ahead of the tool icons.
                return ResourcesData.Count + 1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemholder = holder as ItemHolder;

            if (position == 0)
            {
                // The icon is cleared so only the tinted background shows on the swatch.
                itemholder.Image.SetImageDrawable(null);
                var drawable = ContextCompat.GetDrawable(holder.ItemView.Context, Resource.Drawable.color_button_select);
                drawable.SetBackgroundColorFilter(Color, Android.Graphics.PorterDuff.Mode.Overlay);
                itemholder.Image.Background = drawable;
            }
            else
            {
                itemholder.Image.SetImageResource(ResourcesData[position-1].Item1);
                if (_selectPosition == position)
                {
                    itemholder.Image.SetColorFilter(Android.Graphics.Color.White);
                    itemholder.Image.SetBackgroundResource(Resource.Drawable.round_button_select);
                }
                else
                {
                    var dColor = new Android.Graphics.Color(itemholder.Image.Context.GetColor(Resource.Color.tool_button_color));
                    itemholder.Image.SetColorFilter(new Android.Graphics.Color((int)dColor));
                    itemholder.Image.SetBackgroundResource(Resource.Drawable.round_button_unselect);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = ItemHolder.Create(parent);

            holder.ItemView.Click += (s, e) => {
                var position = holder.BindingAdapterPosition;

                // Listeners are notified before the selection moves, so they still see the
                // previous selection if they look at it.
                ItemClick?.Invoke(this, (position, holder.ItemView));

                if (position != 0) {
                    var oldPosition = _selectPosition;
                    _selectPosition = position;
                    // Both the new and the old item are rebound, so the highlight moves from one
                    // to the other. Clicking the already selected item rebinds it twice.
                    NotifyItemChanged(position);
                    NotifyItemChanged(oldPosition);
                }
            };

            return holder;
        }

        /// <summary>
        /// Converts density-independent pixels to pixels, rounding to nearest by adding 0.5 before
        /// truncating. For example, 10 dp at density 2.75 gives 27.5 + 0.5 = 28.
        /// </summary>
        int Dip2Px(Android.Content.Context context,float dpValue)
    {
        float scale = context.Resources.DisplayMetrics.Density;
        return (int)(dpValue * scale + 0.5f);
    }
}
}
