/*
 * Shows multi-select check lists inside alert dialogs and assigns products to shapes.
 * AssignListItemDialog inflates the list layout and builds its adapter through the subclass's
 * CreateAdapter. It keeps the "select all" checkbox and the adapter's all-checked state in step.
 * AssignProductDialog lists products under a title chosen by roll direction. AssignShapeDialog
 * lists every room and stairway of a model, grouped by layer. On confirm, it assigns the product
 * to the checked shapes, logs the event and re-estimates the model.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Utilities;
using CStd = System.Linq.Enumerable;
using FepModel = Gartatec.Fep.FepModel;
using FRString = Gartatec.Fep.Resource.String;
using NCString = Gartatec.Resource.String;
using FepProductExt = Gartatec.Fep.Model.ProductExtensions;
using Widges = Gartatec.Fep.App.Products.Widges;

namespace Gartatec.Fep.Dialogs
{
  /// <summary>
  /// Base builder that owns the shared layout, title and adapter; subclasses supply only the
  /// adapter and, optionally, the item decoration.
  /// </summary>
  public abstract class AssignListItemDialog<T> : global::Android.App.AlertDialog.Builder
  {
    private CheckRecyclerViewAdapter<T> _adapter;
    private TextView _titleTextView;
    private string _title;

    protected abstract CheckRecyclerViewAdapter<T> CreateAdapter();

    protected List<T> Data { get; set; }

    public string Title
    {
      get => _title;
      // Writes straight to the title view, which exists once the base constructor has run, so
      // subclasses can set Title from their own constructors.
      set
      {
        _title = value;
        _titleTextView.Text = _title;
      }
    }

    public AssignListItemDialog(Context context, List<T> data) : base(context)
    {
      Data = data;
      // Data is stored first because CreateAdapter and GetItemDecoration are virtual calls made
      // during this constructor, before any subclass constructor body runs.
      var view = LayoutInflater.From(context).Inflate(Resource.Layout.dlg_check_range_menu, null);
      SetView(view);
      _titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
      var checkBox = view.FindViewById<CheckBox>(Resource.Id.checkbox_select_all);
      var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.check_list);
      // Title is still unset here, so the view starts empty until a subclass assigns Title.
      _titleTextView.Text = Title;

      recyclerView.SetLayoutManager(new LinearLayoutManager(context));
      recyclerView.AddItemDecoration(GetItemDecoration(context));
      _adapter = CreateAdapter();
      _adapter.Data = Data;
      // The two handlers run in opposite directions: the adapter reports whether every row is
      // checked so the checkbox follows, and clicking the checkbox checks or unchecks every row.
      _adapter.AllItemChecked += allchecked => checkBox.Checked = allchecked;

      checkBox.Click += (s, e) => _adapter.SetAllItemsChecked(checkBox.Checked);

      recyclerView.SetAdapter(_adapter);
    }

    protected virtual RecyclerView.ItemDecoration GetItemDecoration(Context context)
    {
      return new DividerItemDecoration(context, DividerItemDecoration.Vertical);
    }

    public List<T> GetCheckedItems() => _adapter.CheckedItems;
  }

  public class AssignProductDialog : AssignListItemDialog<IProduct>
  {
    /// <summary>
    /// Write-only: Horizontal selects the wide-roll title, and any other direction selects the
    /// table-roll title.
    /// </summary>
    public FepModel.RollEstDirection Direction { 
      set
      {
        var id = (value == FepModel.RollEstDirection.Horizontal) ? NCString.EnableWideRollUsed_2Rolls : NCString.EnableTableRollUsed_2Rolls;
        this.Title = this.Context.GetString(id);
      }
    }

    public AssignProductDialog(Context context, List<IProduct> data) : base(context, data)
    {
    }

    protected override CheckRecyclerViewAdapter<IProduct> CreateAdapter() =>
      new Widges.ProductsRecyclerViewAdapter { CheckType = ItemCheckType.Multi };
  }

  public class AssignShapeDialog : AssignListItemDialog<ILabelShape>, LabelDecoration.IDecorationCallback
  {
    /// <summary>
    /// Adds each layer's rooms and then its stairways, so the entries of one layer sit next to each
    /// other in layer order, which is what the per-layer group labels rely on.
    /// </summary>
    private static List<ILabelShape> CreateData(FepModel.IFepModel model)
    {
      var res = new List<ILabelShape>();
      var layers = ((IModel)model).Layers;
      foreach (var layer in layers)
      {
        foreach (var room in layer.Rooms)
        {
          res.Add(room);
        }

        foreach (var stairway in layer.Stairs)
        {
          res.Add(stairway);
        }
      }

      return res;
    }

    public AssignShapeDialog(Context context, FepModel.IFepModel model, IProduct product) : base(context, CreateData(model))
    {
      this.Title = Context.GetString(NCString.AssignProductLabel);
      SetPositiveButton(NCString.Confirm, (s, e) =>
      {
        // A product that conflicts with the project is rejected with a toast, and nothing is
        // assigned or logged.
        if (model.IsConflictWithProject(product))
        {
          ToastUtils.ShowShort(context.GetString(FRString.AssignProductError_Conflict, product.FepID));
          return;
        }
        var roomList = GetCheckedItems();
        ProductUtils.AssignProduct(model, roomList, product);
        FirebaseAnalyticsHelper.LogAssignProductEvent(
            content: product.GetFirebaseContent(),
            tradeType: product.TradeString,
            FirebaseMethod.ShapeAssignment);

        // We need to clear the cache of the product of room/stairway so that it will draw the normal border, in stead
        // of red shadow
        try
        {
          // Exceptions from re-estimation are swallowed, so the assignment already made stands
          // even if the redraw step fails.
          model.ReEstimate(true);
        }
        catch { }
      });
      SetNegativeButton(NCString.Cancel, (s, e) => { });
    }

    protected override RecyclerView.ItemDecoration GetItemDecoration(Context context)
    {
      return new LabelDecoration(context, this);
    }

    /// <summary>
    /// Called by LabelDecoration with an adapter position; positions outside Data give an empty
    /// label, and otherwise the label is the name of the shape's parent layer.
    /// </summary>
    public string GetGroupLabel(int position)
    {
      if (position < 0 || position >= Data.Count)
      {
        return string.Empty;
      }

      var layer = Data[position].Parent as ILayer;
      return layer.Name;
    }

    protected override CheckRecyclerViewAdapter<ILabelShape> CreateAdapter() => 
        new TextRecyclerViewAdapter<ILabelShape>() 
        { 
          CheckType = ItemCheckType.Multi,
          TitleFunc = shape => shape.Label
        };
  }
}
