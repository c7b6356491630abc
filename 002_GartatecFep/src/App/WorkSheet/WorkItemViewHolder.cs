/*
 * Binds one worksheet line item into an item_work_view row of a RecyclerView. The constructor
 * inflates the row and caches its views once. ShowItemInfo fills them on each bind, choosing cost
 * or sales figures and swapping the menu icon for a drag handle in reorder mode. Menu taps are
 * forwarded to the callback with the holder's current adapter position.
 */
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;
using Java.Lang;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.App.WorkSheet
{
    public class WorkItemViewHolder : BaseViewHolder
    {
        public ImageView TextureImageView { get; private set; }

        public TextView SkuTextView { get; private set; }

        public TextView QtyTextView { get; private set; }

        public TextView UnitTextView { get; private set; }

        public TextView PriceTextView { get; private set; }

        public TextView AmountTextView { get; private set; }

        public TextView TaxAmountTextView { get; private set; }

        public ImageView MoveImageView { get; private set; }
        public ImageView MenuImageView { get; private set; }

        private static View CreateView(ViewGroup parent) => CreateView(parent, Resource.Layout.item_work_view);

        public WorkItemViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
        {
            TextureImageView = ItemView.FindViewById<ImageView>(Resource.Id.imageTexture);
            SkuTextView = ItemView.FindViewById<TextView>(Resource.Id.tvSku);
            QtyTextView = ItemView.FindViewById<TextView>(Resource.Id.tvQty);
            UnitTextView = ItemView.FindViewById<TextView>(Resource.Id.tvUnit);
            PriceTextView = ItemView.FindViewById<TextView>(Resource.Id.tvPrice);
            AmountTextView = ItemView.FindViewById<TextView>(Resource.Id.tvAmount);
            TaxAmountTextView = ItemView.FindViewById<TextView>(Resource.Id.tvTax);
            MoveImageView = ItemView.FindViewById<ImageView>(Resource.Id.imageMove);
            MenuImageView = ItemView.FindViewById<ImageView>(Resource.Id.imageMenu);
            MenuImageView.Click += (s, e) =>
            {
                // AdapterPosition can be invalid while the row is being removed or rebound, so the
                // tap is dropped in that case. The callback may also be null.
                if (IsPositionValid(AdapterPosition))
                    callback?.OnMenuClick(this, s as View, AdapterPosition);
            };
        }

        public void ShowItemInfo(Context context, IFepWorkViewItem item, bool canMove = false)
        {
            // item.WorkItem is expected to be an IFepWorkItem, because TaxAmount and UseCostPrice
            // are read from it below.
            IFepWorkItem workItem = item.WorkItem as IFepWorkItem;

            // A zero tax amount leaves the tax column blank instead of showing a formatted zero.
            string taxAmount = workItem.TaxAmount.Value == 0 ? string.Empty : item.TaxAmount;
            Android.Graphics.Color color = item.DisplayColor.ToColor();

            // When UseCostPrice is true for this item, both price and amount come from the cost
            // fields; otherwise both come from the sales fields, so the two columns never mix.
            bool showCost = WorksheetHelper.UseCostPrice(workItem);
            TextureImageView.SetBackgroundColor(color);
            SkuTextView.Text = item.ItemName;
            QtyTextView.Text = item.Qty;
            UnitTextView.Text = item.Unit;
            PriceTextView.Text = showCost ? item.CostPrice : item.SalesPrice;
            AmountTextView.Text = showCost ? item.CostAmount : item.SalesAmount;
            TaxAmountTextView.Text = taxAmount;
            // Exactly one of the two icons is shown: canMove true shows the move handle and hides
            // the menu, and false does the reverse.
            MoveImageView.Visibility = canMove ? ViewStates.Visible : ViewStates.Gone;
            MenuImageView.Visibility = canMove ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
