/*
 * Shows the pages of a PdfRenderer in a pager. Each page is rendered to a bitmap only the first
 * time it is needed, and bitmaps are kept in an LRU cache keyed by page index. Each page is
 * displayed in a new ScaleView created per instantiation. Recycled frees the cached bitmaps when
 * the adapter is done.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;
using AndroidX.ViewPager2.Adapter;
using Gartatec.Droid.Utils;
using static Gartatec.Droid.Utils.BitmapHelper;
using Gartatec.Droid.Views;

namespace Gartatec.Fep.Widget
{
    public class ReportPagerAdapter : PagerAdapter
    {
        private PdfRenderer _pdfRenderer;
        private BitmapLruCache _bitmapCache;

        public ReportPagerAdapter(PdfRenderer pdfRenderer) : base()
        {
            _pdfRenderer = pdfRenderer;
            // The cache limit passed to BitmapLruCache is one-eighth of the runtime's maximum
            // heap.
            _bitmapCache = new BitmapLruCache((int)(Java.Lang.Runtime.GetRuntime().MaxMemory()) / 8);
        }

        public Bitmap GetBitmap(int position)
        {
            // Returns null for pages that are not yet rendered or have already been evicted.
            return _bitmapCache.Get((Java.Lang.Object)position) as Bitmap;
        }

        public override int Count => _pdfRenderer.PageCount;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            Bitmap bitmap = _bitmapCache.Get((Java.Lang.Object)position) as Bitmap;
            if (bitmap == null)
            {
                // Renders the page at the screen width in pixels.
                bitmap = PdfHelper.RendererPageBitmap(_pdfRenderer, position, container.Context.Resources.DisplayMetrics.WidthPixels);
                _bitmapCache.Put((Java.Lang.Object)position, bitmap);
            }
            ScaleView scaleView = new ScaleView(container.Context)
            {
                Bitmap = bitmap
            };
            container.AddView(scaleView);

            return scaleView;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return view == @object;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            container.RemoveView((View)@object);
            @object = null;
        }

        public void Recycled()
        {
            // Walks keys 0 to PutCount minus one, recycling any bitmap still cached, then empties
            // the cache.
            for (int i = 0; i < _bitmapCache.PutCount(); ++i)
            {
                ((Bitmap)_bitmapCache.Get((Java.Lang.Object)i))?.Recycle();
            }
            _bitmapCache.EvictAll();
        }

    }

}
