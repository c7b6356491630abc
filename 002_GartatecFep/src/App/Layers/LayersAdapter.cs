/*
 * Shows a project's layers in a RecyclerView, one row per LayerItem. Each LayerItem copies a
 * layer's name, duplication count and selection when it is made. When a new list arrives, the
 * nested DiffUtil callback compares those copies, keyed on the layer object's identity. If only a
 * layer's selection changed, a Bundle payload lets the payload bind update just the check mark;
 * other changes get a full bind. Row and menu taps are reported through OnItemClicked and
 * OnMenuClicked with the row's current position.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App.Layers
{
    public class LayersAdapter : ListAdapter
    {
        /// <summary>
        /// Bundle key written by GetChangePayload and read by the payload bind.
        /// </summary>
        private const string PAYLOAD_SELECTED = "payload_selected";

        public Action<View, int> OnItemClicked { get; set; }
        public Action<View, int> OnMenuClicked { get; set; }

        public LayersAdapter() : base(new LayersDiffUtilCallback())
        {
        }

        public LayersAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            LayersViewHolder layerHolder = holder as LayersViewHolder;
            LayerItem data = GetItem(position) as LayerItem;

            string name = data.Name;
            // A layer used more than once shows its count, e.g. "Wall" with Duplication 3 is shown
            // as "Wall(x3)"; a count of 1 or less shows the bare name.
            if (data.Duplication > 1)
                name += $"(x{data.Duplication})";

            layerHolder.LayerView.Layer = data.Layer;
            layerHolder.TextView.Text = name;
            // Unselected rows get empty text, which also clears a mark left on a recycled row.
            layerHolder.CheckMarkView.Text = data.IsSelected ? holder.ItemView.Context.GetString(Resource.String.check_mark) : string.Empty;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
        {
            // Only the first payload is read. With no payloads, the base call falls back to the
            // full bind above.
            if (payloads.Any())
            {
                var data = payloads[0] as Bundle;
                var isSelected = data.GetBoolean(PAYLOAD_SELECTED);
                (holder as LayersViewHolder).CheckMarkView.Text = isSelected ? holder.ItemView.Context.GetString(Resource.String.check_mark) : string.Empty;
                return;
            }
            base.OnBindViewHolder(holder, position, payloads);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_layer, parent, false);
            var viewHolder = new LayersViewHolder(view);
            // BindingAdapterPosition is read at tap time, not captured here, so the index follows
            // the holder through rebinds and moves. It is -1 (NO_POSITION) when the holder is no
            // longer bound.
            viewHolder.ItemView.Click += (s, e) => OnItemClicked?.Invoke(s as View, viewHolder.BindingAdapterPosition);
            viewHolder.MoreButton.Click += (s, e) => OnMenuClicked?.Invoke(s as View, viewHolder.BindingAdapterPosition);
            return viewHolder;
        }

        private class LayersDiffUtilCallback : DiffUtil.ItemCallback
        {
            public override bool AreContentsTheSame(Java.Lang.Object p0, Java.Lang.Object p1)
            {
                if (p0 is LayerItem oldItem && p1 is LayerItem newItem)
                    return oldItem.AreContentsTheSame(newItem);
                return false;
            }

            public override bool AreItemsTheSame(Java.Lang.Object p0, Java.Lang.Object p1)
            {
                if (p0 is LayerItem oldItem && p1 is LayerItem newItem)
                    return oldItem.AreItemsTheSame(newItem);
                return false;
            }

            public override Java.Lang.Object GetChangePayload(Java.Lang.Object oldItem, Java.Lang.Object newItem)
            {
                // A payload is sent only when the layer object is the same and its selection
                // flipped; otherwise the base result, null, leads to a full rebind.
                if (oldItem is LayerItem oldLayerItem && newItem is LayerItem newLayerItem &&
                    ReferenceEquals(oldLayerItem.Layer, newLayerItem.Layer) &&
                    oldLayerItem.IsSelected != newLayerItem.IsSelected)
                {
                    var payload = new Bundle();
                    payload.PutBoolean(PAYLOAD_SELECTED, newLayerItem.IsSelected);
                    return payload;
                }
                return base.GetChangePayload(oldItem, newItem);
            }
        }

        private class LayersViewHolder : RecyclerView.ViewHolder
        {
            public static LayersViewHolder Create()
            {
                return null;
            }


            public LayerView LayerView { get; private set; }
            public TextView TextView { get; private set; }
            public TextView CheckMarkView { get; private set; }
            public ImageButton MoreButton { get; private set; }

            public LayersViewHolder(View itemView) : base(itemView)
            {
                LayerView = itemView.FindViewById<LayerView>(Resource.Id.layer_view);
                TextView = itemView.FindViewById<TextView>(Resource.Id.nameTextView);
                CheckMarkView = itemView.FindViewById<TextView>(Resource.Id.check_mark_view);
                MoreButton = ItemView.FindViewById<ImageButton>(Resource.Id.more_btn);
            }
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because ListAdapter and the DiffUtil callbacks handle Java
    /// objects.
    /// </summary>
    public class LayerItem : Java.Lang.Object
    {
        public ILayer Layer { get; set; }
        public string Name { get; set; }
        public int Duplication { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// Name and Duplication are copied now rather than read through Layer later. Old and new
        /// items share the same layer object, so only these copies let AreContentsTheSame notice a
        /// rename or a count change.
        /// </summary>
        public LayerItem(ILayer layer)
        {
            Layer = layer;
            Name = layer.Name;
            Duplication = layer.Duplication;
        }

        public bool AreContentsTheSame(LayerItem item)
        {
            return
                ReferenceEquals(Layer, item.Layer) &&
                Name == item.Name &&
                Duplication == item.Duplication &&
                IsSelected == item.IsSelected;
        }

        /// <summary>
        /// Row identity is the layer object itself, so two distinct layers with equal names are
        /// still different rows.
        /// </summary>
        public bool AreItemsTheSame(LayerItem item)
        {
            return ReferenceEquals(Layer, item.Layer);
        }
    }
}
