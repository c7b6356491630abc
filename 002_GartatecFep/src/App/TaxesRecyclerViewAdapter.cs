/*
 * Shows each tax as a row with its name and a more button. Each view holder uses the adapter as
 * its callback and forwards the more button's click together with the button and the holder's
 * position. TaxesActivity uses these to anchor and act on the row menu.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    public class TaxesRecyclerViewAdapter : RecyclerViewAdapter<TaxData>
    {
        private class TaxViewHolder : BaseViewHolder
        {
            public Android.Widget.TextView NameTextView { get; private set; }

            public Android.Widget.ImageButton MoreImageButton { get; private set; }

            private static View CreateView(ViewGroup parent) => BaseViewHolder.CreateView(parent, Resource.Layout.item_taxes);

            public TaxViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
            {
                this.NameTextView = this.ItemView.FindViewById<Android.Widget.TextView>(Resource.Id.label);
                this.MoreImageButton = this.ItemView.FindViewById<Android.Widget.ImageButton>(Resource.Id.btn_item_more);
                this.MoreImageButton.Click += (s, e) =>
                {
                    // AdapterPosition is read at click time rather than at bind time, so it
                    // follows rows that were moved or removed after binding.
                    callback?.OnMenuClick(this, MoreImageButton, this.AdapterPosition);
                };
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // OnCreateViewHolder creates only TaxViewHolder, so this cast matches every holder it
            // creates.
            TaxViewHolder viewHolder = holder as TaxViewHolder;
            var tax = GetItem(position);

            viewHolder.NameTextView.Text = tax.TaxName;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The adapter itself is passed as the holder's action callback.
            var holder = new TaxViewHolder(parent, this);
            return holder;
        }
    }
}
