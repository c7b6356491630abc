/*
 * Displays image file paths as center-cropped thumbnails. Each thumbnail is loaded at the fixed
 * size and with the placeholder given to the constructor.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.ValvoLio;
using Gartatec.Utilities;

namespace Gartatec.Fep.Adapter
{
	public class RoomPhotosAdapter : RecyclerViewAdapter<string>
    {
		/// <summary>
		/// Target load size shared by every cell, fixed at construction.
		/// </summary>
		int _width, _height;
		Drawable _placeholder;

		public RoomPhotosAdapter(int width, int height, Drawable placeholder)
		{
			_width = width;
			_height = height;
			_placeholder = placeholder;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			//要用一張placeholder圖片，也就是一開始show出這張圖片，app loading完之後再換
			var imageView = holder.ItemView as ImageView;
			ImageLoader.LoadImage(imageView.Context, new Java.IO.File(GetItem(position)), imageView, _width, _height, _placeholder);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// The ImageView itself is the row view; OnBindViewHolder relies on this when it casts
			// ItemView back to ImageView.
			var imageView = new ImageView(parent.Context);
			imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
			return new BaseViewHolder(imageView, this);
		}
    }

}
