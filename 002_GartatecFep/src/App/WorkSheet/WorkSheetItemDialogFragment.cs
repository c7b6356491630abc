/*
 * Shows a dialog for editing one worksheet work item. The static Create puts the item and a group
 * flag on an activity-scoped view model and passes only the project id through the fragment
 * arguments, and OnCreate fetches that same view model from the activity again. CreateEditLayout
 * wraps the item in a view item and builds edit rows for name, prices, quantity, unit, profit
 * margin and two switches, plus floor and room-label pickers for a group. Every row's setter goes
 * through SetWorkItemValue, so each edit is committed on the worksheet's command manager.
 */
using Google.Android.Material.Tabs;
using M2.Common;
using Gartatec.Droid;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App.ViewModels;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Revertible;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App.WorkSheet
{
  public class WorkSheetItemDialogFragment : DetailItemsDialogFragment<FepWorkViewItem>
  {
    private const string PROJECT_ID_KEY = "project_id";
    private WorkSheetItemViewModel _viewModel;

    /// <summary>
    /// Only the project id goes into the Bundle. The work item and group flag live on the view
    /// model, which is kept in the activity's ViewModelStore, so OnCreate can reach them by asking
    /// the same activity.
    /// </summary>
    public static WorkSheetItemDialogFragment Create(AndroidX.Fragment.App.FragmentActivity activity, string projectId, IFepWorkItem item, bool isGroup, Action<DetailItemsDialogFragment<FepWorkViewItem>> doneAction)
    {
      var viewModel = WorkSheetItemViewModel.CreateViewModel(activity, projectId);
      viewModel.FepWorkItem = item;
      viewModel.IsGroup = isGroup;
      var bundle = new Android.OS.Bundle();
      bundle.PutString(PROJECT_ID_KEY, projectId);
      var fragment = new WorkSheetItemDialogFragment() { Arguments = bundle };
      fragment.SetActions(activity, doneAction);
      return fragment;
    }

    public override void OnCreate(Android.OS.Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      ShowCancelButton = false;
      // ViewModelProvider returns the instance already stored for this class in the activity. That
      // is the one Create filled, so the work item and group flag set there are visible here.
      string projectId = Arguments.GetString(PROJECT_ID_KEY);
      _viewModel = WorkSheetItemViewModel.CreateViewModel(Activity, projectId);
    }

    protected override DetailItemsLayout<FepWorkViewItem> CreateEditLayout(FepWorkViewItem dataContext)
    {
      // The passed-in data context is not used. The edited object is a new data-item wrapper
      // around the view model's work item.
      var workViewItem = new FepWorkViewItem(WorkViewItemType.DataItem, _viewModel.FepWorkItem, false);
      return new WorkItemLayout(Context)
      {
        DataContext = workViewItem,
        IsGroup = _viewModel.IsGroup
      };
    }

    private class WorkItemLayout : DetailItemsLayout<FepWorkViewItem>
    {
      private IFepModel Model { get; set; }
      /// <summary>
      /// Fractions offered in the profit margin combo. Each one is turned into display text by
      /// Measure.PercentToString with 3 as the second argument.
      /// </summary>
      private static readonly double[] Margins = { 0.1, 0.15, 0.2, 0.3, 0.5, 0.6, 0.8 };

      public bool IsGroup { get; set; }

      public WorkItemLayout(Android.Content.Context context) : base(context) { }

      protected override List<DetailSection> InitDetailSections()
      {
        var sections = new List<DetailSection>();
        var section = new DetailSection(this);
        sections.Add(section);

        section.AddItem(new EditTextItem<FepWorkViewItem>(this)
        {
          Title = GetString(Resource.String.Name),
          Getter = (i) => i.ItemName,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.ItemName = tv)
        });

        var salesPriceItem = new EditTextItem<FepWorkViewItem>(this)
        {
          Title = GetString(Resource.String.SalesPrice),
          Getter = (i) => i.SalesPrice,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.SalesPrice = tv)
        };

        section.AddItem(salesPriceItem);

        var costPriceItem = new EditTextItem<FepWorkViewItem>(this)
        {
          Title = GetString(Resource.String.CostPrice),
          Getter = (i) => i.CostPrice,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.CostPrice = tv)
        };

        section.AddItem(costPriceItem);

        var qtyItem = new EditTextItem<FepWorkViewItem>(this)
        {
          Title = GetString(Resource.String.WorkItemQty),
          Getter = (i) => i.Qty,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.Qty = tv)
        };

        section.AddItem(qtyItem);

        var unitItem = new ListItem<FepWorkViewItem, string>(this)
        {
          Title = GetString(Resource.String.Unit),
          Getter = (i) => i.Unit,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.Unit = tv),
          Data = GetPossibleUnits(),
        };

        // The unit row lists the quantity row as affected by it.
        unitItem.AffectedItems = new List<BaseDetailItem> { qtyItem };
        section.AddItem(unitItem);

        var profitItem = new ComboItem<FepWorkViewItem>(this)
        {
          Title = GetString(Resource.String.ProfitMargin),
          Getter = (i) => i.ProfitMargin,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.ProfitMargin = tv),
          Data = Margins.Select(m => Gartatec.Measurement.Measure.PercentToString(m, 3)).ToList()
        };

        section.AddItem(profitItem);

        section.AddItem(new SwitchItem<FepWorkViewItem>(this)
        {
          Title = GetString(Resource.String.IsTaxable),
          Getter = (i) => i.Taxable,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.Taxable = tv)
        });

        section.AddItem(new SwitchItem<FepWorkViewItem>(this)
        {
          Title = GetString(Resource.String.IsLabor),
          Getter = (i) => i.IsLabor,
          Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.IsLabor = tv)
        });

        // Profit margin and sales price list each other as affected. Cost price lists only profit
        // margin, not sales price.
        profitItem.AffectedItems.Add(salesPriceItem);
        salesPriceItem.AffectedItems.Add(profitItem);
        costPriceItem.AffectedItems.Add(profitItem);

        if (IsGroup)
        {
          unitItem.AffectedItems.Add(qtyItem);
          section = new DetailSection(this);
          sections.Add(section);

          // Floor choices are the distinct layer names of Model, so two layers with the same name
          // give one entry.
          var floors = Model.Layers.Select(l => l.Name).Distinct().ToList();

          var labelItem = new ComboItem<FepWorkViewItem>(this)
          {
            Title = GetString(Resource.String.Label),
            Getter = (i) => i.RoomName,
            Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.RoomName = tv),
            Data = GetRoomsLabel(floors)
          };

          section.AddItem(labelItem);

          var floorItem = new ComboItem<FepWorkViewItem>(this)
          {
            Title = GetString(Resource.String.Floor),
            Getter = (i) => i.FloorName,
            Setter = (i, v) => SetWorkItemValue(i, v, (wi, tv) => wi.FloorName = tv),
            Data = floors,
            DidChangeAction = (t, i) =>
            {
              // When the chosen floor matches a layer name, labels come only from the first layer
              // with that name. Any other value falls back to the distinct labels of rooms across
              // all layers.
              if (floors.Contains(i.FloorName))
                labelItem.Data = Model.Layers.First(layer => layer.Name.Equals(i.FloorName)).Rooms.Select(r => r.Label).Distinct().ToList();
              else
                labelItem.Data = Model.Layers.SelectMany(l => l.Rooms).Select(r => r.Label).Distinct().ToList();
            }
          };

          section.AddItem(floorItem);
        }
        return sections;
      }

      private List<string> GetPossibleUnits()
      {
        // Unit choices are the symbols of the work item's possible units, in the same order, as
        // returned by ProductBase.GetUnitSymbol.
        return (DataContext.WorkItem as IFepWorkItem).PossibleUnits.Select(u => ProductBase.GetUnitSymbol(u)).ToList();
      }


      /// <summary>
      /// Builds the starting label list from the current data context, using the same floor rule as
      /// the floor row's change action.
      /// </summary>
      private List<string> GetRoomsLabel(List<string> floors)
      {
        if (floors.Contains(DataContext.FloorName))
          return Model.Layers.First(layer => layer.Name.Equals(DataContext.FloorName)).Rooms.Select(r => r.Label).Distinct().ToList();
        return Model.Layers.SelectMany(l => l.Rooms).Select(r => r.Label).Distinct().ToList();
      }

      /// <summary>
      /// Each edit runs inside its own command started on the worksheet's command manager. Commit
      /// is reached only if the setter returns, and the using block disposes the started scope
      /// either way.
      /// </summary>
      private void SetWorkItemValue<T>(FepWorkViewItem item, T value, Action<FepWorkViewItem, T> action)
      {
        var commandMgr = item.WorkItem.Worksheet.CommandMgr;
        using (var disposer = commandMgr.Start())
        {
          action(item, value);
          commandMgr.Commit();
        }
      }
    }
  }

  public class WorkSheetItemViewModel : BaseDiagramViewModel
  {
    /// <summary>
    /// Lets ViewModelProvider construct the view model with a project id. It ignores the requested
    /// class and always builds a WorkSheetItemViewModel.
    /// </summary>
    private class WorkSheetItemViewModelFactory : Java.Lang.Object, AndroidX.Lifecycle.ViewModelProvider.IFactory
    {
      private readonly string _projectId;

      public WorkSheetItemViewModelFactory(string projectId)
      {
        _projectId = projectId;
      }

      public Java.Lang.Object Create(Java.Lang.Class p0)
      {
        return new WorkSheetItemViewModel(_projectId);
      }
    }

    public static WorkSheetItemViewModel CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner, string projectId)
    {
      var workSheetItemViewModelFactory = new WorkSheetItemViewModelFactory(projectId);
      // The provider keys the instance by class in the owner's store. A later call on the same
      // owner returns the stored view model, so its projectId argument has no effect, and the
      // factory runs only when none is stored yet.
      return new AndroidX.Lifecycle.ViewModelProvider(owner, workSheetItemViewModelFactory).Get(Java.Lang.Class.FromType(typeof(WorkSheetItemViewModel))) as WorkSheetItemViewModel;
    }

    /// <summary>
    /// Set by the fragment's Create and read when the edit layout is built.
    /// </summary>
    public IFepWorkItem FepWorkItem { get; set; }
    public bool IsGroup { get; set; }

    public WorkSheetItemViewModel(string projectId) : base(projectId) { }
  }
}
