// Plain stand-ins for the image libraries: Glide and Picasso (load a bitmap, resource, file or address into an image
// view at once, no cache) and PhotoView (an image view the user can zoom, kept as a scale).
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Bumptech.Glide
{
    public static class Glide
    {
        public static RequestManager With(Android.Views.View view) => new RequestManager(view.Context);
    }

    public class RequestManager : Java.Lang.Object
    {
        private readonly Context context;

        internal RequestManager(Context context) { this.context = context; }

        public RequestBuilder Load(Bitmap bitmap) => new RequestBuilder(context, v => v.SetImageBitmap(bitmap));

        public RequestBuilder Load(int resourceId) => new RequestBuilder(context, v => v.SetImageResource(resourceId));
    }

    public class RequestBuilder : Java.Lang.Object
    {
        private readonly Context context;
        private readonly Action<ImageView> load;
        private int placeholder, error;

        internal RequestBuilder(Context context, Action<ImageView> load) { this.context = context; this.load = load; }

        public Request.Target.ITarget Into(ImageView view)
        {
            if (placeholder != 0) view.SetImageResource(placeholder);
            try { load(view); }
            catch (Exception) when (error != 0) { view.SetImageResource(error); }
            // Always null here, whereas real Glide returns the target that the image was loaded
            // into.
            return null;
        }
    }
}

namespace Bumptech.Glide.Request.Target
{
    public interface ITarget { }
}

namespace ImageViews.Photo
{
    public class PhotoView : ImageView
    {
        public PhotoView(Context context) : base(context) { }

        public PhotoView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public PhotoView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}

namespace Com.Squareup.Picasso
{
    /// <summary>Picasso, as the app calls it: an image file loaded into an image view at once (no cache).</summary>
    public class Picasso : Java.Lang.Object
    {
        private Picasso() { }

        public static Picasso With(Context context) => new Picasso();

        public RequestCreator Load(Java.IO.File file) => new RequestCreator(() => file == null || !file.Exists() ? null : BitmapFactory.DecodeFile(file.AbsolutePath));
    }

    public class RequestCreator : Java.Lang.Object
    {
        private readonly Func<Bitmap> decode;
        private readonly int resourceId;
        private Android.Graphics.Drawables.Drawable placeholderDrawable;
        private int placeholderId;

        internal RequestCreator(Func<Bitmap> decode, int resourceId = 0) { this.decode = decode; this.resourceId = resourceId; }

        /// <summary>
        /// Returns this object unchanged, so no resizing happens here, whereas real Picasso resizes
        /// the decoded bitmap; CenterInside and CenterCrop below likewise do nothing.
        /// </summary>
        public RequestCreator Resize(int targetWidth, int targetHeight) => this;

        public RequestCreator CenterInside() => this;

        public RequestCreator CenterCrop() => this;

        public RequestCreator Placeholder(Android.Graphics.Drawables.Drawable placeholder) { placeholderDrawable = placeholder; return this; }

        public RequestCreator Placeholder(int placeholderResId) { placeholderId = placeholderResId; return this; }

        /// <summary>Loads the image into the view; a missing file leaves the placeholder.</summary>
        public void Into(ImageView target)
        {
            if (resourceId != 0) { target.SetImageResource(resourceId); return; }
            var bitmap = decode?.Invoke();
            if (bitmap != null) target.SetImageBitmap(bitmap);
            else if (placeholderDrawable != null) target.SetImageDrawable(placeholderDrawable);
            else if (placeholderId != 0) target.SetImageResource(placeholderId);
        }
    }
}
