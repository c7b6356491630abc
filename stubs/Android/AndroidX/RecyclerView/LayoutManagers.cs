// Stand-in for the Android host: RecyclerView's layout managers (linear, grid, staggered grid), item
// decorations (dividers), the item-touch helper, snap helpers and the item animator.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }

        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        {
            if (attrs is XmlAttributeSet a && a["orientation"] == "horizontal") Orientation = Horizontal;
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Orientation { get; set; } = Vertical;

        public bool ReverseLayout { get; set; }

        internal override bool IsVertical => Orientation == Vertical;

        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() => Orientation == Vertical
            ? new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            : new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

        public override bool CanScrollVertically() => Orientation == Vertical;

        public override bool CanScrollHorizontally() => Orientation == Horizontal;

        /// <summary>
        /// This gives 0 whenever there are items, unlike AndroidX, which returns the first item
        /// actually on screen.
        /// </summary>
        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;

        /// <summary>
        /// The offset is dropped, unlike AndroidX, which puts the item that many pixels from the
        /// start edge.
        /// </summary>
        public void ScrollToPositionWithOffset(int position, int offset) => ScrollToPosition(position);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }

        public GridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs is XmlAttributeSet a && int.TryParse(a["spanCount"], out var n)) SpanCount = n;
        }

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int SpanCount { get; set; } = 1;

        public SpanSizeLookup Lookup { get; private set; } = new DefaultSpanSizeLookup();

        public void SetSpanSizeLookup(SpanSizeLookup spanSizeLookup) => Lookup = spanSizeLookup ?? new DefaultSpanSizeLookup();

        /// <summary>
        /// A SpanCount below 1 is taken as 1 here, unlike AndroidX, whose setter throws
        /// IllegalArgumentException.
        /// </summary>
        internal override int Spans => Math.Max(1, SpanCount);

        internal override int SpanOf(int position) => position < 0 ? 1 : Lookup.GetSpanSize(position);

        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }

        public sealed class DefaultSpanSizeLookup : SpanSizeLookup
        {
            public override int GetSpanSize(int position) => 1;
        }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;

        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; Orientation = orientation; }

        public int SpanCount { get; set; }

        public int Orientation { get; set; }

        internal override bool IsVertical => Orientation == Vertical;

        /// <summary>
        /// The base LayoutManager places these items in aligned rows of Spans cells, unlike
        /// AndroidX, which puts each item in its shortest column.
        /// </summary>
        internal override int Spans => Math.Max(1, SpanCount);

        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() =>
            new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1;

        private Drawable divider;

        public DividerItemDecoration(Context context, int orientation)
        {
            Orientation = orientation;
            // The divider is a fixed ColorDrawable, unlike AndroidX, which reads the theme's list
            // divider drawable.
            divider = new ColorDrawable(new Color(0x1F000000));
        }

        public int Orientation { get; set; }

        private int Thickness => Math.Max(1, Orientation == Vertical ? divider?.IntrinsicHeight ?? 1 : divider?.IntrinsicWidth ?? 1);

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            if (Orientation == Vertical) outRect.Set(0, 0, 0, Thickness); else outRect.Set(0, 0, Thickness, 0);
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            if (divider == null) return;
            for (int i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);
                if (Orientation == Vertical) divider.SetBounds(parent.PaddingLeft, child.Bottom, parent.Width - parent.PaddingRight, child.Bottom + Thickness);
                else divider.SetBounds(child.Right, parent.PaddingTop, child.Right + Thickness, parent.Height - parent.PaddingBottom);
                divider.Draw(c);
            }
        }
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public abstract class SnapHelper : Java.Lang.Object
    {
        public RecyclerView RecyclerView { get; private set; }

        /// <summary>
        /// Attaching only stores the view, so no snapping happens, unlike AndroidX, which adds
        /// fling and scroll listeners.
        /// </summary>
        public virtual void AttachToRecyclerView(RecyclerView recyclerView) => RecyclerView = recyclerView;
    }

    public class PagerSnapHelper : SnapHelper { }

    /// <summary>Drag and swipe of items. The stand-in has no drag gesture: the helper keeps its callback, and
    /// StartDrag/StartSwipe are the hooks the app's own code calls.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        private readonly Callback callback;
        private RecyclerView view;

        public ItemTouchHelper(Callback callback) { this.callback = callback; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (view == recyclerView) return;
            view?.RemoveItemDecoration(this);
            view = recyclerView;
            view?.AddItemDecoration(this);
        }

        public abstract class Callback : Java.Lang.Object
        {

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual bool IsLongPressDragEnabled => true;

            public virtual bool IsItemViewSwipeEnabled => true;

            public static int MakeMovementFlags(int dragFlags, int swipeFlags) =>
                MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);

            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);
        }

        public abstract class SimpleCallback : Callback
        {
            private readonly int dragDirs, swipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs) { this.dragDirs = dragDirs; this.swipeDirs = swipeDirs; }

            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => MakeMovementFlags(dragDirs, swipeDirs);
        }
    }
}
