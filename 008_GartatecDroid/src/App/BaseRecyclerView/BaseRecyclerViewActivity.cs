/*
 * Shows a list screen whose RecyclerView is built in code, not inflated, with a linear layout and
 * vertical dividers unless subclasses override the factory methods. Subclasses supply the adapter
 * and the view model, and OnCreate creates the adapter first so the observer can use it. The view
 * model's counter then picks the refresh path: zero rebinds the whole list, and any other value
 * applies the diff between the view model's previous and current lists.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Lifecycle;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Widget;

namespace Gartatec.Droid.App.BaseRecyclerView
{
	public abstract class BaseRecyclerViewActivity<T> : BaseActivity
	{
		protected RecyclerViewModel<T> ViewModel { get; private set; }
		protected RecyclerViewAdapter<T> Adapter { get; set; }

		abstract protected RecyclerViewModel<T> CreateViewModel();
		abstract protected RecyclerViewAdapter<T> CreateAdapter();

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var rvContents = CreateRecyclerView();
			SetContentView(rvContents);

			Adapter = CreateAdapter();
			rvContents.SetAdapter(Adapter);

			ViewModel = CreateViewModel();
			ViewModel.LdListLoaded.Observe(this, new CustomObserver((value) =>
			{
				// Zero comes from the view model's construction or a reload, so the first value
				// delivered binds the freshly loaded list.
				if ((int)value == 0)
				{
					Adapter.Data = ViewModel.List;
					Adapter.NotifyDataSetChanged();
				}
				else
				{
					ViewModel.CalculateDiff().DispatchUpdatesTo(Adapter);
				}
			}));
		}

		protected virtual RecyclerView CreateRecyclerView()
		{
			var rvContents = new RecyclerView(this);
			rvContents.SetBackgroundResource(Resource.Color.colorRecyclerViewBackground);
			rvContents.LayoutParameters = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			rvContents.SetLayoutManager(CreateLayoutManager());
			var itemDecoration = CreateItemDecoration();
			if (itemDecoration != null)
			{
				rvContents.AddItemDecoration(itemDecoration);
			}
			return rvContents;
		}

		protected virtual RecyclerView.ItemDecoration CreateItemDecoration()
		{
			return new DividerItemDecoration(this, (int)Orientation.Vertical);
		}

		protected virtual RecyclerView.LayoutManager CreateLayoutManager()
		{
			return new LinearLayoutManager(this);
		}
	}
}
