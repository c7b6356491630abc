/*
 * A RecyclerView holder that passes row clicks and long clicks to a callback. It also has a helper
 * that inflates row layouts at full width.
 */
using System;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Droid.Widget
{
    public class BaseViewHolder : RecyclerView.ViewHolder
    {
        public BaseViewHolder(View itemView, IItemViewActionCallback callback) : base(itemView)
        {
            // The handlers are attached once per holder and read AdapterPosition when the tap
            // happens, so a recycled holder reports the row it currently shows.
            ItemView.Click += delegate (object sender, EventArgs e)
            {
                if (IsPositionValid(AdapterPosition))
                {
                    callback?.OnItemClick(this, sender as View, AdapterPosition);
                }
            };

            ItemView.LongClick += delegate (object sender, View.LongClickEventArgs e)
            {
                if (IsPositionValid(AdapterPosition))
                {
                    callback?.OnItemLongClick(this, sender as View, AdapterPosition);
                }
            };
        }

        /// <summary>
        /// AdapterPosition is -1 (NO_POSITION) while the holder is unbound or being removed, so
        /// such taps are dropped.
        /// </summary>
        protected bool IsPositionValid(int position)
        {
            return position >= 0;
        }

        public static View CreateView(ViewGroup parent, int resId)
		{
			// Passing parent with false resolves layout attributes without attaching the view; the
			// params are then replaced by full width and wrap-content height.
			var view = LayoutInflater.From(parent.Context).Inflate(resId, parent, false);
            view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            return view;
		}
    }
}
