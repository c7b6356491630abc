/*
 * Binds products into checkable rows. The holder draws each product with help from ToolManager and
 * mirrors its checked state. The menu icon appears only where MenuEnable allows, and TitleFunc
 * supplies the row title when it is set.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Widget;
using Gartatec.Production;

namespace Gartatec.Fep.App.Products.Widges
{
	public class ProductsRecyclerViewAdapter : CheckRecyclerViewAdapter<IProduct>
    {
        public ToolManager ToolManager { get; set; }
        public Func<int, string> TitleFunc;
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var item = GetItem(position);
			var vh = holder as ProductViewHolder;
			vh.ShowItemInfo(item, ToolManager);
			vh.CheckTextView.Checked = IsChecked(item);
			vh.MenuImageView.Visibility = MenuEnable(position) ? ViewStates.Visible : ViewStates.Gone;

			//產品標題
			if (TitleFunc != null)
			{
				// With TitleFunc null, the title text is not written here, so a reused row keeps
				// whatever text it already held.
				vh.TitleTextView.Text = TitleFunc(position);
			}
		}

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var viewHolder = new ProductViewHolder(parent, this);
            return viewHolder;
        }
    }

}
