// Stand-in for the Android host: ImageView and ImageButton keep the image they were given (bitmap,
// drawable or resource) and its tint, and draw it scaled to their bounds.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (!(attrs is XmlAttributeSet a)) return;
            int src = Android.Content.Res.ResourceTable.IdOfReference(a["src"] ?? a["srcCompat"]);
            if (src != 0) SetImageResource(src);
            if (a["scaleType"] != null) scaleType = ScaleType.Parse(a["scaleType"]);
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private ScaleType scaleType = ScaleType.FitCenter;

        public Drawable Drawable { get; private set; }

        /// <summary>The resource id of the image, when it came from one.</summary>
        public int ImageResourceId { get; private set; }

        /// <summary>The bitmap the image came from, when it came from one.</summary>
        public Bitmap ImageBitmap { get; private set; }

        public ColorFilter ColorFilter { get; private set; }

        public void SetScaleType(ScaleType value) { scaleType = value; Invalidate(); }

        public void SetImageBitmap(Bitmap bm)
        {
            ImageBitmap = bm;
            ImageResourceId = 0;
            Drawable = bm == null ? null : new BitmapDrawable(bm);
            RequestLayout();
            Invalidate();
        }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
            ImageBitmap = (drawable as BitmapDrawable)?.Bitmap;
            ImageResourceId = 0;
            RequestLayout();
            Invalidate();
        }

        public virtual void SetImageResource(int resId)
        {
            Drawable = resId == 0 ? null : Resources.GetDrawable(resId);
            ImageResourceId = resId;
            ImageBitmap = null;
            RequestLayout();
            Invalidate();
        }

        public void SetColorFilter(Color color) => SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop));

        public void SetColorFilter(ColorFilter cf) { ColorFilter = cf; Drawable?.SetColorFilter(cf); Invalidate(); }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int w = Math.Max(Drawable?.IntrinsicWidth ?? 0, 0) + PaddingLeft + PaddingRight;
            int h = Math.Max(Drawable?.IntrinsicHeight ?? 0, 0) + PaddingTop + PaddingBottom;
            SetMeasuredDimension(ResolveSize(Math.Max(w, SuggestedMinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(h, SuggestedMinimumHeight), heightMeasureSpec));
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (Drawable == null) return;
            // This stub stretches the drawable to the padded bounds whatever the scale type is,
            // whereas Android applies the ScaleType, and its FitCenter default keeps the aspect
            // ratio.
            Drawable.SetBounds(PaddingLeft, PaddingTop, Width - PaddingRight, Height - PaddingBottom);
            Drawable.Draw(canvas);
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            private readonly string name;

            private ScaleType(string name) { this.name = name; }

            public static readonly ScaleType Matrix = new ScaleType("matrix");
            public static readonly ScaleType FitXy = new ScaleType("fitXY");
            public static readonly ScaleType FitStart = new ScaleType("fitStart");
            public static readonly ScaleType FitCenter = new ScaleType("fitCenter");
            public static readonly ScaleType FitEnd = new ScaleType("fitEnd");
            public static readonly ScaleType Center = new ScaleType("center");
            public static readonly ScaleType CenterCrop = new ScaleType("centerCrop");
            public static readonly ScaleType CenterInside = new ScaleType("centerInside");

            internal static ScaleType Parse(string s)
            {
                foreach (var t in new[] { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside })
                    if (t.name == s) return t;
                return FitCenter;
            }

            public override string ToString() => name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }

        /// <summary>
        /// This constructor leaves Focusable unset, whereas Android's ImageButton makes itself
        /// focusable in each of its constructors.
        /// </summary>
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }
}
