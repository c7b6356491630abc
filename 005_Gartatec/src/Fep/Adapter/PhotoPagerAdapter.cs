/*
 * Pages through photos, one full-size page per IPhotoData item. Each page is inflated from the
 * item_photo_pager layout. Binding loads the image from the item's file path into a zoomable
 * PhotoView and sets the description caption. OnPagerChanged is a public callback slot that takes
 * an int; this adapter only holds it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Java.IO;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using Gartatec.Utilities;

namespace Gartatec.Fep.Adapter
{
    public class PhotoPagerAdapter : RecyclerViewAdapter<IPhotoData>
    {
        public Action<int> OnPagerChanged;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            var viewHolder = holder as PhotoViewHolder;
            // The target size is the ImageView's current size, which Android reports as 0 until
            // the view has been laid out once. The null in the last argument means no placeholder
            // is shown.
            ImageLoader.LoadImage(viewHolder.ItemView.Context, new Java.IO.File(item.FilePath), viewHolder.ImageView, viewHolder.ImageView.Width, viewHolder.ImageView.Height, null);
            // Gone rather than Invisible, so an empty caption takes no space on the page.
            viewHolder.TextView.Visibility = string.IsNullOrEmpty(item.Description) ? ViewStates.Gone : ViewStates.Visible;
            viewHolder.TextView.Text = item.Description;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new PhotoViewHolder(parent, this);
        }

        class PhotoViewHolder : BaseViewHolder
        {
            public ImageViews.Photo.PhotoView ImageView { get; private set; }
            public TextView TextView { get; private set; }

            static View CreateView(ViewGroup parent)
            {
                var view = CreateView(parent, Resource.Layout.item_photo_pager);
                // MatchParent in both directions makes every page fill the whole pager.
                view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                return view;
            }

            public PhotoViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
            {
                // Both views are looked up once and kept in properties, so binding does not search
                // the view tree again.
                ImageView = ItemView.FindViewById<ImageViews.Photo.PhotoView>(Resource.Id.image_view);
                TextView = ItemView.FindViewById<TextView>(Resource.Id.description_text_view);
            }
        }
    }

}
