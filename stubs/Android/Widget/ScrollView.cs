// Stand-in for the Android host: the scrolling frames (ScrollView, HorizontalScrollView, NestedScrollView)
// measure their child at its full length and keep a scroll position; RelativeLayout places its children
// by their rules (parent edges and centre, above/below/beside a sibling); Space and ViewStub.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Jumps straight to the position, while Android animates the scroll.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);

        protected override void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var m = child.LayoutParameters as MarginLayoutParams;
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin + m?.RightMargin ?? 0) + widthUsed, child.LayoutParameters.Width),
                MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int x, int y) { ScrollX = x; ScrollY = y; }
            public int ScrollX { get; }
            public int ScrollY { get; }
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool FullScroll(FocusSearchDirection direction)
        {
            var child = GetChildAt(0);
            if (child == null) return false;
            ScrollTo(direction == FocusSearchDirection.Right ? Math.Max(0, child.Width - Width) : 0, 0);
            return true;
        }

        protected override void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var m = child.LayoutParameters as MarginLayoutParams;
            child.Measure(MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin + m?.BottomMargin ?? 0) + heightUsed, child.LayoutParameters.Height));
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignLeft = 5,
        AlignTop = 6,
        AlignRight = 7,
        AlignBottom = 8,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
        StartOf = 16,
        EndOf = 17,
        AlignStart = 18,
        AlignEnd = 19,
        AlignParentStart = 20,
        AlignParentEnd = 21,
    }

    public class RelativeLayout : ViewGroup
    {
        public const int True = -1;

        public RelativeLayout(Context context) : base(context) { }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a && a["gravity"] != null) Gravity = Gravities.Parse(a["gravity"]);
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public GravityFlags Gravity { get; set; }

        /// <summary>
        /// Gravity is stored and a layout requested, but OnLayout never reads it; Android moves the
        /// children as a group by it.
        /// </summary>
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; RequestLayout(); }

        /// <summary>
        /// Height is the tallest child plus margins, raised, when any child has an above or below
        /// rule, to the sum of all visible children's heights whether or not they are stacked:
        /// heights 40, 30 and 50 with one below rule give 120. Android measures from where the
        /// rules actually place the children.
        /// </summary>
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
            // Children placed above or below one another add up.
            int stacked = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                stacked += child.MeasuredHeight;
            }
            if (HasVerticalRules()) h = Math.Max(h, stacked);
            SetMeasuredDimension(ResolveSize(Math.Max(w + PaddingLeft + PaddingRight, SuggestedMinimumWidth), widthMeasureSpec),
                ResolveSize(Math.Max(h + PaddingTop + PaddingBottom, SuggestedMinimumHeight), heightMeasureSpec));
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var lp = child.LayoutParameters;
                if (child.Visibility == ViewStates.Gone || (lp.Width != LayoutParams.MatchParent && lp.Height != LayoutParams.MatchParent)) continue;
                var m = lp as MarginLayoutParams;
                int cw = lp.Width == LayoutParams.MatchParent ? MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasuredWidth - PaddingLeft - PaddingRight - (m?.LeftMargin + m?.RightMargin ?? 0)), MeasureSpecMode.Exactly) : MeasureSpec.MakeMeasureSpec(child.MeasuredWidth, MeasureSpecMode.Exactly);
                int ch = lp.Height == LayoutParams.MatchParent ? MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasuredHeight - PaddingTop - PaddingBottom - (m?.TopMargin + m?.BottomMargin ?? 0)), MeasureSpecMode.Exactly) : MeasureSpec.MakeMeasureSpec(child.MeasuredHeight, MeasureSpecMode.Exactly);
                child.Measure(cw, ch);
            }
        }

        private bool HasVerticalRules()
        {
            for (int i = 0; i < ChildCount; i++)
                if (GetChildAt(i).LayoutParameters is LayoutParams lp && (lp.Has(LayoutRules.Below) || lp.Has(LayoutRules.Above))) return true;
            return false;
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int width = r - l, height = b - t;
            var placed = new Dictionary<int, (int L, int T, int R, int B)>();
            // Two passes in child order let a rule name a later sibling, found at its first-pass
            // position; Android orders children by their dependencies, so longer backward chains
            // can land differently here.
            for (int pass = 0; pass < 2; pass++)
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    if (child.Visibility == ViewStates.Gone) continue;
                    var lp = child.LayoutParameters as LayoutParams;
                    var m = child.LayoutParameters as MarginLayoutParams;
                    int cw = child.MeasuredWidth, ch = child.MeasuredHeight;
                    int x = PaddingLeft + (m?.LeftMargin ?? 0), y = PaddingTop + (m?.TopMargin ?? 0);
                    if (lp != null)
                    {
                        // Start and End rules are read as left and right whatever the layout
                        // direction, while Android mirrors them for right-to-left.
                        if (lp.Has(LayoutRules.AlignParentRight) || lp.Has(LayoutRules.AlignParentEnd)) x = width - PaddingRight - cw - (m?.RightMargin ?? 0);
                        if (lp.Has(LayoutRules.AlignParentBottom)) y = height - PaddingBottom - ch - (m?.BottomMargin ?? 0);
                        if (lp.Has(LayoutRules.CenterInParent) || lp.Has(LayoutRules.CenterHorizontal)) x = (width - cw) / 2;
                        if (lp.Has(LayoutRules.CenterInParent) || lp.Has(LayoutRules.CenterVertical)) y = (height - ch) / 2;
                        // Each later check overwrites the earlier one, so rules fixing two
                        // opposite edges keep the measured size, while Android stretches the child
                        // between them.
                        if (Sibling(lp, LayoutRules.Below, placed, out var s)) y = s.B + (m?.TopMargin ?? 0);
                        if (Sibling(lp, LayoutRules.Above, placed, out s)) y = s.T - ch - (m?.BottomMargin ?? 0);
                        if (Sibling(lp, LayoutRules.RightOf, placed, out s) || Sibling(lp, LayoutRules.EndOf, placed, out s)) x = s.R + (m?.LeftMargin ?? 0);
                        if (Sibling(lp, LayoutRules.LeftOf, placed, out s) || Sibling(lp, LayoutRules.StartOf, placed, out s)) x = s.L - cw - (m?.RightMargin ?? 0);
                        if (Sibling(lp, LayoutRules.AlignTop, placed, out s)) y = s.T;
                        if (Sibling(lp, LayoutRules.AlignBottom, placed, out s)) y = s.B - ch;
                        if (Sibling(lp, LayoutRules.AlignLeft, placed, out s) || Sibling(lp, LayoutRules.AlignStart, placed, out s)) x = s.L;
                        if (Sibling(lp, LayoutRules.AlignRight, placed, out s) || Sibling(lp, LayoutRules.AlignEnd, placed, out s)) x = s.R - cw;
                    }
                    if (child.Id != NoId) placed[child.Id] = (x, y, x + cw, y + ch);
                    if (pass == 1) child.Layout(x, y, x + cw, y + ch);
                }
            }
        }

        private static bool Sibling(LayoutParams lp, LayoutRules rule, Dictionary<int, (int L, int T, int R, int B)> placed, out (int L, int T, int R, int B) rect)
        {
            rect = default;
            int anchor = lp.GetRule(rule);
            // A gone or id-less sibling is never in placed, so a rule naming it is dropped;
            // Android follows a gone sibling's own rule to its anchor.
            return anchor != 0 && anchor != True && placed.TryGetValue(anchor, out rect);
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            private readonly int[] rules = new int[22];

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { if (source is LayoutParams r) Array.Copy(r.rules, rules, rules.Length); }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (!(attrs is XmlAttributeSet a)) return;
                for (int i = 0; i < a.AttributeCount; i++)
                {
                    string name = a.GetAttributeName(i), value = a.GetAttributeValue(i);
                    var rule = RuleOf(name);
                    if (rule == null) continue;
                    rules[(int)rule.Value] = value == "true" ? True : value == "false" ? 0 : Android.Content.Res.ResourceTable.IdOfReference(value);
                }
            }

            private static LayoutRules? RuleOf(string attribute)
            {
                switch (attribute)
                {
                    case "layout_toLeftOf": return LayoutRules.LeftOf;
                    case "layout_toRightOf": return LayoutRules.RightOf;
                    case "layout_toStartOf": return LayoutRules.StartOf;
                    case "layout_toEndOf": return LayoutRules.EndOf;
                    case "layout_above": return LayoutRules.Above;
                    case "layout_below": return LayoutRules.Below;
                    case "layout_alignLeft": return LayoutRules.AlignLeft;
                    case "layout_alignTop": return LayoutRules.AlignTop;
                    case "layout_alignRight": return LayoutRules.AlignRight;
                    case "layout_alignBottom": return LayoutRules.AlignBottom;
                    case "layout_alignStart": return LayoutRules.AlignStart;
                    case "layout_alignEnd": return LayoutRules.AlignEnd;
                    case "layout_alignParentLeft": return LayoutRules.AlignParentLeft;
                    case "layout_alignParentTop": return LayoutRules.AlignParentTop;
                    case "layout_alignParentRight": return LayoutRules.AlignParentRight;
                    case "layout_alignParentBottom": return LayoutRules.AlignParentBottom;
                    case "layout_alignParentStart": return LayoutRules.AlignParentStart;
                    case "layout_alignParentEnd": return LayoutRules.AlignParentEnd;
                    case "layout_centerInParent": return LayoutRules.CenterInParent;
                    case "layout_centerHorizontal": return LayoutRules.CenterHorizontal;
                    case "layout_centerVertical": return LayoutRules.CenterVertical;
                    default: return null;
                }
            }

            internal bool Has(LayoutRules rule) => rules[(int)rule] != 0;

            public void AddRule(LayoutRules verb, int subject) => rules[(int)verb] = subject;

            public void RemoveRule(LayoutRules verb) => rules[(int)verb] = 0;

            public int GetRule(LayoutRules verb) => rules[(int)verb];
        }
    }

    public sealed class Space : View
    {
        public Space(Context context) : base(context) { Visibility = ViewStates.Invisible; }

        /// <summary>
        /// This constructor leaves the visibility as View sets it, while the other constructor here
        /// and all of Android's make a Space invisible.
        /// </summary>
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Views
{
    public sealed class ViewStub : View
    {
        public ViewStub(Context context) : base(context) { Visibility = ViewStates.Gone; }

        public ViewStub(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Visibility = ViewStates.Gone;
            if (attrs is XmlAttributeSet a)
            {
                LayoutResource = Android.Content.Res.ResourceTable.IdOfReference(a["layout"]);
                InflatedId = Android.Content.Res.ResourceTable.IdOfReference(a["inflatedId"]);
            }
        }

        /// <summary>
        /// Only stored; nothing in this stub inflates the layout, while Android's ViewStub has an
        /// inflate method that does.
        /// </summary>
        public int LayoutResource { get; set; }

        public int InflatedId { get; set; }
    }
}
