// Stand-in for the Android host: ViewPager with its PagerAdapter (and the fragment pager adapters), and
// ViewPager2 with FragmentStateAdapter. Every page is instantiated; the current one is laid out in view,
// the others beside it. The host's `item ID N` selects page N.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        private readonly List<DataSetObserver> observers = new List<DataSetObserver>();
        internal Action Changed;

        protected PagerAdapter() { }

        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) { }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");

        public virtual void StartUpdate(ViewGroup container) { }

        public virtual void FinishUpdate(ViewGroup container) { }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

        public virtual void NotifyDataSetChanged()
        {
            Changed?.Invoke();
            foreach (var o in observers.ToArray()) o.OnChanged();
        }
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private readonly List<Java.Lang.Object> items = new List<Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        private int current;

        public ViewPager(Context context) : base(context) { }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>
        /// OffscreenPageLimit is stored but never read, so every page stays instantiated. The real
        /// ViewPager keeps only this many pages on each side of the current one and destroys the
        /// rest.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, true);
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Changed = null;
                    adapter.StartUpdate(this);
                    for (int i = 0; i < items.Count; i++) adapter.DestroyItem(this, i, items[i]);
                    adapter.FinishUpdate(this);
                    items.Clear();
                }
                adapter = value;
                current = 0;
                if (adapter == null) return;
                adapter.Changed = Populate;
                Populate();
            }
        }

        /// <summary>Instantiates every page of the adapter (again where it says a page is gone).</summary>
        private void Populate()
        {
            adapter.StartUpdate(this);
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (i >= adapter.Count || adapter.GetItemPosition(items[i]) == PagerAdapter.PositionNone)
                {
                    adapter.DestroyItem(this, i, items[i]);
                    items.RemoveAt(i);
                }
            }
            for (int i = 0; i < adapter.Count; i++)
                if (i >= items.Count) items.Add(adapter.InstantiateItem(this, i));
                else if (items[i] == null) items[i] = adapter.InstantiateItem(this, i);
            if (current >= adapter.Count) current = Math.Max(0, adapter.Count - 1);
            if (items.Count > 0) adapter.SetPrimaryItem(this, current, items[current]);
            adapter.FinishUpdate(this);
            RequestLayout();
        }

        /// <summary>
        /// The smoothScroll argument is ignored, so the page jumps into place at the next layout
        /// without animating. The real ViewPager also reports OnPageScrolled and
        /// OnPageScrollStateChanged, but this stub only calls OnPageSelected and PageSelected.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count == 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            if (item == current && items.Count > 0) return;
            current = item;
            adapter.SetPrimaryItem(this, current, items[current]);
            RequestLayout();
            foreach (var l in listeners.ToArray()) l.OnPageSelected(item);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        /// <summary>The view of a page (the child the adapter says belongs to its object).</summary>
        public View PageView(int position)
        {
            if (position < 0 || position >= items.Count) return null;
            for (int i = 0; i < ChildCount; i++)
                if (adapter.IsViewFromObject(GetChildAt(i), items[position])) return GetChildAt(i);
            return null;
        }

        /// <summary>Whether a child is the current page.</summary>
        public bool IsCurrentPage(View child) => PageView(current) == child || (items.Count == 0);

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int w = MeasureSpec.GetSize(widthMeasureSpec), h = MeasureSpec.GetSize(heightMeasureSpec);
            int cw = Math.Max(0, w - PaddingLeft - PaddingRight), ch = Math.Max(0, h - PaddingTop - PaddingBottom);
            for (int i = 0; i < ChildCount; i++)
                GetChildAt(i).Measure(MeasureSpec.MakeMeasureSpec(cw, MeasureSpecMode.Exactly),
                    MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Unspecified ? heightMeasureSpec : MeasureSpec.MakeMeasureSpec(ch, MeasureSpecMode.Exactly));
            SetMeasuredDimension(ResolveSize(w, widthMeasureSpec), ResolveSize(h, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int width = r - l;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                int page = Enumerable.Range(0, items.Count).FirstOrDefault(p => adapter.IsViewFromObject(child, items[p]));
                int x = PaddingLeft + (page - current) * width;
                child.Layout(x, PaddingTop, x + child.MeasuredWidth, PaddingTop + child.MeasuredHeight);
            }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels) { Position = position; PositionOffset = positionOffset; PositionOffsetPixels = positionOffsetPixels; }
            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state) { State = state; }
            public int State { get; }
        }
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>Pages that are fragments: each page's fragment is added to the pager (kept, then detached).</summary>
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0;

        private readonly FragmentManager manager;
        private FragmentTransaction transaction;

        protected FragmentPagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }

        /// <summary>
        /// The behavior argument is ignored, and SetPrimaryItem is not overridden. The real
        /// FragmentPagerAdapter updates the primary fragment's menu visibility and user-visible
        /// hint, or its max lifecycle state, as the current page changes.
        /// </summary>
        protected FragmentPagerAdapter(FragmentManager fm, int behavior) { manager = fm; }

        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position) => position;

        /// <summary>
        /// This does nothing here, whereas the real StartUpdate throws IllegalStateException when
        /// the container has no view id.
        /// </summary>
        public override void StartUpdate(ViewGroup container) { }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            transaction ??= manager.BeginTransaction();
            string tag = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = manager.FindFragmentByTag(tag);
            if (fragment != null && fragment.Manager == manager) transaction.Attach(fragment);
            else
            {
                fragment = GetItem(position);
                transaction.Add(container, fragment, tag);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            transaction ??= manager.BeginTransaction();
            transaction.Detach((Fragment)@object);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            var t = transaction;
            transaction = null;
            t?.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }

    /// <summary>Pages that are fragments, removed (not kept) when their page goes.</summary>
    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        private readonly FragmentManager manager;
        private FragmentTransaction transaction;

        protected FragmentStatePagerAdapter(FragmentManager fm) : this(fm, 0) { }

        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior) { manager = fm; }

        public abstract Fragment GetItem(int position);

        /// <summary>
        /// A new fragment is always built from GetItem. The real FragmentStatePagerAdapter reuses a
        /// fragment it still holds for the position and restores saved state into a recreated one.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            transaction ??= manager.BeginTransaction();
            var fragment = GetItem(position);
            transaction.Add(container, fragment, null);
            return fragment;
        }

        /// <summary>
        /// The fragment is removed without saving its state, unlike the real adapter, which keeps a
        /// saved state for the position so the page can be restored later.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            transaction ??= manager.BeginTransaction();
            transaction.Remove((Fragment)@object);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            var t = transaction;
            transaction = null;
            t?.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}

namespace AndroidX.ViewPager2.Widget
{
    /// <summary>Pages from a RecyclerView adapter, one page shown at a time.</summary>
    public sealed class ViewPager2 : ViewGroup
    {

        private readonly AndroidX.RecyclerView.Widget.RecyclerView pages;
        private readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback>();
        private int current;

        public ViewPager2(Context context) : this(context, null) { }

        public ViewPager2(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            pages = new AndroidX.RecyclerView.Widget.RecyclerView(context);
            pages.SetLayoutManager(new PageLayoutManager(this));
            AddView(pages, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
        }

        public AndroidX.RecyclerView.Widget.RecyclerView.Adapter Adapter
        {
            get => pages.GetAdapter();
            set { pages.SetAdapter(value); current = 0; }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, true);
        }

        /// <summary>
        /// UserInputEnabled is stored but never read in this stub. In the real ViewPager2, setting
        /// it to false turns off swiping between pages.
        /// </summary>
        public bool UserInputEnabled { get; set; } = true;

        /// <summary>
        /// The smoothScroll argument is ignored, and only OnPageSelected is reported. The real
        /// ViewPager2 scrolls, reports scroll progress and reports scroll-state changes to its
        /// callbacks.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            int count = Adapter?.ItemCount ?? 0;
            if (count == 0) return;
            item = Math.Max(0, Math.Min(item, count - 1));
            if (item == current) return;
            current = item;
            pages.RequestLayout();
            foreach (var c in callbacks.ToArray()) c.OnPageSelected(item);
        }

        /// <summary>The view of the current page.</summary>
        public View CurrentPageView => pages.FindViewHolderForAdapterPosition(current)?.ItemView;

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            pages.Measure(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(ResolveSize(pages.MeasuredWidth, widthMeasureSpec), ResolveSize(pages.MeasuredHeight, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => pages.Layout(0, 0, r - l, b - t);

        private sealed class PageLayoutManager : AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager
        {
            private readonly ViewPager2 pager;

            public PageLayoutManager(ViewPager2 pager) { this.pager = pager; }

            public override AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams GenerateDefaultLayoutParams() =>
                new AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            internal override (int Width, int Height) MeasureItems(int widthSpec, int heightSpec)
            {
                int w = MeasureSpec.GetSize(widthSpec), h = MeasureSpec.GetSize(heightSpec);
                for (int i = 0; i < ChildCount; i++)
                    GetChildAt(i).Measure(MeasureSpec.MakeMeasureSpec(w, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.Exactly));
                return (w, h);
            }

            internal override void LayoutItems(int width, int height)
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    int x = (GetPosition(child) - pager.current) * width;
                    child.Layout(x, 0, x + width, height);
                }
            }
        }

        public abstract class OnPageChangeCallback : Java.Lang.Object
        {
            public virtual void OnPageSelected(int position) { }
        }
    }
}

namespace AndroidX.ViewPager2.Adapter
{
    /// <summary>Pages that are fragments: each page's fragment goes into a frame of its own.</summary>
    public abstract class FragmentStateAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        private readonly AndroidX.Fragment.App.FragmentManager manager;
        private readonly Dictionary<long, AndroidX.Fragment.App.Fragment> fragments = new Dictionary<long, AndroidX.Fragment.App.Fragment>();

        protected FragmentStateAdapter(AndroidX.Fragment.App.FragmentActivity fragmentActivity) { manager = fragmentActivity.SupportFragmentManager; }

        protected FragmentStateAdapter(AndroidX.Fragment.App.Fragment fragment) { manager = fragment.ChildFragmentManager; }

        /// <summary>
        /// The lifecycle argument is ignored, and no fragment state is saved or restored, unlike
        /// the real FragmentStateAdapter.
        /// </summary>
        protected FragmentStateAdapter(AndroidX.Fragment.App.FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle) { manager = fragmentManager; }

        public abstract AndroidX.Fragment.App.Fragment CreateFragment(int position);

        public override long GetItemId(int position) => position;

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var frame = new Android.Widget.FrameLayout(parent.Context) { Id = View.GenerateViewId() };
            frame.LayoutParameters = new AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            return new FragmentViewHolder(frame);
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            long id = GetItemId(position);
            var frame = (ViewGroup)holder.ItemView;
            if (fragments.TryGetValue(id, out var f) && f.View?.Parent == frame) return;
            if (f != null) manager.BeginTransaction().Remove(f).CommitNowAllowingStateLoss();
            f = CreateFragment(position);
            fragments[id] = f;
            frame.RemoveAllViews();
            manager.BeginTransaction().Add(frame, f, "f" + id).CommitNowAllowingStateLoss();
        }

        private sealed class FragmentViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public FragmentViewHolder(View itemView) : base(itemView) { }
        }
    }
}
