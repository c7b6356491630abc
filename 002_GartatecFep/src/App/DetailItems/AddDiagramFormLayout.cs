/*
 * Builds the add-diagram form: a name field, a read-only worksheet style picker, a vendor picker
 * and, when DataContext.ByLayer is set, a layer selector. The vendor list comes from GetVendorFunc
 * applied to the selected layers. Because of that, the layer item's change callback re-queries the
 * vendors and rewrites the vendor item's data, selection and visibility. Validate checks only the
 * layer item and reports a failure in a message dialog.
 */
using Android.Content;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Validators;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App.DetailItems
{
    public class AddDiagramFormLayout : DetailItemsLayout<AddDiagramFormData>
    {
        /// <summary>
        /// Kept as a field so the layer callback can replace its Data and Visible after the
        /// sections are built.
        /// </summary>
        ComboItem<AddDiagramFormData, KeyValuePair<string, string>> _vendorItem;
        /// <summary>
        /// Maps the currently selected layers to vendor pairs, which the combo shows by their
        /// Value. It must be assigned before sections are built, since GetVendorList calls it
        /// without a null check.
        /// </summary>
        public Func<IList<ILayer>, List<KeyValuePair<string, string>>> GetVendorFunc { get; set; }

        DiagramFormLayersItem _layersItem;
        /// <summary>
        /// Every layer the selector offers, passed unchanged to DiagramFormLayersItem.
        /// </summary>
        private List<ILayer> _allLayers;

        public AddDiagramFormLayout(Context context, List<ILayer> AllLayers) : base(context)
        {
            _allLayers = AllLayers;
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();
            var baseSection = new DetailSection(this);
            sections.Add(baseSection);

            // Name
            baseSection.AddItem(new EditTextItem<AddDiagramFormData>(this)
            {
                Title = GetString(Resource.String.RoomName),
                Property = nameof(DataContext.Name)
            });

            // Style
            baseSection.AddItem(new ComboItem<AddDiagramFormData, FepWorkSheetStyle>(this)
            {
                Clickable = false,
                Title = GetString(Resource.String.FepWorkSheetStyle),
                Property = nameof(DataContext.Style),
                Data = new List<FepWorkSheetStyle> {FepWorkSheetStyle.ByProduct, FepWorkSheetStyle.ByRoom, FepWorkSheetStyle.ByProductTrade},
                Formatter = FepWorkSheetStyleFormatter
            });

            var vendors = GetVendorList();
            // Defaults the vendor to the first entry. With an empty list, FirstOrDefault yields a
            // default pair with null key and value, and ShowVendorItem then hides the item.
            DataContext.VendonSKU = vendors.FirstOrDefault();
            _vendorItem = new ComboItem<AddDiagramFormData, KeyValuePair<string, string>>(this)
            {
                Clickable = false,
                Title = GetString(Resource.String.Vendor),
                Data = vendors,
                Visible = ShowVendorItem(vendors),
                Property = nameof(DataContext.VendonSKU),
                Formatter = p => p.Value
            };
            baseSection.AddItem(_vendorItem);

            // Layers
            if (DataContext.ByLayer)
            {
                _layersItem = new DiagramFormLayersItem(this, _allLayers)
                {
                    Property = nameof(DataContext.Layers),
                    OnSelectedLayerChanged = layers =>
                    {
                        // Re-queries vendors for the new layer selection and updates the vendor
                        // item's list, selection and visibility.
                        var _vendors = GetVendorList();
                        // GetVendorList reads DataContext.Layers rather than the callback's layers
                        // argument.
                        _vendorItem.Data = _vendors;
                        // Keeps the current vendor if the new list still contains it. For example,
                        // with A selected, a list change from [A,B] to [B,C] moves the selection
                        // to B, the new first entry.
                        if (!_vendors.Contains(DataContext.VendonSKU))
                            DataContext.VendonSKU = _vendors.FirstOrDefault();
                        _vendorItem.Visible = ShowVendorItem(_vendors);
                        // Redraws the combo so the new data, selection and visibility show.
                        _vendorItem.RefreshItem();
                    },
                    Converter = new ValueConverter<List<ILayer>>()
                };
                baseSection.AddItem(_layersItem);
                // The attached validator rejects an empty layer selection; see LayersValidator.
                _layersItem.AddValidator(new LayersValidator(Context));
            }

            return sections;
        }

        public override bool Validate()
        {
            // _layersItem is null when ByLayer was false, so the form then always passes.
            if (_layersItem != null && !_layersItem.Validate(out string message))
            {
                // Shows the validator's message in a dialog whose button action just dismisses it.
                MessageDialogFragment.Create(LifecycleOwner, FragmentManager, string.Empty, message, d => d.Dismiss()).Show(FragmentManager, string.Empty);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails any value that is not a List&lt;ILayer&gt;, and fails an empty list. Message is
        /// set only in the list branch.
        /// </summary>
        class LayersValidator : Validator
        {
            public LayersValidator(Context context) : base(context)
            {
            }

            public override bool Validate(object value)
            {
                if (value is List<ILayer> layers)
                {
                    Message = _context.GetString(Resource.String.Please_select_layer);
                    return layers.Count > 0;
                }
                return false;
            }
        }

        /// <summary>
        /// Gives each style its display string. ByProductTrade uses the ByTrade text, and any other
        /// value shows as empty.
        /// </summary>
        string FepWorkSheetStyleFormatter(FepWorkSheetStyle style)
        {
            switch (style)
            {
                case FepWorkSheetStyle.ByProduct:
                    return GetString(Resource.String.ByProduct);
                case FepWorkSheetStyle.ByRoom:
                    return GetString(Resource.String.ByRoom);
                case FepWorkSheetStyle.ByProductTrade:
                    return GetString(Resource.String.ByTrade);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The vendor picker appears only for purchase-order worksheets that have at least one
        /// vendor.
        /// </summary>
        bool ShowVendorItem(List<KeyValuePair<string, string>> vendors)
        {
            return DataContext.Type == FepWorkSheetType.PurchaseOrder && vendors.Count > 0;
        }

        List<KeyValuePair<string, string>> GetVendorList()
        {
            return GetVendorFunc(DataContext.Layers);
        }
    }
}
