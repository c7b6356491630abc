/*
 * Shows a project's products in a plain dialog as a list of rows, and forwards each row click to
 * ItemClicked. Products must be set before the dialog is first shown, because OnCreate passes the
 * list to the adapter once. The list view is built in code with a minimum height from resources
 * and fills the window width. GetItem lets click handlers turn a reported position back into a
 * product.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Production;
using Widges = Gartatec.Fep.App.Products.Widges;
using Handler = Android.OS.Handler;
using FRString = Gartatec.Fep.Resource.String;

namespace Gartatec.Fep.Dialogs
{
  public class SelectProjectProductDialog : Dialog
  {
    private Context _context;

    public event EventHandler<ItemClickEventArgs> ItemClicked;

    public List<IProduct> Products { get; set; }

    public SelectProjectProductDialog(Context context) : base(context)
    {
      _context = context;
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      this.SetTitle(FRString.AssignProduct);

      var adapter = new Widges.ProductsRecyclerViewAdapter();
      adapter.Data = this.Products;
      // Re-raises the adapter's click with the same sender and arguments, so subscribers get the
      // adapter's position.
      adapter.ItemClicked += (s, e) => ItemClicked?.Invoke(s, e);

      var minDetailHeight = (int)_context.Resources.GetDimension(Resource.Dimension.productRecyclerView_MinHeight);
      var recyclerView = new RecyclerView(_context);
      recyclerView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
      recyclerView.SetMinimumHeight(minDetailHeight);
      var layout = new LinearLayoutManager(_context);
      recyclerView.SetLayoutManager(layout);
      recyclerView.AddItemDecoration(new DividerItemDecoration(_context, DividerItemDecoration.Vertical));
      recyclerView.SetAdapter(adapter);
      this.SetContentView(recyclerView);

      // Widens the dialog window to the full screen width after the content is set.
      Window.Attributes.Width = ViewGroup.LayoutParams.MatchParent;
    }

    /// <summary>
    /// Returns null when no products are set or the position is at or past the end of the list.
    /// </summary>
    public IProduct GetItem(int position) => 
      this.Products == null || position >= this.Products.Count ? null : this.Products[position];
  }
}
