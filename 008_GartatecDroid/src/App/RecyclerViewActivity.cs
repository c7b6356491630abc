/*
 * Base activity for a full-screen RecyclerView list. OnCreate builds the view and calls InitData.
 * It then creates the adapter, subscribes OnItemClicked, fills the adapter from LoadData and only
 * then attaches it. The protected helpers all forward to that adapter, so they can be used only
 * after OnCreate has run.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Android.Graphics;

namespace Gartatec.Droid.App
{
	public abstract class RecyclerViewActivity<T> : BaseActivity
    {
        RecyclerViewAdapter<T> _adapter;

        public RecyclerView RecyclerView { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // CreateRecyclerView calls CreateLayoutManager and CreateItemDecoration before
            // InitData runs, so overrides of those must not depend on state set in InitData;
            // PickColorActivity computes its span count before calling base.OnCreate.
            RecyclerView = CreateRecyclerView();
            SetContentView(RecyclerView);

            InitData();

            _adapter = CreateAdapter();
            // Adds to, rather than replaces, any handler the subclass attached inside
            // CreateAdapter, so both run on a click.
            _adapter.ItemClicked += (s, e) => OnItemClicked(s as View, e);
            _adapter.Data = LoadData();
            RecyclerView.SetAdapter(_adapter);
        }

        RecyclerView CreateRecyclerView()
        {
            var rv = new RecyclerView(this);
            rv.SetBackgroundResource(Resource.Color.colorRecyclerViewBackground);
            rv.LayoutParameters = new RecyclerView.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.MatchParent);
            rv.SetLayoutManager(CreateLayoutManager());

            var itemDecoration = CreateItemDecoration();
            // A subclass can return null from CreateItemDecoration to get no decoration; the
            // default is a vertical divider.
            if (itemDecoration != null)
                rv.AddItemDecoration(itemDecoration);

            return rv;
        }

        protected virtual void InitData()
        { }

        public abstract RecyclerViewAdapter<T> CreateAdapter();

        protected abstract List<T> LoadData();

        protected virtual RecyclerView.ItemDecoration CreateItemDecoration()
        {
            return new DividerItemDecoration(this, DividerItemDecoration.Vertical);
        }

        protected virtual RecyclerView.LayoutManager CreateLayoutManager()
        {
            return new LinearLayoutManager(this);
        }

        protected virtual void OnItemClicked(View view, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Replaces the whole list by calling LoadData again, then redraws every item.
        /// </summary>
        protected void RefreshData()
        {
            _adapter.Data = LoadData();
            NotifyDataSetChanged();
        }

        public int ItemCount => _adapter.Data.Count;

        public T GetItem(int position)
        {
            return _adapter.GetItem(position);
        }

        protected void InsertData(T data)
        {
            _adapter.InsertData(data);
        }

        protected void RemoveData(int position)
        {
            _adapter.RemoveDataAt(position);
        }

        protected void RemoveData(T data)
        {
            _adapter.RemoveData(data);
        }

        protected void NotifyItemRemoved(int position)
        {
            _adapter.NotifyItemRemoved(position);
        }

        protected void NotifyItemChanged(int position)
        {
            _adapter.NotifyItemChanged(position);
        }

        protected void NotifyDataSetChanged()
        {
            _adapter.NotifyDataSetChanged();
        }
    }
}
