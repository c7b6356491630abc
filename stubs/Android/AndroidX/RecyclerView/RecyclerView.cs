// Stand-in for the Android host: AndroidX RecyclerView. It binds a view holder for every item of its
// adapter (no scrolling to save work for), re-binds on the UI loop when the adapter says the data changed,
// lays the items out through its layout manager with its decorations' offsets, lets the decorations draw,
// and hands touches to its item-touch listeners. The host's `item ID N` taps the holder at position N.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const int Vertical = 1;
        public const int ScrollStateIdle = 0;
        public const long NoId = -1;

        private Adapter adapter;
        private LayoutManager layout;
        private readonly List<ViewHolder> holders = new List<ViewHolder>();
        private readonly Dictionary<int, Stack<ViewHolder>> pool = new Dictionary<int, Stack<ViewHolder>>();
        private readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        private readonly List<IOnItemTouchListener> touchListeners = new List<IOnItemTouchListener>();
        /// <summary>
        /// Listeners added here are never called, as this view never scrolls, unlike AndroidX,
        /// which calls them on scrolls and scroll state changes.
        /// </summary>
        private readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        private IOnItemTouchListener touchTarget;
        private bool rebindPosted;
        private bool stale;

        public RecyclerView(Context context) : base(context) { }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }

        public ItemAnimator ItemAnimatorValue { get; private set; }

        public Adapter GetAdapter() => adapter;

        public virtual void SetAdapter(Adapter value)
        {
            adapter?.Detach(this);
            adapter = value;
            adapter?.Attach(this);
            foreach (var h in holders) RemoveView(h.ItemView);
            holders.Clear();
            pool.Clear();
            // As on a phone, the items are bound at the next layout (or on the UI loop), not here.
            MarkStale();
        }

        public LayoutManager GetLayoutManager() => layout;

        public virtual void SetLayoutManager(LayoutManager value)
        {
            layout = value;
            // A manager already attached to another RecyclerView is simply taken over, and the old
            // manager keeps its RecyclerView; AndroidX throws IllegalArgumentException for the
            // first and detaches the old manager.
            if (value != null) value.RecyclerView = this;
            RequestLayout();
        }

        public void SetItemAnimator(ItemAnimator animator) => ItemAnimatorValue = animator;

        public void AddItemDecoration(ItemDecoration decor) { decorations.Add(decor); RequestLayout(); }

        public void RemoveItemDecoration(ItemDecoration decor) { decorations.Remove(decor); RequestLayout(); }

        public void AddOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Add(listener);

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);

        /// <summary>
        /// No layout manager here overrides LayoutManager.ScrollToPosition, so this moves nothing,
        /// unlike AndroidX's LinearLayoutManager, which brings the item into view.
        /// </summary>
        public void ScrollToPosition(int position) => layout?.ScrollToPosition(position);

        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;

        /// <summary>
        /// A view that is not one of the bound items gives null here, unlike AndroidX, which throws
        /// IllegalArgumentException for a view with another parent.
        /// </summary>
        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);

        public ViewHolder FindViewHolderForAdapterPosition(int position) => holders.FirstOrDefault(h => h.AdapterPosition == position);

        public View FindChildViewUnder(float x, float y)
        {
            for (int i = ChildCount - 1; i >= 0; i--)
            {
                var c = GetChildAt(i);
                if (x >= c.GetX() && x < c.GetX() + c.Width && y >= c.GetY() && y < c.GetY() + c.Height) return c;
            }
            return null;
        }

        /// <summary>The adapter's data changed: the items are bound again on the UI loop once attached (or at the next layout).</summary>
        internal void MarkStale()
        {
            stale = true;
            RequestLayout();
            if (rebindPosted) return;
            rebindPosted = true;
            Android.App.ActivityThread.Post(() => { rebindPosted = false; if (stale && IsAttachedToWindow) Rebind(); });
        }

        /// <summary>Binds a holder for each item of the adapter, reusing holders of the same view type.</summary>
        public void Rebind()
        {
            stale = false;
            foreach (var h in holders)
            {
                RemoveView(h.ItemView);
                h.Position = NoPosition;
                if (!pool.TryGetValue(h.ItemViewType, out var s)) pool[h.ItemViewType] = s = new Stack<ViewHolder>();
                s.Push(h);
            }
            holders.Clear();
            int count = adapter?.ItemCount ?? 0;
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                var holder = pool.TryGetValue(type, out var s) && s.Count > 0 ? s.Pop() : adapter.CreateViewHolder(this, type);
                holder.ItemViewType = type;
                holder.Position = i;
                holder.ItemId = adapter.HasStableIds ? adapter.GetItemId(i) : NoId;
                holder.Owner = this;
                var lp = holder.ItemView.LayoutParameters as LayoutParams ?? new LayoutParams(holder.ItemView.LayoutParameters ?? GenerateDefaultLayoutParams());
                lp.Holder = holder;
                if (holder.ItemView.Parent is ViewGroup p) p.RemoveView(holder.ItemView);
                AddView(holder.ItemView, lp);
                holders.Add(holder);
                adapter.BindViewHolder(holder, i);
            }
            RequestLayout();
            Invalidate();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            adapter?.OnAttachedToRecyclerView(this);
            if (stale) MarkStale();
        }

        protected override void OnMeasure(int widthSpec, int heightSpec)
        {
            if (stale) Rebind();
            if (layout == null)
            {
                SetMeasuredDimension(ResolveSize(SuggestedMinimumWidth, widthSpec), ResolveSize(SuggestedMinimumHeight, heightSpec));
                return;
            }
            var (w, h) = layout.MeasureItems(widthSpec, heightSpec);
            SetMeasuredDimension(ResolveSize(w + PaddingLeft + PaddingRight, widthSpec), ResolveSize(h + PaddingTop + PaddingBottom, heightSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            layout?.LayoutItems(r - l, b - t);
            // OnLayoutChildren gets a null Recycler after LayoutItems has already placed the
            // children, unlike AndroidX, where the manager does the layout in that call with a
            // live Recycler.
            layout?.OnLayoutChildren(null, new State { ItemCount = adapter?.ItemCount ?? 0 });
        }

        /// <summary>The offsets the decorations ask around an item.</summary>
        internal Rect Offsets(View child)
        {
            var total = new Rect();
            var state = new State { ItemCount = adapter?.ItemCount ?? 0 };
            foreach (var d in decorations)
            {
                var r = new Rect();
                d.GetItemOffsets(r, child, this, state);
                total.Left += r.Left; total.Top += r.Top; total.Right += r.Right; total.Bottom += r.Bottom;
            }
            return total;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var state = new State { ItemCount = adapter?.ItemCount ?? 0 };
            foreach (var d in decorations) d.OnDraw(canvas, this, state);
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            var state = new State { ItemCount = adapter?.ItemCount ?? 0 };
            foreach (var d in decorations) d.OnDrawOver(canvas, this, state);
        }

        public override bool OnInterceptTouchEvent(MotionEvent e)
        {
            if (e.ActionMasked == MotionEventActions.Down) touchTarget = null;
            foreach (var l in touchListeners.ToArray())
                if (l.OnInterceptTouchEvent(this, e)) { touchTarget = l; return true; }
            return false;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (touchTarget != null) { touchTarget.OnTouchEvent(this, e); return true; }
            return base.OnTouchEvent(e) || true;
        }

        public override void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            foreach (var l in touchListeners.ToArray()) l.OnRequestDisallowInterceptTouchEvent(disallowIntercept);
            base.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            layout?.GenerateDefaultLayoutParams() ?? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(int dx, int dy) { Dx = dx; Dy = dy; }
            public int Dx { get; }
            public int Dy { get; }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { }

            internal ViewHolder Holder { get; set; }

            public int ViewAdapterPosition => Holder?.AdapterPosition ?? NoPosition;
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public class Recycler : Java.Lang.Object
        {
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) { }

            public View ItemView { get; }

            internal int Position { get; set; } = NoPosition;

            internal RecyclerView Owner { get; set; }

            /// <summary>
            /// After a data-change notice this stays the old bound position until Rebind runs,
            /// unlike AndroidX, which gives NoPosition for holders whose data set was invalidated.
            /// </summary>
            public int AdapterPosition => Position;

            public int BindingAdapterPosition => Position;

            public long ItemId { get; internal set; } = NoId;

            public int ItemViewType { get; internal set; }

            public override string ToString() => GetType().Name + "{position=" + Position + "}";
        }

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> views = new List<RecyclerView>();
            /// <summary>
            /// Nothing adds to this list, so no observer is ever told of a change, unlike AndroidX,
            /// which offers RegisterAdapterDataObserver.
            /// </summary>
            private readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();

            protected Adapter() { }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) { }

            public abstract int ItemCount { get; }

            /// <summary>
            /// No public setter exists here, so this stays false and every holder's ItemId is NoId,
            /// unlike AndroidX, which has SetHasStableIds.
            /// </summary>
            public bool HasStableIds { get; private set; }

            public virtual long GetItemId(int position) => NoId;

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }

            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType)
            {
                var holder = OnCreateViewHolder(parent, viewType);
                holder.ItemViewType = viewType;
                return holder;
            }

            public void BindViewHolder(ViewHolder holder, int position) => OnBindViewHolder(holder, position, new List<Java.Lang.Object>());

            internal void Attach(RecyclerView view) { views.Add(view); OnAttachedToRecyclerView(view); }

            internal void Detach(RecyclerView view) { views.Remove(view); OnDetachedFromRecyclerView(view); }

            private void Changed(Action<AdapterDataObserver> tell)
            {
                // Every notice, ranged or not, rebinds all items, unlike AndroidX, which updates
                // only the named range.
                foreach (var v in views.ToArray()) v.MarkStale();
                foreach (var o in observers.ToArray()) tell(o);
            }

            public void NotifyDataSetChanged() => Changed(o => o.OnChanged());
            public void NotifyItemChanged(int position) => Changed(o => o.OnItemRangeChanged(position, 1));
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed(o => o.OnItemRangeChanged(positionStart, itemCount));
            public void NotifyItemInserted(int position) => Changed(o => o.OnItemRangeInserted(position, 1));
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed(o => o.OnItemRangeInserted(positionStart, itemCount));
            public void NotifyItemRemoved(int position) => Changed(o => o.OnItemRangeRemoved(position, 1));
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed(o => o.OnItemRangeRemoved(positionStart, itemCount));
            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) => outRect.Set(0, 0, 0, 0);

            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }

            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public interface IOnItemTouchListener
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        /// <summary>Places the bound items; the stand-in's managers lay out every item.</summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) { }

            public RecyclerView RecyclerView { get; internal set; }

            public int ChildCount => RecyclerView?.ChildCount ?? 0;

            public int ItemCount => RecyclerView?.adapter?.ItemCount ?? 0;

            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);

            public int GetPosition(View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;

            public abstract LayoutParams GenerateDefaultLayoutParams();

            public virtual void OnLayoutChildren(Recycler recycler, State state) { }

            public virtual void ScrollToPosition(int position) { }

            public virtual bool CanScrollVertically() => false;

            public virtual bool CanScrollHorizontally() => false;

            /// <summary>The items in one column (or row); a grid's column count.</summary>
            internal virtual bool IsVertical => true;

            internal virtual int Spans => 1;

            internal virtual int SpanOf(int position) => 1;

            /// <summary>Measures the items in rows of Spans cells; the size they need.</summary>
            internal virtual (int Width, int Height) MeasureItems(int widthSpec, int heightSpec)
            {
                var rv = RecyclerView;
                bool vertical = IsVertical;
                int cross = MeasureSpec.GetSize(vertical ? widthSpec : heightSpec) - (vertical ? rv.PaddingLeft + rv.PaddingRight : rv.PaddingTop + rv.PaddingBottom);
                var crossMode = MeasureSpec.GetMode(vertical ? widthSpec : heightSpec);
                int main = 0, maxCross = 0, lineMain = 0, used = 0;
                for (int i = 0; i < rv.ChildCount; i++)
                {
                    var child = rv.GetChildAt(i);
                    if (child.Visibility == ViewStates.Gone) continue;
                    var o = rv.Offsets(child);
                    var m = child.LayoutParameters as MarginLayoutParams;
                    int span = Math.Min(Spans, Math.Max(1, SpanOf(rv.GetChildAdapterPosition(child))));
                    if (used + span > Spans) { main += lineMain; lineMain = 0; used = 0; }
                    int cell = crossMode == MeasureSpecMode.Unspecified ? 0 : Math.Max(0, cross * span / Spans);
                    int crossDecor = vertical ? o.Left + o.Right + (m?.LeftMargin + m?.RightMargin ?? 0) : o.Top + o.Bottom + (m?.TopMargin + m?.BottomMargin ?? 0);
                    int crossSpec = Spans > 1 && crossMode != MeasureSpecMode.Unspecified
                        ? MeasureSpec.MakeMeasureSpec(Math.Max(0, cell - crossDecor), MeasureSpecMode.Exactly)
                        : GetChildMeasureSpec(MeasureSpec.MakeMeasureSpec(cell, crossMode == MeasureSpecMode.Unspecified ? MeasureSpecMode.Unspecified : MeasureSpecMode.Exactly), crossDecor, vertical ? child.LayoutParameters.Width : child.LayoutParameters.Height);
                    int mainSize = vertical ? child.LayoutParameters.Height : child.LayoutParameters.Width;
                    int mainSpec = mainSize >= 0 ? MeasureSpec.MakeMeasureSpec(mainSize, MeasureSpecMode.Exactly) : MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
                    if (vertical) child.Measure(crossSpec, mainSpec); else child.Measure(mainSpec, crossSpec);
                    int mainDecor = vertical ? o.Top + o.Bottom + (m?.TopMargin + m?.BottomMargin ?? 0) : o.Left + o.Right + (m?.LeftMargin + m?.RightMargin ?? 0);
                    lineMain = Math.Max(lineMain, (vertical ? child.MeasuredHeight : child.MeasuredWidth) + mainDecor);
                    maxCross = Math.Max(maxCross, (vertical ? child.MeasuredWidth : child.MeasuredHeight) + crossDecor);
                    used += span;
                }
                main += lineMain;
                int crossTotal = Spans > 1 ? cross : maxCross;
                return vertical ? (crossTotal, main) : (main, crossTotal);
            }

            /// <summary>Places the measured items one after the other (rows of Spans cells).</summary>
            internal virtual void LayoutItems(int width, int height)
            {
                var rv = RecyclerView;
                bool vertical = IsVertical;
                int cross = vertical ? width - rv.PaddingLeft - rv.PaddingRight : height - rv.PaddingTop - rv.PaddingBottom;
                int pos = vertical ? rv.PaddingTop : rv.PaddingLeft, lineMain = 0, used = 0;
                for (int i = 0; i < rv.ChildCount; i++)
                {
                    var child = rv.GetChildAt(i);
                    if (child.Visibility == ViewStates.Gone) continue;
                    var o = rv.Offsets(child);
                    var m = child.LayoutParameters as MarginLayoutParams;
                    int span = Math.Min(Spans, Math.Max(1, SpanOf(rv.GetChildAdapterPosition(child))));
                    if (used + span > Spans) { pos += lineMain; lineMain = 0; used = 0; }
                    int cellStart = (vertical ? rv.PaddingLeft : rv.PaddingTop) + cross * used / Spans;
                    int l, t;
                    if (vertical) { l = cellStart + o.Left + (m?.LeftMargin ?? 0); t = pos + o.Top + (m?.TopMargin ?? 0); }
                    else { l = pos + o.Left + (m?.LeftMargin ?? 0); t = cellStart + o.Top + (m?.TopMargin ?? 0); }
                    child.Layout(l, t, l + child.MeasuredWidth, t + child.MeasuredHeight);
                    int mainDecor = vertical ? o.Top + o.Bottom + (m?.TopMargin + m?.BottomMargin ?? 0) : o.Left + o.Right + (m?.LeftMargin + m?.RightMargin ?? 0);
                    lineMain = Math.Max(lineMain, (vertical ? child.MeasuredHeight : child.MeasuredWidth) + mainDecor);
                    used += span;
                }
            }
        }
    }
}
