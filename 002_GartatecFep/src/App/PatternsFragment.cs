/*
 * Lists the tile patterns held by the shared pattern collection in a drag-capable recycler view,
 * loading the default patterns from a template file first when that collection is null or empty.
 * Between OnCreate and OnDestroy the fragment listens to the app-wide thumbnail loader, and each
 * loaded thumbnail refreshes the matching row on the UI thread. While a row is dragged, a
 * half-transparent thumbnail is drawn centred on the touch point; if no thumbnail has loaded yet,
 * one is rendered straight from the pattern.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.Graphics;
using Gartatec.Production;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
    public class PatternsFragment : RecyclerViewFragment<ITilePattern>
    {
        /// <summary>
        /// One paint is reused both for rendering fallback thumbnails and for drawing the drag
        /// shadow, so DrawDragShadow resets it before every use.
        /// </summary>
        private Paint _paint = new Paint();
        /// <summary>
        /// Reads the loader from the app-wide context on every access instead of keeping a
        /// reference.
        /// </summary>
        private PatternThumbnailLoader PatternThumbnailLoader
        {
            get { return AppContext.Default.PatternThumbnailLoader; }
        }

        public static PatternsFragment NewInstance()
        {
            return new PatternsFragment();
        }

        #region Overrides

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HidePreviousMenus = false;

            // This handler must be removed in OnDestroy; otherwise the shared loader keeps a
            // reference to this fragment after it is gone.
            PatternThumbnailLoader.ImageLoaded += ThumbnailLoaded;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            
            PatternThumbnailLoader.ImageLoaded -= ThumbnailLoaded;
        }
        #endregion

        #region Protected Methods

        protected override RecyclerView CreateRecyclerView()
        {            
            return new DragRecyclerView(Activity)
            {
                DragDataFunc = GetItem,
                DrawDragShadowAction = DrawDragShadow,
            };
        }

        public override RecyclerViewAdapter<ITilePattern> CreateAdapter()
        {
            return new PatternsRecyclerViewAdapter();
        }

        protected override List<ITilePattern> LoadData()
        {
            if (null == FepShape.TilePatterns || FepShape.TilePatterns.Products.Count == 0)
            {
                ProductUtils.LoadDefaultTilePatterns(Activity, "TilePattenTemplate.m2pdb");
            }

            return FepShape.TilePatterns.Products.Cast<ITilePattern>().ToList();
        }

        private void DrawDragShadow(Canvas canvas, PointF point, int position)
        {
            ITilePattern pattern = GetItem(position);
            if (null == pattern)
            {
                return;
            }

            // 100 dp is converted to pixels for the current screen density, so the shadow is the
            // same physical size on every device.
            int thumbnailSize = DeviceUtil.Dip2Px(Activity, 100);
            Bitmap bitmap = PatternThumbnailLoader.GetImage(pattern);
            if (null == bitmap)
            {
                bitmap = pattern.CreateBitmap(_paint, thumbnailSize, thumbnailSize);
            }

            DrawerManager.DrawScheme.SetDefaultPaint(_paint);
            // Alpha 128 out of 255 makes the shadow about half transparent over the list.
            _paint.Alpha = 128;

            // Subtracting half the size centres the bitmap on the touch point: with a size of 300
            // px and a point at (500, 400), the top-left corner lands at (350, 250).
            canvas.DrawBitmap(bitmap, point.X - thumbnailSize / 2, point.Y - thumbnailSize / 2, _paint);
        }


        private void ThumbnailLoaded(object s, ImageLoadedEventArgs<ITilePattern> e)
        {
            // Post queues the refresh on the view's UI thread; if the recycler view does not exist
            // yet, the null check drops the event.
            RecyclerView?.Post(() =>
                {
                    // Rows are matched to the loaded image by reference equality between the
                    // pattern and the event's Id.
                    int position = Adapter.Data.FindIndex(p => p == e.Id);
                    if (position >= 0)
                    {
                        Adapter.NotifyItemChanged(position);
                    }
                });
        }
        #endregion
    }
}
