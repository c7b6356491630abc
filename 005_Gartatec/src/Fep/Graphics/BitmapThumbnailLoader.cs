/*
 * Loads thumbnail bitmaps from files, using each image id as the path given to
 * BitmapHelper.FromFile, and hands the pool it is built with to the ImageLoader base.
 */
using Android.Graphics;
using Gartatec.Collections;
using Gartatec.Droid.Utils;
using Gartatec.Geometries;
using Gartatec.Graphics;
using Gartatec.Production;

namespace Gartatec.Fep.Graphics
{
    public class BitmapThumbnailLoader : ImageLoader<Bitmap>
    {
        public BitmapThumbnailLoader(ObjectPool<string, Bitmap> imagePool) : base(imagePool)
        {
        }

        protected override Bitmap LoadImage(string id)
        {
            return BitmapHelper.FromFile(id);
        }
    }
}
