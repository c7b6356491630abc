/*
 * Loads an image file into an ImageView through Picasso, optionally resizing it and showing a
 * placeholder while the load runs.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Com.Squareup.Picasso;
using Java.IO;

namespace Gartatec.Utilities
{
    public static class ImageLoader
    {
        public static void LoadImage(Context context, File file, ImageView imageView, int width = 0, int height = 0,
            Drawable placeholder = null)
        {
            RequestCreator requestCreator = Picasso.With(context).Load(file);
            // Resizing happens only when both width and height are non-zero; this overload fits
            // the whole image inside the box with CenterInside.
            if (width != 0 && height != 0)
            {
                requestCreator.Resize(width,height).CenterInside();
            }
            if (placeholder != null)
            {
                requestCreator.Placeholder(placeholder);
            }
            requestCreator.Into(imageView);
        }
        public static void LoadImage(Context context,string path,ImageView imageView,int width=0,int height=0,int placeHolder=0)
        {
            RequestCreator requestCreator = Picasso.With(context).Load(new File(path));
            if (width != 0 && height != 0)
            {
                // The path overload fills the box with CenterCrop instead, and treats placeholder
                // resource id 0 as none.
                requestCreator.Resize(width, height).CenterCrop();
            }
            if (placeHolder!=0)
            {
                requestCreator.Placeholder(placeHolder);
            }
            requestCreator.Into(imageView);
        }
    }
}
