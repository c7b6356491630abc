/*
 * Describes the display side of a work sheet. It exposes the sheet and string-valued copies of its
 * currency, tax and summary figures, and splits the view items into all, labor and material lists.
 */
using System;
using System.Collections.Generic;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IFepWorkSheetView : IWorkSheetView
    {
        IFepWorkSheet FepWorkSheet { get; }

        /// <summary>
        /// Three separate read-only lists: FepItems, LaborItems and MaterialItems.
        /// </summary>
        IList<IFepWorkViewItem> FepItems { get; }
        IList<IFepWorkViewItem> LaborItems { get; }
        IList<IFepWorkViewItem> MaterialItems { get; }

        String CurrencySymbol { get; set; }
        Boolean CurrencySymbolOnLeft { get; set; }
        Boolean SubtotalGroup { get; set; }
        String SubtotalPrefix { get; set; }
        CurrencySymbolType CurrencySymbolSetting { get; set; }
        /// <summary>
        /// ApplyCurrencySymbol takes the currency symbol type as an argument, so a caller may
        /// format with a type other than CurrencySymbolSetting.
        /// </summary>
        String ApplyCurrencySymbol(String str, CurrencySymbolType cst);

        String TaxName { get; set; }
        /// <summary>
        /// TaxRate is a string here, while the work sheet holds it as a nullable PrecisionDouble.
        /// </summary>
        String TaxRate { get; set; }
        Boolean IsUseTax { get; set; }


#region SummarySection

        /// <summary>
        /// Every summary member in this region is a get-only string and matches a numeric amount of
        /// the same name on IFepWorkSheet.
        /// </summary>
        String TotalSalesAmount { get; }
        String NonLaborSalesAmount { get; }
        String LaborSalesAmount { get; }

        String TotalCostAmount { get; }
        String NonLaborCostAmount { get; }
        String LaborCostAmount { get; }

        String TotalProfit { get; }
        String NonLaborProfit { get; }
        String LaborProfit { get; }

        String TotalMargin { get; }
        String NonLaborMargin { get; }
        String LaborMargin { get; }

        String TotalMarkup { get; }
        String NonLaborMarkup { get; }
        String LaborMarkup { get; }

        String TotalTaxAmount { get; }
        String TotalSalesTaxAmount { get; }

        String TaxAmount { get; }
        String FreightAmount { get; }
        String DiscountAmount { get; }
        String DepositAmount { get; }

        String TotalAmount { get; }

#endregion
    }
}
