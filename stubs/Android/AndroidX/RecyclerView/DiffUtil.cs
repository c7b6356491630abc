// Stand-in for the Android host: DiffUtil and ListAdapter. The stand-in's RecyclerView binds every item
// again on a change, so a diff result tells the adapter the whole set changed.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace AndroidX.RecyclerView.Widget
{
    public static class DiffUtil
    {
        public static DiffResult CalculateDiff(Callback cb) => CalculateDiff(cb, true);

        /// <summary>
        /// Neither argument is consulted and the callback is never asked to compare items, unlike
        /// AndroidX, which runs the comparison here.
        /// </summary>
        public static DiffResult CalculateDiff(Callback cb, bool detectMoves) => new DiffResult(cb);

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int OldListSize { get; }
            public abstract int NewListSize { get; }
            public abstract bool AreItemsTheSame(int oldItemPosition, int newItemPosition);
            public abstract bool AreContentsTheSame(int oldItemPosition, int newItemPosition);
        }

        public abstract class ItemCallback : Java.Lang.Object
        {
            public abstract bool AreItemsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem);
            public abstract bool AreContentsTheSame(Java.Lang.Object oldItem, Java.Lang.Object newItem);
            public virtual Java.Lang.Object GetChangePayload(Java.Lang.Object oldItem, Java.Lang.Object newItem) => null;
        }

        public sealed class DiffResult : Java.Lang.Object
        {
            private readonly Callback callback;

            internal DiffResult(Callback callback) { this.callback = callback; }

            public void DispatchUpdatesTo(RecyclerView.Adapter adapter) => adapter.NotifyDataSetChanged();
        }
    }

    public abstract class ListAdapter : RecyclerView.Adapter
    {
        private readonly DiffUtil.ItemCallback diffCallback;
        private List<object> items = new List<object>();

        protected ListAdapter(DiffUtil.ItemCallback diffCallback) { this.diffCallback = diffCallback; }

        protected ListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override int ItemCount => items.Count;

        public IList CurrentList => items.AsReadOnly();

        protected Java.Lang.Object GetItem(int position) => items[position] as Java.Lang.Object ?? Java.Lang.Reflect.Field.Wrap(items[position]);

        public void SubmitList(IList list) => SubmitList(list, null);

        public void SubmitList(IList list, Java.Lang.IRunnable commitCallback)
        {
            items = list == null ? new List<object>() : new List<object>(System.Linq.Enumerable.Cast<object>(list));
            NotifyDataSetChanged();
            // The previous list is given as null and diffCallback is never used, unlike AndroidX,
            // which diffs on a background thread first.
            OnCurrentListChanged(null, CurrentList);
            if (commitCallback != null) Android.App.ActivityThread.Post(commitCallback.Run);
        }

        public virtual void OnCurrentListChanged(IList previousList, IList currentList) { }
    }
}
