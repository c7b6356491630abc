/*
 * Shows one row per available layer plus a select-all toggle, bound to the chosen layers as a
 * List<ILayer>. Clicking a row toggles that layer, and clicking the toggle selects or clears them
 * all. Both actions edit the list returned by GetValue in place, then call OnSelectedLayerChanged
 * and RefreshItem. RefreshItem redraws the check marks and the toggle label from that list.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Droid;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Model;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramFormLayersItem : DetailItem<AddDiagramFormData, List<ILayer>, List<ILayer>>
    {
        /// <summary>
        /// Invoked after every toggle with the edited list, before the item redraws.
        /// </summary>
        public Action<List<ILayer>> OnSelectedLayerChanged;
        public List<ILayer> _data;

        TextView _selectTextView;
        LinearLayout _layerContainer;

        public DiagramFormLayersItem(IDetailItemHost<AddDiagramFormData> host, List<ILayer> data) : base(host)
        {
            _data = data;
        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.view_diagram_form_layers_item);
            _selectTextView = view.FindViewById<TextView>(Resource.Id.select_textview);
            _layerContainer = view.FindViewById<LinearLayout>(Resource.Id.layers_container);

            // Rows are added in _data order, which RefreshItem relies on to match child i with
            // _data[i]. For example, with three layers only the first two rows show a separator.
            for (int i = 0; i < _data.Count; i++)
            {
                var layer = _data[i];
                bool showSeperator = i < _data.Count - 1;
                var layerView = new DiagramLayerItemView(Context, layer, showSeperator);
                layerView.Click += (s, e) =>
                {
                    ToggleLayer(layer);
                };
                _layerContainer.AddView(layerView);
            }

            _selectTextView.Click += (s, e) =>
            {
                ToggleAllLayers();
            };
            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();
            for (int i = 0; i < _data.Count; i++)
            {
                var layer = _data[i];
                var layerView  = _layerContainer.GetChildAt(i) as DiagramLayerItemView;
                // Membership uses Contains, so whether a row shows as selected depends on how
                // ILayer instances compare.
                layerView.SetLayerSelected(GetValue().Contains(layer));
            }
            // Shows Deselect all only when the selected count equals the number of available
            // layers.
            _selectTextView.SetText(GetValue().Count == _data.Count
                ? Resource.String.Deselect_all
                : Resource.String.Select_all);
        }

        void ToggleLayer(ILayer layer)
        {
            var layers = GetValue();
            // Removes the layer if it is selected and adds it otherwise, so each click flips
            // exactly that layer.
            if (layers.Contains(layer))
            {
                layers.Remove(layer);
            }
            else
            {
                layers.Add(layer);
            }
            OnSelectedLayerChanged?.Invoke(layers);
            RefreshItem();
        }

        void ToggleAllLayers()
        {
            var layers = GetValue();
            // If all layers are selected, the list is cleared. Otherwise it is cleared and then
            // refilled with every layer, so 2 of 5 selected becomes all 5 with no duplicates.
            if (layers.Count == _data.Count)
            {
                layers.Clear();
            }
            else
            {
                layers.Clear();
                layers.AddRange(_data);
            }
            OnSelectedLayerChanged?.Invoke(layers);
            RefreshItem();
        }
    }
}
