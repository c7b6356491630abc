/*
 * Lists the layers of a model context, one row per layer. The selected layer is marked with a
 * check icon, and duplicated layers get a suffix. Row clicks and more-button clicks become
 * ItemClicked and AccessoryClicked events, carrying the clicked view and the row's position at
 * click time.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.ViewModels;
using Android.Widget;
using Android.Content;
using Android.Views;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Widget
{

    public class LayerListAdapter : RecyclerView.Adapter
    {
        public event EventHandler<ItemClickEventArgs> ItemClicked;
        public event EventHandler<ItemClickEventArgs> AccessoryClicked;

        /// <summary>
        /// May be null; ItemCount then reports no rows, so no row is bound against it.
        /// </summary>
        ModelContext _modelContext;

        class LayerListViewHolder : RecyclerView.ViewHolder
        {
            public LayerView LayerView { get; private set; }
            public TextView TextView { get; private set; }
            public TextView CheckMarkView { get; private set; }
            public ImageButton MoreButton { get; private set; }

            public LayerListViewHolder(View itemView, LayerListAdapter adapter) : base(itemView)
            {
                LayerView = itemView.FindViewById<LayerView>(Resource.Id.vLayer);
                TextView = itemView.FindViewById<TextView>(Resource.Id.tvLayerName);
                CheckMarkView = itemView.FindViewById<TextView>(Resource.Id.tvCheckMark);
                MoreButton = this.ItemView.FindViewById<ImageButton>(Resource.Id.ibMore);
                // AdapterPosition is read when the click happens, so a recycled holder reports its
                // current row.
                itemView.Click += (s, e) => adapter.OnClick(new ItemClickEventArgs(s as View, this.AdapterPosition));
                MoreButton.Click += (s, e) => adapter.OnAccessoryClicked(new ItemClickEventArgs(s as View, this.AdapterPosition));
            }
        }

        public LayerListAdapter(ModelContext modelContext) : base()
        {
            _modelContext = modelContext;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.text_cell, parent, false);
            return new LayerListViewHolder(itemView, this);
        }

        public override int ItemCount
        {
            get
            {
                if (_modelContext != null)
                {
                    // The row count comes from LayerCount while binding indexes Model.Layers, so
                    // the two must agree.
                    return _modelContext.LayerCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        void OnClick(ItemClickEventArgs e)
        {
            ItemClicked?.Invoke(this, e);
        }

        void OnAccessoryClicked(ItemClickEventArgs e)
        {
            AccessoryClicked?.Invoke(this, e);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            LayerListViewHolder layerListViewHolder = holder as LayerListViewHolder;
            var layer = _modelContext.Model.Layers[position];
            string name = layer.Name;
            if (layer.Duplication > 1)
            {
                // Shows the copy count when it is above 1: a layer named Wall with Duplication 3
                // shows as Wall(x3).
                name += string.Format("(x{0})", layer.Duplication);
            }
            layerListViewHolder.LayerView.Layer = layer;
            layerListViewHolder.TextView.Text = name;
            // Only the row at SelectedLayerIndex gets the check icon string; other rows are
            // cleared so recycled rows lose stale marks.
            layerListViewHolder.CheckMarkView.Text = (position == _modelContext.SelectedLayerIndex) ? holder.ItemView.Context.GetString(Resource.String.icon_check) : string.Empty;
        }
    }
}
