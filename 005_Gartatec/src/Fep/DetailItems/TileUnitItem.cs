/*
 * Shows one tile unit of an ITilePattern, picked by Index, with a drawn preview and a product
 * label. A click opens the pattern product picker with the current tile and an optional ratio. The
 * result is resolved against ProductDatabase and stored with TilePatternTemplate.SetTile, which
 * adds Index to the shared AssignedIndexList and raises DidChangeAction. Index, AssignedIndexList
 * and ProductDatabase must be set before the item is shown or clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Dimensions;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Fep.App;
using Gartatec.Fep.Views;
using AppResource = Gartatec.ValvoLio.Resource;

namespace Gartatec.Fep.DetailItems
{
    public class TileUnitItem : DetailItem<ITilePattern, ITileUnit, ITileUnit>
    {
        /// <summary>
        /// Position in the pattern's TileUnits list; it must be valid before the getter runs.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Indices of units that already have a product, shared between items. It must be non-null
        /// when a pick result arrives, since Contains and Add are called on it.
        /// </summary>
        public List<int> AssignedIndexList { get; set; }

        public List<ITileProduct> TileProducts { get; set; }

        /// <summary>
        /// Passed to the picker and used to turn the returned data back into a product.
        /// </summary>
        public IProductDatabase ProductDatabase { get; set; }

        public TileUnitItem(IDetailItemHost<ITilePattern> host) : base(host)
        {
            // Identity converter, since the UI and model both hold the ITileUnit.
            Converter = new ValueConverter<ITileUnit>();
            Getter = (d) => d.TileUnits[Index];
        }

        public override View CreateView()
        {
            // The holder is stored in Tag so RefreshItem can reach the subviews without looking
            // them up again.
            var view = InflateView(AppResource.Layout.item_tile_unit);
            var holder = new TileUnitViewHolder(view);
            view.Tag = holder;
            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();

            if (View.Tag is TileUnitViewHolder holder)
            {
                var tileUnit = GetUIValue();
                holder.TileUnitView.TileUnit = tileUnit;
                // The label comes from the unit's product, and is empty when no product is set.
                holder.LabelTextView.Text = FormatProductLabel(tileUnit.Tile);
            }
        }

        private string FormatProductLabel(ITileProduct product)
        {
            // No product, or one with an empty FepID, gives an empty label.
            if (product == null || string.IsNullOrEmpty(product.FepID))
            {
                return string.Empty;
            }

            var fepID = product.FepID;
            var width = Measure.LengthToString(product.PreWidth);
            var height = Measure.LengthToString(product.PreLength);
            var surface = ProductHelper.GetProductUnitDescription(product);

            // Joined as id, width, "x", height and surface description, separated by spaces.
            return fepID + " " + width + " x " + height + " " + surface;
        }

        /// <summary>Gets the ratio.</summary>
        /// <returns>The ratio.</returns>
        private double? GetTileRatio()
        {
            var value = GetValue();
            var assignedIndex = AssignedIndexList;

            // No ratio when nothing is assigned yet or the only assigned unit is this one; for
            // example, Index 2 with list {2} returns null while {2, 5} returns 1.
            if (assignedIndex == null || assignedIndex.Count == 0 || (assignedIndex.Count == 1 && assignedIndex.Contains(Index)))
            {
                return null;
            }

            return 1;
        }

        public override void OnItemClicked(View view)
        {
            base.OnItemClicked(view);

            var tileUnit = GetValue();
            var ratio = GetTileRatio();
            // The current tile and ratio go to the picker.
            var intent = PickPatternProductActivity.CreateIntent(Context, ProductDatabase, tileUnit.Tile, ratio);
            StartActivityForResult(intent);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A result that is not an ITileProduct becomes null and is ignored.
            var product = PickProductActivity.GetProductFromData(ProductDatabase, data) as ITileProduct;

            // Only when SetTile accepts the product is the index recorded and a change reported.
            if (product != null && TilePatternTemplate.SetTile(DataContext, Index, product))
            {
                // Guards against duplicate entries when the same unit is picked again.
                if (!AssignedIndexList.Contains(Index))
                {
                    AssignedIndexList.Add(Index);
                }
                DidChangeAction?.Invoke(this, DataContext);
            }
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in View.Tag.
        /// </summary>
        private class TileUnitViewHolder : Java.Lang.Object
        {
            public View ItemView { get; private set; }

            public TileUnitView TileUnitView { get; private set; }

            public TextView LabelTextView { get; private set; }

            public TileUnitViewHolder(View itemView)
            {
                ItemView = itemView;
                TileUnitView = itemView.FindViewById<TileUnitView>(AppResource.Id.tile_unit_view);
                LabelTextView = itemView.FindViewById<TextView>(AppResource.Id.label_text_view);
            }
        }
    }
}
