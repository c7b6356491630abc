// Stand-in for the Android host: FrameLayout, children stacked in one frame, placed by their gravity.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int w = 0, h = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var m = child.LayoutParameters as MarginLayoutParams;
                w = Math.Max(w, child.MeasuredWidth + (m?.LeftMargin + m?.RightMargin ?? 0));
                h = Math.Max(h, child.MeasuredHeight + (m?.TopMargin + m?.BottomMargin ?? 0));
            }
            w = Math.Max(w + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
            h = Math.Max(h + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
            SetMeasuredDimension(ResolveSize(w, widthMeasureSpec), ResolveSize(h, heightMeasureSpec));
            // Children that match the parent take its final size.
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var lp = child.LayoutParameters;
                // Android re-measures match-parent children only when the frame's own spec is not
                // Exactly and more than one child matches the parent; this stub re-measures them
                // on every pass.
                if (child.Visibility == ViewStates.Gone || (lp.Width != LayoutParams.MatchParent && lp.Height != LayoutParams.MatchParent)) continue;
                var m = lp as MarginLayoutParams;
                int cw = lp.Width == LayoutParams.MatchParent
                    ? MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasuredWidth - PaddingLeft - PaddingRight - (m?.LeftMargin + m?.RightMargin ?? 0)), MeasureSpecMode.Exactly)
                    : GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin + m?.RightMargin ?? 0), lp.Width);
                int ch = lp.Height == LayoutParams.MatchParent
                    ? MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasuredHeight - PaddingTop - PaddingBottom - (m?.TopMargin + m?.BottomMargin ?? 0)), MeasureSpecMode.Exactly)
                    : GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin + m?.BottomMargin ?? 0), lp.Height);
                child.Measure(cw, ch);
            }
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            int width = right - left, height = bottom - top;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                var lp = child.LayoutParameters as LayoutParams;
                var m = child.LayoutParameters as MarginLayoutParams;
                var gravity = lp?.Gravity ?? (GravityFlags)(-1);
                if ((int)gravity == -1) gravity = GravityFlags.Top | GravityFlags.Left;
                int cw = child.MeasuredWidth, ch = child.MeasuredHeight;
                int l = PaddingLeft + (m?.LeftMargin ?? 0);
                int t = PaddingTop + (m?.TopMargin ?? 0);
                // Start and End always act as Left and Right here, whereas Android mirrors them
                // under a right-to-left layout direction.
                var hg = gravity & GravityFlags.HorizontalGravityMask;
                var vg = gravity & GravityFlags.VerticalGravityMask;
                if (hg == GravityFlags.CenterHorizontal) l = PaddingLeft + (width - PaddingLeft - PaddingRight - cw) / 2 + (m?.LeftMargin ?? 0) - (m?.RightMargin ?? 0);
                else if (hg == GravityFlags.Right || (gravity & GravityFlags.End) == GravityFlags.End) l = width - PaddingRight - cw - (m?.RightMargin ?? 0);
                if (vg == GravityFlags.CenterVertical) t = PaddingTop + (height - PaddingTop - PaddingBottom - ch) / 2 + (m?.TopMargin ?? 0) - (m?.BottomMargin ?? 0);
                else if (vg == GravityFlags.Bottom) t = height - PaddingBottom - ch - (m?.BottomMargin ?? 0);
                child.Layout(l, t, l + cw, t + ch);
            }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public const int UnspecifiedGravity = -1;

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams f) Gravity = f.Gravity; }

            public LayoutParams(MarginLayoutParams source) : base(source) { if (source is LayoutParams f) Gravity = f.Gravity; }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs is XmlAttributeSet a && a["layout_gravity"] != null) Gravity = Gravities.Parse(a["layout_gravity"]);
            }

            public GravityFlags Gravity { get; set; } = (GravityFlags)UnspecifiedGravity;
        }
    }

    /// <summary>Gravity values as a layout file writes them ("center_vertical|end").</summary>
    internal static class Gravities
    {
        public static GravityFlags Parse(string text)
        {
            GravityFlags g = 0;
            foreach (var part in text.Split('|'))
            {
                // Names not listed here add nothing to the result, including clip_vertical and
                // clip_horizontal, which Android accepts in gravity attributes.
                switch (part.Trim())
                {
                    case "center": g |= GravityFlags.Center; break;
                    case "center_vertical": g |= GravityFlags.CenterVertical; break;
                    case "center_horizontal": g |= GravityFlags.CenterHorizontal; break;
                    case "left": g |= GravityFlags.Left; break;
                    case "right": g |= GravityFlags.Right; break;
                    case "start": g |= GravityFlags.Start; break;
                    case "end": g |= GravityFlags.End; break;
                    case "top": g |= GravityFlags.Top; break;
                    case "bottom": g |= GravityFlags.Bottom; break;
                    case "fill": g |= GravityFlags.Fill; break;
                    case "fill_vertical": g |= GravityFlags.FillVertical; break;
                    case "fill_horizontal": g |= GravityFlags.FillHorizontal; break;
                }
            }
            return g;
        }
    }
}
