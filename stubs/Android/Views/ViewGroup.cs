// Stand-in for the Android host: ViewGroup, a view with children. It keeps them in order, hands touches
// to the child under the finger (unless OnInterceptTouchEvent takes them), draws them after itself, and
// gives its subclasses the measuring helpers and layout parameters they lay children out with.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public interface IViewParent
    {
        IViewParent Parent { get; }

        void RequestLayout();

        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public interface IViewManager
    {
        void AddView(View view, ViewGroup.LayoutParams @params);

        void RemoveView(View view);

        void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
    }

    public abstract partial class ViewGroup : View, IViewParent, IViewManager
    {
        private readonly List<View> children = new List<View>();
        private View touchTarget;
        private bool disallowIntercept;

        protected ViewGroup(Context context) : base(context) { }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            AddView(child, index, lp);
        }

        public virtual void AddView(View child, int width, int height)
        {
            var lp = GenerateDefaultLayoutParams();
            lp.Width = width;
            lp.Height = height;
            AddView(child, -1, lp);
        }

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = CheckLayoutParams(@params) ? @params : GenerateLayoutParams(@params);
            // An index past the end appends the child here, whereas Android throws
            // IndexOutOfBoundsException; a negative index appends in both.
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            if (IsAttachedToWindow) child.DispatchAttached(true);
            RequestLayout();
            Invalidate();
        }

        /// <summary>
        /// Stores the params without checks, whereas Android throws IllegalArgumentException when
        /// they fail CheckLayoutParams or the view is not a child of this group.
        /// </summary>
        public void UpdateViewLayout(View view, LayoutParams @params) { view.LayoutParameters = @params; RequestLayout(); }

        public virtual void RemoveView(View view)
        {
            int index = children.IndexOf(view);
            if (index >= 0) RemoveViewAt(index);
        }

        public virtual void RemoveViewAt(int index)
        {
            var child = children[index];
            children.RemoveAt(index);
            if (touchTarget == child) touchTarget = null;
            child.Parent = null;
            if (child.IsAttachedToWindow) child.DispatchAttached(false);
            OnViewRemoved(child);
            RequestLayout();
            Invalidate();
        }

        public virtual void RemoveAllViews()
        {
            for (int i = children.Count - 1; i >= 0; i--) RemoveViewAt(i);
        }

        public virtual void OnViewAdded(View child) { }

        public virtual void OnViewRemoved(View child) { }

        internal void MoveToFront(View child)
        {
            if (children.Remove(child)) children.Add(child);
            RequestLayout();
        }

        internal override void DispatchAttached(bool attached)
        {
            base.DispatchAttached(attached);
            foreach (var child in children.ToArray()) child.DispatchAttached(attached);
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var child in children)
            {
                var v = child.FindViewTraversal(id);
                if (v != null) return v;
            }
            return null;
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            if (tag != null && tag.Equals(Tag)) return this;
            foreach (var child in children)
            {
                var v = child.FindViewWithTagTraversal(tag);
                if (v != null) return v;
            }
            return null;
        }

        IViewParent IViewParent.Parent => Parent;

        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            this.disallowIntercept = disallowIntercept;
            Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var action = e.ActionMasked;
            if (action == MotionEventActions.Down) { touchTarget = null; disallowIntercept = false; }
            bool intercepted = !disallowIntercept && (action == MotionEventActions.Down || touchTarget != null) && OnInterceptTouchEvent(e);
            if (intercepted && touchTarget != null)
            {
                var cancel = MotionEvent.Obtain(e);
                cancel.Action = MotionEventActions.Cancel;
                DispatchToChild(touchTarget, cancel);
                touchTarget = null;
            }
            if (!intercepted)
            {
                if (action == MotionEventActions.Down)
                {
                    for (int i = children.Count - 1; i >= 0; i--)
                    {
                        var child = children[i];
                        if (child.Visibility != ViewStates.Visible || !Hit(child, e.GetX(), e.GetY())) continue;
                        if (DispatchToChild(child, e)) { touchTarget = child; return true; }
                    }
                }
                else if (touchTarget != null)
                {
                    bool handled = DispatchToChild(touchTarget, e);
                    if (action == MotionEventActions.Up || action == MotionEventActions.Cancel) touchTarget = null;
                    return handled;
                }
            }
            // Unlike Android, an event that this group intercepts from a child also reaches the
            // group's own handling here, after the cancel sent to the child; Android delivers that
            // event only as the cancel.
            return base.DispatchTouchEvent(e);
        }

        private bool Hit(View child, float x, float y)
        {
            // Tests the point against the child's unrotated, unscaled box, whereas Android first
            // maps it through the inverse of the child's transformation matrix.
            float cx = x + ScrollX - child.GetX(), cy = y + ScrollY - child.GetY();
            return cx >= 0 && cy >= 0 && cx < child.Width && cy < child.Height;
        }

        private bool DispatchToChild(View child, MotionEvent e)
        {
            var local = MotionEvent.Obtain(e);
            local.OffsetLocation(ScrollX - child.GetX(), ScrollY - child.GetY());
            return child.DispatchTouchEvent(local);
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            foreach (var child in children.ToArray())
            {
                if (child.Visibility != ViewStates.Visible) continue;
                DrawChild(canvas, child, 0);
            }
        }

        /// <summary>
        /// The drawingTime argument is ignored here, and DispatchDraw passes 0; Android passes the
        /// real drawing time and hands it on to the child's draw call.
        /// </summary>
        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime)
        {
            canvas.Save();
            canvas.Translate(child.GetX() - ScrollX, child.GetY() - ScrollY);
            child.Draw(canvas);
            canvas.Restore();
            return true;
        }

        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;

        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        protected void MeasureChildren(int widthMeasureSpec, int heightMeasureSpec)
        {
            foreach (var child in children)
                if (child.Visibility != ViewStates.Gone) MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
        }

        protected virtual void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec)
        {
            var lp = child.LayoutParameters;
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight, lp.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom, lp.Height));
        }

        protected virtual void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var lp = child.LayoutParameters;
            var m = lp as MarginLayoutParams;
            // Params that are not MarginLayoutParams count as zero margins here, whereas Android
            // casts them and throws ClassCastException.
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin + m?.RightMargin ?? 0) + widthUsed, lp.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin + m?.BottomMargin ?? 0) + heightUsed, lp.Height));
        }

        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var mode = MeasureSpec.GetMode(spec);
            int size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (childDimension == LayoutParams.MatchParent)
                return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, mode);
            // Any negative childDimension other than MatchParent is treated as WrapContent here;
            // Android returns a spec of 0 with mode Unspecified for such values.
            return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                var a = attrs as XmlAttributeSet;
                var res = c?.Resources ?? Android.Content.Res.Resources.System;
                // A missing layout_width or layout_height gives WrapContent in this stub, whereas
                // Android throws and demands the attribute.
                Width = Size(res, a?["layout_width"]);
                Height = Size(res, a?["layout_height"]);
            }

            public int Width { get; set; }

            public int Height { get; set; }

            private static int Size(Android.Content.Res.Resources res, string v)
            {
                if (v == null || v == "wrap_content") return WrapContent;
                if (v == "match_parent" || v == "fill_parent") return MatchParent;
                return (int)res.Dimension(v);
            }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (!(attrs is XmlAttributeSet a)) return;
                var res = c?.Resources ?? Android.Content.Res.Resources.System;
                // Here layout_margin, layout_marginHorizontal and layout_marginVertical only fill
                // sides that have no attribute of their own; in Android layout_margin overrides
                // every side, and the horizontal and vertical ones override their sides.
                int all = a["layout_margin"] != null ? (int)res.Dimension(a["layout_margin"]) : 0;
                int h = a["layout_marginHorizontal"] != null ? (int)res.Dimension(a["layout_marginHorizontal"]) : all;
                int v = a["layout_marginVertical"] != null ? (int)res.Dimension(a["layout_marginVertical"]) : all;
                LeftMargin = M(a, res, "layout_marginLeft", "layout_marginStart", h);
                RightMargin = M(a, res, "layout_marginRight", "layout_marginEnd", h);
                TopMargin = M(a, res, "layout_marginTop", null, v);
                BottomMargin = M(a, res, "layout_marginBottom", null, v);
            }

            private static int M(XmlAttributeSet a, Android.Content.Res.Resources res, string name, string alt, int fallback)
            {
                string s = a[name] ?? (alt == null ? null : a[alt]);
                return s == null ? fallback : (int)res.Dimension(s);
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
            }
        }
    }
}
