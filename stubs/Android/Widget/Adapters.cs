// Stand-in for the Android host: the adapters behind lists and spinners (BaseAdapter, ArrayAdapter) and
// their observers. An adapter view binds every row (there is no scrolling to save work for), so the host
// can read and tap them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Adapter views read rows through GetView and register observers that NotifyDataSetChanged
    /// calls back, and ArrayAdapter writes each item's ToString into a TextView of the inflated
    /// layout.
    /// </summary>
    public interface IAdapter
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        private readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        protected BaseAdapter() { }

        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;

        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);

        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);

        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
    }

    /// <summary>The typed form the bindings give BaseAdapter: items are T.</summary>
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => Java.Lang.Reflect.Field.Wrap(this[position]);
    }

    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        private readonly Context context;
        private readonly int resource;
        private readonly int textViewResourceId;
        protected readonly List<object> items;
        private int dropDownResource;

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, new List<object>()) { }

        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, new List<object>()) { }

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource, 0, objects) { }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IList objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            // The items are copied, so later changes to the caller's list never reach the adapter;
            // Android's ArrayAdapter keeps the list it is given.
            items = objects.Cast<object>().ToList();
            dropDownResource = resource;
        }

        public override int Count => items.Count;

        public override Java.Lang.Object GetItem(int position) => Java.Lang.Reflect.Field.Wrap(items[position]);

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => Bind(position, convertView, parent, resource);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Bind(position, convertView, parent, dropDownResource);

        private View Bind(int position, View convertView, ViewGroup parent, int layout)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            // Android casts the whole row to TextView when no text view ID is given and throws
            // when the ID finds none; here such a row falls back to Text1, and a missing text view
            // leaves the row unfilled.
            var text = textViewResourceId != 0 ? view.FindViewById<TextView>(textViewResourceId) : view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (text != null) text.Text = items[position]?.ToString();
            return view;
        }

        private sealed class ArrayFilter : Filter
        {
            private readonly ArrayAdapter adapter;

            public ArrayFilter(ArrayAdapter adapter) { this.adapter = adapter; }

            /// <summary>
            /// Filtering keeps every item; Android's ArrayAdapter filter keeps only the items whose
            /// text, or a word of it, starts with the constraint.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint) => new FilterResults { Count = adapter.Count };

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results) => adapter.NotifyDataSetChanged();
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource) { }

        public ArrayAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId) { }

        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, (System.Collections.IList)new List<T>(objects)) { }

        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, (System.Collections.IList)new List<T>(objects)) { }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, (System.Collections.IList)new List<T>(objects)) { }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, (System.Collections.IList)new List<T>(objects)) { }
    }

    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        public class FilterResults : Java.Lang.Object
        {
            public int Count { get; set; }
        }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }

        public virtual void OnInvalidated() { }
    }
}
