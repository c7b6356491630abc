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
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;
        public const long NoId = -1;

        private Adapter adapter;
        private LayoutManager layout;
        private readonly List<ViewHolder> holders = new List<ViewHolder>();
        private readonly Dictionary<int, Stack<ViewHolder>> pool = new Dictionary<int, Stack<ViewHolder>>();
        private readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        private readonly List<IOnItemTouchListener> touchListeners = new List<IOnItemTouchListener>();
        private readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        private IOnItemTouchListener touchTarget;
        private bool rebindPosted;
        private bool stale;

        public RecyclerView(Context context) : base(context) { }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }

        public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;

        public bool NestedScrollingEnabled { get; set; } = true;

        public ItemAnimator ItemAnimatorValue { get; private set; }

        public int ScrollState { get; private set; } = ScrollStateIdle;

        public int ItemDecorationCount => decorations.Count;

        /// <summary>The bound holders, one per item, in adapter order.</summary>
        public IReadOnlyList<ViewHolder> Holders => holders;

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

        public void SwapAdapter(Adapter value, bool removeAndRecycleExistingViews) => SetAdapter(value);

        public LayoutManager GetLayoutManager() => layout;

        public virtual void SetLayoutManager(LayoutManager value)
        {
            layout = value;
            if (value != null) value.RecyclerView = this;
            RequestLayout();
        }

        public void SetItemAnimator(ItemAnimator animator) => ItemAnimatorValue = animator;

        public ItemAnimator GetItemAnimator() => ItemAnimatorValue;

        public void AddItemDecoration(ItemDecoration decor) { decorations.Add(decor); RequestLayout(); }

        public void AddItemDecoration(ItemDecoration decor, int index) { decorations.Insert(index < 0 ? decorations.Count : index, decor); RequestLayout(); }

        public void RemoveItemDecoration(ItemDecoration decor) { decorations.Remove(decor); RequestLayout(); }

        public void RemoveItemDecorationAt(int index) { decorations.RemoveAt(index); RequestLayout(); }

        public ItemDecoration GetItemDecorationAt(int index) => decorations[index];

        public void InvalidateItemDecorations() => RequestLayout();

        public void AddOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Add(listener);

        public void RemoveOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Remove(listener);

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);

        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);

        public void ClearOnScrollListeners() => scrollListeners.Clear();

        public event EventHandler<ScrollEventArgs> ScrollChange;

        public void ScrollToPosition(int position) => layout?.ScrollToPosition(position);

        public void SmoothScrollToPosition(int position) => ScrollToPosition(position);

        public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);

        public void StopScroll() { }

        public bool CanScrollVertically(int direction) => false;

        public bool CanScrollHorizontally(int direction) => false;

        public bool IsComputingLayout => false;

        public bool IsAnimating => false;

        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;

        public int GetChildLayoutPosition(View child) => GetChildAdapterPosition(child);

        public long GetChildItemId(View child) => GetChildViewHolder(child)?.ItemId ?? NoId;

        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);

        public ViewHolder FindContainingViewHolder(View view)
        {
            for (View v = view; v != null; v = v.Parent as View)
                if (v.Parent == this) return GetChildViewHolder(v);
            return null;
        }

        public View FindContainingItemView(View view) => FindContainingViewHolder(view)?.ItemView;

        public ViewHolder FindViewHolderForAdapterPosition(int position) => holders.FirstOrDefault(h => h.AdapterPosition == position);

        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);

        public ViewHolder FindViewHolderForItemId(long id) => holders.FirstOrDefault(h => h.ItemId == id);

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

        internal void DispatchScrolled(int dx, int dy)
        {
            foreach (var l in scrollListeners.ToArray()) l.OnScrolled(this, dx, dy);
            ScrollChange?.Invoke(this, new ScrollEventArgs(dx, dy));
        }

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

            public int ViewLayoutPosition => Holder?.LayoutPosition ?? NoPosition;

            public int AbsoluteAdapterPosition => ViewAdapterPosition;

            public int BindingAdapterPosition => ViewAdapterPosition;

            public bool IsItemChanged => false;

            public bool IsItemRemoved => false;

            public bool IsViewInvalid => false;
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }

            public bool IsPreLayout => false;

            public bool IsMeasuring => false;

            public bool WillRunPredictiveAnimations() => false;

            public bool DidStructureChange() => false;
        }

        public class Recycler : Java.Lang.Object
        {
            public View GetViewForPosition(int position) => null;
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) { }

            public View ItemView { get; }

            internal int Position { get; set; } = NoPosition;

            internal RecyclerView Owner { get; set; }

            public int AdapterPosition => Position;

            public int LayoutPosition => Position;

            public int BindingAdapterPosition => Position;

            public int AbsoluteAdapterPosition => Position;

            public int OldPosition => NoPosition;

            public long ItemId { get; internal set; } = NoId;

            public int ItemViewType { get; internal set; }

            public bool IsRecyclable { get; private set; } = true;

            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;

            public Adapter BindingAdapter => Owner?.adapter;

            public override string ToString() => GetType().Name + "{position=" + Position + "}";
        }

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> views = new List<RecyclerView>();
            private readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();

            protected Adapter() { }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) { }

            public abstract int ItemCount { get; }

            public bool HasStableIds { get; private set; }

            public void SetHasStableIds(bool hasStableIds) => HasStableIds = hasStableIds;

            public virtual long GetItemId(int position) => NoId;

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);

            public virtual void OnViewRecycled(ViewHolder holder) { }

            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }

            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType)
            {
                var holder = OnCreateViewHolder(parent, viewType);
                holder.ItemViewType = viewType;
                return holder;
            }

            public void BindViewHolder(ViewHolder holder, int position) => OnBindViewHolder(holder, position, new List<Java.Lang.Object>());

            public void RegisterAdapterDataObserver(AdapterDataObserver observer) => observers.Add(observer);

            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => observers.Remove(observer);

            public bool HasObservers => observers.Count > 0 || views.Count > 0;

            internal void Attach(RecyclerView view) { views.Add(view); OnAttachedToRecyclerView(view); }

            internal void Detach(RecyclerView view) { views.Remove(view); OnDetachedFromRecyclerView(view); }

            private void Changed(Action<AdapterDataObserver> tell)
            {
                foreach (var v in views.ToArray()) v.MarkStale();
                foreach (var o in observers.ToArray()) tell(o);
            }

            public void NotifyDataSetChanged() => Changed(o => o.OnChanged());
            public void NotifyItemChanged(int position) => Changed(o => o.OnItemRangeChanged(position, 1));
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed(o => o.OnItemRangeChanged(position, 1));
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed(o => o.OnItemRangeChanged(positionStart, itemCount));
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => Changed(o => o.OnItemRangeChanged(positionStart, itemCount));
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
            public long AddDuration { get; set; } = 120;
            public long RemoveDuration { get; set; } = 120;
            public long MoveDuration { get; set; } = 250;
            public long ChangeDuration { get; set; } = 250;
        }

        public interface IOnItemTouchListener
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
        }

        public class SimpleOnItemTouchListener : Java.Lang.Object, IOnItemTouchListener
        {
            public virtual bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e) => false;
            public virtual void OnTouchEvent(RecyclerView rv, MotionEvent e) { }
            public virtual void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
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

            public int Width => RecyclerView?.Width ?? 0;

            public int Height => RecyclerView?.Height ?? 0;

            public int PaddingLeft => RecyclerView?.PaddingLeft ?? 0;

            public int PaddingRight => RecyclerView?.PaddingRight ?? 0;

            public int PaddingTop => RecyclerView?.PaddingTop ?? 0;

            public int PaddingBottom => RecyclerView?.PaddingBottom ?? 0;

            public bool AutoMeasureEnabled { get; set; } = true;

            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);

            public View FindViewByPosition(int position) => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;

            public int GetPosition(View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;

            public abstract LayoutParams GenerateDefaultLayoutParams();

            public virtual void OnLayoutChildren(Recycler recycler, State state) { }

            public virtual void ScrollToPosition(int position) { }

            public virtual bool CanScrollVertically() => false;

            public virtual bool CanScrollHorizontally() => false;

            public void RequestLayout() => RecyclerView?.RequestLayout();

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
