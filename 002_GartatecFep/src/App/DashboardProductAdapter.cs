/*
 * Shows a project's products as one flat, scrolling list built from a tree: optional layer
 * headers, product rows under them, and shape rows under each product. Every row count and every
 * position lookup is worked out afresh from the IsFold flags on ProductLayerData and
 * ProductItemData, so nothing is cached between calls. When Layers is set it takes precedence over
 * Products, and that choice also selects the layer-based estimate shown on each product row.
 * Tapping a row flips its fold flag, reports only the rows that appear or disappear, and raises
 * FoldItem. Tapping a product's menu icon raises ProductMenuClicked so the hosting screen can show
 * actions for that product.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Measurement;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Gartatec.Fep.App
{
    public class DashboardProductAdapter : RecyclerView.Adapter
    {

        public List<ProductLayerData> Layers { get; set; }
        public List<ProductItemData> Products { get; set; }
        public ModelContext ModelContext { get; set; }

        public event EventHandler<DashboardEventArgs<ProductItemData>> ProductMenuClicked;
        public event EventHandler FoldItem;

        /// <summary>
        /// Passed to each product row so it reads quantities from that product's layer estimate
        /// instead of the estimate for the whole model.
        /// </summary>
        private bool IsEstimateByLayer => Layers is not null;

        public override int ItemCount => GetItemCount();

        #region " Count "

        /// <summary>
        /// Each top-level entry's Count already includes its visible descendants. For example, an
        /// unfolded layer holding one expanded product with two shapes and one folded product
        /// counts 1 + 3 + 1 = 5 rows.
        /// </summary>
        private int GetItemCount()
        {
            if (Layers is not null)
                return Layers.Sum(l => l.Count);
            if (Products is not null)
                return Products.Sum(p =>p.Count);
            return 0;
        }

        #endregion

        #region " Bind View Holder Override "

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The holder type was chosen by GetItemViewType for this same position, so exactly one
            // of the three checks below matches.
            object item = GetItem(position);

            if (item is ProductLayerData layer && holder is FoldSectionHolder sectionHolder)
                sectionHolder.SetData(layer.Layer.Name, layer.IsFold);

            if (item is ProductItemData product && holder is ProductHolder productHolder)
                productHolder.SetData(product, ModelContext, IsEstimateByLayer);

            if (item is ProductDetailData shape && holder is ShapeHolder shapeHolder)
                shapeHolder.SetData(shape);
        }

        #endregion

        #region " Create View Holder Override "

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Click handlers are attached once, when the holder is created. They read
            // BindingAdapterPosition at click time, so a recycled holder always acts on the row it
            // currently shows.
            RecyclerView.ViewHolder viewHolder = null;
            switch (viewType)
            {
                case (int)Type.Layer:
                    FoldSectionHolder sectionHolder = FoldSectionHolder.Create(parent);
                    sectionHolder.ItemView.Click += (s, e) => FoldLayer(sectionHolder);
                    viewHolder = sectionHolder;
                    break;
                case (int)Type.Product:
                    ProductHolder productHolder = ProductHolder.Create(parent);
                    productHolder.ItemView.Click += (s, e) => FoldProduct(productHolder);
                    productHolder.MenuIcon.Click += (s, e) => MenuClicked(productHolder);
                    viewHolder = productHolder;
                    break;
                case (int)Type.Shape:
                    ShapeHolder shapeHolder = ShapeHolder.Create(parent);
                    viewHolder = shapeHolder;
                    break;
            }
            return viewHolder;
        }

        #endregion

        #region " Item View Type Override "

        /// <summary>
        /// Any item that is neither a layer nor a product, including the null returned past the end
        /// of the data, is treated as a shape row.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            object item = GetItem(position);
            if (item is ProductLayerData)
            {
                return (int)Type.Layer;
            }
            else if (item is ProductItemData)
            {
                return (int)Type.Product;
            }
            else
            {
                return (int)Type.Shape;
            }
        }

        #endregion

        #region " Fold Or Popup Menu "

        /// <summary>
        /// Unlike FoldProduct, this does not check for NoPosition or for a null cast result.
        /// </summary>
        private void FoldLayer(FoldSectionHolder holder)
        {
            int position = holder.BindingAdapterPosition;
            ProductLayerData layerData = GetItem(position) as ProductLayerData;
            // The flag is flipped before notifying so that ItemCount already reports the new total
            // when the RecyclerView asks for it. The rows below the header are the product rows
            // plus any expanded shape rows. That total does not depend on the layer's own fold
            // state, so the same sum serves for both removal and insertion.
            layerData.IsFold = !layerData.IsFold;
            if (layerData.IsFold)
            {
                // An arrow rotation of 0 means folded and 90 means expanded. ProductHolder.SetData
                // binds the same angles, so a rebound row matches the animated state.
                holder.Arrow.Animate().Rotation(0).SetDuration(200).Start();
                NotifyItemRangeRemoved(position + 1, layerData.Items.Sum((r) => r.Count));
            }
            else
            {
                holder.Arrow.Animate().Rotation(90).SetDuration(200).Start();
                NotifyItemRangeInserted(position + 1, layerData.Items.Sum((r) => r.Count));
            }
            FoldItem?.Invoke(this, EventArgs.Empty);
        }

        private void FoldProduct(ProductHolder holder)
        {
            int position = holder.BindingAdapterPosition;
            // A click can arrive while the holder is detached or its row is being removed. In that
            // case there is no valid row to fold.
            if (position == RecyclerView.NoPosition)
                return;
            ProductItemData productData = GetItem(position) as ProductItemData;
            if (productData is null)
                return;
            productData.IsFold = !productData.IsFold;
            if (productData.IsFold)
            {
                holder.Arrow.Animate().Rotation(0).SetDuration(200).Start();
                // A product's child rows are exactly its shape entries, so their count is the
                // number of rows to remove or insert right below the product row.
                NotifyItemRangeRemoved(position + 1, productData.Children.Count);
            }
            else
            {
                holder.Arrow.Animate().Rotation(90).SetDuration(200).Start();
                NotifyItemRangeInserted(position + 1, productData.Children.Count);
            }
            FoldItem?.Invoke(this, EventArgs.Empty);
        }

        private void MenuClicked(ProductHolder holder)
        {
            int position = holder.BindingAdapterPosition;
            ProductItemData itemData = GetItem(position) as ProductItemData;
            if (itemData is not null)
            {
                // The menu icon is passed so the listener can anchor a popup to it. Position is
                // the adapter position at the time of the click.
                DashboardEventArgs<ProductItemData> eventArgs = new()
                {
                    Data = itemData,
                    View = holder.MenuIcon,
                    Position = position
                };
                ProductMenuClicked?.Invoke(this, eventArgs);
            }
        }

        #endregion

        #region " Specials "

        private object GetItem(int position)
        {
            if (Layers is not null)
                return GetItemFromLayers(position);
            return GetItemFromProducts(position);
        }

        /// <summary>
        /// Walks the layers while count holds the flat position where the current layer starts.
        /// Example: layer A has P1 expanded with two shapes, then P2 folded, so A.Count is 5. For
        /// position 3: 3 &lt; 5, and 3 is not 0, so count becomes 1. For P1, 3 &lt; 2 + 1 but count
        /// is not 3, so the result is Children[3 - 1 - 1], which is the second shape.
        /// </summary>
        private object GetItemFromLayers(int position)
        {
            int count = 0;
            foreach (ProductLayerData layer in Layers)
            {
                if (position < layer.Count + count)
                {
                    if (position == count)
                        return layer;

                    // Skips the layer header row, so count now points at the first product row of
                    // this layer.
                    count += 1;
                    foreach (ProductItemData item in layer.Items)
                    {
                        if (position < item.Count + count)
                        {
                            if (count == position)
                                return item;
                            else
                                return item.Children[position - count - 1];
                        }
                        else
                        {
                            count += item.Count;
                        }
                    }
                }
                count += layer.Count;
            }
            return null;
        }

        /// <summary>
        /// Same walk as GetItemFromLayers without the header level. Products [P1 folded, P2
        /// expanded with 2 shapes] give rows 0 = P1, 1 = P2, 2 = shape 0, 3 = shape 1. For position
        /// 3, count reaches 1 at P2 and the result is Children[3 - 1 - 1].
        /// </summary>
        private object GetItemFromProducts(int position)
        {
            int count = 0;
            foreach (ProductItemData product in Products)
            {
                if (position < product.Count + count)
                {
                    if (position == count)
                        return product;
                    return product.Children[position - count - 1];
                }
                else
                {
                    count += product.Count;
                }
            }
            return null;
        }

        /// <summary>
        /// The integer values of these members are the view types returned by GetItemViewType and
        /// switched on in OnCreateViewHolder.
        /// </summary>
        private enum Type
        {
            Layer,
            Product,
            Shape
        }

        #endregion

        #region " Product Holder "

        private class ProductHolder : RecyclerView.ViewHolder
        {

            public ImageView Arrow { private set; get; }

            public ImageView MenuIcon { private set; get; }

            public ImageView ProductIcon { private set; get; }

            public TextView ProductName { private set; get; }

            public TextView Qty { private set; get; }

            public TextView Detail { private set; get; }

            public static ProductHolder Create(ViewGroup parent)
            {
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dashboard_product_item, parent, false);
                return new ProductHolder(view);
            }

            public ProductHolder(View itemView) : base(itemView)
            {
                Arrow = itemView.FindViewById<ImageView>(Resource.Id.info);
                MenuIcon = itemView.FindViewById<ImageView>(Resource.Id.btn_more);
                ProductIcon = itemView.FindViewById<ImageView>(Resource.Id.product_icon);
                ProductName = itemView.FindViewById<TextView>(Resource.Id.name);
                Qty = itemView.FindViewById<TextView>(Resource.Id.qty);
                Detail = itemView.FindViewById<TextView>(Resource.Id.subtitle);
            }

            /// <summary>
            /// The text color of Qty is set in both branches below. A recycled holder may still
            /// carry the red "no longer exists" color from an earlier row.
            /// </summary>
            public void SetData(ProductItemData data, ModelContext model, bool byLayer)
            {
                IProduct product = data.Product;
                Arrow.Rotation = data.IsFold ? 0 : 90;
                ProductName.Text = GetProductName(product);
                Color color = product.DisplayColor.ToColor();
                ProductIcon.SetBackgroundColor(color);
                ImageLoader.LoadImage(ProductIcon.Context, product.GetTexturePath(), ProductIcon);
                string sizeInfo = GetProductSizeInfo(product);
                if (!string.IsNullOrEmpty(sizeInfo))
                    Detail.Text = $"{sizeInfo}, {GetDetailInfo(product)}";
                else
                    Detail.Text = GetDetailInfo(product);
                // Tile patterns show no quantity, so the estimate lookup is skipped for them.
                if (product is ITilePattern)
                {
                    Qty.Text = string.Empty;
                    return;
                }

                string info = GetEstimateInfo(data, model, byLayer);
                if (string.IsNullOrEmpty(info))
                {
                    Qty.Text = Qty.Context.GetString(Resource.String.no_longer_exists);
                    Qty.SetTextColor(Color.Red);
                }
                else
                {
                    Qty.Text = info;
                    Qty.SetTextColor(Color.Black);
                }
            }

            private string GetEstimateInfo(ProductItemData data, ModelContext modelContext, bool byLayer)
            {
                // Layer mode requires data.Parent to be set. Otherwise the estimate area covers
                // the whole model.
                IEstimateArea area = byLayer ? ModelHelper.GetLayerEstimateArea(modelContext.FepModel, data.Parent.Layer as IFepLayer) : modelContext.GetEstimateArea();
                IEstimateResult result = area.GetEstimateResult(data.Product);
                if (result is not null)
                    return $"Qty: {result.UsageString} {result.WasteRatioString}";
                return string.Empty;
            }

            private string GetProductName(IProduct product)
            {
                // A product with addons gets the addon count after its ID. For example, two addons
                // turn the ID into "ID  (*2)".
                string name = product.FepID;
                if (product.Addons.Count > 0)
                    return $"{name}  (*{product.Addons.Count})";
                else
                    return name;
            }

            /// <summary>
            /// The type checks are tried in order and the first match wins. Only trim products
            /// reach the cast to ILinearProduct. Any other type gets an empty string, and SetData
            /// then shows only the price details.
            /// </summary>
            private string GetProductSizeInfo(IProduct product)
            {
                string result;
                if (product is IRollProduct rollProduct)
                {
                    // The repeat sizes are shown only when both the horizontal and vertical
                    // repeats are nonzero. Otherwise only the width is shown.
                    if (rollProduct.HoriRepeat != 0 && rollProduct.VertRepeat != 0)
                        result = $"{Measure.LengthToString(rollProduct.PreWidth)} {Measure.LengthToString(rollProduct.PreHoriRepeat)}×{Measure.LengthToString(rollProduct.PreVertRepeat)}";
                    else
                        result = Measure.LengthToString(rollProduct.PreWidth);
                    return result;
                }
                else if (product is IPlankProduct plankProduct)
                {
                    return Measure.LengthToString(plankProduct.PreWidth);
                }
                else if (product is ITileProduct tileProduct)
                {
                    return $"{Measure.LengthToString(tileProduct.PreWidth)}×{Measure.LengthToString(tileProduct.PreLength)}";
                }
                else if (product is IMultiProduct multipurpose)
                {
                    return multipurpose.BaseProduct.FepID;
                }
                else if (product.ProdTypeExt.ProdType == ProductType.Trim)
                {
                    return Measure.LengthToString((product as ILinearProduct).PreWidth);
                }
                return string.Empty;
            }

            private string GetDetailInfo(IProduct product)
            {
                // A product sold by the box shows the box price. "C" formats the price as currency
                // in the current culture.
                string price = (product.SellByBox ? product.BoxSalesPrice : product.SalesPrice).ToString("C");
                string units = product.GetProductUnitDescription();
                IMultiProduct multipurpose = product as IMultiProduct;
                // A multi product takes its price and unit text from its base product, not from
                // itself.
                if (multipurpose is not null)
                {
                    IProduct baseProduct = multipurpose.BaseProduct;
                    price = (baseProduct.SellByBox ? baseProduct.BoxSalesPrice : baseProduct.SalesPrice).ToString("C");
                    units = baseProduct.GetProductUnitDescription();
                }

                // Roll products and products with no waste addon omit the waste part. "P"
                // multiplies by 100, so a WasteAddon of 0.1 is shown as about 10 % in the current
                // culture's format.
                if (product is IRollProduct || product.WasteAddon == 0)
                {
                    return string.Format("{0}, {1}", price, units);
                }
                else
                {
                    return string.Format("{0}, {1}, waste {2}", price, units, product.WasteAddon.ToString("P"));
                }
            }

        }
        #endregion

        #region " Shape Holder "

        private class ShapeHolder : RecyclerView.ViewHolder
        {
            public TextView ShapeName { private set; get; }

            public TextView ShapeDetail { private set; get; }

            public static ShapeHolder Create(ViewGroup parent)
            {
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dashboard_shape_item, parent, false);
                return new ShapeHolder(view);
            }

            public ShapeHolder(View itemView) : base(itemView)
            {
                ShapeName = itemView.FindViewById<TextView>(Resource.Id.shape_name);
                ShapeDetail = itemView.FindViewById<TextView>(Resource.Id.shape_detail);
            }

            public void SetData(ProductDetailData data)
            {
                Context context = ShapeName.Context;
                ILabelShape shape = data.Shape;
                int duplication = shape.GetDuplication();
                ILayer layer = shape.GetParentShape<ILayer>();
                // The shape's own duplication is multiplied by the duplication of its enclosing
                // layer. For example, 2 × 3 gives a label suffix of "(x6)". A total of 1 or less
                // shows the plain label.
                int duplicationCount = duplication * layer.Duplication;
                string name = duplicationCount > 1 ? $"{shape.GetShapeLabel(context)}(x{duplicationCount})" : shape.GetShapeLabel(context);
                string detail = shape.GetLabelShapeDescription();
                ShapeName.Text = name;
                ShapeDetail.Text = detail;
            }

        }

        #endregion

    }

    public class ProductLayerData
    {
        public ILayer Layer { get; set; }
        public IList<ProductItemData> Items { get; set; }
        public bool IsFold { get; set; } = false;
        /// <summary>
        /// One header row, plus the rows of every product when the layer is not folded. A layer
        /// starts unfolded.
        /// </summary>
        public int Count => GetCount();

        private int GetCount()
        {
            int count = 1;
            if (IsFold)
                return count;
            count += Items == null ? 0 : Items.Sum(item => item.Count);
            return count;
        }
    }

    public class ProductItemData
    {
        public ProductLayerData Parent { get; set; }
        public IProduct Product { get; set; }
        public IList<ProductDetailData> Children { get; set; }
        public bool IsFold { get; set; } = true;
        /// <summary>
        /// One product row, plus one row per shape when the product is not folded. A product starts
        /// folded, so a new list shows only product rows.
        /// </summary>
        public int Count => GetCount();
        public ProductItemData(IProduct product, IEnumerable<ILabelShape> children)
        {
            Product = product;
            Children = children.Select(l => new ProductDetailData(l)).ToList();
        }

        private int GetCount()
        {
            int count = 1;
            if (IsFold)
                return count;
            count += Children == null ? 0 : Children.Count;
            return count;
        }
    }

    public class ProductDetailData
    {
        public ILabelShape Shape { get; set; }

        public ProductDetailData(ILabelShape shape)
        {
            Shape = shape;
        }
    }

}
