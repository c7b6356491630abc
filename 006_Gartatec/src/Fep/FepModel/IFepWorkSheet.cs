/*
 * Describes a work sheet: contacts, currency and tax settings, a read-only list of work items,
 * import from a project model or an estimate area, item merging, and summary amounts. The totals
 * are read-only PrecisionDouble values, so they come from the sheet and its items and cannot be
 * set directly. The settable amounts are freight and deposit.
 */
using System;
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.Measurement;
using Gartatec.Fep.Model;


namespace Gartatec.Fep.FepModel
{
    public interface IFepWorkSheet : IWorkSheet
    {
        Boolean MergeAddons { get; set; }
        Boolean CanMergeAddons { get; }

        String Contact1 { get; set; }
        String Contact2 { get; set; }
        String CurrencySymbol { get; set; }
        Boolean CurrencySymbolOnLeft { get; set; }
        IList<IFepWorkItem> FepItems { get; }
        FepWorkSheetType Type { get; set; }
        
        String TaxName { get; set; }
        /// <summary>
        /// Here TaxRate is nullable but IsUseTax is a plain Boolean, whereas on a work item both
        /// are nullable.
        /// </summary>
        Nullable<PrecisionDouble> TaxRate { get; set; }
        Boolean IsUseTax { get; set; }

        IDiscountData Discount { get; }
        void ImportProjectInfo(IFepModel model);
        Boolean IsGroupByShape { get; }
        Boolean IsLaborSeparated { get; }

        Boolean UseCostPrice { get; set; }
        Boolean NonlaborPriceZero { get; set; }

        WorkSheetItemType ItemType { get; set; }
        /// <summary>
        /// ImportEstimation has three overloads: a model with a SkipEstimateArea argument, a model
        /// alone, or a single estimate area. In each, proc defaults to null and clear is required.
        /// </summary>
        void ImportEstimation(IFepModel model, SkipEstimateArea skipEA, Boolean clear, IFepWorkItemImportProcessor proc = null);
        void ImportEstimation(IFepModel model, Boolean clear, IFepWorkItemImportProcessor proc = null);
        void ImportEstimation(IEstimateArea ea, Boolean clear, IFepWorkItemImportProcessor proc = null);
        void MergeItems(IList<IFepWorkItem> items);

        String Note { get; set; }
        /// <summary>
        /// Sales, cost, profit, margin and markup each come as a Total, NonLabor and Labor triple.
        /// </summary>
        PrecisionDouble TotalSalesAmount { get; }
        PrecisionDouble NonLaborSalesAmount { get; }
        PrecisionDouble LaborSalesAmount { get; }

        PrecisionDouble TotalCostAmount { get; }
        PrecisionDouble NonLaborCostAmount { get; }
        PrecisionDouble LaborCostAmount { get; }

        PrecisionDouble TotalProfit { get; }
        PrecisionDouble NonLaborProfit { get; }
        PrecisionDouble LaborProfit { get; }

        PrecisionDouble TotalMargin { get; }
        PrecisionDouble NonLaborMargin { get; }
        PrecisionDouble LaborMargin { get; }

        PrecisionDouble TotalMarkup { get; }
        PrecisionDouble NonLaborMarkup { get; }
        PrecisionDouble LaborMarkup { get; }

        /// <summary>
        /// TotalTaxAmount, TaxAmount and DiscountAmount are nullable and read-only. FreightAmount
        /// and DepositAmount are nullable and settable.
        /// </summary>
        Nullable<PrecisionDouble> TotalTaxAmount { get; }
        PrecisionDouble TotalSalesTaxAmount { get; }

        Nullable<PrecisionDouble> TaxAmount { get; }
        
        Nullable<PrecisionDouble> FreightAmount{ get; set; }
        Nullable<PrecisionDouble> DiscountAmount { get; }
        Nullable<PrecisionDouble> DepositAmount { get; set; }

        PrecisionDouble TotalAmount { get; }
    }
}
