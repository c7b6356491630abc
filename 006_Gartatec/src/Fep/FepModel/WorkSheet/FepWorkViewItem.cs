/*
 * Adapts a worksheet row for display and editing by exposing the fields of an IFepWorkItem, mostly
 * as strings. Each accessor first checks FepWorkItem, the base WorkItem cast to IFepWorkItem. When
 * the item is present, values are read from and written to it, with text parsed and formatted
 * through Measure. When it is absent, many properties fall back to the base class's named property
 * values, so rows without such an item can still show stored text. Setters given text that cannot
 * be parsed return without changing anything, and unit conversion factors come from the string
 * GetUnitRatio, which resolves the item's box name and hands unit pairs to the ProductUnit
 * overload.
 */
using System;
using Gartatec.Revertible;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.GeometryLib;
namespace Gartatec.Fep.FepModel.WorkSheet
{
    public class FepWorkViewItem : WorkViewItem, IFepWorkViewItem
    {
        public FepWorkViewItem(WorkViewItemType type, IFepWorkItem data, bool listenEvents) :
            base(type, data, listenEvents)
        {
        }
     
        /// <summary>
        /// The as cast yields null when the base item is not an IFepWorkItem, and that null is the
        /// condition every accessor below tests.
        /// </summary>
        public IFepWorkItem FepWorkItem { get { return WorkItem as IFepWorkItem;} }

        public override bool IsPropertyVisible(string property)
        {
            // The four amount columns are reported visible whatever the base would decide; every
            // other property name is passed to the base.
            switch (property)
            {
                case "CostAmount":
                case "SalesAmount":
                case "TaxAmount":
                case "SalesTaxAmount":
                    return true;
                default:
                    return base.IsPropertyVisible(property);
            }
        }

        /// <summary>
        /// Reads from the work item when present, otherwise from the base class's stored value
        /// under the same name; the setter mirrors this, so text assigned to a row without a work
        /// item reads back through GetPropertyValue.
        /// </summary>
        public string FloorName
        {
            get { return FepWorkItem == null ? GetPropertyValue("FloorName") : FepWorkItem.FloorName; }
            set { if (FepWorkItem != null) FepWorkItem.FloorName = value; else SetPropertyValue("FloorName", value); }
        }
        public string RoomName
        {
            get { return FepWorkItem == null ? GetPropertyValue("RoomName") : FepWorkItem.RoomName; }
            set { if (FepWorkItem != null) FepWorkItem.RoomName = value; else SetPropertyValue("RoomName", value); }
        }
        public string ItemName
        {
            get { return FepWorkItem == null ? GetPropertyValue("ItemName") : FepWorkItem.ItemName; }
            set { if (FepWorkItem != null) FepWorkItem.ItemName = value; else SetPropertyValue("ItemName", value); }
        }
        public uint DisplayColor
        {
            // Without a work item the getter returns the fixed value 0xffffff and the setter
            // discards the assignment, because nothing is kept in the stored property values for
            // this field.
            get { return FepWorkItem == null ? 0xffffff : FepWorkItem.DisplayColor; }
            set { if (FepWorkItem != null) FepWorkItem.DisplayColor = value; }
        }

        public FepTrade Trade
        {
            // With a work item, a FepTrade is built on each read from its Trade and ExtendedTrade
            // fields; without one, the stored "Trade" text is deserialized.
            get 
            {
                if (FepWorkItem != null)
                    return new FepTrade(FepWorkItem.Trade, FepWorkItem.ExtendedTrade);
                else
                {
                    var str = GetPropertyValue("Trade");
                    return FepTrade.Deserialize(str);              
                }
            }
            set
            {
                // A null trade is ignored rather than clearing the existing trade.
                if (value == null)
                    return;

                if (FepWorkItem != null)
                {
                    FepWorkItem.Trade = value.Trade;
                    FepWorkItem.ExtendedTrade = value.Extended;
                }
                else
                {
                    // Without a work item the trade is kept as its serialized text, which the
                    // getter turns back into a FepTrade with Deserialize.
                    SetPropertyValue("Trade", value.Serialize());              
                }                
            }
        }

        public string Description
        {
            // Unlike FloorName, assignments are dropped when there is no work item, so the stored
            // value can be read but not changed here; VendorSku and SourceShapes behave the same
            // way.
            get { return FepWorkItem == null ? GetPropertyValue("Description") : FepWorkItem.Description; }
            set { if (FepWorkItem != null) FepWorkItem.Description = value; }
        }
        public string Vendor
        {
            get { return FepWorkItem == null ? GetPropertyValue("Vendor") : FepWorkItem.Vendor; }
            set { if (FepWorkItem != null) FepWorkItem.Vendor = value; else SetPropertyValue("Vendor", value); }
        }
        public string VendorSku
        {
            get { return FepWorkItem == null ? GetPropertyValue("VendorSku") : FepWorkItem.VendorSku; }
            set { if (FepWorkItem != null) FepWorkItem.VendorSku = value; }
        }
        public string SourceShapes
        {
            get { return FepWorkItem == null ? GetPropertyValue("SourceShapes") : FepWorkItem.SourceShapes; }
            set { if (FepWorkItem != null) FepWorkItem.SourceShapes = value; }
        }
        public string Unit
        {
            get 
            {
                // Rows without a work item show an empty unit; otherwise the box name is shown
                // when the item is sold by box, else the symbol of its unit.
                if (FepWorkItem == null)
                    return string.Empty;
                
                return FepWorkItem.SaleByBox ? FepWorkItem.BoxName : ProductBase.GetUnitSymbol(FepWorkItem.Unit); 
            }
            set 
            {
                if (FepWorkItem == null || string.IsNullOrEmpty(value))
                    return;

                // The box-name match is case-sensitive; any other text switches the item to
                // selling by unit and is parsed with SymbolToUnit.
                if (string.Compare(value, FepWorkItem.BoxName) ==0)
                {
                    FepWorkItem.SaleByBox = true;
                }
                else
                {
                    FepWorkItem.SaleByBox = false;
                    FepWorkItem.Unit  = ProductBase.SymbolToUnit(value);
                }
            }
        }

        

        /// <summary>
        /// Returns the factor relating two unit texts, or null when there is no work item, either
        /// text is empty, or the units cannot be related. If either side is the item's box name,
        /// the box is expanded into the item's unit and BoxUnitAmount. For example, with
        /// BoxUnitAmount 10 and the other side equal to the item's unit, a box on the left gives 1
        /// * 10 = 10 and a box on the right gives 1 / 10 = 0.1.
        /// </summary>
        public double? GetUnitRatio(string lhs, string rhs)
        {
            if (FepWorkItem == null)
                return null;

            if (string.IsNullOrEmpty(lhs) || string.IsNullOrEmpty(rhs))
                return null;

            // This equality test ignores case and gives 1; the box-name tests below use CompareTo,
            // which is case-sensitive, so a box name typed in a different case falls through to
            // the last branch.
            if (string.Compare(lhs, rhs, true) == 0)
                return 1;
            else if (lhs.CompareTo(FepWorkItem.BoxName) == 0)
            {
                var retv = GetUnitRatio(FepWorkItem.Unit, ProductBase.SymbolToUnit(rhs));
                if (retv==null)
                    return null;
                else
                    return retv.Value * FepWorkItem.BoxUnitAmount.Value;
            }
            else if (rhs.CompareTo(FepWorkItem.BoxName) == 0)
            {
                var retv = GetUnitRatio(ProductBase.SymbolToUnit(lhs), FepWorkItem.Unit);
                if (retv == null)
                    return null;
                else
                {
                    var temp = retv.Value / FepWorkItem.BoxUnitAmount.Value;
                    // A zero BoxUnitAmount makes the quotient infinite or NaN, and in that case 0
                    // is returned.
                    return GeoMath.IsFinite(temp) ? temp : 0;
                }
            }
            else
            {
                // Neither side is the box, so both texts are parsed as units and the typed
                // overload decides.
                return GetUnitRatio(
                    ProductBase.SymbolToUnit(lhs),
                    ProductBase.SymbolToUnit(rhs));
            }
        }

        

        /// <summary>
        /// Divides the rhs logical value per unit by the lhs one, then bridges unit types according
        /// to the item's category. Rolls convert between length and area through LogicalRollWidth,
        /// and tiles convert between each and area through TilePieceArea. Any other mismatch of
        /// unit types gives null, and matching types give the plain ratio. FepWorkItem is read
        /// without a null check, so callers must check it first, as the string overload does.
        /// </summary>
        protected double? GetUnitRatio(ProductUnit lhs, ProductUnit rhs)
        {
            var lhsType = ProductBase.GetUnitType(lhs);
            var rhsType = ProductBase.GetUnitType(rhs); 
            double lhsLogical = ProductBase.GetLogicalValuePerUnit(lhs);
            double rhsLogical = ProductBase.GetLogicalValuePerUnit(rhs);
            // Example: an lhs logical value of 2 and an rhs value of 6 give 3 before any category
            // adjustment.
            double logRatio = rhsLogical / lhsLogical; 
            
            if (FepWorkItem.ProdCategory == ProductCategory.Roll)
            { 
                if (lhsType == ProductUnitType.Length && rhsType == ProductUnitType.Area)
                {
                    // Length to area divides by the roll width: a ratio of 3 with a width of 12
                    // becomes 0.25, and a zero width makes the result non-finite, which is
                    // replaced by 0.
                    logRatio /= FepWorkItem.LogicalRollWidth.Value;
                    if (!GeoMath.IsFinite(logRatio))
                        logRatio = 0;
                    return logRatio;
                }
                else if (lhsType == ProductUnitType.Area && rhsType == ProductUnitType.Length)
                {
                    // Area to length multiplies by the same width, the inverse of the branch
                    // above.
                    logRatio *= FepWorkItem.LogicalRollWidth.Value;
                    return logRatio;
                }
                else if (lhsType != rhsType)
                {                    
                    return null;
                }
            }
            else if (FepWorkItem.ProdCategory == ProductCategory.Tile)
            {
                if (lhsType == ProductUnitType.Each && rhsType == ProductUnitType.Area)
                {
                    // Each to area divides by the area of one tile piece, with the same fallback
                    // to 0 when that area is zero.
                    logRatio /= FepWorkItem.TilePieceArea.Value;
                    if (!GeoMath.IsFinite(logRatio))
                        logRatio = 0;
                    return logRatio;
                }
                else if (lhsType == ProductUnitType.Area &&rhsType == ProductUnitType.Each)
                {
                    logRatio *= FepWorkItem.TilePieceArea.Value;
                    return logRatio;
                }
                else if (lhsType != rhsType)
                    return null;         
            }
            else if (lhsType!= rhsType)         
                return null;
            
            return logRatio;
        }
        

        public string Qty
        {
            get 
            {
                if (FepWorkItem == null)
                    return string.Empty;            
                // Formats the quantity with Measure; on set, text that StringToPrecisionDouble
                // cannot parse yields null and the quantity stays as it was.
                return Measure.PrecisionDoubleToString(FepWorkItem.Qty);
            }
            set 
            {
                if (FepWorkItem == null)
                    return;
                PrecisionDouble? temp = Measure.StringToPrecisionDouble(value);
                if (temp == null)
                    return;
                FepWorkItem.Qty = temp.Value;
            }
        }

        public string ExtraQty
        {
            get { return FepWorkItem == null ? string.Empty : FepWorkItem.ExtraQty; }
        }

        private string ApplyCurrencySymbol(string str, CurrencySymbolType cst)
        {
            // The owning sheet view adds the currency symbol; when the view is absent or not an
            // IFepWorkSheetView, the text is returned unchanged.
            var cp = WorkSheetView as IFepWorkSheetView;
            if( cp == null )
        		return str;

            return cp.ApplyCurrencySymbol(str,cst);
        }
                     
        public string CostPrice
        {
            get 
            {
                if (FepWorkItem == null)
                    return string.Empty;            
                // Prices are shown with the ItemOther currency symbol, while the setter stores
                // only text that parses to a PrecisionDouble.
                return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkItem.CostPrice),CurrencySymbolType.ItemOther);
            }
            set 
            {
                if (FepWorkItem == null)
                    return;
                PrecisionDouble? temp = Measure.StringToPrecisionDouble(value);
                if( temp == null)
                    return;
                FepWorkItem.CostPrice = temp.Value;
            }
        }
        public string SalesPrice
        {
            get
            {
                if (FepWorkItem == null)
                    return string.Empty;                 
                return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkItem.SalesPrice),CurrencySymbolType.ItemOther);
            }
            set
            {
                if (FepWorkItem == null)
                    return;
                PrecisionDouble? temp = Measure.StringToPrecisionDouble(value);
                if (temp == null)
                    return;
                FepWorkItem.SalesPrice = temp.Value;
            }
        }
        public string Markup
        {
            get
            {
                if (FepWorkItem == null)
                    return string.Empty;            
                // Markup and ProfitMargin are formatted and parsed as percentages rather than as
                // plain numbers.
                return Measure.PercentToString(FepWorkItem.Markup);
            }
            set
            {
                if (FepWorkItem == null)
                    return;
                PrecisionDouble? temp = Measure.StringToPrecisionPercent(value);
                if( temp == null)
                    return;
                FepWorkItem.Markup = temp.Value;
            }
        }
        public string ProfitMargin
        {
            get
            {
                if (FepWorkItem == null)
                    return string.Empty;            
                return Measure.PercentToString(FepWorkItem.ProfitMargin);
            }
            set
            {
                if (FepWorkItem == null)
                    return;

                PrecisionDouble? temp = Measure.StringToPrecisionPercent(value);
                if (temp == null)
                    return;
                FepWorkItem.ProfitMargin = temp.Value;
            }
        }

        public string CostAmount
        {
            get 
            {
                // Without a work item the stored text is shown with a currency symbol and
                // assignments store the raw text unparsed; with one, the text must parse before it
                // replaces CostAmount, and SalesAmount works the same way.
                if (FepWorkItem == null)
                    return ApplyCurrencySymbol(GetPropertyValue("CostAmount"), CurrencySymbolType.ItemOther);
                return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkItem.CostAmount),CurrencySymbolType.ItemOther);
            }
            set 
            {
                if (FepWorkItem == null)
                {
                    SetPropertyValue("CostAmount", value);
                    return;
                }

                PrecisionDouble? temp = Measure.StringToPrecisionDouble(value);
                if( temp == null)
                    return;
                FepWorkItem.CostAmount = temp.Value;
            }
        }
        public string SalesAmount
        {
            get 
            {
                if (FepWorkItem == null)
                    return ApplyCurrencySymbol(GetPropertyValue("SalesAmount"), CurrencySymbolType.ItemOther);
                return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkItem.SalesAmount),CurrencySymbolType.ItemOther);
            }
            set 
            {
                if (FepWorkItem == null)
                {
                    SetPropertyValue("SalesAmount", value);
                    return;
                }
                PrecisionDouble? temp = Measure.StringToPrecisionDouble(value);
                if( temp == null)
                    return;
                FepWorkItem.SalesAmount = temp.Value;
            }
        }
        public bool IsLabor
        {
            get
            {
                // Without a work item the flag is stored as "true" or an empty string, and any
                // non-empty stored text reads back as true.
                if (FepWorkItem == null)
                    return !string.IsNullOrEmpty(GetPropertyValue("IsLabor"));
                else
                    return FepWorkItem.IsLabor;
            }
            set
            {
                if (FepWorkItem !=null)
                    FepWorkItem.IsLabor = value;
                else
                    SetPropertyValue("IsLabor", value?"true":string.Empty);
            }
        }
        public bool Taxable
        {
            get
            {
                // There is no stored fallback: rows without a work item read as not taxable and
                // ignore assignments.
                if (FepWorkItem == null)
                    return false;
                else
                    return FepWorkItem.Taxable;
            }
            set
            {
                if (FepWorkItem != null)
                    FepWorkItem.Taxable = value;
            }
        }
        public string TaxAmount
        {
            get
            {
                if (FepWorkItem == null)
                    return GetPropertyValue("TaxAmount");

                // Unlike the other amounts, TaxAmount is returned without a currency symbol.
                return Measure.PrecisionDoubleToString(FepWorkItem.TaxAmount);
            }
            set
            {
                if (FepWorkItem == null)
                {
                    SetPropertyValue("TaxAmount", value);
                    return;
                }
                var v = Measure.StringToPrecisionDouble(value);
                // Text that fails to parse, or that parses to a value equal to zero under
                // AreGeoEqual, clears TaxRate instead of setting TaxAmount.
                if (v == null || GeoMath.AreGeoEqual(v.Value.PreciseValue,0))
                {
                    FepWorkItem.TaxRate = null;
                }
                else
                    FepWorkItem.TaxAmount = v.Value;
            }
        }
        public string SalesTaxAmount
        {
            get
            {
                // SalesTaxAmount uses the ItemTotal currency symbol, where the other amounts use
                // ItemOther.
                if (FepWorkItem == null)
                    return ApplyCurrencySymbol(GetPropertyValue("SalesTaxAmount"), CurrencySymbolType.ItemTotal);
                return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkItem.SalesTaxAmount), CurrencySymbolType.ItemTotal);
            }
            set
            {
                if (FepWorkItem == null)
                {
                    SetPropertyValue("SalesTaxAmount", value);
                    return;
                }
                PrecisionDouble? temp = Measure.StringToPrecisionDouble(value);
                if (temp == null)
                    return;
                FepWorkItem.SalesTaxAmount = temp.Value;
            }
        }

        public string AssignUnitQty
        {
            get
            {
                if (FepWorkItem == null)
                    return string.Empty;
                return Measure.PrecisionDoubleToString(FepWorkItem.AssignUnitQty);
            }
            set
            {
                if (FepWorkItem == null)
                    return;
                PrecisionDouble? temp = Measure.StringToPrecisionDouble(value);
                if (temp == null)
                    return;
                FepWorkItem.AssignUnitQty = temp.Value;
            }
        }

        

        #region readonly from FepWorkItem
        public string WasteRatio
        {
            // These percentage views show an empty string when there is no work item.
            get { return FepWorkItem == null ? string.Empty : Measure.PercentToString(FepWorkItem.WasteRatio); }
        }

        public string WasteAddon
        {
            get { return FepWorkItem == null ? string.Empty : Measure.PercentToString(FepWorkItem.WasteAddon); }
        }

        public string BasePerimeter
        {
            get { return FepWorkItem == null ? string.Empty : Measure.LengthToString(FepWorkItem.BasePerimeter); }
            set 
            {
                if (FepWorkItem == null)
                    return;
                // The text is parsed as a length and its underlying numeric value is stored; text
                // that cannot be parsed leaves BasePerimeter unchanged.
                PrecisionDouble? temp = Measure.StringToPrecisionLength(value);
                if (temp == null)
                    return;
                FepWorkItem.BasePerimeter = temp.Value.Value;
            }
        } 

        #endregion
    }
}
