/*
 * Shows a project's work sheets as a single-choice list and returns the chosen sheet's index to
 * the calling activity. The project id, the preselected index and the title arrive as intent
 * extras built by CreateIntent. InitParameters loads the project info and model context for that
 * id, and InitData fills the adapter from the model's worksheet list. Tapping a sheet, or leaving
 * through home or back, sets the result extra that GetSelectedIndex reads. Rename, delete and add
 * change the model's list and the adapter's list together, so a position means the same sheet in
 * both.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.Fep.ViewModels;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App.WorkSheet
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class WorkSheetListActivity : BaseActivity
	{
		private const string PROJECT_ID_KEY = "project_id";
		private const string SELECTED_INDEX_KEY = "selected_index";
		private const string TITLE_KEY = "title_key";
		private IProjectInfo _projectInfo;
		private ModelContext _modelContext;
		private IFepModel _model;
		private RecyclerView _recyclerView;
		private WorkSheetRecyclerViewAdapter _adapter;

		/// <summary>
		/// projectId must be non-empty, or InitParameters throws when the activity starts.
		/// </summary>
		public static Intent CreateIntent(Context context, string projectId, int selectedIndex, string title)
		{
			var intent = new Intent(context, typeof(WorkSheetListActivity));
			intent.PutExtra(PROJECT_ID_KEY, projectId);
			intent.PutExtra(SELECTED_INDEX_KEY, selectedIndex);
			intent.PutExtra(TITLE_KEY, title);
			return intent;
		}

		/// <summary>
		/// Reads the index from a result intent; it falls back to 0 when the extra is absent.
		/// </summary>
		public static int GetSelectedIndex(Intent data)
		{
			return data.GetIntExtra(SELECTED_INDEX_KEY, 0);
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.activity_work_sheet_list);
			Title = Intent.GetStringExtra(TITLE_KEY);
			InitViews();
			InitData();
		}

		/// <summary>
		/// Throws ArgumentException when the id extra is missing or empty. It also sets _model,
		/// which InitData and every edit below depend on.
		/// </summary>
		protected override void InitParameters()
		{
			base.InitParameters();

			var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
			if (string.IsNullOrEmpty(projectId))
			{
				throw new ArgumentException("project id is empty!");
			}

			_projectInfo = M2Client.Instance.ProjectMgr.GetProject(projectId).ProjectInfo;
			_modelContext = AppContext.Default.ProjectPool.Get(projectId);
			_model = _modelContext.Model as IFepModel;
		}

		private void InitViews()
		{
			_adapter = new WorkSheetRecyclerViewAdapter();
			// Single check mode is what lets SetResultFromCurrentItem treat the first checked item
			// as the selection.
			_adapter.CheckType = ItemCheckType.Single;
			_adapter.ItemClicked += (s, e) => { SelectWorkSheet(e.Position); };
			_adapter.ItemMenuClicked += (s, e) => { ShowItemMenu(e.Position, s as View); };

			_recyclerView = FindViewById<RecyclerView>(Resource.Id.rv_container);
			_recyclerView.SetLayoutManager(new LinearLayoutManager(this));
			_recyclerView.AddItemDecoration(new DividerItemDecoration(this, LinearLayoutManager.Vertical));
			_recyclerView.SetAdapter(_adapter);

			FindViewById(Resource.Id.fab).Click += (s, e) => { PreAddWorkSheetName(s as View); };
		}

		/// <summary>
		/// ToList copies the sheets into a new list, so the adapter's Data and _model.WorkSheets
		/// are separate lists. Each edit below must update both.
		/// </summary>
		private void InitData()
		{
			var position = GetSelectedIndex(Intent);
			_adapter.Data = _model.WorkSheets.ToList();
			// Marks the sheet at the caller's preselected index as checked before the full
			// refresh.
			_adapter.CheckItemAt(position, false);
			_adapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Tapping a sheet returns its position at once and closes the list.
		/// </summary>
		private void SelectWorkSheet(int position)
		{
			var intent = new Intent();
			intent.PutExtra(SELECTED_INDEX_KEY, position);
			SetResult(Result.Ok, intent);
			Finish();
		}

		private void ShowItemMenu(int position, View view)
		{
			var popupMenu = new PopupMenu(this, view);
			popupMenu.MenuItemClick += (s, e) =>
			{
				switch (e.Item.ItemId)
				{
					case Resource.Id.action_menu_delete:
						ConfirmToDeleteWorkSheet(position);
						break;
					case Resource.Id.action_menu_rename:
						PreRenameWorkSheet(position);
						break;
				}
			};
			popupMenu.Inflate(Resource.Menu.work_sheet_item_menu);

			// Hides delete when only one sheet remains, so this menu can never empty the list.
			if (_adapter.ItemCount == 1)
			{
				popupMenu.Menu.FindItem(Resource.Id.action_menu_delete).SetVisible(false);
			}

			popupMenu.Show();
		}

		/// <summary>
		/// Fills the dialog with the current name; its callback passes the entered text to
		/// RenameWorkSheet.
		/// </summary>
		private void PreRenameWorkSheet(int position)
		{
			var workSheetName = _adapter.GetItem(position).Name;
			NotificationHelper.ShowEditTextDialog(this, GetString(Resource.String.message_please_enter_new_name),
				s => { RenameWorkSheet(position, s); }, workSheetName, null, false, string.Empty,
				InputTypes.ClassText | InputTypes.ClassText);
		}

		/// <summary>
		/// The same position indexes both lists because InitData copied them in order and the edits
		/// keep them aligned. The model is only flagged as modified here, not saved.
		/// </summary>
		private void RenameWorkSheet(int position, string name)
		{
			_model.WorkSheets[position].Name = name;
			_model.Modified = true;

			var item = _adapter.GetItem(position);
			item.Name = name;

			_adapter.NotifyItemChanged(position);
		}

		private void ConfirmToDeleteWorkSheet(int position)
		{
			new AlertDialog.Builder(this).SetTitle(Resource.String.title_confirm_to_delete)
				.SetMessage(Resource.String.confirm_to_delete_work_sheet)
				.SetPositiveButton(Resource.String.button_ok, (a, b) => { DeleteWorkSheet(position); })
				.SetNegativeButton(Resource.String.button_cancel, (a, b) => { }).Show();
		}

		/// <summary>
		/// Removes the sheet at the same index from the model and the adapter, so later positions
		/// still match.
		/// </summary>
		private void DeleteWorkSheet(int position)
		{
			_model.WorkSheets.RemoveAt(position);
			_model.Modified = true;

			_adapter.RemoveDataAt(position);
		}

		private void PreAddWorkSheetName(View view)
		{
			var popupMenu = new PopupMenu(this, view);
			popupMenu.Inflate(Resource.Menu.add_work_sheet_menu);
			popupMenu.MenuItemClick += (s, e) =>
			{
				// Any menu item not listed falls through to Proposal, the model's default kind.
				var type = e.Item.ItemId == Resource.Id.menu_add_load_sheet ? FepWorkSheetType.Proposal :
					e.Item.ItemId == Resource.Id.menu_add_panel_sheet ? FepWorkSheetType.PurchaseOrder :
					e.Item.ItemId == Resource.Id.menu_add_capacitor_sheet ? FepWorkSheetType.WorkOrder :
					e.Item.ItemId == Resource.Id.menu_add_pfc ? FepWorkSheetType.Quotation : FepWorkSheetType.Proposal;
				ShowAddFormDialog(type);
			};
			popupMenu.Show();
		}

		/// <summary>
		/// When the form is confirmed, a sheet is built from its data and appended, and then the
		/// dialog is dismissed.
		/// </summary>
		private void ShowAddFormDialog(FepWorkSheetType type)
		{
			var form = AddDiagramFormDialogFragment.Create(this, _modelContext, type, d =>
			{
				var newItem = CreatWorkSheet(d.DataContext);
				AddWorkSheet(newItem);
				d.Dismiss();
			});
			form.Show(SupportFragmentManager, string.Empty);
		}

		/// <summary>
		/// ImportWorksheet creates the sheet from the form data; the contacts are then filled in
		/// from the project info.
		/// </summary>
		private IFepWorkSheet CreatWorkSheet(AddDiagramFormData data)
		{
			var ws = WorksheetHelper.ImportWorksheet(_model, data);

			// Work orders and quotations get an empty first contact; other kinds take the project
			// owner.
			ws.Contact1 =
				ws.Type == FepWorkSheetType.WorkOrder || (ws.Type == FepWorkSheetType.Quotation)
					? string.Empty
					: WorksheetHelper.GetContactString(_projectInfo.ProjectOwner);
			// The second contact is the project address for every kind of sheet.
			ws.Contact2 = WorksheetHelper.GetContactString(_projectInfo.ProjectAddress);

			return ws;
		}

		/// <summary>
		/// Unlike rename and delete, adding saves the project right away. The new sheet is appended
		/// to both lists and becomes the checked item, so leaving now returns its index.
		/// </summary>
		private void AddWorkSheet(IFepWorkSheet workSheet)
		{
			_model.WorkSheets.Add(workSheet);
			M2Client.Instance.ProjectMgr.SaveProject(_model, null);

			_adapter.InsertData(workSheet);
			_adapter.CheckItem(workSheet);

			_adapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Home and back both report the checked sheet before closing; when nothing is checked, no
		/// result is set.
		/// </summary>
		protected override void OnHomeItemSelected()
		{
			SetResultFromCurrentItem();
			Finish();
		}

		public override void OnBackPressed()
		{
			SetResultFromCurrentItem();
			base.OnBackPressed();
		}

		/// <summary>
		/// Takes the checked item's index in the adapter's data, which equals its model index while
		/// both lists stay aligned.
		/// </summary>
		private void SetResultFromCurrentItem()
		{
			if (_adapter.CheckCount > 0)
			{
				var checkedItem = _adapter.CheckedItems.First();
				var position = _adapter.Data.IndexOf(checkedItem);

				var intent = new Intent();
				intent.PutExtra(SELECTED_INDEX_KEY, position);
				SetResult(Result.Ok, intent);
			}
		}
	}
}
