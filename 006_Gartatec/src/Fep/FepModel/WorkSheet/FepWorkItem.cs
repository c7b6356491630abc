/*
 * Models one estimate line item: product details, a quantity, prices, box packaging and tax. Every
 * field is a WorkValue that is read and written through GetValue/SetValue with this item as owner.
 * Quantity is stored once, as the logical amount in _logicalQty. UnitQty, Qty, BoxCount,
 * TilePieceCount and the waste properties convert to and from it with a per-unit factor that
 * depends on the product category. Setting the logical quantity or the box unit amount recomputes
 * the box count, and setting BoxCount recomputes the logical quantity. Prices, amounts, markup and
 * tax all follow from Qty and the sell-by-box flag, and FromXml/ToXml persist the fields as XML
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml;

using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Revertible;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel.WorkSheet
{
	/// <summary>
	/// Clone depends on this Xmlable registration, because it copies the item through the Xmlable
	/// formatter.
	/// </summary>
	[Xmlable("WorkItem", IsUnique = true)]
	class FepWorkItem : WorkItem, IFepWorkItem
	{
		#region Constructor
		/// <summary>
		/// Default display color. It is the field's starting value and also the fallback in FromXml
		/// when the displayColor attribute is missing.
		/// </summary>
		const uint _pinkColor = 4294951115u;
		WorkValue<string> _floorName = new WorkValue<string>(string.Empty, "FloorName");
		WorkValue<string> _roomName = new WorkValue<string>(string.Empty, "RoomName");
		WorkValue<TradeType> _trade = new WorkValue<TradeType>(TradeType.None, "Trade");
		WorkValue<string> _extendedTrade = new WorkValue<string>(string.Empty, "ExtendedTrade");
		WorkValue<string> _itemName = new WorkValue<string>(string.Empty, "ItemName");
		WorkValue<uint> _displayColor = new WorkValue<uint>(_pinkColor, "DisplayColor");
		WorkValue<string> _description = new WorkValue<string>(string.Empty, "Description");
		WorkValue<string> _vendor = new WorkValue<string>(string.Empty, "Vendor");
		WorkValue<string> _vendorSku = new WorkValue<string>(string.Empty, "VendorSku");
		WorkValue<string> _sourceShapes = new WorkValue<string>(string.Empty, "SourceShapes");

		WorkValue<ProductCategory> _prodCat = new WorkValue<ProductCategory>(ProductCategory.None, "ProductCategory");
		/// <summary>
		/// Write this through the LogicalQty property rather than SetValue, unless the code that
		/// follows calls LogicalQtyToBox itself; otherwise _boxCount falls out of step.
		/// </summary>
		WorkValue<double> _logicalQty = new WorkValue<double>(0d);					// Used to compute and store quantity met which ever unit chosen, and Primary usage qty & waste qty & delta qty
		WorkValue<ProductUnit> _unit = new WorkValue<ProductUnit>(ProductUnit.Each);
		/// <summary>
		/// Prices are kept at precision 1, because the constructors and the setters pass them
		/// through EnsurePrecise(1).
		/// </summary>
		WorkValue<PrecisionDouble> _unitCostPrice = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, 1));
		WorkValue<PrecisionDouble> _unitSalesPrice = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, 1));

		WorkValue<bool> _byBox = new WorkValue<bool>(false, "");
		WorkValue<string> _boxName = new WorkValue<string>(string.Empty, "BoxName");
		WorkValue<PrecisionDouble> _boxUnitAmount = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, 1), "");	// How may units a box has
		/// <summary>
		/// Derived from _logicalQty by LogicalQtyToBox and rounded up, so boxes times box amount
		/// can be more than the logical quantity.
		/// </summary>
		WorkValue<int> _boxCount = new WorkValue<int>(0);															// how many boxes
		WorkValue<PrecisionDouble> _boxCostPrice = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, 1));
		WorkValue<PrecisionDouble> _boxSalesPrice = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, 1));

		WorkValue<bool> _isLabor = new WorkValue<bool>(false);
		WorkValue<bool> _taxable = new WorkValue<bool>(true);
		/// <summary>
		/// Null means the item has no rate of its own, and TaxRateValue then falls back to the
		/// worksheet rate, or to 0.
		/// </summary>
		WorkValue<PrecisionDouble?> _taxRate = new WorkValue<PrecisionDouble?>(null, "");	// for item tax rate

		/// <summary>
		/// The estimated quantity before waste; WasteRatio and WasteAddon measure _logicalQty
		/// against it.
		/// </summary>
		WorkValue<double> _assignQty = new WorkValue<double>(0) { };
		WorkValue<double> _basePerimeter = new WorkValue<double>(0) { };

		/// <summary>
		/// For a roll, the width turns length units into logical amounts, and width times length
		/// sets BoxLogicalAmount.
		/// </summary>
		WorkValue<PrecisionDouble> _logcialRollWidth = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, LengthPrecision.Decimeter), "LogicalRollWidth");   // For roll
		WorkValue<PrecisionDouble> _logcialRollLength = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, LengthPrecision.Decimeter), "LogicalRollLength");  // For roll
		WorkValue<PrecisionDouble> _logicalTilePieceArea = new WorkValue<PrecisionDouble>(new PrecisionDouble(0, AreaPrecision.SquareCentimeter), "TilePieceArea");		// For tile

		/// <summary>
		/// A duplicated top layer is labeled with a multiplier prefix, for example Duplication 3
		/// and Name "L2" gives "(x3)L2". Anything else uses the area name.
		/// </summary>
		internal static string GetName(IEstimateResult er)
		{
			string name;
			if(er.EstimateArea.TopShapesCtner is ILayer topLayer && topLayer.Duplication > 1)
				name = "(x" + topLayer.Duplication + ")" + topLayer.Name;
			else
				name = er.EstimateArea.AreaName;
			return name;
		}

		/// <summary>
		/// This version for saving as XML. Since estimating level doesn't work, just use saving it.
		/// </summary>
		protected internal FepWorkItem()
		{
			// _prodCat is still None here, so UnitQty = 1 uses the plain factor for Each. The box
			// unit amount is 0, so LogicalQtyToBox divides by zero and sets the box count to 0.
			// FromXml later overwrites these values.
			this._unit.SetValue(this, ProductUnit.Each);
			this.UnitQty = new PrecisionDouble(1.0d, 0);         // 1 each
		}

		protected internal FepWorkItem(IProduct prod)
		{
			// Copies the product's data into the fields with SetValue, so no derived recomputation
			// runs during construction.
			_prodCat.SetValue(this, prod.ProdTypeExt.Category);

			_trade.SetValue(this, prod.Trade);
			_itemName.SetValue(this, prod.FepID);
			_displayColor.SetValue(this, prod.DisplayColor);

			_trade.SetValue(this, prod.Trade);
			_extendedTrade.SetValue(this, prod.ExtendedTrade);
			_description.SetValue(this, prod.FepDesc);
			_vendor.SetValue(this, prod.Vendor);
			_vendorSku.SetValue(this, prod.VendorSku);

			_unit.SetValue(this, prod.Unit);
			_unitCostPrice.SetValue(this, prod.PreCostPrice.EnsurePrecise(1));
			_unitSalesPrice.SetValue(this, prod.PreSalesPrice.EnsurePrecise(1));

			_byBox.SetValue(this, prod.SellByBox);
			_boxName.SetValue(this, prod.BoxName);
			_boxUnitAmount.SetValue(this, prod.PreBoxUnitAmount);
			_boxCostPrice.SetValue(this, prod.PreBoxCostPrice.EnsurePrecise(1));
			_boxSalesPrice.SetValue(this, prod.PreBoxSalesPrice.EnsurePrecise(1));

			_isLabor.SetValue(this, prod.IsLabor);
			_taxable.SetValue(this, prod.IsTaxable);

			// Only roll products provide a width and a length; all other products keep zero
			// dimensions.
			if(prod is IRollProduct rollProd)
			{
				_logcialRollWidth.SetValue(this, rollProd.PreWidth.EnsurePrecise(-2));
				_logcialRollLength.SetValue(this, rollProd.PreLength.EnsurePrecise(-2));
			}
			if(prod is ITileProduct tileProd)
				_logicalTilePieceArea.SetValue(this, new PrecisionDouble(tileProd.TilePolygon.SignedArea, AreaPrecision.SquareCentimeter));
		}

		/// <summary>
		/// BoxedUsage becomes the logical quantity and OriginalQuantity becomes the assigned
		/// quantity. Passing a null byBox keeps the product's SellByBox setting.
		/// </summary>
		internal FepWorkItem(IEstimateResult er)
			: this(er.Product, GetName(er), er.SourceShapes, er.BoxedUsage, er.OriginalQuantity, er.BasePerimeter, null)
		{ }
		internal FepWorkItem(IEstimateResult er, bool byBox)
			: this(er.Product, GetName(er), er.SourceShapes, er.BoxedUsage, er.OriginalQuantity, er.BasePerimeter, null)
		{
			// Only the flag changes, so the box count and logical quantity stay the same; what
			// changes is whether Qty and the prices report boxes or units.
			this.SaleByBox=byBox;
		}
		/// <summary>
		/// this(prod) must run first, so that the unit and box unit amount exist before
		/// LogicalQtyToBox reads BoxLogicalAmount. The name is stored as the floor name, not the
		/// item name.
		/// </summary>
		internal FepWorkItem(IProduct prod, string name, string sourceShapes, double usage, double originalQty, double basePerimeter, bool? byBox)
			: this(prod)
		{
			_floorName.SetValue(this, name);
			_sourceShapes.SetValue(this, sourceShapes);

			_logicalQty.SetValue(this, usage);
			// Needed because _logicalQty was set directly. Example: usage 95 with a box logical
			// amount of 20 gives 4.75, which RoundUpInt turns into 5 boxes.
			LogicalQtyToBox();

			_assignQty.SetValue(this, originalQty);
			_basePerimeter.SetValue(this, basePerimeter);

			// A null byBox keeps the SellByBox value copied from the product.
			if(byBox!=null)
				SaleByBox=(bool)byBox;
		}
		#endregion
		public override IWorkSheet Worksheet
		{
			get
			{
				return base.Worksheet;
			}
			set
			{
				// After attaching to a sheet, the per-item rate is dropped when it gives the same
				// tax as the sheet rate at the amount's precision. Example: sales amount 100.00,
				// sheet rate 0.08, item rate 0.08 gives 8.00 both ways, so TaxRate becomes null.
				// For a non-taxable item TaxAmount is 0, so the rate is kept unless the computed
				// tax is also 0.
				base.Worksheet=value;
				isUseTax=null;	// Default is not used. Probably should use it, but ...
				if(Worksheet is IFepWorkSheet fepSheet && fepSheet.TaxRate!=null && TaxRate != null)
				{
					PrecisionDouble amount = IsUseTaxValue ? this.CostAmount : this.SalesAmount;
					double v = amount.PreciseValue * fepSheet.TaxRate.Value.Value;
					PrecisionDouble computedTax = new PrecisionDouble(v, amount.Precision);
					PrecisionDouble gotTax = new PrecisionDouble(this.TaxAmount.Value, computedTax.Precision);
					if(GeoMath.AreGeoEqual(computedTax.PreciseValue, gotTax.PreciseValue))
						this.TaxRate=null;
				}
			}
		}

		#region Relations between Usage & Box
		/// <summary>
		/// A zero BoxLogicalAmount makes the division infinite or NaN; that case is caught and the
		/// box count becomes 0.
		/// </summary>
		void LogicalQtyToBox()
		{
			double boxes = _logicalQty / BoxLogicalAmount;    // Don't know why, sometimes this goes to very very small.
			if(!GeoMath.IsFinite(boxes))
			{
				_boxCount.SetValue(this, 0);
				return;
			}
			int iV = boxes.RoundUpInt(3);
			_boxCount.SetValue(this, iV);
		}
		/// <summary>
		/// Sets _logicalQty directly, so LogicalQtyToBox does not run again. Example: 5 boxes times
		/// 20 gives 100.
		/// </summary>
		void BoxToLogicalQty()
		{
			_logicalQty.SetValue(this, _boxCount * BoxLogicalAmount);
		}
		#endregion

		#region IWorkItem
		public override IWorkItem Clone()
		{
			// The result is null if the formatter's copy is not an IWorkItem.
			return XmlableFactory.CreateXmlFormatter().Clone(this) as IWorkItem;
		}

		public override int CompareOn(IWorkItem rhs, PropertyInfo info)
		{
			// Returns -1, 0 or 1 for the property chosen by reflection, and 0 when either rhs or
			// the property is missing.
			if(rhs == null || (PropertyInfo)null == info)
				return 0;
			else if(info.PropertyType==typeof(PrecisionDouble))
			{
				PrecisionDouble lhsV = (PrecisionDouble)info.GetValue(this, null);
				PrecisionDouble rhsV = (PrecisionDouble)info.GetValue(rhs, null);
				// PrecisionDouble values count as equal within GeoMath tolerance, not by exact
				// equality.
				if(!GeoMath.AreGeoEqual(lhsV.PreciseValue, rhsV.PreciseValue))
					return lhsV.PreciseValue < rhsV.PreciseValue ? -1 : 1;
				else
					return 0;
			}
			else if(info.PropertyType==typeof(TradeType))
			{
				// An rhs that is not an IFepWorkItem sorts after this item.
				if(!(rhs is IFepWorkItem rhsFepWrkItem))
					return -1;
				// Trades are ordered by display name, so extended trades sort by their own text.
				string lhs = GetTradeName(this.Trade, this.ExtendedTrade), rhs2 = GetTradeName(rhsFepWrkItem.Trade, rhsFepWrkItem.ExtendedTrade);
				return string.Compare(lhs, rhs2);
			}
			else if(info.PropertyType==typeof(ProductUnit))
			{
				ProductUnit lhsV = (ProductUnit)info.GetValue(this, null);
				ProductUnit rhsV = (ProductUnit)info.GetValue(rhs, null);
				// Units are ordered by their enum value.
				if(lhsV < rhsV)
					return -1;
				else if(lhsV > rhsV)
					return 1;
				else
					return 0;
			}
			else
				return base.CompareOn(rhs, info);
		}
		#endregion

		#region IFepWorkItem
		public IFepWorkSheet FepWorkSheet
		{
			get
			{
				return Worksheet as IFepWorkSheet;
			}
		}
		public string FloorName
		{
			get { return _floorName.GetValue(this); }
			set { _floorName.SetValue(this, value); }
		}
		public string RoomName
		{
			get { return _roomName.GetValue(this); }
			set { _roomName.SetValue(this, value); }
		}
		public TradeType Trade
		{
			get { return _trade.GetValue(this); }
			set { _trade.SetValue(this, value); }
		}
		public string ExtendedTrade
		{
			get { return _extendedTrade.GetValue(this); }
			set { _extendedTrade.SetValue(this, value); }
		}
		public string ItemName
		{
			get { return _itemName.GetValue(this); }
			set { _itemName.SetValue(this, value); }
		}
		public uint DisplayColor
		{
			get { return _displayColor.GetValue(this); }
			set { _displayColor.SetValue(this, value); }
		}
		public string Description
		{
			get { return _description.GetValue(this); }
			set { _description.SetValue(this, value); }
		}
		public string Vendor
		{
			get { return _vendor.GetValue(this); }
			set { _vendor.SetValue(this, value); }
		}
		public string VendorSku
		{
			get { return _vendorSku.GetValue(this); }
			set { _vendorSku.SetValue(this, value); }
		}
		public string SourceShapes
		{
			get { return _sourceShapes.GetValue(this); }
			set { _sourceShapes.SetValue(this, value); }
		}

		public ProductCategory ProdCategory
		{
			get { return _prodCat.GetValue(this); }
			set { _prodCat.SetValue(this, value); }
		}
		public IList<ProductUnit> PossibleUnits
		{
			get
			{
				// The units allowed are decided by the category alone, not by the current unit.
				return ProductTypeExt.GetPossibleUnits(_prodCat.GetValue(this));
			}
		}
		public IEnumerable<ProductUnit> CurMeasureSystemPossibleUnits
		{
			get
			{
				foreach(ProductUnit unit in PossibleUnits)
				{
					// Each is always kept; other units are kept only when they belong to the
					// current measure system.
					if(unit != ProductUnit.Each && ProductBase.GetMeasureSystem(unit) != Measure.CurrentSystem)
						continue;
					yield return unit;
				}
			}
		}
		public double LogicalQty
		{
			get { return _logicalQty.GetValue(this); }
			set
			{
				// The exact-equality check skips the rewrite and the box recomputation when
				// nothing changes.
				if(_logicalQty==value)
					return;
				_logicalQty.SetValue(this, value);
				LogicalQtyToBox();
			}
		}
		public ProductUnit Unit
		{
			get { return _unit.GetValue(this); }
			set { _unit.SetValue(this, value); }
		}
		/// <summary>
		/// Usage in current display unit
		/// </summary>
		public PrecisionDouble UnitQty
		{
			get
			{
				// The logical quantity is divided by a factor. The factor is the unit's logical
				// value, times the roll width for length units on rolls, or times the piece area
				// for tiles sold each. Example: a tile with piece area 0.09, factor 1 for Each and
				// logical quantity 10 gives 111.1, rounded up to 112. A zero factor gives 0.
				double factor = ProductBase.GetLogicalValuePerUnit(_unit.GetValue(this));
				if(_prodCat.GetValue(this) == ProductCategory.Roll && ProductBase.GetUnitType(_unit.GetValue(this)) == ProductUnitType.Length)
					factor *= _logcialRollWidth.GetValue(this).Value;
				if(_prodCat.GetValue(this) == ProductCategory.Tile && _unit.GetValue(this) == ProductUnit.Each)
					factor *= _logicalTilePieceArea.GetValue(this).Value;
				double v = _logicalQty.GetValue(this) / factor;
				if(!GeoMath.IsFinite(v))
					v = 0;
				// Each counts are whole numbers at precision 0; other units are kept at precision
				// 2.
				if(_unit.GetValue(this) == ProductUnit.Each)
					return new PrecisionDouble(((double)v.RoundUpInt(3)), 0);
				else
					return new PrecisionDouble(v, 2);
			}
			set
			{
				// Uses the same factor as the getter. Each counts are rounded up before
				// multiplying, and the result goes through LogicalQty so the box count follows.
				double factor = ProductBase.GetLogicalValuePerUnit(_unit.GetValue(this));
				if(_prodCat.GetValue(this) == ProductCategory.Roll && ProductBase.GetUnitType(_unit.GetValue(this)) == ProductUnitType.Length)
					factor *= _logcialRollWidth.GetValue(this).Value;
				if(_prodCat.GetValue(this) == ProductCategory.Tile && _unit.GetValue(this) == ProductUnit.Each)
					factor *= _logicalTilePieceArea.GetValue(this).Value;
				if(_unit.GetValue(this) == ProductUnit.Each)
					LogicalQty = (double)value.PreciseValue.RoundUpInt(3) * factor;
				else
					LogicalQty = value.PreciseValue * factor;
			}
		}
		public PrecisionDouble UnitCostPrice
		{
			get { return _unitCostPrice.GetValue(this); }
			set { _unitCostPrice.SetValue(this, value.EnsurePrecise(1)); }
		}
		public PrecisionDouble UnitSalesPrice
		{
			get { return _unitSalesPrice.GetValue(this); }
			set { _unitSalesPrice.SetValue(this, value.EnsurePrecise(1)); }
		}

		public bool SaleByBox
		{
			get { return _byBox.GetValue(this); }
			set { _byBox.SetValue(this, value); }
		}
		public string BoxName
		{
			get { return _boxName.GetValue(this); }
			set { _boxName.SetValue(this, value); }
		}
		/// <summary>
		/// If by box, the amount(usage) a box can cover. Roll by?foot, others count by?. Changing this will change <see cref="BoxLogicalAmount"/>.
		/// Changed this will change <see cref="BoxCount"/> only when <seealso cref="LogicalQty"/> has changed also.
		/// </summary>
		public PrecisionDouble BoxUnitAmount
		{
			get { return _boxUnitAmount.GetValue(this); }
			set
			{
				// The value is normalized before the comparison, so a value equal after rounding
				// causes no recompute.
				value = value.EnsurePrecise(1);
				if(_boxUnitAmount.GetValue(this) == value)
					return;
				_boxUnitAmount.SetValue(this, value);
				LogicalQtyToBox();
			}
		}
		/// <summary>
		/// If by box, the amount(usage) a box can cover. Roll by?foot, others count by?
		/// </summary>
		public double BoxLogicalAmount
		{
			// Logical amount covered by one box: units per box times logical value per unit.
			get { return BoxUnitAmount.Value * LogicalValuePerUnit; }       // Roll count by ft
			set
			{
				// The inverse of the getter. A zero LogicalValuePerUnit gives 0 units per box, and
				// the BoxUnitAmount setter then recomputes the box count.
				double a = value / LogicalValuePerUnit;
				if(!GeoMath.IsFinite(a))
					a = 0;
				BoxUnitAmount = new PrecisionDouble(a, BoxUnitAmount.Precision);       // Roll count by ft
			}
		}
		/// <summary>
		/// LogicalValuePerUnit is not good. For roll, it is only related to length yet.
		/// Make is protected so maybe usable to sub class
		/// </summary>
		protected double LogicalValuePerUnit
		{
			get 
			{
				// The same factor rules as UnitQty: roll width for length units on rolls, piece
				// area alone for tiles sold each, and otherwise the unit's logical value.
				if(_prodCat.GetValue(this) == ProductCategory.Roll && ProductBase.GetUnitType(_unit.GetValue(this)) == ProductUnitType.Length)
				{
					return ProductBase.GetLogicalValuePerUnit(Unit) * _logcialRollWidth.GetValue(this).Value;
				}
				else if(_prodCat.GetValue(this) == ProductCategory.Tile && _unit.GetValue(this) == ProductUnit.Each)
				{
					return _logicalTilePieceArea.GetValue(this).Value;
				}
				else
					return ProductBase.GetLogicalValuePerUnit(_unit.Value);
			}
		}
		public int BoxCount
		{
			get { return _boxCount.GetValue(this); }
			set
			{
				// Equal values return early. Any other value rewrites the logical quantity from
				// the box count.
				if(_boxCount==value)
					return;
				_boxCount.SetValue(this, value);            // Start to set this value before calling this function
				BoxToLogicalQty();
			}
		}
		/// <summary>
		/// I'm afraid of sub class of the ProductBase
		/// </summary>
		public PrecisionDouble BoxCostPrice
		{
			get { return _boxCostPrice.GetValue(this); }
			set { _boxCostPrice.SetValue(this, value.EnsurePrecise(1)); }
		}
		public PrecisionDouble BoxSalesPrice
		{
			get { return _boxSalesPrice.GetValue(this); }
			set { _boxSalesPrice.SetValue(this, value.EnsurePrecise(1)); }
		}
		/// <summary>
		/// If by box, Qty is boxes. Can be setted which will change logical usage. Qty is read & settable only when sub-class being Fep.. 
		/// </summary>
		public PrecisionDouble Qty
		{
			get
			{
				// When selling by box, Qty counts whole boxes; otherwise it is the quantity in the
				// display unit.
				if(_byBox.GetValue(this))
					return new PrecisionDouble(_boxCount.GetValue(this), 0);
				else
					return this.UnitQty;
			}
			set
			{
				if(_byBox.GetValue(this))
					BoxCount = (int)(value.GetValue(0)).PreciseValue;
				else
					UnitQty = value;
			}
		}
		public string ExtraQty
		{
			get
			{
				return GetAlterUsage();
			}
		}
		string GetAlterUsage()
		{
			double u;
			// Turns the current Qty back into a logical amount, so it can be shown in the other
			// measure.
			if(_byBox.GetValue(this))
				u = Qty.Value * BoxLogicalAmount;
			else
				u = Qty.Value * LogicalValuePerUnit;
			return GetAlterUsage(u);
		}
		string GetAlterUsage(double logQty)
		{
			// A length unit on a roll is shown as an area. An area unit on a roll is shown as a
			// length, by dividing by the roll width. A tile is shown as a piece count, plus the
			// area when sold by box. All other cases give an empty string.
			switch(_prodCat.Value)
			{
				case ProductCategory.Roll:
					switch(ProductBase.GetUnitType(Unit))
					{
						case ProductUnitType.Length:
							return Measure.AreaToString(logQty);
						case ProductUnitType.Area:
							return Measure.LengthToString(logQty / _logcialRollWidth.Value.Value);
					}
					break;
				case ProductCategory.Tile:
					double pieces = logQty / _logicalTilePieceArea.Value.Value;
					// A zero piece area with nonzero usage gives an infinite count, which shows as
					// empty text.
					if(pieces.IsInfinite())
						return string.Empty;
					string extV = pieces.RoundUpInt(3) + FepShapeSettings.GeneralSetting.SymbolPieces;
					if(SaleByBox)
						extV += " " + Measure.AreaToString(logQty, (AreaUnit)ProductBase.GetMeasureUnit(Unit));
					return extV;
			}
			return string.Empty;
		}

		/// <summary>
		/// Cost price of Unit or Box, decide by isByBox
		/// </summary>
		public PrecisionDouble CostPrice
		{
			get
			{
				return _byBox.GetValue(this) ? BoxCostPrice : UnitCostPrice;
			}
			set
			{
				if(_byBox.GetValue(this))
					BoxCostPrice = value;
				else
					UnitCostPrice = value;
			}
		}
		/// <summary>
		/// Sales Price of Unit or Box, decide by isByBox
		/// </summary>
		public PrecisionDouble SalesPrice
		{
			get
			{
				return _byBox.GetValue(this) ? BoxSalesPrice : UnitSalesPrice;
			}
			set
			{
				if(_byBox.GetValue(this))
					BoxSalesPrice = value;
				else
					UnitSalesPrice = value;
			}
		}
		public PrecisionDouble Markup
		{
			get
			{
				// Example: cost 10 and sales 15 give a markup of 0.5. A zero cost gives 0.
				double v = (SalesPrice.PreciseValue - CostPrice.PreciseValue) / CostPrice.PreciseValue;
				v = GeoMath.IsFinite(v) ? v : 0;        // the CostPrice may be zero
				return new PrecisionDouble(v, 3);
			}
			set
			{
				// When GetMarkupPrice returns null, the sales price is left unchanged.
				PrecisionDouble? res = ProductBase.GetMarkupPrice(this.CostPrice, value, null);
				if(res != null)
					this.SalesPrice = res.Value;
			}
		}
		public PrecisionDouble ProfitMargin
		{
			get
			{
				// Example: sales 15 and cost 10 give a margin of 0.333. A zero sales price gives
				// 0.
				double v = (SalesPrice.PreciseValue - CostPrice.PreciseValue) / SalesPrice.PreciseValue;
				v = GeoMath.IsFinite(v) ? v : 0;        // the SalesPrice may be zero
				return new PrecisionDouble(v, 3);
			}
			set
			{
				PrecisionDouble? res = ProductBase.GetMarginPrice(this.CostPrice, value, null);
				if(res != null)
					this.SalesPrice = res.Value;
			}
		}
		public PrecisionDouble CostAmount
		{
			get
			{
				// Qty counts boxes when selling by box, so the box price applies then. The result
				// is at precision 2.
				double v = CostPrice.PreciseValue * Qty.PreciseValue;
				return new PrecisionDouble(v, 2);
			}
			set
			{
				double v = value.Value;
				// Works back to a price from the amount. A zero Qty gives a non-finite price, and
				// the write is skipped.
				double newCP = v / Qty.PreciseValue;
				if(GeoMath.IsFinite(newCP))
					CostPrice = new PrecisionDouble(newCP, Math.Max(CostPrice.Precision, value.Precision));
			}
		}
		public PrecisionDouble SalesAmount
		{
			get
			{
				// Multiplied the same way as CostAmount, so it uses the box price while selling by
				// box.
				double v = SalesPrice.PreciseValue * Qty.PreciseValue;
				return new PrecisionDouble(v, 2);
			}
			set
			{
				double v = value.Value;
				// A zero Qty makes the back-solved price non-finite, and the write is skipped.
				double newSP = v / Qty.PreciseValue;
				if(GeoMath.IsFinite(newSP))
					SalesPrice = new PrecisionDouble(newSP, Math.Max(SalesPrice.Precision, value.Precision));
			}
		}
		public bool IsLabor
		{
			get { return _isLabor.GetValue(this); }
			set { _isLabor.SetValue(this, value); }
		}
		public bool Taxable
		{
			get { return _taxable.GetValue(this); }
			set
			{
				// Changing the flag always clears the per-item rate.
				if(_taxable.GetValue(this) == value)
					return;
				_taxable.SetValue(this, value);
				_taxRate.SetValue(this, null);
			}
		}
		public PrecisionDouble? TaxRate
		{
			get { return _taxRate.Value; }
			set { _taxRate.SetValue(this, value); }
		}
		protected double TaxRateValue
		{
			get
			{
				// Order of precedence: the item's own rate, then the worksheet rate, then 0.
				if(_taxRate.Value != null)
					return _taxRate.Value.Value.Value;
				else if(FepWorkSheet == null || FepWorkSheet.TaxRate == null)
					return 0;
				else
					return FepWorkSheet.TaxRate.Value.Value;
			}
		}

		bool? isUseTax = null;
		public bool? IsUseTax
		{
			get { return isUseTax; }
			set { isUseTax=value; }
		}
		protected bool IsUseTaxValue
		{
			get
			{
				// When the item is on a Fep worksheet, the sheet decides; isUseTax counts only
				// without one. True means tax on the cost amount instead of the sales amount.
				if(FepWorkSheet != null)
					return this.FepWorkSheet.IsUseTax;
				else
					return isUseTax == true;
			}
		}
		public PrecisionDouble TaxAmount
		{
			get
			{
				// The tax keeps the precision of whichever amount it is based on.
				if(!_taxable.Value)
					return new PrecisionDouble(0, SalesAmount.Precision);
				else
				{
					PrecisionDouble amount = IsUseTaxValue ? this.CostAmount : this.SalesAmount;
					double v = amount.PreciseValue * TaxRateValue;
					return new PrecisionDouble(v, amount.Precision);
				}
			}
			set
			{
				// The rate is derived as tax divided by amount; a zero amount gives a non-finite
				// rate and the write is ignored. Example: amount 200 with sheet rate 0.08 and tax
				// 16 matches the sheet rate and clears TaxRate. Tax 20 stores a rate of 0.1.
				IFepWorkSheet fws = this.FepWorkSheet;
				PrecisionDouble amount = IsUseTaxValue ? this.CostAmount : this.SalesAmount;
				value = new PrecisionDouble(value.Value, amount.Precision);
				PrecisionDouble taxRate = new PrecisionDouble(value.PreciseValue / amount.PreciseValue, amount.Precision);
				if(!GeoMath.IsFinite(taxRate.Value))
					return;

				if(fws!=null && fws.TaxRate!=null)
				{
					double v = amount.PreciseValue*fws.TaxRate.Value.Value;
					PrecisionDouble computedTax = new PrecisionDouble(v, amount.Precision);
					PrecisionDouble gotTax = new PrecisionDouble(value.Value, computedTax.Precision);
					if(GeoMath.AreGeoEqual(computedTax.PreciseValue, gotTax.PreciseValue))
					{
						TaxRate = null;
						return;
					}
				}
				// Taxable must be set before TaxRate, because flipping Taxable clears _taxRate.
				this.Taxable=true;
				TaxRate = taxRate;
			}
		}
		public PrecisionDouble SalesTaxAmount
		{
			get
			{
				double v = SalesAmount.PreciseValue + TaxAmount.PreciseValue;
				return new PrecisionDouble(v, SalesAmount.Precision);
			}
			set
			{
				double v = value.Value;
				// Works back to a sales price through the tax-inclusive total. Example: total 108,
				// Qty 10, rate 0.08 gives 108 / (10 × 1.08) = 10.
				double newSP = v / ((Qty.PreciseValue) * (1 + TaxRateValue));
				if(GeoMath.IsFinite(newSP))
					SalesPrice = new PrecisionDouble(newSP, SalesPrice.Precision);
			}
		}

		public double AssignQty
		{
			get { return _assignQty.GetValue(this); }
			set { _assignQty.SetValue(this, value); }
		}
		public PrecisionDouble AssignUnitQty
		{
			get
			{
				// Converts the assigned quantity with the unit factor and the roll-width
				// adjustment, at precision 2.
				double factor = ProductBase.GetLogicalValuePerUnit(_unit.GetValue(this));
				if(_prodCat.GetValue(this) == ProductCategory.Roll && ProductBase.GetUnitType(_unit.GetValue(this)) == ProductUnitType.Length)
					factor *= _logcialRollWidth.GetValue(this).Value;
				return new PrecisionDouble(_assignQty.GetValue(this) / factor, 2);
			}
			set
			{
				double factor = ProductBase.GetLogicalValuePerUnit(_unit.GetValue(this));
				if(_prodCat.GetValue(this) == ProductCategory.Roll && ProductBase.GetUnitType(_unit.GetValue(this)) == ProductUnitType.Length)
					factor *= _logcialRollWidth.GetValue(this).Value;
				AssignQty = value.Value * factor;
			}
		}
		/// <summary>
		/// wastage = assignQty / (1 - wasteratio). Here assignQty is the un-edited quantity
		/// </summary>
		public PrecisionDouble WasteRatio
		{
			get
			{
				// Example: logical 110 and assigned 100 give 10 / 110 = 0.091. Negative results
				// are clamped to 0.
				double v = (_logicalQty.GetValue(this) - _assignQty.GetValue(this)) / _logicalQty.GetValue(this);
				v = GeoMath.IsFinite(v) ? v : 0;
				v = Math.Max(v, 0);
				return new PrecisionDouble(v, 3);
			}
			set
			{
				// A zero assigned quantity, or a ratio of 1 that makes the result infinite, leaves
				// everything unchanged. Example: ratio 0.2 on 100 sets the logical quantity to
				// 125.
				if(GeoMath.AreGeoEqual(_assignQty.Value, 0))
					return;
				double v = _assignQty.Value / (1 - value.Value);
				if(!GeoMath.IsFinite(v))
					return;
				_logicalQty.SetValue(this, v);
				LogicalQtyToBox();
				// A null name reports that many properties changed, since Qty, the amounts and the
				// box count all derive from the logical quantity.
				NotifyPropertyChanged(null);
			}
		}
		/// <summary>
		/// wastage = assignQty / (1 - wasteratio), wastageratio=1-(assignQty/wastage).
		/// Here assignQty is the un-edited quantity
		/// </summary>
		public PrecisionDouble WasteAddon
		{
			get
			{
				// Example: logical 110 and assigned 100 give an add-on of 0.1. A zero assigned
				// quantity gives 0.
				double v = (_logicalQty.GetValue(this) - _assignQty.GetValue(this)) / _assignQty.GetValue(this);
				v = GeoMath.IsFinite(v) ? v : 0;
				v = Math.Max(v, 0);
				return new PrecisionDouble(v, 3);
			}
			set
			{
				if(GeoMath.AreGeoEqual(_assignQty.Value, 0))
					return;
				// Example: assigned 100 with an add-on of 0.1 sets the logical quantity to 110.
				_logicalQty.SetValue(this, _assignQty.Value * (1 + value.Value));
				LogicalQtyToBox();
				NotifyPropertyChanged(null);
			}
		}
		public double BasePerimeter
		{
			get { return _basePerimeter.GetValue(this); }
			set { _basePerimeter.SetValue(this, value); }
		}

		public PrecisionDouble LogicalRollWidth
		{
			get { return _logcialRollWidth.GetValue(this); }
			set
			{
				// The product of width and length goes through the BoxLogicalAmount setter, which
				// updates BoxUnitAmount and then the box count.
				_logcialRollWidth.SetValue(this, value.EnsurePrecise(-2));
				BoxLogicalAmount = _logcialRollWidth.Value.Value * _logcialRollLength.Value.Value;
			}
		}
		public PrecisionDouble LogicalRollLength
		{
			get { return _logcialRollLength.GetValue(this); }
			set
			{
				_logcialRollLength.SetValue(this, value.EnsurePrecise(-2));
				BoxLogicalAmount = _logcialRollWidth.Value.Value * _logcialRollLength.Value.Value;
			}
		}

		public PrecisionDouble TilePieceArea
		{
			get { return _logicalTilePieceArea.Value; }
			set { _logicalTilePieceArea.SetValue(this, value.EnsurePrecise(-2)); }
		}

		public int TilePieceCount
		{
			get
			{
				// Returns 0 for every non-tile category; for tiles the count is rounded up.
				if(_prodCat.GetValue(this)!=ProductCategory.Tile)
					return 0;
				double pieces = _logicalQty.Value / _logicalTilePieceArea.Value.Value;
				return pieces.RoundUpInt(3);
			}
			set
			{
				if(_prodCat.GetValue(this)!=ProductCategory.Tile || GeoMath.AreGeoLessOrEqual(_logicalTilePieceArea.Value.Value, 0))
					return;
				// A non-positive piece area is ignored. Otherwise the logical area is pieces times
				// piece area, written straight to _logicalQty.
				double logicalArea = _logicalTilePieceArea.Value.Value*value;
				_logicalQty.SetValue(this, logicalArea);
			}
		}
		#endregion

		#region IXmlable

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// Reads every field with SetValue, so stored values such as boxCount come in as they
			// are, without recomputation. Missing attributes fall back to defaults or current
			// values.
			base.FromXml(xmlEle, cnt);
			_floorName.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "floorName"));
			_roomName.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "roomName"));
			_trade.SetValue(this, (TradeType)xmlEle.GetInt32Attribute("trade", 0));
			_extendedTrade.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "extendedTrade"));
			// itemNameV1 is read first, because itemName may carry the tax marker prefix that
			// ToXml adds.
			if(xmlEle.HasAttribute("itemNameV1"))
				_itemName.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "itemNameV1"));
			else
				_itemName.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "itemName"));
			_displayColor.SetValue(this, xmlEle.GetUInt32Attribute("displayColor", _pinkColor));
			_description.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "description"));
			_vendor.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "vendor"));
			_vendorSku.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "vendorSku"));
			_sourceShapes.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "sourceShapes"));

			_prodCat.SetValue(this, (ProductCategory)xmlEle.GetInt32Attribute("prodCat", 0));      // Does this follow the CDATA of UnitQty?
			_logicalQty.SetValue(this, xmlEle.GetDoubleAttribute("logicalQty", 0));
			_unit.SetValue(this, (ProductUnit)xmlEle.GetInt32Attribute("unit", 0));
			_unitCostPrice.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("unitCostPrice", _unitCostPrice.Value));
			_unitSalesPrice.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("unitSalesPrice", _unitCostPrice.Value));

			_byBox.SetValue(this, xmlEle.GetBoolAttribute("byBox", false));
			_boxName.SetValue(this, XmlToolkit.GetAttribute(xmlEle, "boxName"));
			_boxUnitAmount.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("boxUnitAmount", _boxUnitAmount.Value));
			_boxCount.SetValue(this, xmlEle.GetInt32Attribute("boxCount", 0));
			_boxCostPrice.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("boxCostPrice", _boxCostPrice.Value));
			_boxSalesPrice.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("boxSalesPrice", _boxSalesPrice.Value));

			_isLabor.SetValue(this, xmlEle.GetBoolAttribute("isLabor", false));
			_taxable.SetValue(this, xmlEle.GetBoolAttribute("taxable", true));

			// The rate comes from itemTaxRate1 with its precision, else from the plain itemTaxRate
			// at precision 0, else it stays null.
			PrecisionDouble? txr = xmlEle.GetAttributeAsPrecisionDouble("itemTaxRate1");
			if(txr == null)
			{
				double? dv = xmlEle.GetAttributeAsDouble("itemTaxRate");
				if(dv != null)
					txr = new PrecisionDouble((double)dv, 0);
			}
			_taxRate.SetValue(this, txr);

			_assignQty.SetValue(this, xmlEle.GetDoubleAttribute("assignQty", _assignQty.Value));
			_basePerimeter.SetValue(this, xmlEle.GetDoubleAttribute("basePerimeter", _basePerimeter.Value));

			_logcialRollWidth.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("logcialRollWidth", _logcialRollWidth.Value));
			_logcialRollLength.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("logcialRollLength", _logcialRollLength.Value));
			_logicalTilePieceArea.SetValue(this, xmlEle.GetPrecisionDoubleAttribute("tilePieceArea", _logicalTilePieceArea.Value));
		}
		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			XmlToolkit.SetAttribute(xmlEle, "floorName", _floorName.Value);
			XmlToolkit.SetAttribute(xmlEle, "roomName", _roomName.Value);
			xmlEle.SetAttribute("trade", (int)_trade.Value);
			XmlToolkit.SetAttribute(xmlEle, "extendedTrade", _extendedTrade.Value);
			// itemNameV1 always holds the plain name, whatever the tax state.
			XmlToolkit.SetAttribute(xmlEle, "itemNameV1", _itemName.Value);     // later version will change it back to itemName
			xmlEle.SetAttribute("displayColor", _displayColor);
			XmlToolkit.SetAttribute(xmlEle, "description", _description.Value);
			XmlToolkit.SetAttribute(xmlEle, "vendor", _vendor.Value);
			XmlToolkit.SetAttribute(xmlEle, "vendorSku", _vendorSku.Value);
			XmlToolkit.SetAttribute(xmlEle, "sourceShapes", _sourceShapes.Value);

			xmlEle.SetAttribute("prodCat", (int)_prodCat.Value);      // Does this follow the CDATA of UnitQty?
			xmlEle.SetAttribute("logicalQty", _logicalQty);
			xmlEle.SetAttribute("unit", (int)_unit.Value);
			xmlEle.SetAttribute("unitCostPrice", _unitCostPrice);
			xmlEle.SetAttribute("unitSalesPrice", _unitSalesPrice);

			xmlEle.SetAttribute("byBox", _byBox, false);
			XmlToolkit.SetAttribute(xmlEle, "boxName", _boxName.Value);
			xmlEle.SetAttribute("boxUnitAmount", _boxUnitAmount);
			xmlEle.SetAttribute("boxCount", _boxCount);
			xmlEle.SetAttribute("boxCostPrice", _boxCostPrice);
			xmlEle.SetAttribute("boxSalesPrice", _boxSalesPrice);

			xmlEle.SetAttribute("isLabor", _isLabor, false);
			xmlEle.SetAttribute("taxable", _taxable, true);
			// With a per-item rate, the rate is written and the itemName attribute carries the
			// marker prefix.
			PrecisionDouble? txr = this.TaxRate;
			if(txr != null)
			{
				xmlEle.SetAttribute("itemTaxRate1", _taxRate.Value.Value);
				XmlToolkit.SetAttribute(xmlEle, "itemName", "*TaxNotCompatible*" + _itemName.Value);      // add a flag to indicate it not compatible with old version
			}
			else
			{
				XmlToolkit.SetAttribute(xmlEle, "itemName", _itemName.Value);
			}

			xmlEle.SetAttribute("assignQty", _assignQty);
			xmlEle.SetAttribute("basePerimeter", _basePerimeter);

			xmlEle.SetAttribute("logcialRollWidth", _logcialRollWidth);
			xmlEle.SetAttribute("logcialRollLength", _logcialRollLength);
			xmlEle.SetAttribute("tilePieceArea", _logicalTilePieceArea);
		}
		#endregion
		internal static string GetTradeName(TradeType tradeType, string extTrade)
		{
			// Extended trades use their own text; all other trades use the localized enum name.
			return tradeType == TradeType.Extended ? extTrade : ProductDatabase.GetEnumValueLocalization(tradeType);
		}
	}
}
