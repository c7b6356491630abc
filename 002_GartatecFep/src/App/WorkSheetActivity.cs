/*
 * Shows one work sheet of a project's estimation model as a reorderable list with a footer, and
 * routes edit-menu actions to helpers and child activities. InitParameters loads the view model
 * from the project id extra, and OnCreate builds the views, creates a default sheet if the model
 * has none, then calls RefreshData. RefreshData regroups the current sheet's items and stores the
 * grouping style and group titles. The move rules and label decoration read those stored values,
 * so RefreshData must run after any change to the sheet's grouping. Edits to the sheet go through
 * its command manager, and the adapter and footer are then updated by hand.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using ActionMode = AndroidX.AppCompat.View.ActionMode;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.Production;
using Gartatec.Revertible;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Gartatec.Fep.App
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class WorkSheetActivity : Gartatec.Droid.App.BaseActivity, ActionMode.ICallback, QuotationLabelDecoration.IDecorationCallback
	{
		/// <summary>
		/// Intent extra key under which CreateIntent stores the project id and InitParameters reads
		/// it back.
		/// </summary>
		private const string PROJECT_ID_KEY = "project_id";
		/// <summary>
		/// Request codes passed to StartActivityForResult; OnActivityResult switches on them to
		/// decide how to apply each result.
		/// </summary>
		private const int SELECT_WORK_SHEET_REQUEST = 0;
		private const int WORK_SHEET_SETTING_REQUEST = 1;
		private const int PICK_PRODUCT_REQUEST = 2;
		private const int EDIT_WORK_ITEM_REQUEST = 3;

		private ViewModels.BaseDiagramViewModel _viewModel;
		/// <summary>
		/// Position of the shown sheet in FepModel.WorkSheets. It must stay within that list,
		/// because GetCurrentWorksheet indexes with it directly. It is 0 at start and is changed
		/// only by the sheet-list result.
		/// </summary>
		private int _worksheetIndex;

		private RecyclerView _recyclerView;
		private WorkSheet.WorkSheetItemRecyclerViewAdapter _adapter;
		private WorkSheet.WorkSheetFooterView _footView;

		private DefaultItemTouchHelpCallback _itemTouchHelperCallback;

		private RecyclerView.ItemDecoration _dividerDecoration;
		private RecyclerView.ItemDecoration _labelDecoration;

		/// <summary>
		/// Grouping style last returned by WorksheetHelper.GetWorkSheetItemsByGroup. CanMoveFunc
		/// and GetGroupLabel read it to decide group membership.
		/// </summary>
		private FepWorkSheetStyle _currentWorkSheetStyle;


        public static Intent CreateIntent(Context context, string projectId)
		{
			return new Intent(context, typeof(WorkSheetActivity)).PutExtra(PROJECT_ID_KEY, projectId);
		}

		protected override void InitParameters()
		{
			base.InitParameters();
			var projectId = this.Intent.GetStringExtra(PROJECT_ID_KEY);
			_viewModel = ViewModels.BaseDiagramViewModel.CreateViewModel(this, projectId);
		}

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // InitViews must run before RefreshData and SetTitle, since both use the recycler
            // view, adapter and footer it creates.
            SetContentView(Resource.Layout.work_sheet_layout);
			InitViews();

			var fepModel = _viewModel.FepModel;
            // A project with no sheets gets a default one, so GetCurrentWorksheet with index 0 is
            // valid from here on. The model is flagged modified so the new sheet is kept.
            if (fepModel.WorkSheets.Count == 0)
			{
                var workSheet = WorksheetHelper.CreateDefaultWorkSheet(this, fepModel);
				fepModel.AddWorkSheet(workSheet);
				fepModel.Modified = true;
				_worksheetIndex = 0;

				// The sheet's contact fields are filled from the project owner and address. Each
				// becomes an empty string when all its name, address and phone fields are empty
				// (see GetInfo).
				var projectInfo = ModelStore.GetProjectInfo(fepModel.SubContents, true);
				workSheet.Contact1 = GetInfo(projectInfo.ProjectOwner);
                workSheet.Contact2 = GetInfo(projectInfo.ProjectAddress);
			}

			SetTitle();
			RefreshData();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.work_sheet_menu, menu);

			var menuItem = menu.FindItem(Resource.Id.action_edit);
			// Clicks are handled on each item's action view, not through OnOptionsItemSelected, so
			// each menu entry needs a view that raises Click.
			menuItem.ActionView.Click += (s, e) =>
			{
				this.LogClickEvent("edit_menu");
				ShowEditItem(s, e);
			};

			menuItem = menu.FindItem(Resource.Id.action_refresh);
			menuItem.ActionView.Click += (s, e) => 
			{
				this.LogClickEvent("refresh_menu");
				ConfirmRefreshWorksheet();
			};

			menuItem = menu.FindItem(Resource.Id.action_print);
			menuItem.SetVisible(false);

			return base.OnCreateOptionsMenu(menu);
		}

		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Cancelled or failed child activities leave the sheet and list untouched.
			if ((int)Result.Ok != (int)resultCode)
				return;

			switch (requestCode)
			{
				case SELECT_WORK_SHEET_REQUEST:
					// After picking another sheet, both the title and the list must be rebuilt for
					// the new index.
					_worksheetIndex = WorkSheet.WorkSheetListActivity.GetSelectedIndex(data);
					SetTitle();
					RefreshData();
					break;
				case WORK_SHEET_SETTING_REQUEST:
					RefreshData();
					break;
				case PICK_PRODUCT_REQUEST:
					IProduct product = PickProductActivity.GetProductFromData(AppContext.Default.ProductDatabaseManager.CurrentProductDatabase, data);
					AddFromProductDatabase(product);
					break;
				case EDIT_WORK_ITEM_REQUEST:
					// Revert or Commit
					_footView.SetData(GetCurrentWorksheet());
					_adapter.NotifyDataSetChanged();
					break;
			}
		}

		private void InitViews()
		{
			_dividerDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
			_labelDecoration = new QuotationLabelDecoration(this, this);
			
			_footView = CreateFooterView();
            _adapter = new WorkSheet.WorkSheetItemRecyclerViewAdapter()
            {
                FooterView = _footView,
				CanMoveFunc = (s, t) => 
				{
					if (_currentWorkSheetStyle == FepWorkSheetStyle.ByProduct)
						return true;
					return GetGroupLabel(s) == GetGroupLabel(t);
				},
                MoveAction = (from, to) =>
                {
                    var workSheet = GetCurrentWorksheet();
					// The swap is wrapped in a command-manager transaction and committed, so it is
					// recorded like other edits; the model is then flagged modified.
					using (var cmdMgrDisposable = workSheet.CommandMgr.Start("", false))
					{
						workSheet.Items.Swap(from, to);
						workSheet.CommandMgr.Commit(false);
					}
                    _viewModel.FepModel.Modified = true;
                }
            };

			_adapter.ItemClicked += (s, e) =>
			{
				var workItem = _adapter.GetItem(e.Position);
				// Opens the item dialog for the tapped row. On confirm, it closes the dialog and
				// redraws the footer and all rows, because the item's values may have changed.
				var dialog = WorkSheet.WorkSheetItemDialogFragment.Create(this, _viewModel.ProjectId, workItem, false, (d) => {
						d.Dismiss();
						_footView.SetData(GetCurrentWorksheet());
						_adapter.NotifyDataSetChanged();
					});
				
				dialog.Show(SupportFragmentManager, string.Empty);
			};

            _adapter.ItemMenuClicked += (s, e) => 
			{
				ShowItemMenu(s as View, e.Position);
            };
            
			var layoutManager = new LinearLayoutManager(this);
			_recyclerView = FindViewById<RecyclerView>(Resource.Id.workSheet);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.HasFixedSize = true;
			_recyclerView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
			_recyclerView.SetAdapter(_adapter);

            _itemTouchHelperCallback = new DefaultItemTouchHelpCallback()
            {
                OnMoveAction = (from, to) => 
				{
					var fromItem = _adapter.GetItem(from);
					var toItem = _adapter.GetItem(to);
					if (fromItem.FloorName.Equals(toItem.FloorName) && fromItem.RoomName.Equals(toItem.RoomName))
					{
						_adapter.MoveItem(from, to);
					} 
				}
            };
            var itemTouchHelper = new ItemTouchHelper(_itemTouchHelperCallback);
            itemTouchHelper.AttachToRecyclerView(_recyclerView);
        }

		private void ShowItemMenu(View view, int position)
		{
            var workItem = _adapter.GetItem(position);
            var menu = new PopupMenu(this, view);
			// Any item in the popup menu removes the row the menu was opened for.
			menu.MenuItemClick += (s, e) => 
			{
                RemoveWorkItem(GetCurrentWorksheet(), workItem);
			};
			menu.Inflate(Resource.Menu.work_sheet_item_menu);
			menu.Show();
		}

		private void RemoveWorkItem(IFepWorkSheet workSheet, IFepWorkItem item)
		{
            // Removal is committed through the command manager. The footer and adapter are then
            // updated directly instead of regrouping the whole list.
            using (var cmdMgrDisposable = workSheet.CommandMgr.Start("", false))
			{
                workSheet.Items.Remove(item);
				workSheet.CommandMgr.Commit(false);
			}

			_footView.SetData(workSheet);
            _adapter.RemoveData(item);
		}

		private void SetTitle()
		{
			var model = _viewModel.FepModel;
			var currentWorkSheet = GetCurrentWorksheet();
			// With a single sheet the title is just its name. Otherwise the 1-based position and
			// the total are appended, for example the second of three sheets shows "Name (2/3)".
			if (model.WorkSheets.Count == 1)
			{
                Title = currentWorkSheet.Name;
			} 
			else
			{
                var indexStr = (model.WorkSheets.IndexOf(currentWorkSheet) + 1).ToString();
				var totalCountStr = model.WorkSheets.Count.ToString();
				Title = currentWorkSheet.Name + " (" + indexStr + "/" + totalCountStr + ")";
			}
		}

		private WorkSheet.WorkSheetFooterView CreateFooterView()
		{
			var view = new WorkSheet.WorkSheetFooterView(this);
            view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			return view;
		}

		private void ConfirmRefreshWorksheet()
		{
			var title = GetString(Resource.String.Confirm_To_Refresh);
			var content = GetString(Resource.String.Confirm_To_Refresh_Content);
			MessageDialogFragment.Create(this, title, content, 
				(d) => {
                    d.Dismiss();
					RefreshWorksheet();
				},
				true).Show(SupportFragmentManager, string.Empty);
		}

		private void RefreshWorksheet()
		{
            var fepModel = _viewModel.FepModel;
			var workSheet = GetCurrentWorksheet();
            // The sheet is re-imported from the estimation, and the command history is then
            // cleared instead of committed. The re-import therefore replaces the sheet without
            // leaving earlier steps to undo.
            using (var cmdMgrDisposable = workSheet.CommandMgr.Start("", false))
			{
				workSheet.ImportEstimation(fepModel, true);
				workSheet.CommandMgr.ClearHistory();
			}
            // The model is flagged modified and the list regrouped, because the import can change
            // items and grouping.
            fepModel.Modified = true;
			RefreshData();
		}

		private void PickProductForWorkSheet()
		{
			var intent = PickProductActivity.CreateIntent(this, typeof(PickWorkSheetProductActivity), AppContext.Default.ProductDatabaseManager.CurrentProductDatabase);
			StartActivityForResult(intent, PICK_PRODUCT_REQUEST);
		}

		private void AddFromProductDatabase(IProduct product)
		{
            var workSheet = GetCurrentWorksheet();
            var workItem = WorksheetHelper.CreateWorkItemFromProduct(workSheet, product);
			AddWorkItem(workSheet, workItem);
		}

		private void AddFromScratch()
		{
			var workSheet = GetCurrentWorksheet();
            var workItem = WorksheetHelper.CreateWorkItemFromScratch(workSheet, this);
			AddWorkItem(workSheet, workItem);
		}

		private void AddWorkItem(IFepWorkSheet workSheet, IFepWorkItem item)
		{
            using (var cmdMgrDisposable = workSheet.CommandMgr.Start("", false))
			{
				// The new item is added to the sheet through the command manager. The adapter's
				// list is then appended to directly, so the new row appears at the end without
				// regrouping.
				workSheet.Items.Add(item);
                workSheet.CommandMgr.Commit(false);
			}

			_footView.SetData(workSheet);

			_adapter.Data.Add(item);
			_adapter.NotifyItemInserted(_adapter.ItemCount - 1);
		}

		private void StartWorkSheetSettingActivity()
		{
			var intent = WorkSheet.WorkSheetSettingActivity.CreateIntent(this, _viewModel.ProjectId, _worksheetIndex);
			StartActivityForResult(intent, WORK_SHEET_SETTING_REQUEST);
		}

		private void StartWorkSheetListActivity()
		{
			var intent = WorkSheet.WorkSheetListActivity.CreateIntent(this, _viewModel.ProjectId, _worksheetIndex, GetString(Resource.String.Manage_Work_Sheet_List));
			StartActivityForResult(intent, SELECT_WORK_SHEET_REQUEST);
		}

		private void StartReportActivity()
        {
            if (M2AccountHelper.CanEditReport())
            {
                var workSheet = GetCurrentWorksheet();
                var formId = workSheet.Type.ToString();
                var intent = ReportActivity.CreateIntent(this, _viewModel.ProjectId, formId, formId, _worksheetIndex, null);
                StartActivity(intent);
            }
			else
			{
				LoginHelper.ShowLoginTip(this);
			}
		}

		private void RefreshData()
		{
			// Both decorations are removed first, so that after the call only one of the two
			// fields is attached, chosen by whether the grouping produced any properties.
			_recyclerView.RemoveItemDecoration(_dividerDecoration);
			_recyclerView.RemoveItemDecoration(_labelDecoration);

			var workSheet = GetCurrentWorksheet();
			// Returns the grouping properties, the style, the items in display order and, for each
			// item, its group titles. The titles feed GetGroupTitle.
			var (properties, style, workSheetItems, itemTitles) = WorksheetHelper.GetWorkSheetItemsByGroup(workSheet, _viewModel.FepModel);

			_currentWorkSheetStyle = style;
			this._itemTitles = itemTitles;

			var decoration = properties.Any() ? _labelDecoration : _dividerDecoration;
			_recyclerView.AddItemDecoration(decoration);
            
			_adapter.Data = workSheetItems;
			_footView.SetData(workSheet);
			_adapter.Data = workSheetItems; 
			_adapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Returns an empty string when name, street, state, city, zip, phone and mobile are all
		/// empty; country is not checked. Otherwise it builds four lines: name, street, "city state
		/// zip country", and "phone mobile". Empty parts still leave their separators, so a contact
		/// with only a name gives the name followed by blank lines and spaces.
		/// </summary>
		private string GetInfo(IContactInfo info)
		{
			var address = info.Address;
			if (string.IsNullOrEmpty(info.Name)
				&& string.IsNullOrEmpty(address.Street)
				&& string.IsNullOrEmpty(address.State)
				&& string.IsNullOrEmpty(address.City)
				&& string.IsNullOrEmpty(address.ZipCode)
				&& string.IsNullOrEmpty(info.Phone)
				&& string.IsNullOrEmpty(info.Mobile))
			{
				return string.Empty;
			}

			return info.Name + "\n"
				+ address.Street + "\n"
				+ address.City + " " + address.State + " " + address.ZipCode + " " + address.Country + "\n"
				+ info.Phone + " " + info.Mobile;
		}

        /// <summary>
        /// Indexes the list directly, so an out-of-range _worksheetIndex throws instead of
        /// returning null.
        /// </summary>
        private IFepWorkSheet GetCurrentWorksheet()
		{
			return _viewModel.FepModel.WorkSheets[_worksheetIndex];
		}

		/// <summary>
		/// Quantities are rounded in the helper, then the list is regrouped because item values
		/// changed.
		/// </summary>
		private void RoundUpQty()
		{
			var workSheet = GetCurrentWorksheet();
            WorksheetHelper.RoundUpQty(workSheet);
			RefreshData();
		}

		/// <summary>
		/// Add-ons are merged by the helper, then the list is regrouped, since items may be
		/// combined.
		/// </summary>
		private void MergeAddOns()
		{
			var model = _viewModel.FepModel;
			var workSheet = GetCurrentWorksheet();

            WorksheetHelper.MergeAddOns(model, workSheet);
			RefreshData();
		}

		/// <summary>
		/// The popup is anchored to the view that raised the click, which is the edit menu's action
		/// view.
		/// </summary>
		private void ShowEditItem(object sender, EventArgs e)
		{
			PopupMenu menu = new PopupMenu(this, sender as View);
			menu.MenuItemClick += OnEditMenuItemClick;
			menu.Inflate(Resource.Menu.work_sheet_edit_menu);
			menu.Show();
		}

		/// <summary>
		/// Rounding runs only after the user confirms in the dialog.
		/// </summary>
		private void ShowRoundUpDialog()
		{
			var title = GetString(Resource.String.round_up_qty);
			var content = GetString(Resource.String.round_up_qty_tip);
			MessageDialogFragment.Create(this, title, content, 
				(d) => {
                    d.Dismiss();
					RoundUpQty();
				},
				true).Show(SupportFragmentManager, string.Empty);
		}

		private void OnEditMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
		{
			switch (e.Item.ItemId) 
			{
				case Resource.Id.action_edit_show_hide:
					this.LogClickEvent("edit_menu_edit_item");
					// Starting action mode is the only way move is enabled: OnPrepareActionMode
					// turns it on and OnDestroyActionMode turns it off.
					StartSupportActionMode(this);
					break;
				case Resource.Id.action_pick_from_product_database:
					this.LogClickEvent("edit_menu_add_from_product_database");
					PickProductForWorkSheet();
					break;
				case Resource.Id.action_pick_from_scratch:
					this.LogClickEvent("edit_menu_add_from_scratch");
					AddFromScratch();
					break;
				case Resource.Id.action_work_sheet_info:
					this.LogClickEvent("edit_menu_work_sheet_info");
					StartWorkSheetSettingActivity();
					break;
				case Resource.Id.action_manage_forms_list:
					this.LogClickEvent("edit_menu_manage_forms_list");
					StartWorkSheetListActivity();
					break;
				case Resource.Id.action_preview:
					this.LogClickEvent("edit_menu_preview");
					StartReportActivity();
					break;
				case Resource.Id.action_round_up_qty:
					this.LogClickEvent("edit_menu_round_up");
					ShowRoundUpDialog();
					break;
				case Resource.Id.action_merge_add_ons:
					this.LogClickEvent("edit_menu_merge_add_ons");
					MergeAddOns();
					break;
			}
		}

		#region Overrides

		/// <summary>
		/// Builds the text that defines a row's group. ByRoom gives "Floor (Room)". ByProductTrade
		/// gives the trade label followed by the extended trade name for Extended items, or the
		/// trade enum value otherwise. Other styles give an empty string, and so does a position
		/// with no item.
		/// </summary>
		private string GetGroupLabel(int position)
        {
            var item = _adapter.GetItem(position);
            if (item == null)
                return string.Empty;

            if (_currentWorkSheetStyle == FepWorkSheetStyle.ByRoom)
                return item.FloorName + " (" + item.RoomName + ")";
            if (_currentWorkSheetStyle == FepWorkSheetStyle.ByProductTrade)
            {
                if (item.Trade == TradeType.Extended)
                    return GetString(Resource.String.Trade) + " : " + item.ExtendedTrade;
                else
                    return string.Format("{0} : {1}", GetString(Resource.String.Trade), item.Trade);
            }
            return string.Empty;
        }
        #endregion

        #region ActionMode.ICallback
        /// <summary>
        /// Any action item ends the mode, which in turn disables moving.
        /// </summary>
        public bool OnActionItemClicked(ActionMode mode,  IMenuItem item)
        {
            mode.Finish();
            return true;
        }

        // Called when the action mode is created; startActionMode() was called
        public bool OnCreateActionMode(ActionMode mode,  IMenu menu)
        {
            return true;
        }

        // Called when an action mode is about to be exited and destroyed
        public void OnDestroyActionMode(ActionMode mode)
        {
            // Both the touch helper and the adapter keep their own flag, so both must be cleared
            // for drags to stop.
            _itemTouchHelperCallback.EnableMove = false;
			_adapter.EnableMove = false;
        }

        // Called each time the action mode is shown. Always called after onCreateActionMode, but
        // may be called multiple times if the mode is invalidated.
        public bool OnPrepareActionMode(ActionMode mode,  IMenu menu)
        {
            // This runs each time the mode is shown, so re-enabling both flags here keeps them on
            // for the whole time the mode is active.
            _itemTouchHelperCallback.EnableMove = true;
			_adapter.EnableMove = true;
			return true;
		}
        #endregion
        /// <summary>
        /// Group titles per work item, filled by RefreshData; it stays null until the first
        /// refresh.
        /// </summary>
        private Dictionary<IFepWorkItem, List<QuotationWorkSheetTitle>> _itemTitles = null;
		/// <summary>
		/// Looks up the group titles for a row, used for the label decoration's callback. It
		/// returns null for a position outside the adapter, before any refresh, or for an item with
		/// no entry.
		/// </summary>
		public List<QuotationWorkSheetTitle> GetGroupTitle(int position)
        {
			if (position < 0 || position >= _adapter.ItemCount || _itemTitles == null)
				return null;
            var item = _adapter.GetItem(position);
            if (item == null)
                return null;
            if (!_itemTitles.TryGetValue(item, out var titles))
				return null;

			return titles;
        }
	}

    /// <summary>
    /// Orders work items by floor name, then by room name, using string.CompareTo. Items with the
    /// same floor and room compare as 0. Both arguments are cast to IFepWorkItem.
    /// </summary>
    internal class WorkSheetItemComparer : IComparer<IWorkItem>
    {
        public int Compare(IWorkItem x, IWorkItem y)
        {
            IFepWorkItem item1 = x as IFepWorkItem;
            IFepWorkItem item2 = y as IFepWorkItem;

            int compare = item1.FloorName.CompareTo(item2.FloorName);
            if (compare != 0)
                return compare;

            return item1.RoomName.CompareTo(item2.RoomName);
        }
    }

	/// <summary>
	/// A linear layout manager whose layout pass catches any exception from the base layout and
	/// writes it to the console instead of letting it propagate.
	/// </summary>
	public class CustomLinearLayoutManager : LinearLayoutManager
    {
        public CustomLinearLayoutManager(Context context) : base(context)
        {
        }

        public CustomLinearLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }

        public CustomLinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CustomLinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnLayoutChildren(RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            try
            {
                base.OnLayoutChildren(recycler, state);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
            }
        }
    }

	/// <summary>
	/// The grid counterpart of CustomLinearLayoutManager. Exceptions from the base layout pass are
	/// caught and written to the console, leaving that pass incomplete.
	/// </summary>
	public class CustomGridLayoutManager : GridLayoutManager
    {
        public CustomGridLayoutManager(Context context, int spanCount) : base(context, spanCount)
        {
        }

        public CustomGridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public CustomGridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, spanCount, orientation, reverseLayout)
        {
        }

        protected CustomGridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnLayoutChildren(RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            try
            {
                base.OnLayoutChildren(recycler, state);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
            }
        }
    }
}
