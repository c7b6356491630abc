/*
 * Presents an IFepWorkSheet as a tree of FepWorkViewItem rows and exposes the sheet's totals as
 * display strings. The base view creates rows through CreateViewItem and CreateGroupItem. GroupSum
 * adds the cost, sales, tax and sales tax of a group's children into the group row, or into an
 * extra subtotal row appended to the group. ApplyCurrencySymbol decorates amounts according to the
 * flag set in CurrencySymbolSetting. A TaxRate change on the sheet re-runs the group sums from the
 * view root, and the currency setters raise change notices on the view and on every item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Gartatec.GeometryLib;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel.WorkSheet
{
	public abstract class FepWorkSheetView : WorkSheetView, IFepWorkSheetView
	{
		/// <summary>
		/// Wraps the base Items list so the same rows can be handed out typed as IFepWorkViewItem
		/// through FepItems.
		/// </summary>
		protected ListConverter<IFepWorkViewItem, IWorkViewItem> _lstFepItems;
		private bool _subtotalGroup = false;
		private string _subtotalPrefix = String.Empty;
		private bool _salesTaxGroup = false;
		private string _salesTaxPrefix = String.Empty;
		/// <summary>
		/// Bit set of the kinds of strings that get a currency symbol; ApplyCurrencySymbol tests it
		/// with a bitwise AND against the kind passed by each caller.
		/// </summary>
		private CurrencySymbolType _cst = CurrencySymbolType.Summary;
		public FepWorkSheetView(IFepWorkSheet ws, bool listenEvents, CurrencySymbolType cst)
			: base(ws, listenEvents)
		{
			_cst = cst;
			// Built after the base constructor has run, so Items already exists to be wrapped.
			_lstFepItems = new ListConverter<IFepWorkViewItem, IWorkViewItem>(Items, true);
		}

		public bool SubtotalGroup
		{
			get { return _subtotalGroup; }
			set { _subtotalGroup = value; }
		}

		public string SubtotalPrefix
		{
			get { return _subtotalPrefix; }
			set { _subtotalPrefix = value; }
		}

		public bool SalesTaxGroup
		{
			get { return _salesTaxGroup; }
			set { _salesTaxGroup = value; }
		}

		public string SalesTaxPrefix
		{
			get { return _salesTaxPrefix; }
			set { _salesTaxPrefix = value; }
		}

		public CurrencySymbolType CurrencySymbolSetting
		{
			get { return _cst; }
			set { _cst = value; }
		}

		/// <summary>
		/// Returns str unchanged when it is null or empty, when the requested kind is not in the
		/// setting, or when there is no sheet or no symbol; otherwise attaches the symbol on the
		/// side chosen by the sheet. For example, with symbol "$" on the left, "12.50" becomes
		/// "$12.50".
		/// </summary>
		public string ApplyCurrencySymbol(string str, CurrencySymbolType cst)
		{
			if (String.IsNullOrEmpty(str) || ((_cst & cst) == 0))
				return str;
			IFepWorkSheet fv = FepWorkSheet;
			if (fv == null || String.IsNullOrEmpty(fv.CurrencySymbol))
				return str;
			string symbol = fv.CurrencySymbol.Trim();
			// Stops a second pass from adding the symbol twice: "$12.50" already contains "$" and
			// comes back as is. The search uses the trimmed symbol, but the untrimmed one is
			// attached, so padding around the symbol is kept; an all-whitespace symbol skips this
			// check.
			if (!String.IsNullOrEmpty(symbol) && str.IndexOf(symbol) != -1)
				return str;
			return fv.CurrencySymbolOnLeft ? (fv.CurrencySymbol + str) : (str + fv.CurrencySymbol);
		}

		#region Overrides

		protected override void OnWorksheetPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnWorksheetPropertyChanged(sender, e);
			// A null or empty property name signals that every property may have changed, so it is
			// treated like a TaxRate change.
			if (String.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "TaxRate")
			{
				GroupSumChildren(this, this);    // reflact Tax change into total
			}
		}


		public override Type ViewItemType
		{
			get { return typeof(FepWorkViewItem); }
		}

		public override IWorkViewItem CreateViewItem(IWorkItem item)
		{
			return new FepWorkViewItem(WorkViewItemType.DataItem, item as IFepWorkItem, ListenEvents);
		}

		public override IWorkViewItem CreateGroupItem()
		{
			return new FepWorkViewItem(WorkViewItemType.GroupItem, null, ListenEvents);
		}

		public override bool IsPropertySameGroup(object lhs, object rhs)
		{
			// Two FepTrade values share a group only when their Trade values are equal under ==
			// and their Extended strings match under IsStringSame; any other pair is left to the
			// base rule.
			if (lhs is FepTrade && rhs is FepTrade)
			{
				FepTrade ftl = lhs as FepTrade, ftr = rhs as FepTrade;
				return ftl.Trade == ftr.Trade && IsStringSame(ftl.Extended, ftr.Extended);
			}
			else
				return base.IsPropertySameGroup(lhs, rhs);
		}

		public override void GroupSum(IWorkViewItem gourpItem)
		{
			// Data rows and empty groups have nothing to sum.
			if (gourpItem == null || gourpItem.ItemType == WorkViewItemType.DataItem)
				return;
			IFepWorkViewItem fwi1 = gourpItem as IFepWorkViewItem;
			if (fwi1 == null)
				return;
			if (fwi1.Children.Count == 0)
				return;

			// Subtotal rows are used when either subtotal or sales tax grouping is on, except for
			// the labor/material split group when the sheet keeps labor separate; that group gets
			// its sums written on itself instead.
			bool isSubtotalGroup = (SubtotalGroup || SalesTaxGroup)
				&& !(FepWorkSheet.IsLaborSeparated && gourpItem.GroupBy == "IsLabor");
			IFepWorkViewItem fwi = null;		// sum item
			// A subtotal group gets two extra group rows: the first holds the sums and the second
			// stays empty. They are added on the first pass and reused on later passes; the loop
			// below skips the sum row.
			if (isSubtotalGroup)
			{
				// The reuse test looks at the last two children: both must be group items with no
				// children of their own. Only then is the second to last one taken as the existing
				// sum row. Any other shape gets a fresh pair appended, so a regrouped list does
				// not pile up extra rows.
				int n = fwi1.Children.Count;
				IFepWorkViewItem prevSum = n >= 2 ? fwi1.Children[n - 2] as IFepWorkViewItem : null;
				IFepWorkViewItem prevBlank = n >= 2 ? fwi1.Children[n - 1] as IFepWorkViewItem : null;
				if (prevSum != null && prevBlank != null
					&& prevSum.ItemType == WorkViewItemType.GroupItem && prevSum.Children.Count == 0
					&& prevBlank.ItemType == WorkViewItemType.GroupItem && prevBlank.Children.Count == 0)
				{
					fwi = prevSum;
				}
				else
				{
					IFepWorkViewItem newSumItem = CreateGroupItem() as IFepWorkViewItem;
					fwi1.Children.Add(newSumItem);
					fwi1.Children.Add(CreateGroupItem());
					fwi = newSumItem;
				}
			}
			else
			{
				fwi = fwi1;
			}

			PrecisionDouble salesAmount = new PrecisionDouble();
			PrecisionDouble costAmount = new PrecisionDouble();
			PrecisionDouble taxAmount = new PrecisionDouble();
			PrecisionDouble salesTaxAmount = new PrecisionDouble();
			// Every child is added, nested group rows included, except the sum row itself, whose
			// prefixed text must not feed back into the total. A value that does not parse gives
			// no result and is skipped instead of failing the whole sum.
			foreach (IWorkViewItem wi in fwi1.Children)
			{
				IFepWorkViewItem item = wi as IFepWorkViewItem;
				if (item == null || item == fwi)
					continue;
				PrecisionDouble? amount = Measure.StringToPrecisionDouble(item.CostAmount);
				if (amount.HasValue)
					costAmount = PrecisionDouble.PreciseAdd(costAmount, amount.Value);
				amount = Measure.StringToPrecisionDouble(item.SalesAmount);
				if (amount.HasValue)
					salesAmount = PrecisionDouble.PreciseAdd(salesAmount, amount.Value);
				amount = Measure.StringToPrecisionDouble(item.TaxAmount);
				if (amount.HasValue)
					taxAmount = PrecisionDouble.PreciseAdd(taxAmount, amount.Value);
				amount = Measure.StringToPrecisionDouble(item.SalesTaxAmount);
				if (amount.HasValue)
					salesTaxAmount = PrecisionDouble.PreciseAdd(salesTaxAmount, amount.Value);
			}

			if (!isSubtotalGroup)
			{
				// In a plain group the group row carries all four sums as bare numbers, with no
				// prefix or symbol.
				fwi.CostAmount = Measure.PrecisionDoubleToString(costAmount);
				fwi.SalesAmount = Measure.PrecisionDoubleToString(salesAmount);
				fwi.TaxAmount = Measure.PrecisionDoubleToString(taxAmount);
				fwi.SalesTaxAmount = Measure.PrecisionDoubleToString(salesTaxAmount);
			}
			else
			{
				if (SubtotalGroup)
				{
					// A purchase order shows the subtotal in the cost column; any other sheet type
					// shows it in the sales column. Tax amount and the other column are not
					// written to the sum row.
					if (FepWorkSheet.Type == FepWorkSheetType.PurchaseOrder)
						fwi.CostAmount = SubtotalPrefix
							+ ApplyCurrencySymbol(Measure.PrecisionDoubleToString(costAmount), CurrencySymbolType.ItemTotal);
					else
						fwi.SalesAmount = SubtotalPrefix
							+ ApplyCurrencySymbol(Measure.PrecisionDoubleToString(salesAmount), CurrencySymbolType.ItemTotal);
				}
				// Sales tax grouping writes its own subtotal independently, so both subtotals can
				// appear on the same sum row.
				if (SalesTaxGroup)
					fwi.SalesTaxAmount = SalesTaxPrefix
						+ ApplyCurrencySymbol(Measure.PrecisionDoubleToString(salesTaxAmount), CurrencySymbolType.ItemTotal);
			}
		}

		#endregion

		public IFepWorkSheet FepWorkSheet
		{
			get { return Sheet as IFepWorkSheet; }
		}

		public IList<IFepWorkViewItem> FepItems
		{
			get { return _lstFepItems; }
		}

		public IList<IFepWorkViewItem> LaborItems
		{
			get { return GetLaborMaterialItems(true); }
		}

		/// <summary>
		/// Returns an empty list when labor is not kept separate or when no matching group is
		/// found. Otherwise it returns every row below the matching top-level group, in depth-first
		/// order, without the group row itself.
		/// </summary>
		private IList<IFepWorkViewItem> GetLaborMaterialItems(bool isLabor)
		{
			List<IFepWorkViewItem> lst = new List<IFepWorkViewItem>();
			if (!FepWorkSheet.IsLaborSeparated)
				return lst;
			IFepWorkViewItem groupItem = null;
			foreach (IFepWorkViewItem item in Children)
			{
				// When more than one top-level row matches, the last one scanned wins.
				if (item != null && item.GroupBy == "IsLabor"
					&& item.IsLabor == isLabor)
					groupItem = item;
			}
			CollectViewItemManule(groupItem);
			return lst;

			void CollectViewItemManule(IFepWorkViewItem p)
			{
				if (p == null)
					return;
				// Each child is added before its own children, so a group row comes right before
				// the rows it contains.
				foreach (IFepWorkViewItem ci in p.Children)
				{
					lst.Add(ci);
					CollectViewItemManule(ci);
				}
			}
		}

		public IList<IFepWorkViewItem> MaterialItems
		{
			get { return GetLaborMaterialItems(false); }
		}

		public string CurrencySymbol
		{
			get { return FepWorkSheet == null ? String.Empty : FepWorkSheet.CurrencySymbol; }
			set
			{
				// An unchanged value or a missing sheet raises no notices.
				if (FepWorkSheet == null || FepWorkSheet.CurrencySymbol == value)
					return;
				FepWorkSheet.CurrencySymbol = value;
				// The null property name refreshes every binding; each item is notified too,
				// because its amount strings carry the symbol.
				NotifyPropertyChanged(null);
				foreach (IWorkViewItem item in Items)
					item.NotifyPropertyChanged(null);
			}
		}

		public bool CurrencySymbolOnLeft
		{
			// With no sheet this reports true, so the default placement is on the left.
			get { return FepWorkSheet == null || FepWorkSheet.CurrencySymbolOnLeft; }
			set
			{
				if (FepWorkSheet == null || FepWorkSheet.CurrencySymbolOnLeft == value)
					return;
				FepWorkSheet.CurrencySymbolOnLeft = value;
				NotifyPropertyChanged(null);
				foreach (IWorkViewItem item in Items)
					item.NotifyPropertyChanged(null);
			}
		}

		public string TaxName
		{
			get { return FepWorkSheet.TaxName; }
			set { FepWorkSheet.TaxName = value; }
		}

		public string TaxRate
		{
			// An unset rate shows as an empty string. The setter stores whatever the parser
			// returns, so a null result clears the rate.
			get { return FepWorkSheet.TaxRate == null ? String.Empty : Measure.PercentToString(FepWorkSheet.TaxRate.Value); }
			set { PrecisionDouble? val = Measure.StringToPrecisionPercent(value); FepWorkSheet.TaxRate = val; }
		}

		public bool IsUseTax
		{
			get { return FepWorkSheet.IsUseTax; }
			set { FepWorkSheet.IsUseTax = value; }
		}

		public string Note
		{
			get { return FepWorkSheet.Note; }
			set { FepWorkSheet.Note = value; }
		}

		public string TotalSalesAmount
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.TotalSalesAmount), CurrencySymbolType.Summary); }
		}

		public string NonLaborSalesAmount
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.NonLaborSalesAmount), CurrencySymbolType.Summary); }
		}

		public string LaborSalesAmount
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.LaborSalesAmount), CurrencySymbolType.Summary); }
		}

		public string TotalCostAmount
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.TotalCostAmount), CurrencySymbolType.Summary); }
		}

		public string NonLaborCostAmount
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.NonLaborCostAmount), CurrencySymbolType.Summary); }
		}

		public string LaborCostAmount
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.LaborCostAmount), CurrencySymbolType.Summary); }
		}

		public string TotalProfit
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.TotalProfit), CurrencySymbolType.Summary); }
		}

		public string NonLaborProfit
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.NonLaborProfit), CurrencySymbolType.Summary); }
		}

		public string LaborProfit
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.LaborProfit), CurrencySymbolType.Summary); }
		}

		public string TotalMargin
		{
			// Margins and markups are percentages, so they never go through ApplyCurrencySymbol.
			get { return Measure.PercentToString(FepWorkSheet.TotalMargin); }
		}

		public string NonLaborMargin
		{
			get { return Measure.PercentToString(FepWorkSheet.NonLaborMargin); }
		}

		public string LaborMargin
		{
			get { return Measure.PercentToString(FepWorkSheet.LaborMargin); }
		}

		public string TotalMarkup
		{
			get { return Measure.PercentToString(FepWorkSheet.TotalMarkup); }
		}

		public string NonLaborMarkup
		{
			get { return Measure.PercentToString(FepWorkSheet.NonLaborMarkup); }
		}

		public string LaborMarkup
		{
			get { return Measure.PercentToString(FepWorkSheet.LaborMarkup); }
		}

		public string TotalTaxAmount
		{
			get
			{
				PrecisionDouble? val = FepWorkSheet.TotalTaxAmount;
				// Shows an empty string, not zero, when the sheet has no tax total.
				if (val == null)
					return String.Empty;
				return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(val.Value), CurrencySymbolType.Summary);
			}
		}

		public string TotalSalesTaxAmount
		{
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.TotalSalesTaxAmount), CurrencySymbolType.Summary); }
		}

		public string TaxAmount
		{
			get
			{
				if (FepWorkSheet.TaxAmount == null)
					return String.Empty;
				return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.TaxAmount.Value), CurrencySymbolType.Summary);
			}
		}

		public string FreightAmount
		{
			get
			{
				if (FepWorkSheet.FreightAmount == null)
					return String.Empty;
				return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.FreightAmount.Value), CurrencySymbolType.Summary);
			}
			set
			{
				// A null result from the parser clears the freight.
				PrecisionDouble? val = Measure.StringToPrecisionDouble(value);
				FepWorkSheet.FreightAmount = val;
			}
		}

		public string DiscountAmount
		{
			get
			{
				if (FepWorkSheet.DiscountAmount == null)
					return String.Empty;
				return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.DiscountAmount.Value), CurrencySymbolType.Summary);
			}
			set
			{
				PrecisionDouble? val = Measure.StringToPrecisionDouble(value);
				// Entering an amount always turns the discount into a fixed value, even if it was
				// a percentage before. The getter then shows DiscountAmount as the sheet works it
				// out.
				FepWorkSheet.Discount.ConstantValue = val;
				FepWorkSheet.Discount.IsPercentage = false;
			}
		}

		public string DepositAmount
		{
			get
			{
				if (FepWorkSheet.DepositAmount == null)
					return String.Empty;
				return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.DepositAmount.Value), CurrencySymbolType.Summary);
			}
			set
			{
				// A null result from the parser clears the deposit.
				PrecisionDouble? val = Measure.StringToPrecisionDouble(value);
				FepWorkSheet.DepositAmount = val;
			}
		}

		public string TotalAmount
		{
			// Formatted and decorated the same way as the other summary amounts, using the Summary
			// kind.
			get { return ApplyCurrencySymbol(Measure.PrecisionDoubleToString(FepWorkSheet.TotalAmount), CurrencySymbolType.Summary); }
		}
	}
}
