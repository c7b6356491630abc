/*
 * RecyclerView adapter for a product legend. Each row shows a product's colour swatch, title,
 * detail text and check mark. Check state comes from the CheckRecyclerViewAdapter base through
 * IsChecked, and the holder only displays it. Every view type inflates the same legend_item
 * layout.
 */
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Droid.Widget;
using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Android.Graphics;
using Android.Widget;
using Android.Views;

namespace Gartatec.Fep.App.Products.Widges
{
    class LegendRecyclerViewAdapter : CheckRecyclerViewAdapter<IProduct>
    {
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            var vh = holder as LegendViewHolder;
            // Checked state is looked up per item on each bind, so the row always matches the base
            // adapter's selection.
            var check = IsChecked(item);
            vh.BindData(item, check);
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The adapter passes itself as the holder's action callback. Inflating with
            // attachToRoot false leaves attaching the row to the RecyclerView.
            var vh = new LegendViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.legend_item, parent, false), this);
            return vh;
        }

        class LegendViewHolder : BaseViewHolder
        {
            public ImageView Icon { get; private set; }
            public TextView Title { get; private set; }
            public TextView Detail { get; private set; }
            public CheckTextView CheckedTextView { get; private set; }

            public LegendViewHolder(View itemView, IItemViewActionCallback callback)
                : base(itemView, callback)
            {
                Icon = itemView.FindViewById<ImageView>(Resource.Id.iconImageView);
                Title = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
                Detail = itemView.FindViewById<TextView>(Resource.Id.detailTextView);
                CheckedTextView = itemView.FindViewById<CheckTextView>(Resource.Id.checkTextView);
            }

            public void BindData(IProduct product, bool check)
            {                
                // The product's display colour is shown as the icon's background.
                Icon.SetBackgroundColor(product.DisplayColor.ToColor());
                Title.Text = ProductHelper.GetProductTitle(product);
                Detail.Text = product.GetDetailText(ItemView.Context, null);
                // Check state is set on every bind, so a recycled holder does not keep the
                // previous row's check mark.
                CheckedTextView.Checked = check;
            }
        }
    }
}
