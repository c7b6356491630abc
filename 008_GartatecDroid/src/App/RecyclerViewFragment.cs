/*
 * Fragment counterpart of RecyclerViewActivity. The adapter and its data are created once in
 * OnCreate. OnCreateView builds a new RecyclerView each time the fragment's view is created and
 * attaches that same adapter, so the data outlives view recreation. The helpers forward to the
 * adapter, and the view-building hooks use the host Activity as their context.
 */
using System.Collections.Generic;
using Android.Runtime;
using Android.Widget;
using Android.Webkit;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;

namespace Gartatec.Droid.App
{
	public abstract class RecyclerViewFragment<T> : StackFragment
    {
        protected RecyclerView RecyclerView { get; private set; }
        protected RecyclerViewAdapter<T> Adapter { get; private set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Runs in OnCreate, before any view exists, so CreateAdapter and LoadData cannot use
            // the RecyclerView property, which is still null on first creation.
            Adapter = CreateAdapter();
            Adapter.ItemClicked += (s, e) => OnItemClickListener(s as View, e);
            Adapter.Data = LoadData();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            RecyclerView = CreateRecyclerView();
            RecyclerView.SetBackgroundResource(Resource.Color.colorRecyclerViewBackground);
            RecyclerView.LayoutParameters = new RecyclerView.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.MatchParent);
            RecyclerView.SetLayoutManager(CreateLayoutManager());
            // Unlike in the activity version, the adapter is attached before the item decoration
            // is added; a null decoration is skipped.
            RecyclerView.SetAdapter(Adapter);

            var itemDecoration = CreateItemDecoration();
            if (itemDecoration != null)
                RecyclerView.AddItemDecoration(itemDecoration);

            return RecyclerView;
        }

        /// <summary>
        /// Override to supply a RecyclerView subclass or a differently built one; OnCreateView
        /// still applies background, layout params, layout manager and adapter afterwards.
        /// </summary>
        protected virtual RecyclerView CreateRecyclerView()
        {
            return new RecyclerView(Activity);
        }

        public abstract RecyclerViewAdapter<T> CreateAdapter();

        protected abstract List<T> LoadData();

        protected virtual RecyclerView.ItemDecoration CreateItemDecoration()
        {
            return new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);
        }

        protected virtual RecyclerView.LayoutManager CreateLayoutManager()
        {
            return new LinearLayoutManager(Activity);
        }

        protected virtual void OnItemClickListener(View view, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Calls LoadData again, swaps the new list in and redraws every item.
        /// </summary>
        protected void RefreshData()
        {
            Adapter.Data = LoadData();
            NotifyDataSetChanged();
        }

        public T GetItem(int position)
        {
            return Adapter.GetItem(position);
        }

        protected void InsertData(T data)
        {
            Adapter.InsertData(data);
        }

        protected void RemoveData(int position)
        {
            Adapter.RemoveDataAt(position);
        }

        protected void RemoveData(T data)
        {
            Adapter.RemoveData(data);
        }

        protected void NotifyItemChanged(int position)
        {
            Adapter.NotifyItemChanged(position);
        }

        protected void NotifyItemRemoved(int position)
        {
            Adapter.NotifyItemRemoved(position);
        }

        protected void NotifyDataSetChanged()
        {
            Adapter.NotifyDataSetChanged();
        }
    }
}
