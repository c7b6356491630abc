/*
 * Binds tile patterns to list rows that show each pattern's FepID and thumbnail, reusing the
 * product list-item layout. Thumbnails come from the app-wide loader on AppContext.Default, asked
 * on every bind.
 */
using System;

using Android.Views;
using Android.Graphics;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using Gartatec.Droid.Widget;
using Gartatec.Fep.Graphics;
using Gartatec.Graphics;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
	public class PatternsRecyclerViewAdapter : RecyclerViewAdapter<ITilePattern>
	{
		PatternThumbnailLoader PatternThumbnailLoader
		{
			get
			{
				return AppContext.Default.PatternThumbnailLoader;
			}
		}
		private class PatternsViewHolder : BaseViewHolder
		{
			public ImageView PatternImageView { get; private set; }
			public TextView NameTextView { get; private set; }

			private static View CreateView(ViewGroup parent)
			{
				return BaseViewHolder.CreateView(parent, Resource.Layout.list_item_product);
			}

			public PatternsViewHolder(ViewGroup parent, IItemViewActionCallback callback)
				: base(CreateView(parent), callback)
			{
				PatternImageView = ItemView.FindViewById<ImageView>(Resource.Id.image_view);
				NameTextView = ItemView.FindViewById<TextView>(Resource.Id.name_text_view);

			}
		}
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var pattern = GetItem(position);
			var viewHolder = holder as PatternsViewHolder;
			viewHolder.NameTextView.Text = pattern.FepID;
			var img = PatternThumbnailLoader.GetImage(pattern);
			// When the loader has no image yet, the row shows a transparent placeholder and the
			// loader is asked to start loading; this code shows the bitmap only on a later bind
			// that finds it.
			if (img == null)
			{
				viewHolder.PatternImageView.SetImageResource(Resource.Drawable.transparent);
				PatternThumbnailLoader.StartLoadImage(pattern);
			}
			else
			{
				viewHolder.PatternImageView.SetImageBitmap(img);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// Passes the adapter as the holder's item action callback.
			return new PatternsViewHolder(parent, this);
		}
	}

}
