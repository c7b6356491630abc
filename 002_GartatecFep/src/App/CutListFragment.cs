/*
 * Shows a flat, scrollable list of the cuts in the project's current roll estimate. OnCreate gets
 * the shared diagram view model for the project id passed in the arguments and observes its
 * roll-estimate live data, and each change refreshes the title and rebuilds the list. OnCreateView
 * attaches the adapter made in OnCreate and fills it once, so RefreshData has to cope with being
 * called before the view or the adapter exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;

using Gartatec.Droid;
using Gartatec.Droid.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.App.Diagram;
using Gartatec.Fep.Widget;
using Gartatec.Droid.Lifecycle;

namespace Gartatec.Fep.App
{
	public class CutListFragment : StackFragment
	{
		const string PROJECT_ID_KEY = "project_id";
		public static CutListFragment NewInstance(string projectId)
		{
			var args = new Bundle();
			args.PutString(PROJECT_ID_KEY, projectId);
			var fragment = new CutListFragment
			{
				Arguments = args
			};
			return fragment;
		}

		DiagramViewModel _viewModel;
		
		RecyclerView _recyclerView;
		CutListAdapter _adapter;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			var projectId = Arguments.GetString(PROJECT_ID_KEY);

			_viewModel = DiagramViewModel.CreateViewModel(Activity, projectId);

			_viewModel.LdRollEstimate.Observe(this, new CustomObserver((ld) =>
			{
				RefreshTitle();
                RefreshData();
            }));

			RefreshTitle();
			_adapter = new CutListAdapter();
		}

        private void RefreshTitle()
        {
            // The observer can fire while the fragment is detached and Activity is null, so both
            // the resource lookup and the title update are skipped then.
            if(Activity == null)
            {
                return;
            }
            var title = GetString(Resource.String.cut_list);
            this.Activity.Title = title;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.content_schedule_cut_sheet, null, false);
			// -1 is MatchParent, so the list fills the container both ways; the view was inflated
			// with no root, so it has no layout params of its own.
			view.LayoutParameters = new ViewGroup.LayoutParams(-1, -1);

			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.list_view);
			_recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
			_recyclerView.SetAdapter(_adapter);
			RefreshData();
			

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			if (!ValvoLio.Setting.Setting.IsPad())
			{
				base.OnCreateOptionsMenu(menu, inflater);
			}
		}

		/// <summary>
		/// The same list is cleared and refilled on every refresh and handed to the adapter by
		/// reference, so clearing it also empties what the adapter shows once it is notified.
		/// </summary>
		List<object> Data = new List<object>();
		public void RefreshData()
		{
			Data.Clear();

			var rollResult = _viewModel.RollEstimateResult;

			if (rollResult == null || _adapter == null)
			{
				_adapter?.NotifyDataSetChanged();
				return;
			}
            _adapter.RollResult = rollResult;
            // Flattens the estimate so each roll cut is followed by its layout cuts; for example,
            // roll cuts A (a1, a2) and B (b1) give [A, a1, a2, B, b1].
            foreach (var rollGroup in rollResult.Rolls)
			{
				foreach (var rollCut in rollGroup.RollCuts)
				{
					Data.Add(rollCut);
					foreach (var cut in rollCut.LayoutCuts)
					{
						Data.Add(cut);
					}
				}
			}
			_adapter.Data = Data;
			_adapter.NotifyDataSetChanged();
		}
	}
}
