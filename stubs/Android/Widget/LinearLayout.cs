// Stand-in for the Android host: LinearLayout, children in a row or a column; weighted children share
// what room is left.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    [Flags]
    public enum ShowDividers
    {
        /// <summary>
        /// This stub defines only Middle; Android also has None, Beginning and End.
        /// </summary>
        Middle = 2,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (!(attrs is XmlAttributeSet a)) return;
            if (a["orientation"] == "vertical") Orientation = Orientation.Vertical;
            if (a["gravity"] != null) Gravity = Gravities.Parse(a["gravity"]);
            if (a["weightSum"] != null) WeightSum = float.Parse(a["weightSum"], System.Globalization.CultureInfo.InvariantCulture);
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Left;

        public float WeightSum { get; set; } = -1;

        public ShowDividers ShowDividers { get; set; }

        public Drawable DividerDrawable { get; private set; }

        public void SetGravity(GravityFlags gravity) { Gravity = gravity; RequestLayout(); }

        /// <summary>
        /// In this stub the divider is only stored: it is never drawn and takes no room in
        /// measuring, and ShowDividers has no effect, unlike Android.
        /// </summary>
        public void SetDividerDrawable(Drawable divider) => DividerDrawable = divider;

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            bool vertical = Orientation == Orientation.Vertical;
            int mainSpec = vertical ? heightMeasureSpec : widthMeasureSpec;
            int crossSpec = vertical ? widthMeasureSpec : heightMeasureSpec;
            int mainPad = vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight;
            int crossPad = vertical ? PaddingLeft + PaddingRight : PaddingTop + PaddingBottom;
            int used = 0, cross = 0;
            float weights = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                var lp = child.LayoutParameters as LayoutParams;
                var (mainMargin, crossMargin) = Margins(child, vertical);
                float weight = lp?.Weight ?? 0;
                weights += weight;
                int mainSize = vertical ? child.LayoutParameters.Height : child.LayoutParameters.Width;
                if (weight > 0 && mainSize == 0 && MeasureSpec.GetMode(mainSpec) == MeasureSpecMode.Exactly) { used += mainMargin; continue; }
                int cs = GetChildMeasureSpec(crossSpec, crossPad + crossMargin, vertical ? child.LayoutParameters.Width : child.LayoutParameters.Height);
                // A child that matches the parent along the main axis gets an AtMost spec here
                // even when the layout's own spec is Exactly, where Android gives it an Exactly
                // spec of the remaining room.
                int ms = mainSize == LayoutParams.MatchParent && MeasureSpec.GetMode(mainSpec) != MeasureSpecMode.Unspecified
                    ? MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasureSpec.GetSize(mainSpec) - mainPad - used - mainMargin), MeasureSpecMode.AtMost)
                    : GetChildMeasureSpec(MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasureSpec.GetSize(mainSpec) - used), MeasureSpec.GetMode(mainSpec)), mainPad + mainMargin, mainSize);
                if (vertical) child.Measure(cs, ms); else child.Measure(ms, cs);
                used += (vertical ? child.MeasuredHeight : child.MeasuredWidth) + mainMargin;
                cross = Math.Max(cross, (vertical ? child.MeasuredWidth : child.MeasuredHeight) + crossMargin);
            }
            int total = ResolveSize(Math.Max(used + mainPad, vertical ? SuggestedMinimumHeight : SuggestedMinimumWidth), mainSpec);
            int free = total - mainPad - used;
            if (weights > 0 && free != 0 && MeasureSpec.GetMode(mainSpec) != MeasureSpecMode.Unspecified)
            {
                float sum = WeightSum > 0 ? WeightSum : weights;
                for (int i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    var lp = child.LayoutParameters as LayoutParams;
                    if (child.Visibility == ViewStates.Gone || lp == null || lp.Weight <= 0) continue;
                    int mainSize = vertical ? lp.Height : lp.Width;
                    int basis = mainSize == 0 ? 0 : (vertical ? child.MeasuredHeight : child.MeasuredWidth);
                    // Each share is cut from the full free space, so rounding can leave pixels
                    // unused: with 100 free and three weights of 1, each child gets 33 (99 in
                    // all), whereas Android subtracts as it goes and gives 33, 33 and 34.
                    int share = Math.Max(0, basis + (int)(free * lp.Weight / sum));
                    var (_, crossMargin) = Margins(child, vertical);
                    int cs = GetChildMeasureSpec(crossSpec, crossPad + crossMargin, vertical ? lp.Width : lp.Height);
                    int ms = MeasureSpec.MakeMeasureSpec(share, MeasureSpecMode.Exactly);
                    if (vertical) child.Measure(cs, ms); else child.Measure(ms, cs);
                    cross = Math.Max(cross, (vertical ? child.MeasuredWidth : child.MeasuredHeight) + crossMargin);
                }
            }
            int crossTotal = ResolveSize(Math.Max(cross + crossPad, vertical ? SuggestedMinimumWidth : SuggestedMinimumHeight), crossSpec);
            if (vertical) SetMeasuredDimension(crossTotal, total); else SetMeasuredDimension(total, crossTotal);
            // Children that match the cross size take the final one.
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone || (vertical ? child.LayoutParameters.Width : child.LayoutParameters.Height) != LayoutParams.MatchParent) continue;
                var (_, crossMargin) = Margins(child, vertical);
                int cs = MeasureSpec.MakeMeasureSpec(Math.Max(0, crossTotal - crossPad - crossMargin), MeasureSpecMode.Exactly);
                int ms = MeasureSpec.MakeMeasureSpec(vertical ? child.MeasuredHeight : child.MeasuredWidth, MeasureSpecMode.Exactly);
                if (vertical) child.Measure(cs, ms); else child.Measure(ms, cs);
            }
        }

        private static (int Main, int Cross) Margins(View child, bool vertical)
        {
            var m = child.LayoutParameters as MarginLayoutParams;
            if (m == null) return (0, 0);
            return vertical ? (m.TopMargin + m.BottomMargin, m.LeftMargin + m.RightMargin) : (m.LeftMargin + m.RightMargin, m.TopMargin + m.BottomMargin);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            bool vertical = Orientation == Orientation.Vertical;
            int width = r - l, height = b - t;
            int content = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                content += (vertical ? child.MeasuredHeight : child.MeasuredWidth) + Margins(child, vertical).Main;
            }
            int pos = vertical ? PaddingTop : PaddingLeft;
            var mainGravity = vertical ? Gravity & GravityFlags.VerticalGravityMask : Gravity & GravityFlags.HorizontalGravityMask;
            int room = (vertical ? height - PaddingTop - PaddingBottom : width - PaddingLeft - PaddingRight) - content;
            if (mainGravity == GravityFlags.CenterVertical || mainGravity == GravityFlags.CenterHorizontal) pos += room / 2;
            else if (mainGravity == GravityFlags.Bottom || mainGravity == GravityFlags.Right) pos += room;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                var m = child.LayoutParameters as MarginLayoutParams;
                var lp = child.LayoutParameters as LayoutParams;
                int cw = child.MeasuredWidth, ch = child.MeasuredHeight;
                var g = lp != null && (int)lp.Gravity != -1 ? lp.Gravity : Gravity;
                if (vertical)
                {
                    var hg = g & GravityFlags.HorizontalGravityMask;
                    // Centering here ignores the child's side margins, whereas Android adds the
                    // left margin and subtracts the right one; the same holds for vertical
                    // centering below.
                    int x = hg == GravityFlags.CenterHorizontal ? PaddingLeft + (width - PaddingLeft - PaddingRight - cw) / 2
                        : hg == GravityFlags.Right ? width - PaddingRight - cw - (m?.RightMargin ?? 0) : PaddingLeft + (m?.LeftMargin ?? 0);
                    pos += m?.TopMargin ?? 0;
                    child.Layout(x, pos, x + cw, pos + ch);
                    pos += ch + (m?.BottomMargin ?? 0);
                }
                else
                {
                    var vg = g & GravityFlags.VerticalGravityMask;
                    int y = vg == GravityFlags.CenterVertical ? PaddingTop + (height - PaddingTop - PaddingBottom - ch) / 2
                        : vg == GravityFlags.Bottom ? height - PaddingBottom - ch - (m?.BottomMargin ?? 0) : PaddingTop + (m?.TopMargin ?? 0);
                    pos += m?.LeftMargin ?? 0;
                    child.Layout(pos, y, pos + cw, y + ch);
                    pos += cw + (m?.RightMargin ?? 0);
                }
            }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => Orientation == Orientation.Vertical
            ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            : new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { if (source is LayoutParams l) { Weight = l.Weight; Gravity = l.Gravity; } }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (!(attrs is XmlAttributeSet a)) return;
                if (a["layout_weight"] != null) Weight = float.Parse(a["layout_weight"], System.Globalization.CultureInfo.InvariantCulture);
                if (a["layout_gravity"] != null) Gravity = Gravities.Parse(a["layout_gravity"]);
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }
}
