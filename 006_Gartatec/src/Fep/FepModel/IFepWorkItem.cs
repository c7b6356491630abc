/*
 * Describes one work sheet line: names for grouping, trade, vendor, product category and unit,
 * quantities, box sale data, cost and sales prices, markup and margin, tax, waste and roll or tile
 * sizes. It links back to its sheet through FepWorkSheet. Each property marked WorkItemProperty
 * carries an index, and some also set Groupable.
 */
using System;
using System.Collections.Generic;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using System.ComponentModel;

namespace Gartatec.Fep.FepModel
{
    public interface IFepWorkItem : IWorkItem
    {
        IFepWorkSheet FepWorkSheet { get; }

        /// <summary>
        /// Across the file the WorkItemProperty indices run from 0 to 24 with no gaps or repeats.
        /// Groupable is set only on FloorName, RoomName, ItemName, Trade, Vendor and IsLabor.
        /// </summary>
        [WorkItemProperty(0, Groupable = true)]
        String FloorName { get; set; }

        [WorkItemProperty(1, Groupable = true)]
        String RoomName { get; set; }

        [WorkItemProperty(2, Groupable = true)]
        String ItemName { get; set; }

        [WorkItemProperty(3, Groupable = true)]
        TradeType Trade { get; set; }
        
        /// <summary>
        /// ExtendedTrade and DisplayColor carry no WorkItemProperty attribute. The same is true of
        /// ProdCategory, the unit lists, LogicalQty, the unit and box price fields, TaxRate,
        /// IsUseTax, AssignQty and the roll and tile sizes.
        /// </summary>
        String ExtendedTrade { get; set; }
        UInt32 DisplayColor { get; set; }

        [WorkItemProperty(4)]
        String Description { get; set; }
        
        [WorkItemProperty(5, Groupable = true)]
        String Vendor { get; set; }

        [WorkItemProperty(6)]
        String VendorSku { get; set; }

        [WorkItemProperty(7)]
        String SourceShapes { get; set; }

        ProductCategory ProdCategory { get; set; }

        /// <summary>
        /// PossibleUnits is an IList, while CurMeasureSystemPossibleUnits is only an IEnumerable
        /// and cannot be indexed or counted without enumerating it.
        /// </summary>
        IList<ProductUnit> PossibleUnits { get; }
        IEnumerable<ProductUnit> CurMeasureSystemPossibleUnits { get; }
        Double LogicalQty { get; set; }

        [WorkItemProperty(8)]
        ProductUnit Unit { get; set; }
       
        PrecisionDouble UnitQty { get; set; }
        PrecisionDouble UnitCostPrice { get; set; }
        PrecisionDouble UnitSalesPrice { get; set; }


        Boolean SaleByBox { get; set; }

        String BoxName { get; set; }
        PrecisionDouble BoxUnitAmount { get; set; }
        Double BoxLogicalAmount { get; set; }
        Int32 BoxCount { get; set; }
        PrecisionDouble BoxCostPrice { get; set; }
        PrecisionDouble BoxSalesPrice { get; set; }

        [WorkItemProperty(9)]
        PrecisionDouble Qty { get; set; }

        /// <summary>
        /// ExtraQty is a get-only string, unlike the numeric, settable Qty above it.
        /// </summary>
        [WorkItemProperty(10)]
        String ExtraQty { get; }

        [WorkItemProperty(11)]
        PrecisionDouble CostPrice { get; set; }

        [WorkItemProperty(12)]
        PrecisionDouble SalesPrice { get; set; }

        [WorkItemProperty(13)]
        PrecisionDouble Markup { get; set; }

        [WorkItemProperty(14)]
        PrecisionDouble ProfitMargin { get; set; }

        [WorkItemProperty(15)]
        PrecisionDouble CostAmount { get; set; }

        [WorkItemProperty(16)]
        PrecisionDouble SalesAmount { get; set; }

        [WorkItemProperty(17, Groupable = true)]
        Boolean IsLabor { get; set; }

        [WorkItemProperty(18)]
        Boolean Taxable { get; set; }

        /// <summary>
        /// TaxRate and IsUseTax are nullable, so null is a distinct state from a rate of zero or
        /// false.
        /// </summary>
        Nullable<PrecisionDouble> TaxRate { get; set; }
        Nullable<Boolean> IsUseTax { get; set; }

        [WorkItemProperty(19)]
        PrecisionDouble TaxAmount { get; set; }

        [WorkItemProperty(20)]
        PrecisionDouble SalesTaxAmount { get; set; }
        
        /// <summary>
        /// AssignQty is a plain Double without an attribute, beside the attributed PrecisionDouble
        /// AssignUnitQty.
        /// </summary>
        Double AssignQty { get; set; }
        [WorkItemProperty(21)]
        PrecisionDouble AssignUnitQty { get; set; }

        [WorkItemProperty(22)]
        PrecisionDouble WasteRatio { get; set; }

        [WorkItemProperty(23)]
        PrecisionDouble WasteAddon { get; set; }

        [WorkItemProperty(24)]
        Double BasePerimeter { get; set; }

        PrecisionDouble LogicalRollWidth { get; set; }
        PrecisionDouble LogicalRollLength { get; set; }
        PrecisionDouble TilePieceArea { get; set; }
        Int32 TilePieceCount { get; set; }
    }
}
