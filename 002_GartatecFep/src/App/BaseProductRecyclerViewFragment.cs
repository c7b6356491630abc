/*
 * Shows a product list in a RecyclerView. OnCreate builds the adapter through the overridable
 * CreateAdapter, sends its row and row-menu clicks to virtual hooks, and fills it from the
 * abstract LoadData. OnCreateView inflates the layout and gives the RecyclerView a vertical linear
 * layout, the decoration from GetItemDecoration and that same adapter. It also shows or hides the
 * add button according to AddButtonEnable. Subclasses change the list through protected wrappers
 * that forward to the adapter, so they work only once OnCreate has created it.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Views;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Production;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
	public abstract class BaseProductRecyclerViewFragment : BaseProductsFragment
	{
		private ProductsRecyclerViewAdapter _adapter;
		/// <summary>
		/// InitView is the only reader of this flag, so a subclass must set it before OnCreateView
		/// for the add button to appear.
		/// </summary>
		protected bool AddButtonEnable = false;

		/// <summary>
		/// Reads straight through to the adapter, so it can be used only after OnCreate.
		/// </summary>
		public List<IProduct> Data => _adapter.Data;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this._adapter = this.CreateAdapter();
			// The adapter asks this for each position to decide whether that row shows its menu;
			// the default allows every row.
			this._adapter.MenuEnableFunc = IsMenuEnable;
			this._adapter.ItemClicked += (s, e) =>
			{
				this.OnItemClickListener(s as View, e);
			};
			this._adapter.ItemMenuClicked += (s, e) =>
			{
				this.OnItemMenuClickListener(s as View, e);
			};

			this._adapter.Data = this.LoadData();
		}

		protected virtual bool IsMenuEnable(int position)
		{
			return true;
		}

		protected virtual ProductsRecyclerViewAdapter CreateAdapter()
		{
			return new ProductsRecyclerViewAdapter();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.base_rv_layout, null);
			this.InitView(view);
			return view;
		}

		private void InitView(View view)
		{
			var rv = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
			rv.SetLayoutManager(new LinearLayoutManager(Activity));
			rv.AddItemDecoration(this.GetItemDecoration());
			rv.SetAdapter(_adapter);

			var button = view.FindViewById<AddActionButton>(Resource.Id.actionButton);
			if (this.AddButtonEnable)
			{
				button.Show();
			}
			else
			{
				button.Hide();
			}
			button.Click += (a, b) => { 
				this.AddActionButtonClicked(button); 
			};
		}

		protected virtual void AddActionButtonClicked(AddActionButton aab)
		{
		}

		protected virtual RecyclerView.ItemDecoration GetItemDecoration()
		{
			return new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);
		}

		public override void RefreshData()
		{
			// Called before OnCreate, the adapter is still null and the refresh does nothing.
			if (_adapter != null)
			{
				_adapter.Data = this.LoadData();
				this.NotifyDataSetChanged();
			}
		}

		protected abstract List<IProduct> LoadData();

		protected virtual void OnItemClickListener(View view, ItemClickEventArgs e)
		{
		}

		protected virtual void OnItemMenuClickListener(View view, ItemClickEventArgs e)
		{
		}

		protected IProduct GetItem(int position)
		{
			return this._adapter.GetItem(position);
		}

		protected void InsertData(IProduct product)
		{
			this._adapter.InsertData(product);
		}

		protected void RemoveData(int position)
		{
			this._adapter.RemoveDataAt(position);
		}

		protected void NotifyDataSetChanged()
		{
			this._adapter.NotifyDataSetChanged();
		}

		protected void RemoveData(IProduct product)
		{
			this._adapter.RemoveData(product);
		}

		protected void ChangeData(IProduct oldItem, IProduct newItem)
		{
			_adapter.ChangeData(oldItem, newItem);
		}
	}
}
