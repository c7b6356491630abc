/*
 * Shows a list of Color values, each drawn by a ColorView built in code. The adapter passes itself
 * as the holder callback, so taps come out as the base adapter's ItemClicked events.
 */
using Android.Graphics;
using Android.Views;
using Gartatec.Droid.Views;

namespace Gartatec.Droid.Widget
{
    class PickColorAdapter : RecyclerViewAdapter<Color>
    {
        class ColorViewHolder : BaseViewHolder
        {
            /// <summary>
            /// This is static so it can run inside the base constructor call, before the holder
            /// exists.
            /// </summary>
            private static View CreateView(ViewGroup parent)
            {
                return new ColorView(parent.Context);
            }

            public ColorViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
            {
            }
        }

		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
            var color = GetItem(position);
			var viewHolder = holder as ColorViewHolder;

			(viewHolder.ItemView as ColorView).Color = color;
		}

		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			return new ColorViewHolder(parent, this);
		}
	}
}
