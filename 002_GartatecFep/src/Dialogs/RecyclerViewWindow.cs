/*
 * Shows a list of text rows in a fixed-size, focusable popup anchored under a view. The generic
 * window builds the RecyclerView and obtains its adapter from the virtual CreateAdapter. Before
 * each drop-down, it runs the Initialize hook, which subclasses use to refresh check state.
 * Subclass constructors attach the adapter to the RecyclerView. ProductCalalogWindow lists catalog
 * metadata, marks the stored selected catalog, and saves a new choice when a row is clicked.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.M2CloudData;
using MyRes = Gartatec.Fep.Resource;

namespace Gartatec.Fep.Dialogs
{
  /// <summary>
  /// String-item variant used by windows whose rows are plain labels.
  /// </summary>
  public class RecyclerViewWindow : RecyclerViewWindow<string>
  {
    public RecyclerViewWindow(Context context) : base(context)
    {

    }
  }

  public class RecyclerViewWindow<T> : PopupWindow
  {
    protected RecyclerView _recyclerView;
    protected TextRecyclerViewAdapter<T> _adapter;

    public RecyclerViewWindow(Context context) : base(context)
    {
      InitView(context);
      _adapter = CreateAdapter();
    }

    /// <summary>
    /// The popup is 180 by 250 density-independent pixels, converted to pixels for the current
    /// device.
    /// </summary>
    void InitView(Context context)
    {
      View view = LayoutInflater.From(context).Inflate(MyRes.Layout.recycler_window, null);
      _recyclerView = view.FindViewById<RecyclerView>(MyRes.Id.recycler);
      _recyclerView.AddItemDecoration(new DividerItemDecoration(context, DividerItemDecoration.Vertical));
      _recyclerView.SetLayoutManager(new LinearLayoutManager(context));

      // Only layout and size are set up here; the adapter is created afterwards, and subclasses
      // attach it to the RecyclerView themselves.
      this.ContentView = view;
      this.Width = DeviceUtil.Dip2Px(context, 180);
      this.Height = DeviceUtil.Dip2Px(context, 250);
      Drawable drawable = ContextCompat.GetDrawable(context, MyRes.Drawable.round_rect);
      this.SetBackgroundDrawable(drawable);
      this.Focusable = true;
    }

    public override void ShowAsDropDown(View anchor, int xoff, int yoff)
    {
      // Runs on every drop-down, so subclasses can re-sync check marks with current state before
      // the popup appears.
      Initialize();
      base.ShowAsDropDown(anchor, xoff, yoff);
    }

    virtual protected TextRecyclerViewAdapter<T> CreateAdapter()
    {
      return new TextRecyclerViewAdapter<T>()
      {
        MenuEnableFunc = (p => false),
      };
    }

    virtual protected void Initialize()
    {

    }
  }

  public class ProductCalalogWindow : RecyclerViewWindow<IProductDBMetas>
  {
    private List<IProductDBMetas> _calalogInfoList;

    protected override TextRecyclerViewAdapter<IProductDBMetas> CreateAdapter() => 
      new Fep.Widget.ProductCatalogAdapter();

    public Action<string, IProductDBMetas> CalalogItemClicked { get; set; }
    public List<IProductDBMetas> Data
    {
      get { return _calalogInfoList; }
      // Replaces the adapter's list too, so Data should be set before the window is shown, because
      // Initialize searches the adapter's list.
      set
      {
        _calalogInfoList = value;
        _adapter.Data = _calalogInfoList;
      }
    }

    private string DefaultID
    {
      get
      {
        // The selected catalog id is read from and written to the app's settings, so the choice
        // persists beyond this window.
        return ValvoLio.Setting.Setting.SelectedCatalog;
      }
      set
      {
        ValvoLio.Setting.Setting.SelectedCatalog = value;
      }
    }

    public ProductCalalogWindow(Context context) : base(context)
    {
      _adapter.ItemClicked += (s, e) => CalalogItemClick(s as View, e);
      _recyclerView.SetAdapter(_adapter);
    }

    protected override void Initialize()
    {
      // Checks the row whose cloud sync id matches the stored selected catalog.
      var index = _adapter.Data.FindIndex(p => p.CloudSyncMeta.Id.Equals(DefaultID));
      _adapter.CheckItemAt(index, true);
    }

    private void CalalogItemClick(View view, ItemClickEventArgs e)
    {
      var position = e.Position;
      var info = _adapter.GetItem(position);
      var id = info.CloudSyncMeta.Id;
      // Checks the clicked row and stores its id as the new default before notifying listeners
      // with the id and the item.
      _adapter.CheckItemAt(position, true);

      DefaultID = id;
      CalalogItemClicked?.Invoke(id, info);
    }
  }
}
