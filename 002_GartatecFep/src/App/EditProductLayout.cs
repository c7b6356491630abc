/*
 * Builds the Android edit form for one product as three sections of detail items bound to
 * DataContext, an IProduct, and keeps the items that are shown in step with the product's type,
 * unit and sell-by-box setting. InitDetailSections builds every item first and keeps the ones it
 * must later hide or retitle in fields. Only then does it run the visibility refreshes, so those
 * refreshes depend on the sections already existing. Edits come back through item setters and
 * change actions: a new unit, a sell-by-box toggle or a new box name re-runs the matching refresh
 * or retitle. Choosing another product type replaces DataContext with a new product and refreshes
 * every dependent item. Taps on the grout chart item are passed to the host through
 * GroutChartClicked.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Gartatec.Droid;
using Gartatec.Droid.Converters;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Validators;
using Gartatec.Droid.Views;
using Gartatec.Fep.App.Products;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.Fep.Validators;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
    public class EditProductLayout : BaseEditProductLayout
    {
        /// <summary>
        /// Kept as a field because ChangeProductType replaces its Data list with the units allowed
        /// for the newly created product.
        /// </summary>
        private ListItem<IProduct, ProductUnit> _unitItem;
        private BaseDetailItem _wasteItem;
        /// <summary>
        /// Shown only for tile, vinyl tile and carpet tile products;
        /// RefreshCalcMethodItemVisibility toggles it.
        /// </summary>
        private BaseDetailItem _calcMethodItem;
        private BaseDetailItem[] _sellByPriceItems;
        /// <summary>
        /// The six items hidden together when SellByBox is off. The switch itself is not in this
        /// array, so the user can always turn selling by box back on.
        /// </summary>
        private BaseDetailItem[] _sellByItems;
        private BaseDetailItem _sellBySwitchItem;
        private BaseDetailItem _qtyPerBoxItem;
        private BaseDetailItem _boxSalesPriceItem;
        private BaseDetailItem _boxCostPriceItem;
        private BaseDetailItem _groutCoverageItem;
        private BaseDetailItem _sellByComboItem;

        /// <summary>
        /// The size, repeat and drop items are kept as fields so that RefreshEstimateItems can show
        /// or hide them for each estimate type.
        /// </summary>
        private BaseDetailItem _volumeBoxItem;
        private BaseDetailItem _widthItem;
        private BaseDetailItem _lengthItem;
        private BaseDetailItem _maxLengthItem;
        private BaseDetailItem _minLengthItem;
        private BaseDetailItem _horizontalRepeatItem;
        private BaseDetailItem _horizontalDropItem;
        private BaseDetailItem _verticalRepeatItem;
        private BaseDetailItem _verticalDropItem;

        public bool IsAssigned { get; set; }
        public double GroutWidth { get; set; }
        /// <summary>
        /// Raised with DataContext cast to IVolumeProduct, so handlers receive null when the
        /// current product is not a volume product.
        /// </summary>
        public event EventHandler<IVolumeProduct> GroutChartClicked;

        /// <summary>
        /// Must be set before the sections are built, because AppendDescriptiveItem reads
        /// CurrentProductDatabase.Products from it.
        /// </summary>
        public ProductDatabaseManager ProductDatabaseManager { get; set; }

        public EditProductLayout (Context context) :base (context) {}

        /// <summary>
        /// Order matters here: the three refresh calls write to item fields that are only assigned
        /// while the sections are created, so calling them first would dereference null fields.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();
            sections.Add(CreateFirstSection());
            sections.Add(CreateSecondSection());
            sections.Add(CreateThirdSection());

            RefreshSellByItemVisibility(DataContext);
            RefreshCalcMethodItemVisibility(DataContext);
            RefreshEstimateItems(DataContext);

            return sections;
        }

        /// <summary>
        /// The first section holds identity, size, repeat/drop, add-on and price, and sell-by-box
        /// items, in that display order.
        /// </summary>
        private DetailSection CreateFirstSection()
        {
            var section = new DetailSection(this);
            AppendDescriptiveItem (section);
            AppendSizeItem (section);
            AppendRepeatDropItem (section);
            AppendAddOnAndPriceItem(section);
            AppendSellByItem (section);

            return section;
        }
        private void AppendDescriptiveItem (DetailSection section)
        {
            var fepIdItem = new EditTextItem<IProduct> (this) {
                Title = GetString (Resource.String.product_relative),
                BoldTitle = true,
                Property = "FepID",
            };

            // Two validators run on the ID field. ProductNotExistValidator is given the FepID as
            // it is now, so the product's own current ID is known when its entered ID is checked
            // against the product list.
            fepIdItem.AddValidator(new ProductNameValidator(Context));
            fepIdItem.AddValidator(new ProductNotExistValidator(Context)
            {
                ProductId = DataContext.FepID,
                Products = ProductDatabaseManager.CurrentProductDatabase.Products
            });
            section.AddItem (fepIdItem);

            var typeItem = CreateTypeItem ();
            section.AddItem (typeItem);

            var tradeTypeItem = new ListItem<IProduct, TradeType> (this) {
                Title = GetString (Resource.String.product_trade),
                Property = "Trade",
                Data = CommonUtil.EnumToList<TradeType>()
            };
            section.AddItem (tradeTypeItem);

            // Uses an explicit getter and setter so that changing the unit also re-runs
            // RefreshSellByItemVisibility, since the volume-per-box title and value depend on the
            // unit.
            this._unitItem = new ListItem<IProduct, ProductUnit> (this) {
                Title = GetString (Resource.String.product_unit),
                Getter = d => d.Unit,
                Setter = (d, s) =>
                {
                    d.Unit = s;
                    RefreshSellByItemVisibility(d);
                },
                Data = ProductHelper.GetPossibleUnit(DataContext),
                Formatter = ProductUtils.UnitToString
            };
            section.AddItem(this._unitItem);

            this._calcMethodItem = new ListItem<IProduct, TileCalcMethod> (this) {
                Title = GetString(Resource.String.product_calc_method),
                Property = "CalcMethod",
                Data = Enum.GetValues(typeof(TileCalcMethod)).Cast<TileCalcMethod>().ToList(),
                Formatter = o => ProductUtils.GetCalMethodLabel(Context, o),
            };
            section.AddItem(this._calcMethodItem);
        }
        private BaseDetailItem CreateTypeItem ()
        {
            // When the type can be changed, tile pattern (combo), none, grout and paint types are
            // left out of the choices. Otherwise the type is shown as a read-only label.
            if (CanChangeProductType)
            {
                var prodTypeList = Gartatec.Production.ProductDatabase.SystemTypeExts
                    .Where(p => p.ProdType != ProductType.TilePattern 
                    && p.ProdType != ProductType.None 
                    && p.ProdType != ProductType.Grout
                    && p.ProdType != ProductType.Paint
                    ).ToList();
                // The setter ignores its target and calls ChangeProductType, which swaps the whole
                // DataContext for a new product instead of setting a property on the current one.
                return new ListItem<IProduct, ProductTypeExt> (this) {
                    Title = GetString (Resource.String.product_type),
                    Setter = (t, v) => ChangeProductType (v),
                    Data = prodTypeList,
                    Formatter = (t) => ProductUtils.GetProductTypeLabel(Context, t.ProdType),
                    Getter = p => p.ProdTypeExt
                };
            }
            else {
                // When the type cannot be changed, the same label formatting is used but the value
                // is read-only.
                return new LabelItem<IProduct, ProductTypeExt, ProductTypeExt> (this) {
                    Title = GetString (Resource.String.product_type),
                    Converter = new ValueConverter<ProductTypeExt>(),
                    Formatter = (t) => ProductUtils.GetProductTypeLabel(Context, t.ProdType),
                    Getter = p => p.ProdTypeExt
                };
            }
        }

        /// <summary>
        /// Each length item gets a PrecisionLengthValidator. The width title depends on whether the
        /// product is a roll product, and RefreshEstimateItems later hides or retitles these items
        /// per estimate type.
        /// </summary>
        private void AppendSizeItem(DetailSection section)
        {
            this._widthItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetWidthName(),
                Property = "PreWidth",
            };
            this._widthItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(this._widthItem);

            this._lengthItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetString (Resource.String.product_length),
                Property = "PreLength",
            };
            this._lengthItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(this._lengthItem);

            this._maxLengthItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetString (Resource.String.product_max_length),
                Property = "PreMaxLength",
            };
            this._maxLengthItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(this._maxLengthItem);

            this._minLengthItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetString (Resource.String.product_min_length),
                Property = "PreMinLength",
            };
            this._minLengthItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(this._minLengthItem);
        }
        /// <summary>
        /// The horizontal and vertical repeat and drop items are made visible only by
        /// ShowSheetEstimateItems; every other estimate type hides them.
        /// </summary>
        private void AppendRepeatDropItem(DetailSection section)
        {
            _horizontalRepeatItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetString (Resource.String.product_horizontal_repeat),
                Property = "PreHoriRepeat",
            };
            _horizontalRepeatItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(_horizontalRepeatItem);

            _horizontalDropItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetString (Resource.String.product_horizontal_drop),
                Property = "PreHoriDrop",
            };
            _horizontalDropItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(_horizontalDropItem);

            _verticalRepeatItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetString (Resource.String.product_vertical_repeat),
                Property = "PreVertRepeat",
            };
            _verticalRepeatItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(_verticalRepeatItem);

            _verticalDropItem = new PrecisionLengthItem<IProduct>(this) {
                Title = GetString (Resource.String.product_vertical_drop),
                Property = "PreVertDrop",
            };
            _verticalDropItem.AddValidator(new PrecisionLengthValidator(this.Context));
            section.AddItem(_verticalDropItem);
        }
        private void AppendAddOnAndPriceItem(DetailSection section)
        {
            // Shows the add-on count; for example, 3 add-ons display as "3" followed by the
            // action_number string. The action opens ProductAddonsActivity for the current
            // DataContext.
            var item = new ActionItem<IProduct, int>(this)
            {
                Title = GetString(Resource.String.product_addon),
                Getter = p => p.Addons.Count,
                Formatter = (v) => string.Format("{0} {1}", v, GetString(Resource.String.action_number)),
                Action = (i) =>
                {
                    var intent = ProductAddonsActivity.CreateIntent(this.Context, DataContext);
                    i.StartActivityForResult(intent);
                },
                OnActivityResultAction = (detailItem, requestCode, resultCode, data) =>
                {
                    // Only an Ok result refreshes the item, which re-reads Addons.Count; a
                    // cancelled result leaves the shown count as it was.
                    if ((int)Result.Ok == resultCode)
                    {
                        detailItem.RefreshItem();
                    }
                }
            };
            section.AddItem(item);

            var salesPriceItem = new PrecisionDoubleItem<IProduct>(this) {
                Title = GetString (Resource.String.product_sales_price),
                Property = "PreSalesPrice",
            };
            section.AddItem(salesPriceItem);

            var costPriceItem = new PrecisionDoubleItem<IProduct>(this) {
                Title = GetString (Resource.String.product_cost_price),
                Property = "PreCostPrice",
            };
            section.AddItem(costPriceItem);
        }
        private void AppendSellByItem(DetailSection section)
        {
            // The box name is read once here for the item titles; later name changes reach the
            // titles through UpdateSellByItems.
            var boxName = DataContext.BoxName;

            // This validator object is shared with the switch's change action, which points it at
            // the product passed in so the quantity check uses that product.
            var qtyPreBoxValidator = new QtyPerBoxValidator(this.Context) { Product = this.DataContext };

            this._sellBySwitchItem = new SwitchItem<IProduct> (this) {
                Title = GetString (Resource.String.product_sell_by) +" "+ boxName,
                Property = "SellByBox",
                DidChangeAction = (i, p)=>
                {
                    qtyPreBoxValidator.Product = p;
                    RefreshSellByItemVisibility(p);
                }
            };

            _qtyPerBoxItem = new PrecisionDoubleItem<IProduct>(this) {
                Title = GetString(Resource.String.product_qty_per_box) +" "+ boxName ,
                Property = "PreBoxUnitAmount",
            };
            _qtyPerBoxItem.AddValidator(qtyPreBoxValidator);

            _boxSalesPriceItem = new PrecisionDoubleItem<IProduct>(this) {
                Title = boxName +" "+ GetString(Resource.String.product_sales_price),
                Property = "PreBoxSalesPrice",
            };

            _boxCostPriceItem = new PrecisionDoubleItem<IProduct>(this) {
                Title = boxName +" "+ GetString(Resource.String.product_cost_price),
                Property = "PreBoxCostPrice",
            };

            _groutCoverageItem = new ActionItem<IProduct, string>(this) {
                Title = GetString(Resource.String.product_grout_coverage_chart_title),
                Action = (s) => 
                {
                    // The host does the actual chart work; with no subscriber a tap does nothing.
                    if (GroutChartClicked != null)
                    {
                        GroutChartClicked(this, this.DataContext as IVolumeProduct);
                    }
                },
            };

            // Shows the average volume per box over all grout coverage items, converted to the
            // product's unit. It shows 0.000 when the product is not a volume product or has no
            // coverage items.
            _volumeBoxItem = new LabelItem<IProduct>(this) {
                Title = GetVolumeBoxTitle(),
                Getter = a => {
                    double value = 0.0;
                    var product = this.DataContext as IVolumeProduct;
                    if (product != null && product.GroutCoverageItems.Count > 0)
                    {
                        // VolumePerBox is divided by this factor to get the volume shown in the
                        // product's unit. The default is 1000^3; Liter uses 1000^2 and USGal uses
                        // 3.78541 * 1000^2. For example, with the default factor, a VolumePerBox
                        // of 2,500,000,000 shows as 2.500.
                        var trans = 1000.0 * 1000.0 * 1000.0;
                        if (this.DataContext.Unit == ProductUnit.Liter)
                        {
                            trans = 1000.0 * 1000.0;
                        }
                        else if (this.DataContext.Unit == ProductUnit.USGal)
                        {
                            trans = 3.78541 * 1000.0 *1000.0;
                        }
                        // Sums the volumes, then divides by the factor and by the item count. For
                        // example, volumes 2,000,000,000 and 3,000,000,000 with the default factor
                        // give 5,000,000,000 / 1e9 / 2 = 2.5.
                        value = product.GroutCoverageItems.Sum(i => i.VolumePerBox.Value) /trans /product.GroutCoverageItems.Count;
                    }
                    return string.Format("{0:F3}", value);
                },
            };

            // Box name choices come from a string array resource. The setter stores the chosen
            // name as BoxName and retitles the dependent items.
            var sellByArray = Resources.GetStringArray(Resource.Array.product_charge_sell_by);
            _sellByComboItem = new ComboItem<IProduct>(this){
                Title = GetString (Resource.String.product_sell_by),
                Data = sellByArray.ToList(),
                Getter = p => p.BoxName,
                Setter = (p, v) => { p.BoxName = v;
                UpdateSellByItems(v);
                }
            };
            // The switch, quantity, volume, grout chart and box price items are registered as
            // affected by the box name combo, because their titles or content include the box
            // name.
            _sellByComboItem.AffectedItems.Add(_sellBySwitchItem);
            _sellByComboItem.AffectedItems.Add(_qtyPerBoxItem);
            _sellByComboItem.AffectedItems.Add(_volumeBoxItem);
            _sellByComboItem.AffectedItems.Add(_groutCoverageItem);
            _sellByComboItem.AffectedItems.Add(_boxSalesPriceItem);
            _sellByComboItem.AffectedItems.Add(_boxCostPriceItem);
            // A box name is required, since it appears in several titles.
            _sellByComboItem.AddValidator(new RequiredValidator(this.Context));

            _sellByPriceItems = new [] {
                _boxSalesPriceItem, _boxCostPriceItem
            };

            _sellByItems = new [] {
                _sellByComboItem, _qtyPerBoxItem, _volumeBoxItem, _groutCoverageItem, _boxSalesPriceItem, _boxCostPriceItem
            };

            // Items are added in display order. The switch comes first and stays visible so the
            // other six can be revealed.
            section.AddItem(this._sellBySwitchItem);
            section.AddItem(_sellByComboItem);
            section.AddItem(_qtyPerBoxItem);
            section.AddItem(_volumeBoxItem);
            section.AddItem(_groutCoverageItem);
            section.AddItem(_boxSalesPriceItem);
            section.AddItem(_boxCostPriceItem);
        }

        /// <summary>
        /// Builds the volume label title as the unit's text, a slash, then the current box name;
        /// both are read from DataContext when called.
        /// </summary>
        private string GetVolumeBoxTitle()
        {
            return ProductHelper.UnitToString(this.DataContext.Unit) + "/" + this.DataContext.BoxName;
        }

        /// <summary>
        /// The second section holds the taxable, colour, waste, texture and description items.
        /// </summary>
        private DetailSection CreateSecondSection ()
        {
            var section = new DetailSection(this);
            var taxableItem = new SwitchItem<IProduct>(this) {
                Title = GetString(Resource.String.product_taxable),
                Property = "IsTaxable",
            };
            section.AddItem(taxableItem);

            var color_item = new ColorItem<IProduct, UInt32>(this, PickColorLauncher) {
                Title = GetString (Resource.String.product_color),
                Property = "DisplayColor",
                Converter = UintColorConverter.Instance
            };
            section.AddItem(color_item);

            // Reads WasteAddon but writes PreWasteAddon. Input goes through the percent converter
            // and is shown with the "P" format, so a value of 0.1 displays as about 10 %. It is
            // hidden for roll products.
            this._wasteItem = new EditTextItem<IProduct, Gartatec.Measurement.PrecisionDouble>(this) {
                Title = GetString( Resource.String.product_waste_addon),
                Getter = p => new PrecisionDouble (p.WasteAddon),
                Setter = (p, v) => p.PreWasteAddon = v,
                Converter = PrecisionDoublePercentConverter.Instance,
                Formatter = p => p.Value.ToString ("P"),
                InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal,
            };
            section.AddItem(this._wasteItem);

            // The texture setter needs the Context because SetTexture receives it along with the
            // chosen path.
            var texture_item = new ClearableImageItem<IProduct>(this) {
                Title = GetString(Resource.String.product_texture),
                Getter = p => p.GetTexturePath(),
                Setter = (p, v) => p.SetTexture(this.Context, v)
            };
            section.AddItem(texture_item);

            var descItem = new EditTextItem<IProduct> (this) {
                Title = GetString (Resource.String.product_description),
                Property = "FepDesc"
            };
            section.AddItem(descItem);
            return section;
        }
        /// <summary>
        /// The third section holds plain text fields for vendor, vendor SKU and manufacturer, each
        /// bound by property name.
        /// </summary>
        private DetailSection CreateThirdSection()
        {
            var section = new DetailSection(this);

            var vendorItem = new EditTextItem<IProduct>(this) {
                Title = GetString(Resource.String.product_vendor),
                Property = "Vendor"
            };
            section.AddItem(vendorItem);

            var vendorSkuItem = new EditTextItem<IProduct>(this) {
                Title = GetString(Resource.String.product_vendor_sku),
                Property = "VendorSku"
            };
            section.AddItem(vendorSkuItem);

            var manufacturerItem = new EditTextItem<IProduct>(this) {
                Title = GetString(Resource.String.product_manufacturer),
                Property = "Manufacturer"
            };
            section.AddItem(manufacturerItem);

            return section;
        }
        /// <summary>
        /// Retitles the four items whose titles embed the box name. The volume item's title is
        /// rebuilt separately in RefreshSellByItemVisibility.
        /// </summary>
        private void UpdateSellByItems(string name)
        {
            _sellBySwitchItem.Title = GetString(Resource.String.product_sell_by) +" "+ name;
            _qtyPerBoxItem.Title = GetString(Resource.String.product_qty_per_box) +" "+ name;
            _boxSalesPriceItem.Title = name +" "+ GetString(Resource.String.product_sales_price);
            _boxCostPriceItem.Title =  name +" "+ GetString(Resource.String.product_cost_price);
        }

        /// <summary>
        /// Shows the box items only when selling by box. For a tile volume product with the grout
        /// chart enabled, the volume and chart items replace the quantity item. For a roll product,
        /// the combo and quantity are hidden and only the box prices remain.
        /// </summary>
        private void RefreshSellByItemVisibility(IProduct product)
        {
            if (!product.SellByBox)
            {
                UpdateItemsVisible(_sellByItems, false);
            }
            else
            {
                // All three conditions must hold for showProductVolume; if the account setting is
                // off, a tile volume product shows the quantity item instead.
                var showProductVolume = product.ProdTypeExt.ProdType == ProductType.Tile && 
                    product is IVolumeProduct &&
                    M2AccountHelper.IsTileGroutChartEnabled();

                _sellByComboItem.Visible = !(product is IRollProduct);
                _qtyPerBoxItem.Visible = !(product is IRollProduct) && !showProductVolume;

                _volumeBoxItem.Visible = showProductVolume;
                // The title and value are refreshed even when the item is about to be hidden, so
                // they are current for the unit and box name whenever the item is shown.
                _volumeBoxItem.Title = GetVolumeBoxTitle();
                _volumeBoxItem.RefreshItem();

                _groutCoverageItem.Visible = showProductVolume;
                _boxSalesPriceItem.Visible = true;
                _boxCostPriceItem.Visible = true;
            }
        }

        /// <summary>
        /// Sets waste visibility, then picks which size and repeat/drop items to show from the
        /// product's estimate type.
        /// </summary>
        private void RefreshEstimateItems(IProduct product)
        {
            _wasteItem.Visible = ShowWasteItem(product);

            var estimateType = ProductHelper.GetProductEstimateType(product);
            switch (estimateType)
            {
                case ProductEstimateType.Sheet:
                    ShowSheetEstimateItems();
                    break;
                case ProductEstimateType.Hardwood:
                    ShowHardwoodEstimateItems();
                    break;
                case ProductEstimateType.Tile:
                    ShowTileEstimateItems();
                    break;
                case ProductEstimateType.Linear:
                    ShowLinearEstimateItems();
                    break;
                // Any other estimate type hides every size, repeat and drop item.
                default:
                    SetSizeItemVisible(false);
                    SetRepeatDropItemVisible(false);
                    break;
            }
        }

        private bool ShowWasteItem(IProduct product)
        {
            return !(product is IRollProduct);
        }

        /// <summary>
        /// Sheet: width and length are shown, the max and min lengths are hidden, and repeat/drop
        /// is shown.
        /// </summary>
        private void ShowSheetEstimateItems()
        {
            SetSizeItemVisible(true);
            _maxLengthItem.Visible = false;
            _minLengthItem.Visible = false;
            _lengthItem.Title = GetString(Resource.String.product_length);
            _widthItem.Title = GetWidthName();
            SetRepeatDropItemVisible(true);
        }

        /// <summary>
        /// Tile: like sheet, but the length uses the size-length title and repeat/drop is hidden.
        /// </summary>
        private void ShowTileEstimateItems()
        {
            SetSizeItemVisible(true);
            _maxLengthItem.Visible = false;
            _minLengthItem.Visible = false;
            _lengthItem.Title = GetString(Resource.String.product_size_length);
            _widthItem.Title = GetWidthName();
            SetRepeatDropItemVisible(false);
        }

        /// <summary>
        /// Linear: everything is hidden first, then only width is shown again.
        /// </summary>
        private void ShowLinearEstimateItems()
        {
            SetSizeItemVisible(false);
            _widthItem.Visible = true;
            _widthItem.Title = GetWidthName();
            SetRepeatDropItemVisible(false);
        }

        /// <summary>
        /// Hardwood: width plus max and min length are shown, and the plain length item is hidden.
        /// The titles are left as they are.
        /// </summary>
        private void ShowHardwoodEstimateItems()
        {
            SetSizeItemVisible(true);
            _lengthItem.Visible = false;
            SetRepeatDropItemVisible(false);
        }

        private void SetRepeatDropItemVisible(bool isVisible)
        {
            _horizontalRepeatItem.Visible = isVisible;
            _verticalRepeatItem.Visible = isVisible;
            _horizontalDropItem.Visible =isVisible;
            _verticalDropItem.Visible = isVisible;
        }

        private void SetSizeItemVisible(bool isVisible)
        {
            _widthItem.Visible = isVisible;
            _lengthItem.Visible = isVisible;
            _maxLengthItem.Visible = isVisible;
            _minLengthItem.Visible = isVisible;
        }

        /// <summary>
        /// A null array is ignored, so callers need no null check.
        /// </summary>
        protected void UpdateItemsVisible(BaseDetailItem[] items, bool visible)
        {
            if(items == null){

                return;
            }
            foreach(var item in items){
                item.Visible = visible;
            }
        }

        /// <summary>
        /// Builds a new product of the chosen type from the factory. Only colour, ID, sales price
        /// and path carry over, so every other value takes the new product's defaults.
        /// </summary>
        private void ChangeProductType(ProductTypeExt type)
        {
            // Choosing the current type, or None, does nothing.
            var oldType = this.DataContext.ProdTypeExt;
            if (type == oldType || type.ProdType == ProductType.None)
            {
                return;
            }
            var product = ProductFactory.Instance.CreateProduct(type);
            product.DisplayColor = this.DataContext.DisplayColor;
            product.FepID = this.DataContext.FepID;
            product.PreSalesPrice = this.DataContext.PreSalesPrice;
            product.ProductPath = this.DataContext.ProductPath;

            // The unit choices must be replaced before the refresh so the unit item lists units
            // valid for the new type.
            _unitItem.Data = ProductHelper.GetPossibleUnit(product);

            // DataContext must be replaced before the refreshes, because GetWidthName and
            // GetVolumeBoxTitle read this.DataContext, not the product parameter.
            this.DataContext = product;
            RefreshEstimateItems(product);

            UpdateSellByItems(product.BoxName);

            RefreshCalcMethodItemVisibility(product);
            RefreshSellByItemVisibility(product);

            // Re-reads every item from the new product so the fields show its values rather than
            // the old product's.
            RefreshAllItems();
        }

        private void RefreshCalcMethodItemVisibility(IProduct product)
        {
            var prodType = product.ProdTypeExt.ProdType;
            // The calculation method applies only to tile products (plank products fix it at WasteAddon).
            if (prodType == ProductType.Tile || 
                prodType == ProductType.VinylTile || 
                prodType == ProductType.CarpetTile)
            {
                _calcMethodItem.Visible = true;
            }
            else
            {
                _calcMethodItem.Visible = false;
            }
        }

        /// <summary>
        /// Roll products use the plain width title; every other product uses the size-width title.
        /// </summary>
        private string GetWidthName()
        {
            if (this.DataContext is IRollProduct)
            {
                return GetString(Resource.String.product_width);
            }
            return GetString(Resource.String.product_size_width);
        }
    }
}
