/*
 * Shows and edits one worksheet work item on a single screen. CreateIntent stores the item in the
 * shared ParameterPool under a new GUID key and passes only that key, the project index and a
 * group flag as intent extras. InitParameters reads the extras back, wraps the item in a
 * FepWorkViewItem and looks up the project's model through the project manager and project pool.
 * CreateEditLayout then builds a WorkItemLayout bound to that item. Every field edit in the layout
 * is applied inside a command-manager transaction on the item's worksheet.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Gartatec.Fep;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;
using Gartatec.Droid.DetailItems;
using Gartatec.Measurement;
using Gartatec.Revertible;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Gartatec.Fep.App.WorkSheet {
	[Activity(Label = "@string/work_sheet_item_activity_title", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class WorkSheetItemActivity : DetailItemsActivity<FepWorkViewItem> {
		private const string PROJECT_INDEX_KEY = "project_id";
		private const string WORK_ITEM_KEY = "work_item";
		private const string IS_GROUP_KEY = "is_group";

		private IFepModel _model;
		private bool _isGroup;
		private FepWorkViewItem _workItem;

		/// <summary>
		/// The work item itself is not put in the intent; only its pool key is, so InitParameters
		/// can find it in ParameterPool.
		/// </summary>
		public static Intent CreateIntent(Context context, int projectIndex, IFepWorkItem item, bool isGroup = false) {
			string itemKey = Guid.NewGuid().ToString("");
			ParameterPool.Instance.PutParameter(itemKey, item);

			Intent intent = new Intent(context, typeof(WorkSheetItemActivity));
			intent.PutExtra(PROJECT_INDEX_KEY, projectIndex);
			intent.PutExtra(IS_GROUP_KEY, isGroup);
			intent.PutExtra(WORK_ITEM_KEY, itemKey);
			return intent;
		}

		public override bool MenuVisible => false;

		protected override void OnCreate(Bundle? savedInstanceState) {
			base.OnCreate(savedInstanceState);
			// The activity reports Ok however it is closed, so the caller cannot tell a cancelled
			// edit from a saved one by the result code.
			SetResult(Result.Ok);
		}

		protected override void InitParameters() {
			base.InitParameters();

			_isGroup = Intent.GetBooleanExtra(IS_GROUP_KEY, false);
			int projId = Intent.GetIntExtra(PROJECT_INDEX_KEY, -1);

			// A missing index comes back as the -1 default, so this stops before the project list
			// is indexed.
			if (projId < 0) throw new ArgumentException("project id is empty!");

			string itemKey = Intent.GetStringExtra(WORK_ITEM_KEY);
			IFepWorkItem? workItem = ParameterPool.Instance.GetParameter<IFepWorkItem>(itemKey);
			// If the pool has nothing under the key, the activity finishes without loading a
			// project, and _model stays unset.
			if (workItem == null) {
				Finish();
				return;
			}
			_workItem = new FepWorkViewItem(WorkViewItemType.DataItem, workItem, false);

			// projId is used as a position in the Projects list, not as a project id; the
			// project's own Id is then used for the pool lookup.
			ProjectInfo projInfo = AppContext.Default.ProjectManager.Projects[projId];
			ModelContext mContext = AppContext.Default.ProjectPool.Get(projInfo.Id);
			_model = mContext.Model as IFepModel;
		}

		protected override Gartatec.Droid.DetailItems.DetailItemsLayout<FepWorkViewItem> CreateEditLayout() {
			return new WorkItemLayout(this) {
				DataContext = _workItem,
				IsGroup = _isGroup,
				Model = _model,
			};
		}

		class WorkItemLayout : DetailItemsLayout<FepWorkViewItem> {
			/// <summary>
			/// Profit-margin choices given as fractions; for example 0.15 is shown as a percent
			/// string through PercentToString.
			/// </summary>
			readonly static double[] Margins = new double[] {
				0.1, 0.15, 0.2, 0.3, 0.5, 0.6, 0.8
			};

			public IFepModel Model { get; set; }
			public bool IsGroup { get; set; }

			public WorkItemLayout(Context context) : base(context) {
			}
			
			/// <summary>
			/// All items go in one section, and group items get a second section for floor and
			/// room. Each setter routes through SetWorkItemValue so that every change is recorded
			/// by the worksheet's command manager.
			/// </summary>
			protected override List<DetailSection> InitDetailSections() {
				List<DetailSection> sections = new List<DetailSection>();

				DetailSection section = new DetailSection(this);
				sections.Add(section);

				section.AddItem(new EditTextItem<FepWorkViewItem>(this) {
					Title = GetString(Resource.String.work_item_name),
					Getter = (i) => i.ItemName,
					Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.ItemName = tv)
				});

				EditTextItem<FepWorkViewItem> sPriceItem = new EditTextItem<FepWorkViewItem>(this) {
					Title = GetString(Resource.String.work_item_sale_price),
					Getter = (i) => i.SalesPrice,
					Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.SalesPrice = tv),
				};
				section.AddItem(sPriceItem);

				EditTextItem<FepWorkViewItem> cPriceItem = new EditTextItem<FepWorkViewItem>(this) {
					Title = GetString(Resource.String.work_item_cost_sale_price),
					Getter = (i) => i.CostPrice,
					Setter = (i, v) => SetWorkItemValue(i,v, (wi, tv) => wi.CostPrice = tv),
				};
				section.AddItem(cPriceItem);

				EditTextItem<FepWorkViewItem> qtyItem = new EditTextItem<FepWorkViewItem>(this) {
					Title = GetString(Resource.String.word_item_qty),
					Getter = (i) => i.Qty,
					Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.Qty = tv),
				};
				section.AddItem(qtyItem);

				ListItem<FepWorkViewItem, string> unitItem = new ListItem<FepWorkViewItem, string>(this) {
					Title = GetString(Resource.String.worksheet_unit),
					Getter = (i) => i.Unit,
					Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.Unit = tv),
					Data = GetPossibleUnits()
				};
				// A unit change flags the quantity item as affected, so it can be refreshed along
				// with the unit.
				unitItem.AffectedItems = new List<BaseDetailItem>() { qtyItem };
				section.AddItem(unitItem);

				ComboItem<FepWorkViewItem> combo = new ComboItem<FepWorkViewItem>(this) {
					Title = GetString(Resource.String.work_item_profit),
					Getter = (i) => i.ProfitMargin,
					Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.ProfitMargin = tv),
					Data = Margins.Select(m => Gartatec.Measurement.Measure.PercentToString(m, 3)).ToList(),
				};
				section.AddItem(combo);

				section.AddItem(new SwitchItem<FepWorkViewItem>(this) {
					Title = GetString(Resource.String.work_item_taxable),
					Getter = (i) => i.Taxable,
					Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.Taxable = tv),
				});

				section.AddItem(new SwitchItem<FepWorkViewItem>(this) {
					Title = GetString(Resource.String.work_item_is_labor),
					Getter = (i) => i.IsLabor,
					Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.IsLabor = tv),
				});

				// Sale price and profit margin are linked both ways, and cost price also affects
				// the margin, so editing any of them refreshes the related field.
				combo.AffectedItems.Add(sPriceItem);
				sPriceItem.AffectedItems.Add(combo);
				cPriceItem.AffectedItems.Add(combo);

				if (IsGroup) {
					unitItem.AffectedItems.Add(qtyItem);

					section = new DetailSection(this);
					sections.Add(section);
					// Floor names are taken from the model's layers with duplicates removed; the
					// same list feeds the floor combo and the room-label lookup.
					List<string> floors = Model.Layers.Select(l => l.Name).Distinct().ToList();

					ComboItem<FepWorkViewItem> labelItem = new ComboItem<FepWorkViewItem>(this) {
						Title = GetString(Resource.String.worksheet_room_name),
						Getter = (i) => i.RoomName,
						Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.RoomName = tv),
						Data = GetRoomsLabel(floors),
					};
					section.AddItem(labelItem);

					ComboItem<FepWorkViewItem> floorItem = new ComboItem<FepWorkViewItem>(this) {
						Title = GetString(Resource.String.worksheet_floor_name),
						Getter = (i) => i.FloorName,
						Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.FloorName = tv),
						Data = floors,
						DidChangeAction = (t, i) => {
							// When the chosen floor matches a layer name, only the first such
							// layer's room labels are offered; for any other floor name, labels
							// from the rooms on every layer are offered.
							if (floors.Contains(i.FloorName)) {
								labelItem.Data = Model.Layers.First(layer => layer.Name.Equals(i.FloorName)).Rooms.Select(r => r.Label).Distinct().ToList();
							} else {
								labelItem.Data = Model.Layers.SelectMany(l => l.Rooms).Select(r => r.Label).Distinct().ToList();
							}
						}
					};
					section.AddItem(floorItem);
				}

				return sections;
			}

			private List<string> GetPossibleUnits() {
				// Each possible unit of the underlying work item is shown as its unit symbol.
				return (DataContext.WorkItem as IFepWorkItem).PossibleUnits.Select(u => ProductBase.GetUnitSymbol(u)).ToList();
			}

			private List<string> GetRoomsLabel(List<string> floors) {
				List<string> rooms;
				// Builds the initial room list from the item's current floor, using the same rule
				// as the floor item's change action.
				if (floors.Contains(DataContext.FloorName)) {
					rooms = Model.Layers.First(layer => layer.Name.Equals(DataContext.FloorName)).Rooms.Select(r => r.Label).Distinct().ToList();
				} else {
					rooms = Model.Layers.SelectMany(l => l.Rooms).Select(r => r.Label).Distinct().ToList();
				}
				return rooms;
			}

			private void SetWorkItemValue<T>(FepWorkViewItem item, T value, Action<FepWorkViewItem, T> action) {
				// The command manager comes from the worksheet that owns the item, so the change
				// is recorded in that worksheet's command history.
				CommandManager mgr = item.WorkItem.Worksheet.CommandMgr;
				using (mgr.Start("", false)) {
					// The value is assigned between Start and Commit, so the assignment is
					// recorded as a single committed command. The using block disposes the started
					// scope even if the assignment throws.
					action(item, value);
					mgr.Commit(false);
				}
			}
		}
	}
}
