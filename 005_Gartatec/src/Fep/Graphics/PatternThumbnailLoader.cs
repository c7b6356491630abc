/*
 * Renders tile patterns into square thumbnail bitmaps whose side is the value last set through
 * PatternSize. It keeps its own reference to the pool it passes to the base so that it can empty
 * that pool. One Paint is reused for every render.
 */
using Android.Graphics;
using Gartatec.Collections;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Geometries;
using Gartatec.Graphics;
using Gartatec.Production;

namespace Gartatec.Fep.Graphics
{
    public class PatternThumbnailLoader : ImageLoader<ITilePattern, Bitmap>
    {
        ObjectPool<ITilePattern, Bitmap> _patternImagePool;
        int _patternSize;
        Paint _paint;

        public int PatternSize
        {
            set
            {
                // Pooled bitmaps were drawn at the old size, so a real size change clears them;
                // setting the same size again keeps them.
                if (_patternSize != value)
                {
                    _patternImagePool.Clear();
                }
                _patternSize = value;
            }
        }

        public PatternThumbnailLoader(ObjectPool<ITilePattern, Bitmap> imagePool) : base(imagePool)
        {
            _patternImagePool = imagePool;
            _paint = new Paint();
        }

        protected override Bitmap LoadImage(ITilePattern pattern)
        {
            // Width and height both come from _patternSize, which stays 0 until PatternSize is
            // first set.
            return pattern.CreateBitmap(_paint, _patternSize, _patternSize);
        }
    }
}
