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

        public static RequestManager With(Context context) => new RequestManager(context);

        public static RequestManager With(Android.App.Activity activity) => new RequestManager(activity);

        public static RequestManager With(AndroidX.Fragment.App.Fragment fragment) => new RequestManager(fragment.Context);
    }

    public class RequestManager : Java.Lang.Object
    {
        private readonly Context context;

        internal RequestManager(Context context) { this.context = context; }

        public RequestBuilder Load(Bitmap bitmap) => new RequestBuilder(context, v => v.SetImageBitmap(bitmap));

        public RequestBuilder Load(Java.Lang.Integer resourceId) => new RequestBuilder(context, v => v.SetImageResource(resourceId.Value));

        public RequestBuilder Load(int resourceId) => new RequestBuilder(context, v => v.SetImageResource(resourceId));

        public RequestBuilder Load(string path) => new RequestBuilder(context, v => v.SetImageBitmap(Decode(path)));

        public RequestBuilder Load(Java.IO.File file) => new RequestBuilder(context, v => v.SetImageBitmap(file == null ? null : BitmapFactory.DecodeFile(file.AbsolutePath)));

        public RequestBuilder Load(Android.Net.Uri uri) => new RequestBuilder(context, v => v.SetImageBitmap(Decode(ContentResolver.FileOf(uri))));

        public RequestBuilder Load(byte[] data) => new RequestBuilder(context, v => v.SetImageBitmap(data == null ? null : BitmapFactory.DecodeByteArray(data, 0, data.Length)));

        private static Bitmap Decode(string path)
        {
            if (path == null) return null;
            if (path.StartsWith("file://")) path = Android.Net.Uri.Parse(path).Path;
            return System.IO.File.Exists(path) ? BitmapFactory.DecodeFile(path) : null;
        }

        public void Clear(Android.Views.View view) { if (view is ImageView iv) iv.SetImageDrawable(null); }
    }

    public class RequestBuilder : Java.Lang.Object
    {
        private readonly Context context;
        private readonly Action<ImageView> load;
        private int placeholder, error;

        internal RequestBuilder(Context context, Action<ImageView> load) { this.context = context; this.load = load; }

        public RequestBuilder Apply(Request.RequestOptions options) => this;

        public RequestBuilder Placeholder(int resourceId) { placeholder = resourceId; return this; }

        public RequestBuilder Error(int resourceId) { error = resourceId; return this; }

        public RequestBuilder CenterCrop() => this;

        public RequestBuilder FitCenter() => this;

        public RequestBuilder Override(int width, int height) => this;

        public RequestBuilder Thumbnail(float sizeMultiplier) => this;

        public RequestBuilder DontAnimate() => this;

        public RequestBuilder SkipMemoryCache(bool skip) => this;

        public Request.Target.ITarget Into(ImageView view)
        {
            if (placeholder != 0) view.SetImageResource(placeholder);
            try { load(view); }
            catch (Exception) when (error != 0) { view.SetImageResource(error); }
            return null;
        }
    }
}

namespace Bumptech.Glide.Request
{
    public class RequestOptions : Java.Lang.Object
    {
        public RequestOptions CenterCrop() => this;

        public RequestOptions Placeholder(int resourceId) => this;

        public RequestOptions Override(int width, int height) => this;

        public static RequestOptions CenterCropTransform() => new RequestOptions();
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

        public float Scale { get; set; } = 1f;

        public float MinimumScale { get; set; } = 1f;

        public float MediumScale { get; set; } = 1.75f;

        public float MaximumScale { get; set; } = 3f;

        public bool Zoomable { get; set; } = true;

        public void SetScale(float scale, bool animate) => Scale = Math.Max(MinimumScale, Math.Min(MaximumScale, scale));

        public void SetZoomable(bool zoomable) => Zoomable = zoomable;

        public void SetRotationTo(float rotationDegree) => Rotation = rotationDegree;

        public void SetRotationBy(float rotationDegree) => Rotation += rotationDegree;
    }
}

namespace Com.Squareup.Picasso
{
    /// <summary>Picasso, as the app calls it: an image file loaded into an image view at once (no cache).</summary>
    public class Picasso : Java.Lang.Object
    {
        private Picasso() { }

        public static Picasso With(Context context) => new Picasso();

        public static Picasso Get() => new Picasso();

        public RequestCreator Load(Java.IO.File file) => new RequestCreator(() => file == null || !file.Exists() ? null : BitmapFactory.DecodeFile(file.AbsolutePath));

        public RequestCreator Load(string path) => new RequestCreator(() => path != null && System.IO.File.Exists(path) ? BitmapFactory.DecodeFile(path) : null);

        public RequestCreator Load(Android.Net.Uri uri) => Load(ContentResolver.FileOf(uri));

        public RequestCreator Load(int resourceId) => new RequestCreator(null, resourceId);
    }

    public class RequestCreator : Java.Lang.Object
    {
        private readonly Func<Bitmap> decode;
        private readonly int resourceId;
        private Android.Graphics.Drawables.Drawable placeholderDrawable;
        private int placeholderId;

        internal RequestCreator(Func<Bitmap> decode, int resourceId = 0) { this.decode = decode; this.resourceId = resourceId; }

        public RequestCreator Resize(int targetWidth, int targetHeight) => this;

        public RequestCreator CenterInside() => this;

        public RequestCreator CenterCrop() => this;

        public RequestCreator Fit() => this;

        public RequestCreator NoFade() => this;

        public RequestCreator Rotate(float degrees) => this;

        public RequestCreator Placeholder(Android.Graphics.Drawables.Drawable placeholder) { placeholderDrawable = placeholder; return this; }

        public RequestCreator Placeholder(int placeholderResId) { placeholderId = placeholderResId; return this; }

        public RequestCreator Error(int errorResId) => this;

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
