/*
 * Hosts three tab views for a project's products, switched by a radio group. Each tab's child
 * fragment is created on its first selection, cached by radio button id, and later shown or hidden
 * rather than rebuilt. A refresh of this container is passed on to the visible child. Deletion
 * callbacks from the product and room tabs are relayed through this container's
 * DeleteProductAction.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

using Gartatec.Fep.Tools;
using System;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using Android.Runtime;
using Android.Util;

namespace Gartatec.Fep.App
{
	public class AssignmentContainerFragment : BaseProductsFragment
	{
		private ToolManager _toolManager;
		private RadioGroup _assignmentGroup;
		/// <summary>
		/// Radio button id of the visible tab, used as the key into the cache.
		/// </summary>
		private int _currentFragmentId;

		private const int BY_PRODUCT_TAB_ID = Resource.Id.productTab;
		private const int BY_ROOM_TAB_ID = Resource.Id.roomTab;
		private const int BY_PATTERN_TAB_ID = Resource.Id.patternTab;

		private const int EDIT_PRODUCT_REQUEST = 100;
		private const int REPLACE_PRODUCT_REQUEST = 101;

		public Action DeleteProductAction { get; set; }

		public static AssignmentContainerFragment NewInstance(String projectId, ToolManager toolManager)
		{
			return new AssignmentContainerFragment()
			{
				Arguments = CreateArguments(projectId),
				_toolManager = toolManager
			};
		}
		/// <summary>
		/// Child fragments keyed by the radio button id that selects them; the cache holds at most
		/// one per tab.
		/// </summary>
		SparseArray<BaseProductsFragment> _assignmentFragmentArray = new SparseArray<BaseProductsFragment>();

		public override void RefreshData()
		{
			base.RefreshData();
			// Only the visible child is refreshed; hidden ones refresh when selected again. Before
			// any tab is shown the cache is empty, so the lookup yields null and nothing is
			// called.
			_assignmentFragmentArray.Get(_currentFragmentId)?.RefreshData();
        }


		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_assginment, container, false);
			InitView(view);
			return view;
		}

		private void InitView(View view)
		{

			_assignmentGroup = view.FindViewById<RadioGroup>(Resource.Id.assignmentGroup);
			_assignmentGroup.CheckedChange += (s, e) =>
			{
				SwitchAssgnmentView(e.CheckedId);
			};

			// The handler is attached before this call, so checking the first tab fires
			// CheckedChange and builds the by-product view.
			_assignmentGroup.Check(BY_PRODUCT_TAB_ID);
		}

		private void SwitchAssgnmentView(int checkedId)
		{
			FragmentTransaction tran = ChildFragmentManager.BeginTransaction();

			var length = _assignmentFragmentArray.Size();
			// All cached children are hidden first, so only the target remains visible after the
			// commit.
			for (var i = 0; i < length; i++)
			{
				var fm = _assignmentFragmentArray.ValueAt(i);
				tran.Hide(fm);
			}

			
			BaseProductsFragment targetFragment = _assignmentFragmentArray.Get(checkedId);
			// On first selection the child is created and added to the frame. On later selections
			// the cached instance is refreshed instead.
			if (targetFragment == null)
			{
				targetFragment = CreateAssignmentFragment(checkedId);
				_assignmentFragmentArray.Append(checkedId, targetFragment);
				tran.Add(Resource.Id.assignmentFrame, targetFragment);
			}
			else
			{
				targetFragment.RefreshData();
			}
			_currentFragmentId = checkedId;
			tran.Show(targetFragment);
			tran.Commit();
		}

		private BaseProductsFragment CreateAssignmentFragment(int checkedId)
		{
			BaseProductsFragment fragment = null;
			switch (checkedId)
			{
				case BY_PRODUCT_TAB_ID:
					var productFragment = PadByProductFragment.NewInstance(ProjectId, _toolManager);
					// Relays the child's delete to whichever handler is set on the container at
					// that moment. The pattern tab gets no such hook.
					productFragment.DeleteProductAction = () => DeleteProductAction?.Invoke();
					fragment = productFragment;
					break;
				case BY_ROOM_TAB_ID:
					var roomFragment = PadByRoomFragment.NewInstance(ProjectId);
					roomFragment.DeleteProductAction = () => DeleteProductAction?.Invoke();
					fragment = roomFragment;
					break;
				case BY_PATTERN_TAB_ID:
					fragment = PadByPatternFragment.NewInstance(ProjectId);
					break;
			}

			return fragment;
		}
	}
}
