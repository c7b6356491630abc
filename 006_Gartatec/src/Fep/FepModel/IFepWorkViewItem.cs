/*
 * Describes a string-valued display row for one work item, which it exposes through FepWorkItem.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    public interface IFepWorkViewItem : IWorkViewItem
    {
        IFepWorkItem FepWorkItem { get; }

        String FloorName { get; set; }

        String RoomName { get; set; }

        String ItemName { get; set; }
        
        UInt32 DisplayColor { get; set; }
        /// <summary>
        /// Trade is typed FepTrade here, not the TradeType used by IFepWorkItem.
        /// </summary>
        FepTrade Trade { get; set; }
        
        String Description { get; set; }
        
        String VendorSku { get; set; }

        String SourceShapes { get; set; }

        String Unit { get; set; }
        /// <summary>
        /// Takes two unit strings and returns a nullable Double, so callers must handle a null
        /// result.
        /// </summary>
        Nullable<Double> GetUnitRatio(String lhs, String rhs);

        String Qty { get; set; }
        /// <summary>
        /// ExtraQty, WasteRatio and WasteAddon are get-only here, though the last two are settable
        /// on IFepWorkItem.
        /// </summary>
        String ExtraQty { get; }

        String CostPrice { get; set; }
        String SalesPrice { get; set; }

        String Markup { get; set; }
        String ProfitMargin { get; set; }

        String CostAmount { get; set; }
        String SalesAmount { get; set; }

        Boolean IsLabor { get; set; }

        Boolean Taxable { get; set; }
        String TaxAmount { get; set; }
        String SalesTaxAmount { get; set; }
       
        String AssignUnitQty { get; set; }
        String WasteRatio { get; }
        String WasteAddon { get; }
        
        String BasePerimeter { get; set; }
    }
}
