/*
 * Adapter for products grouped by room. After the base binding, it replaces each row's detail text
 * with ProductDetailFunc(position) when that callback is set; otherwise the base text stays.
 */
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.Widget;
using System;

namespace Gartatec.Fep.App
{
    public class ByRoomAdapter : ProductsRecyclerViewAdapter
    {
        public Func<int, string> ProductDetailFunc { get; set; }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var vh = holder as ProductViewHolder;
            if (ProductDetailFunc != null)
            {
                vh.DetailTextView.Text = ProductDetailFunc(position);
            }
        }
    }
}
