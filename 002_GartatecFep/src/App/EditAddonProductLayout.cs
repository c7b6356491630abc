/*
 * Builds the edit form for an add-on product as two detail sections: general fields such as type,
 * name, prices, unit, tax flag and colour, then the fields for selling by the box. The items read
 * and write the current DataContext product. Changes to the unit, the sell-by-box switch or the
 * product type re-run the shared visibility logic, so the box fields fit the current product.
 * Changing the type replaces DataContext with a new product and refreshes every item. A grout
 * chart request is raised as an event for the host to handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid;
using Gartatec.Droid.Validators;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Validators;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Droid.Converters;
using Gartatec.Droid.Utils;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Every item is created in InitDetailSections, so the fields below stay null until the
    /// sections have been built.
    /// </summary>
    class EditAddonProductLayout : BaseEditProductLayout
    {
        ///////////////////////// Class : Member //////////////////////////
        #region Class
        BaseDetailItem[] _sellByPriceItems;
        /// <summary>
        /// The six box-dependent items that are hidden together when SellByBox is off; the
        /// sell-by-box switch is not among them, so it stays visible.
        /// </summary>
        BaseDetailItem[] _sellByItems;
        /// <summary>
        /// Kept as a field so that ChangeProductType can replace its unit list with the units
        /// allowed for the new product.
        /// </summary>
        ListItem<IProduct, ProductUnit> _unitItem;
        BaseDetailItem _sellBySwitchItem;
        BaseDetailItem _qtyPerBoxItem;
        BaseDetailItem _boxSalesPriceItem;
        BaseDetailItem _boxCostPriceItem;
        BaseDetailItem _groutCoverageItem;
        BaseDetailItem _sellByComboItem;
        BaseDetailItem _volumeBoxItem;

        /// <summary>
        /// Raised by the grout coverage action with the current product cast with "as", so handlers
        /// receive null when the product is not an IVolumeProduct.
        /// </summary>
        public event EventHandler<IVolumeProduct> GroutChartClicked;
        #endregion
        #region Class->Init
        public EditAddonProductLayout(Context context) : 
                    base(context)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            List<DetailSection> sections = new List<DetailSection>();
            DetailSection section = new DetailSection(this);
            sections.Add(section);

            // The type row is an editable list or a read-only label, depending on
            // CanChangeProductType.
            BaseDetailItem typeItem = CreateTypeItem(CanChangeProductType);
            section.AddItem(typeItem);

            EditTextItem<IProduct> fepIDItem = new EditTextItem<IProduct>(this)
            {
                Title = GetString(Resource.String.Product_ItemName_productName),
                Property = "FepID"
            };
            section.AddItem(fepIDItem);
            fepIDItem.AddValidator(new ProductNameValidator(Context));

            section.AddItem(new PrecisionDoubleItem<IProduct>(this)
            {
                Title = GetString(Resource.String.Product_ItemName_price),
                Property = "PreSalesPrice"
            });

            section.AddItem(new PrecisionDoubleItem<IProduct>(this)
            {
                Title = GetString(Resource.String.Product_ItemName_cost),
                Property = "PreCostPrice"
            });

            _unitItem = new ListItem<IProduct, ProductUnit>(this)
            {
                Title = GetString(Resource.String.Product_ItemName_unit),
                Data = ProductHelper.GetPossibleUnit(DataContext),
                Getter = d => d.Unit,
                Setter = (d, s) =>
                {
                    d.Unit = s;
                    // The volume-per-box row's title includes the unit, so the visibility pass
                    // also rebuilds that title after the unit changes.
                    RefreshSellByItemVisibility(d);
                },
                Formatter = ProductHelper.UnitToString
            };
            section.AddItem(_unitItem);

            section.AddItem(new SwitchItem<IProduct>(this)
            {
                Title = GetString(Resource.String.Product_ItemName_taxable),
                Property = "IsTaxable"
            });

            section.AddItem(new ColorItem<IProduct, uint>(this, PickColorLauncher)
            {
                Title = GetString(Resource.String.Product_ItemName_productColor),
                Getter = p => p.DisplayColor,
                Setter = (p, v) => p.DisplayColor = v,
                Converter = UintColorConverter.Instance
            });

            ////////////////////////// section 2 //////////////////////////////
            section = new DetailSection(this);
            sections.Add(section);

            // A single validator instance is captured by the switch callback, which points it at
            // the product passed to that callback.
            QtyPerBoxValidator qtyPreBoxValidator = new QtyPerBoxValidator(Context) { Product = DataContext };
            // The box name is formatted once here for the initial titles; UpdateSellByItems
            // rebuilds the same titles when the box name changes.
            string bName = ProductUtils.FormatBoxName(Context, DataContext.BoxName);

            _sellBySwitchItem = new SwitchItem<IProduct>(this)
            {
                Title = $"{GetString(Resource.String.Product_ItemName_onlySellByBox)} {bName}",
                Property = "SellByBox",
                DidChangeAction = (i, p) =>
                {
                    // RefreshSellByItems first sets all six box items to follow SellByBox;
                    // RefreshSellByItemVisibility then narrows them by product kind, so this order
                    // matters.
                    qtyPreBoxValidator.Product = p;
                    RefreshSellByItems(p);
                    RefreshSellByItemVisibility(p);
                }
            };

            _qtyPerBoxItem = new PrecisionDoubleItem<IProduct>(this)
            {
                Title = $"{GetString(Resource.String.Product_ItemName_boxUnitAmount)} {bName}",
                Property = "PreBoxUnitAmount",
                Visible = DataContext.SellByBox,
            };
            _qtyPerBoxItem.AddValidator(qtyPreBoxValidator);

            _boxSalesPriceItem = new PrecisionDoubleItem<IProduct>(this)
            {
                Title = $"{bName} {GetString(Resource.String.Product_ItemName_price)}",
                Property = "PreBoxSalesPrice",
                Visible = DataContext.SellByBox
            };

            _boxCostPriceItem = new PrecisionDoubleItem<IProduct>(this)
            {
                Title = $"{bName} {GetString(Resource.String.Product_ItemName_cost)}",
                Property = "PreBoxCostPrice",
            };

            _groutCoverageItem = new ActionItem<IProduct, string>(this)
            {
                Title = GetString(Resource.String.Product_ItemName_GroutCoverage),
                Action = s => GroutChartClicked?.Invoke(this, DataContext as IVolumeProduct)
            };

            _volumeBoxItem = new LabelItem<IProduct>(this)
            {
                Title = GetVolumeBoxTitle(),
                Getter = a =>
                {
                    // Stays 0 when the product is not a volume product or has no coverage entries,
                    // which the label shows as "0.000".
                    double average = 0;
                    if (DataContext is IVolumeProduct p && p.GroutCoverageItems.Count > 0)
                    {
                        double factor;
                        switch (DataContext.Unit)
                        {
                            case ProductUnit.Liter:
                                factor = 1000 * 1000;
                                break;
                            case ProductUnit.USGal:
                                // US gallons use 3.78541 times the litre factor, so the same stored
                                // volume shows a larger divisor than litres.
                                factor = 3.78541 * 1000 * 1000;
                                break;

                            default:
                                factor = 1000 * 1000 * 1000;
                                break;
                        }

                        // The average is the sum divided by the factor and then by the count; for
                        // example, entries of 2,000,000 and 4,000,000 with the unit Liter give
                        // 6,000,000 / 1,000,000 / 2 = 3, shown as "3.000".
                        average = p.GroutCoverageItems.Sum(i => i.VolumePerBox.Value) / factor / p.GroutCoverageItems.Count;
                    }

                    return $"{average:F3}";
                }
            };

            // The combo offers the box names from the resource array; the getter, setter and
            // formatter all pass values through FormatBoxName.
            string[] boxNameStrings = Resources.GetStringArray(Resource.Array.product_boxNames);

            _sellByComboItem = new ComboItem<IProduct>(this)
            {
                Title = GetString(Resource.String.Product_ItemName_onlySellByBox),
                Data = boxNameStrings.ToList(),
                Getter = p => ProductUtils.FormatBoxName(Context, p.BoxName),
                Setter = (p, v) =>
                {
                    // The name is normalised before it is stored, so the product and the item
                    // titles hold the same formatted text.
                    string boxName = ProductUtils.FormatBoxName(Context, v);
                    p.BoxName = boxName;
                    UpdateSellByItems(boxName);
                },
                Formatter = s => ProductUtils.FormatBoxName(Context,s),
                AffectedItems =
                {
                    _sellBySwitchItem,
                    _qtyPerBoxItem,
                    _volumeBoxItem,
                    _groutCoverageItem, 
                    _boxSalesPriceItem, 
                    _boxCostPriceItem
                }
            };
            _sellByComboItem.AddValidator(new RequiredValidator(Context));

            section.AddItem(_sellBySwitchItem);
            section.AddItem(_sellByComboItem);
            section.AddItem(_qtyPerBoxItem);
            section.AddItem(_volumeBoxItem);
            section.AddItem(_groutCoverageItem);
            section.AddItem(_boxSalesPriceItem);
            section.AddItem(_boxCostPriceItem);

            _sellByPriceItems = new BaseDetailItem[] { _boxSalesPriceItem, _boxCostPriceItem };
            _sellByItems = new BaseDetailItem[] { _sellByComboItem, _qtyPerBoxItem, _volumeBoxItem, _groutCoverageItem, _boxSalesPriceItem, _boxCostPriceItem };
            // The visible flags set while the items were created depend only on SellByBox, so this
            // pass applies the rules for roll and grout products before the form is shown.
            RefreshSellByItemVisibility(DataContext);
            return sections;
        }

        BaseDetailItem CreateTypeItem(bool canChangeProductType)
        {
            LabelItem<IProduct, ProductType, ProductType> typeItem;
            if (canChangeProductType)
            {
                // Only the system types that CanBeAddon accepts are offered, so the type cannot be
                // changed to one that is not an add-on type.
                List<ProductType> productTypes = ProductDatabase.SystemTypeExts
                                                                 .Where(p => ProductTypeExt.CanBeAddon(p.ProdType))
                                                                 .Select(p => p.ProdType)
                                                                 .ToList();
                // The setter ignores its product argument because ChangeProductType builds a new
                // product and replaces DataContext.
                typeItem = new ListItem<IProduct, ProductType>(this)
                {
                    Data = productTypes,
                    Setter = (t, v) => ChangeProductType(v),
                    Converter = new ValueConverter<ProductType>()
                };
            }
            else
            {
                typeItem = new LabelItem<IProduct, ProductType, ProductType>(this)
                {
                    Converter = new ValueConverter<ProductType>()
                };
            }

            // These settings apply to both branches, since the list item is assigned to the label
            // item type.
            typeItem.Title = GetString(Resource.String.Product_ItemName_type);
            typeItem.Getter = p => p.ProdTypeExt.ProdType;
            typeItem.Formatter = t => t.ToString();
            return typeItem;
        }

        string GetVolumeBoxTitle()
        {
            // Uses the raw BoxName, not the FormatBoxName result that the other box titles use.
            return ProductHelper.UnitToString(DataContext.Unit) + "/" + DataContext.BoxName;
        }
        #endregion

        ///////////////////////// Class : Operations //////////////////////////
        #region Class->Operations
        void ChangeProductType(ProductType type)
        {
            // Choosing the current type again does nothing, so the product and its entered values
            // stay as they are.
            if (DataContext.ProdTypeExt.ProdType == type)
            {
                return;
            }

            IProduct oldProduct = DataContext;
            ProductTypeExt typeExt = ProductDatabase.GetSystemTypeExt(type);
            // Only the colour, name, prices, tax flag and add-on flag are copied; all other
            // values, including the unit and the box settings, come from the factory's new
            // product.
            IProduct product = ProductFactory.Instance.CreateProduct(typeExt);
            product.DisplayColor = oldProduct.DisplayColor;
            product.FepID = oldProduct.FepID;
            product.PreSalesPrice = oldProduct.PreSalesPrice;
            product.PreCostPrice = oldProduct.PreCostPrice;
            product.IsTaxable = oldProduct.IsTaxable;
            product.IsAddon = oldProduct.IsAddon;

            // DataContext must be replaced before the refreshes below, because the items and
            // GetVolumeBoxTitle read the product from it.
            DataContext = product;
            _unitItem.Data = ProductHelper.GetPossibleUnit(product);
            RefreshSellByItems(product);
            RefreshSellByItemVisibility(product);
            RefreshAllItems();
        }

        void RefreshSellByItems(IProduct product)
        {
            foreach (BaseDetailItem item in _sellByItems)
            {
                // Sets a single flag for all six items; RefreshSellByItemVisibility refines it
                // afterwards when box selling is on.
                item.Visible = product.SellByBox;
            }
        }

        void UpdateSellByItems(string name)
        {
            // Follows the same title patterns used when the items were created, with the name
            // after the label for the switch and quantity and before it for the prices.
            _sellBySwitchItem.Title = GetString(Resource.String.Product_ItemName_onlySellByBox) + " " + name;
            _qtyPerBoxItem.Title = GetString(Resource.String.Product_ItemName_boxUnitAmount) + " " + name;
            _boxSalesPriceItem.Title = name+  " " + GetString(Resource.String.Product_ItemName_price);
            _boxCostPriceItem.Title = name + " " + GetString(Resource.String.Product_ItemName_cost);
        }

        void RefreshSellByItemVisibility(IProduct product)
        {
            // With box selling off, every box item is hidden and the grout and roll checks are
            // skipped.
            if (!product.SellByBox)
            {
                UpdateItemsVisible(_sellByItems, false);
                return;
            }

            // Grout mode needs all three conditions: the Grout type, a volume product, and the
            // tile grout chart enabled for the account.
            bool isGrout = product.ProdTypeExt.ProdType == ProductType.Grout
                           && product is IVolumeProduct
                           && M2AccountHelper.IsTileGroutChartEnabled();
            // For a roll product, both the box combo and the quantity-per-box item are hidden, and
            // only the two price rows stay visible.
            _sellByComboItem.Visible = !(product is IRollProduct);
            // A grout product shows the volume-per-box label and the coverage action instead of
            // the quantity-per-box field; for example, with the chart disabled, a grout product
            // shows the quantity field and neither grout row.
            _qtyPerBoxItem.Visible = !(product is IRollProduct) && !isGrout;
            _volumeBoxItem.Visible = isGrout;
            _volumeBoxItem.Title = GetVolumeBoxTitle();
            // The label is refreshed here because its title and its computed average may have
            // changed with the unit or the product.
            _volumeBoxItem.RefreshItem();
            _groutCoverageItem.Visible = isGrout;
            _boxSalesPriceItem.Visible = true;
            _boxCostPriceItem.Visible = true;
        }

        protected void UpdateItemsVisible(BaseDetailItem[] items, bool visible)
        {
            // A null array is ignored, so callers may pass an array that has not been built yet.
            if (items == null)
            {
                return;
            }

            foreach (BaseDetailItem item in items)
            {
                item.Visible = visible;
            }
        }
        #endregion
    }
}
