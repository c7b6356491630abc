// Stand-in for SkiaSharp.Views.Android's SKCanvasView: a View whose OnPaintSurface draws on a real SKSurface
// of the view's size. Invalidate draws again (on the UI loop); drawing the view on a canvas (the host's
// `shot`) paints a fresh surface onto it.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using SkiaSharp;

namespace SkiaSharp.Views.Android
{
    public class SKCanvasView : global::Android.Views.View
    {
        private bool posted;

        public SKCanvasView(Context context) : base(context) { }

        public SKCanvasView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SKCanvasView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected SKCanvasView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public bool IgnorePixelScaling { get; set; }

        public SKSize CanvasSize { get; private set; }

        /// <summary>The last frame drawn by Invalidate (null before the first).</summary>
        public SKImage LastFrame { get; private set; }

        /// <summary>How many frames OnPaintSurface has drawn.</summary>
        public int FrameCount { get; private set; }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e) => PaintSurface?.Invoke(this, e);

        /// <summary>
        /// Not in SkiaSharp: here Invalidate paints an offscreen surface on the UI loop and keeps
        /// its snapshot in LastFrame. Calls made before that paint runs are merged into one. No
        /// frame is painted while the view is detached or has zero size.
        /// </summary>
        internal override void OnInvalidated()
        {
            if (posted) return;
            posted = true;
            global::Android.App.ActivityThread.Post(() =>
            {
                posted = false;
                if (!IsAttachedToWindow || Width <= 0 || Height <= 0) return;
                using var surface = SKSurface.Create(Info());
                Paint(surface);
                LastFrame?.Dispose();
                LastFrame = surface.Snapshot();
            });
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            Invalidate();
        }

        private SKImageInfo Info()
        {
            if (!IgnorePixelScaling) return new SKImageInfo(Width, Height, SKColorType.Rgba8888, SKAlphaType.Premul);
            float d = Resources.DisplayMetrics.Density;
            return new SKImageInfo(Math.Max(1, (int)(Width / d)), Math.Max(1, (int)(Height / d)), SKColorType.Rgba8888, SKAlphaType.Premul);
        }

        private void Paint(SKSurface surface)
        {
            var info = Info();
            CanvasSize = new SKSize(info.Width, info.Height);
            surface.Canvas.Clear(SKColors.Transparent);
            FrameCount++;
            // RawInfo is the same as Info here even with IgnorePixelScaling, where SkiaSharp's
            // view passes the full pixel size as RawInfo.
            OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            surface.Canvas.Flush();
        }

        protected override void OnDraw(global::Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);
            if (Width <= 0 || Height <= 0) return;
            using var surface = SKSurface.Create(Info());
            Paint(surface);
            using var image = surface.Snapshot();
            canvas.SK.DrawImage(image, new SKRect(0, 0, Width, Height));
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info) : this(surface, info, info) { }

        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info, SKImageInfo rawInfo) { Surface = surface; Info = info; RawInfo = rawInfo; }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }

        public SKImageInfo RawInfo { get; }
    }
}
