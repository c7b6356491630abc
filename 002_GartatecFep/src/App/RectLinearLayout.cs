/*
 * A LinearLayout that always lays itself out as a square sized by its width. It first takes a
 * width from the incoming spec. It then hands the base measure an exact spec of that width for
 * both dimensions, so children are measured inside a width-by-width box.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Gartatec.Fep.App
{
    public class RectLinearLayout : LinearLayout
    {
        public RectLinearLayout(Context context) : base(context)
        {
        }

        public RectLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RectLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RectLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected RectLinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // With a minimum of 0, GetDefaultSize returns the spec size for AT_MOST and EXACTLY
            // specs and 0 for UNSPECIFIED.
            SetMeasuredDimension(GetDefaultSize(0, widthMeasureSpec), GetDefaultSize(0, heightMeasureSpec));
            // Example: a 300px width spec becomes an exact 300px spec for both width and height,
            // giving a 300x300 layout whatever height the parent offered.
            widthMeasureSpec = heightMeasureSpec = MeasureSpec.MakeMeasureSpec(MeasuredWidth, MeasureSpecMode.Exactly);
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }
    }
}
