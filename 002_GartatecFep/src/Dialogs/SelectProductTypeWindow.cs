/*
 * Runs a multi-select popup of product-type labels, with an "all products" entry at position 0.
 * SetData builds the label list and the initial check marks, and it must come before the window is
 * shown or clicked, because later steps read the stored types. Each click keeps the "all" entry
 * consistent with the individual entries. It then reports the checked types through
 * ShowSelectedProducts. Rows are matched by their label text, so checked state is kept as a list
 * of strings, not as types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Google.Android.Material.Tabs;
using AndroidX.ViewPager2.Widget;

using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Utilities;
using AndroidX.RecyclerView.Widget;
using MyRes = Gartatec.Fep.Resource;
using NCString = Gartatec.Resource.String;
using FepModel = Gartatec.Fep.FepModel;


namespace Gartatec.Fep.Dialogs
{
  public class SelectProductTypeWindow : RecyclerViewWindow
  {
    #region --Field--

    public Action<List<ProductType>> ShowSelectedProducts;

    private List<ProductType> _datas;
    private string _allProducts;
    private readonly Context _context;
    public void SetData(List<ProductType> datas, List<ProductType> selected)
    {
      _datas = datas;
      _adapter.Data = GetLabelList();
      // The adapter is told to redraw after its data and checked labels are replaced.
      _adapter.CheckedItems = InitSelectedLabelList(selected);
      _adapter.NotifyDataSetChanged();
    }
    #endregion
    #region --Property--

    /// <summary>
    /// True until the first drop-down checks every row; after that, the existing selection is kept
    /// when the window reopens.
    /// </summary>
    public bool IsReLoadLabel { get; set; } = true;


    #endregion

    #region --Constructor--

    /// <summary>
    /// 標籤的選單
    /// </summary>
    /// <param name="context"></param>
    public SelectProductTypeWindow(Context context) : base(context)
    {
      _allProducts = context.GetString(NCString._0TRA_ALL_PRODUCTS);
      _context = context;
      _adapter.ItemClicked += (s, e) => LabelItemClick(s as View, e);
      _recyclerView.SetAdapter(_adapter);
    }

    #endregion

    #region --Public Method--

    protected override void Initialize()
    {
      _adapter.CheckType = ItemCheckType.Multi;
      if (IsReLoadLabel)
      {
        _adapter.SetAllItemsChecked(true);
        // Flips to false, so only the first showing (or a later reset to true) checks everything.
        IsReLoadLabel = !IsReLoadLabel;
      }
    }

    #endregion

    #region --Private Method--

    private void LabelItemClick(View view, ItemClickEventArgs e)
    {
      var position = e.Position;
      Check(position);
      ShowSelectedProducts?.Invoke(GetSelectedTypes());
    }

    /// <summary>
    /// 按了 [所有產品選項] 後過濾
    /// </summary>
    /// <param name="position"></param>
    private void Check(int position)
    {
      var label = _adapter.GetItem(position);

      // The "all" row drives the others: when it ends up checked every label is checked, and when
      // it ends up unchecked the checked list is emptied.
      if (position == 0)
      {
        //滿了
        if (_adapter.IsCheckedAt(0))
        {
          _adapter.SetAllItemsChecked(true);
          _adapter.CheckedItems = GetLabelList();
        }
        else
        {
          _adapter.CheckedItems.Clear();
        }
      }
      //取消勾選
      if (!_adapter.IsCheckedAt(position))
      {
        _adapter.CheckedItems.Remove(label);
        _adapter.CheckedItems.Remove(_allProducts);
      }
      //剩一個沒按時要將所有產品一起打勾
      if (_adapter.CheckedItems.Count == GetLabelList().Count - 1)
      {
        _adapter.CheckedItems.Add(_allProducts);
      }
      // Assigns the list back through the CheckedItems setter after it was changed in place above.
      _adapter.CheckedItems = _adapter.CheckedItems;
    }

    private List<string> GetLabelList()
    {
      // The "all" label always comes first, and type labels follow in _datas order, which matches
      // the adapter positions used in Check.
      var newResult = new List<string>() { _allProducts };
      var results = _datas.Select(d => GetProductLabel(d));
      newResult.AddRange(results);
      return newResult;
    }

    private List<string> InitSelectedLabelList(IEnumerable<ProductType> types)
    {
      var res = new List<string>();
      // A null or empty selection gives no checked labels; when the selection count equals the
      // number of types, "all" is checked as well.
      if (null == types || types.Count() == 0) return res;
      var selectedList = types.Select(s => GetProductLabel(s));
      res.AddRange(selectedList);
      if (res.Count == _datas.Count) res.Add(_allProducts);
      return res;
    }

    private List<ProductType> GetSelectedTypes()
    {
      var selectedTypes = new List<ProductType>();
      foreach (var data in _datas)
      {
        // Maps labels back to types, so types sharing a label are selected or cleared together.
        if (_adapter.IsChecked(GetProductLabel(data))) selectedTypes.Add(data);
      }

      return selectedTypes;
    }

    private string GetProductLabel(ProductType type)
    {
      return ProductUtils.GetProductTypeLabel(_context, type);
    }
    #endregion
  }
}
