// Stand-in for the Android host: AdapterView and its kinds (ListView, GridView, Spinner). The view binds
// every row of its adapter as a child; the host's `item ID N` clicks row N (or selects it in a spinner).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Rows are measured and laid out as one vertical stack at their full heights, with no
    /// scrolling, so the host can read every row at once; Android's lists measure and lay out only
    /// the rows in view.
    /// </summary>
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public const long InvalidRowId = long.MinValue;

        protected AdapterView(Context context) : base(context) { }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public IOnItemClickListener OnItemClickListener { get; set; }
        public IOnItemLongClickListener OnItemLongClickListener { get; set; }
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        public View EmptyView { get; set; }

        internal abstract IAdapter RawAdapter { get; }

        /// <summary>The number of rows the adapter holds.</summary>
        public int Count => RawAdapter?.Count ?? 0;

        public int SelectedItemPosition { get; protected set; } = InvalidPosition;

        public long SelectedItemId => SelectedItemPosition >= 0 ? RawAdapter.GetItemId(SelectedItemPosition) : InvalidRowId;

        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null;

        public View SelectedView => SelectedItemPosition >= 0 ? GetChildAt(SelectedItemPosition - FirstVisiblePosition) : null;

        /// <summary>
        /// This is fixed at 0 because nothing scrolls; in Android it is the first row in view and
        /// changes as the list scrolls.
        /// </summary>
        public int FirstVisiblePosition => 0;

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);

        public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? InvalidRowId;

        public virtual void SetSelection(int position) => SelectPosition(position);

        internal void SelectPosition(int position)
        {
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            Android.App.ActivityThread.Post(FireSelected);
        }

        internal void FireSelected()
        {
            if (SelectedItemPosition < 0 || SelectedItemPosition >= Count)
            {
                OnItemSelectedListener?.OnNothingSelected(this);
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
                return;
            }
            var view = SelectedView;
            OnItemSelectedListener?.OnItemSelected(this, view, SelectedItemPosition, SelectedItemId);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, SelectedItemPosition, SelectedItemId));
        }

        /// <summary>Clicks a row as a tap on it would.</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (OnItemClickListener != null) { OnItemClickListener.OnItemClick(this, view, position, id); handled = true; }
            if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            return handled;
        }

        /// <summary>Long-clicks a row as a long press on it would.</summary>
        public bool PerformItemLongClick(View view, int position, long id)
        {
            bool handled = false;
            if (OnItemLongClickListener != null) handled = OnItemLongClickListener.OnItemLongClick(this, view, position, id);
            if (ItemLongClick != null)
            {
                var args = new ItemLongClickEventArgs(true, this, view, position, id);
                ItemLongClick(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        /// <summary>Binds every row of the adapter as a child view.</summary>
        protected void BindRows()
        {
            var adapter = RawAdapter;
            var old = new List<View>();
            for (int i = 0; i < ChildCount; i++) old.Add(GetChildAt(i));
            RemoveAllViews();
            int count = adapter?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                var convert = i < old.Count && adapter.ViewTypeCount <= 1 ? old[i] : null;
                var row = GetRowView(adapter, i, convert);
                if (row == null) continue;
                if (row.Parent is ViewGroup p) p.RemoveView(row);
                int position = i;
                AddView(row, row.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
            }
            // Only the empty view is shown or hidden; Android's AdapterView also hides the list
            // itself while the adapter is empty.
            if (EmptyView != null) EmptyView.Visibility = count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        protected virtual View GetRowView(IAdapter adapter, int position, View convertView) => adapter.GetView(position, convertView, this);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int w = 0, h = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, child.LayoutParameters.Width),
                    MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                w = Math.Max(w, child.MeasuredWidth);
                h += child.MeasuredHeight;
            }
            SetMeasuredDimension(ResolveSize(w + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize(h + PaddingTop + PaddingBottom, heightMeasureSpec));
        }

        /// <summary>
        /// GridView uses this layout too, so NumColumns has no effect and its cells stack one per
        /// line instead of filling columns.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int y = PaddingTop;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone) continue;
                child.Layout(PaddingLeft, y, PaddingLeft + child.MeasuredWidth, y + child.MeasuredHeight);
                y += child.MeasuredHeight;
            }
        }

        internal sealed class Observer : DataSetObserver
        {
            private readonly Action changed;

            public Observer(Action changed) { this.changed = changed; }

            public override void OnChanged() => changed();

            public override void OnInvalidated() => changed();
        }

        public interface IOnItemClickListener
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public interface IOnItemLongClickListener
        {
            bool OnItemLongClick(AdapterView parent, View view, int position, long id);
        }

        public interface IOnItemSelectedListener
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);

            void OnNothingSelected(AdapterView parent);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        private T adapter;
        private Observer observer;

        protected AdapterView(Context context) : base(context) { }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override IAdapter RawAdapter => adapter;

        public virtual T Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null && observer != null) adapter.UnregisterDataSetObserver(observer);
                adapter = value;
                observer = new Observer(OnDataChanged);
                adapter?.RegisterDataSetObserver(observer);
                OnDataChanged();
                OnAdapterSet();
            }
        }

        protected virtual void OnAdapterSet() { }

        protected virtual void OnDataChanged() => BindRows();
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        MultipleModal = 3,
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        private readonly HashSet<int> checkedItems = new HashSet<int>();

        protected AbsListView(Context context) : base(context) { }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ChoiceMode ChoiceMode { get; set; }

        public bool IsItemChecked(int position) => checkedItems.Contains(position);

        /// <summary>
        /// The check is recorded even when ChoiceMode is None, where Android's AbsListView ignores
        /// the call.
        /// </summary>
        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.Single && value) checkedItems.Clear();
            if (value) checkedItems.Add(position); else checkedItems.Remove(position);
            if (GetChildAt(position) is ICheckable c) c.Checked = value;
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single) SetItemChecked(position, true);
            else if (ChoiceMode == ChoiceMode.Multiple || ChoiceMode == ChoiceMode.MultipleModal) SetItemChecked(position, !IsItemChecked(position));
            return base.PerformItemClick(view, position, id);
        }

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount;
            }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState) { View = view; ScrollState = scrollState; }
            public AbsListView View { get; }
            public ScrollState ScrollState { get; }
        }
    }

    public enum ScrollState
    {
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a && int.TryParse(a["numColumns"], out var n)) NumColumns = n;
        }

        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int NumColumns { get; set; } = 1;
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>A spinner shows the selected row; selecting (the host's `item ID N`) fires ItemSelected on the UI loop.</summary>
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// defStyleAttr is not passed on, so that style is not applied as it would be in Android.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnDataChanged()
        {
            RemoveAllViews();
            var adapter = Adapter;
            if (adapter == null || adapter.Count == 0) { SelectedItemPosition = InvalidPosition; return; }
            if (SelectedItemPosition < 0 || SelectedItemPosition >= adapter.Count) SelectedItemPosition = 0;
            var row = adapter.GetView(SelectedItemPosition, null, this);
            if (row.Parent is ViewGroup p) p.RemoveView(row);
            AddView(row, row.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
        }

        protected override void OnAdapterSet()
        {
            if (Count > 0) Android.App.ActivityThread.Post(FireSelected);
        }

        public override void SetSelection(int position)
        {
            bool changed = position != SelectedItemPosition;
            base.SetSelection(position);
            if (changed) OnDataChanged();
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            SetSelection(position);
            return true;
        }
    }

    public interface ICheckable
    {
        bool Checked { get; set; }
    }
}

namespace Android.Util
{
}
