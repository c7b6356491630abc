/*
 * Shows tile patterns as expandable rows in one flat RecyclerView list. Expanding a pattern row
 * inserts, right below it, one row per tile product plus one for the grout product when there is
 * one; collapsing removes them again. Pattern and product rows share the same PatternItem list.
 * The view type is chosen per position by whether the item's product is an ITilePattern.
 * PatternItem carries the expanded flag that both the click handler and the binding code read, so
 * a recycled pattern row shows the right arrow angle.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Graphics;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using System.Collections.Generic;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
    public class ByPatternAssignmentRecyclerViewAdapter : RecyclerViewAdapter<PatternItem>
    {
        /// <summary>
        /// View type for rows whose product is an ITilePattern; TYPE_TILE_PRODUCT covers every
        /// other row.
        /// </summary>
        const int TYPE_TILE_PATTERN = 0;
        const int TYPE_TILE_PRODUCT = 1;

        /// <summary>
        /// Holder for a pattern row. Its menu icon forwards clicks to the callback with the
        /// holder's current adapter position.
        /// </summary>
        class TilePatternViewHolder : BaseViewHolder
        {
            public ImageView ArrowImageView { get; private set; }
            public ImageView PatternImageView { get; private set; }
            public TextView TitleTextView { get; private set; }
            public TextView GroutWidthTextView { get; private set; }
            public ImageView MenuImageView { get; private set; }

            private static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.tile_pattern_item);
            }

            public TilePatternViewHolder(ViewGroup parent, IItemViewActionCallback callback)
                : base(CreateView(parent), callback)
            {
                ArrowImageView = ItemView.FindViewById<ImageView>(Resource.Id.ivArrow);
                PatternImageView = ItemView.FindViewById<ImageView>(Resource.Id.ivTilePatternPhoto);
                TitleTextView = ItemView.FindViewById<TextView>(Resource.Id.tvTitle);
                GroutWidthTextView = ItemView.FindViewById<TextView>(Resource.Id.tvGroutWidth);
                MenuImageView = ItemView.FindViewById<ImageView>(Resource.Id.ivMenu);

                MenuImageView.Click += (s, e) =>
                {
                    // RecyclerView can report NoPosition for a holder whose row is being removed,
                    // so the position is checked before reaching the callback.
                    if (IsPositionValid(AdapterPosition))
                    {
                        callback?.OnMenuClick(this, s as View, AdapterPosition);
                    }
                };
            }
        }

        /// <summary>
        /// Holder for a tile or grout product row shown under an expanded pattern; it has no menu
        /// icon.
        /// </summary>
        class TileProductViewHolder : BaseViewHolder
        {
            public ImageView IconImageView { get; private set; }
            public TextView TitleTextView { get; private set; }
            public TextView DetailTextView { get; private set; }

            private static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.tile_product_item);
            }

            public TileProductViewHolder(ViewGroup parent, IItemViewActionCallback callback)
                : base(CreateView(parent), callback)
            {
                IconImageView = ItemView.FindViewById<ImageView>(Resource.Id.ivIcon);
                TitleTextView = ItemView.FindViewById<TextView>(Resource.Id.tvTitle);
                DetailTextView = ItemView.FindViewById<TextView>(Resource.Id.tvDetail);
            }
        }

        /// <summary>
        /// Read from AppContext.Default on each access rather than kept in the adapter.
        /// </summary>
        PatternThumbnailLoader PatternThumbnailLoader
        {
            get { return AppContext.Default.PatternThumbnailLoader; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Dispatches on the same view type that OnCreateViewHolder used, so each holder is
            // cast to the class built for it.
            switch (GetItemViewType(position))
            {
                case TYPE_TILE_PATTERN:
                    ShowTilePatternInfo(holder as TilePatternViewHolder, GetItem(position));
                    break;

                case TYPE_TILE_PRODUCT:
                    ShowTileProductInfo(holder as TileProductViewHolder, GetItem(position));
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            BaseViewHolder viewHolder = null;
            // Any view type other than TYPE_TILE_PATTERN gets a product holder.
            if (viewType == TYPE_TILE_PATTERN)
            {
                viewHolder = new TilePatternViewHolder(parent, this);
            }
            else
            {
                viewHolder = new TileProductViewHolder(parent, this);
            }

            return viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            // A null item counts as a product row, because IsTilePatternItem returns false for it.
            return IsTilePatternItem(position) ? TYPE_TILE_PATTERN : TYPE_TILE_PRODUCT;
        }

        public override void OnItemClick(BaseViewHolder viewHolder, View view, int position)
        {
            base.OnItemClick(viewHolder, view, position);

            var item = GetItem(position);
            if (item == null)
                return;

            // Only pattern rows expand or collapse; clicks on product rows get only the base
            // handling.
            if (item.Product is ITilePattern tilePattern)
            {
                // Child rows start right after the pattern. For example, a pattern at position 3
                // with two tile products and a grout product gives count 3. Expanding then inserts
                // rows 4, 5 and 6, and collapsing removes those same three.
                int startIndex = position + 1;
                int count = tilePattern.TileProducts.Count;
                // The grout product adds one row when present, matching the extra item added on
                // expand.
                if (tilePattern.GroutProduct != null)
                {
                    count++;
                }

                var holder = viewHolder as TilePatternViewHolder;
                if (item.IsExpand)
                {
                    // Relies on the children still sitting directly after the pattern, with count
                    // derived the same way as the inserted list.
                    RemoveRange(startIndex, count);
                }
                else
                {
                    var products = new List<PatternItem>();
                    foreach (var product in tilePattern.TileProducts)
                    {
                        products.Add(new PatternItem(product));
                    }
                    if (tilePattern.GroutProduct != null)
                    {
                        products.Add(new PatternItem(tilePattern.GroutProduct));
                    }
                    InsertRange(startIndex, products);
                }

                // Flipped after the list changes, so it reads true after an expand and false after
                // a collapse.
                item.IsExpand = !item.IsExpand;

                int rotation = item.IsExpand ? 90 : 0;
                // The clicked holder animates its arrow over 200 ms; ShowTilePatternInfo sets the
                // same 90 or 0 degree angle directly on rebind.
                holder.ArrowImageView.Animate().Rotation(rotation).SetDuration(200).Start();
            }
        }

        void ShowTilePatternInfo(TilePatternViewHolder holder, PatternItem item)
        {
            var pattern = item.Product as ITilePattern;
            holder.TitleTextView.Text = pattern.FepID;
            // Shows the pattern's SizeDesc followed by the grout-width label text.
            holder.GroutWidthTextView.Text = pattern.SizeDesc + " " + holder.ItemView.Context.GetString(Resource.String.grout_width);
            holder.ArrowImageView.Rotation = item.IsExpand ? 90 : 0;
            // A thumbnail returned by GetImage is shown at once. Otherwise the placeholder is set
            // and StartLoadImage is called for the pattern.
            var bmp = PatternThumbnailLoader.GetImage(pattern);
            if (bmp == null)
            {
                holder.PatternImageView.SetImageResource(Resource.Drawable.thumbnail_placeholder);
                PatternThumbnailLoader.StartLoadImage(pattern);
            }
            else
            {
                holder.PatternImageView.SetImageBitmap(bmp);
            }
        }

        void ShowTileProductInfo(TileProductViewHolder holder, PatternItem item)
        {
            var p = item.Product;
            // A product row shows its title and detail text. Its icon view gets the display colour
            // as background, and the texture image is loaded into that same view.
            holder.TitleTextView.Text = ProductHelper.GetProductTitle(p);
            var context = holder.ItemView.Context;
            holder.DetailTextView.Text = p.GetDetailText(context, null);
            var color = p.DisplayColor.ToColor();
            holder.IconImageView.SetBackgroundColor(color);
            Utilities.ImageLoader.LoadImage(context, ProductHelper.GetTexturePath(p), holder.IconImageView);
        }

        public bool IsTilePatternItem(int position)
        {
            // Returns false for a null item. Both GetItemViewType and PadByPatternFragment's drag
            // rule go through this check.
            var item = GetItem(position);
            if (item == null)
                return false;

            return item.Product is ITilePattern;
        }
    }

    /// <summary>
    /// One row of the adapter list, wrapping either a tile pattern or one of its tile or grout
    /// products.
    /// </summary>
    public class PatternItem
    {
        /// <summary>
        /// Used only for pattern rows; true while their child rows are inserted below them.
        /// </summary>
        public bool IsExpand { get; set; }
        public IProduct Product { get; private set; }

        public PatternItem(IProduct product)
        {
            Product = product;
        }
    }
}
