namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// The kind of a worksheet; stored as a number, values outside Proposal..Undefined load as Proposal.
    /// </summary>
    public enum FepWorkSheetType
    {
        Proposal,
        Invoice,
        PurchaseOrder,
        WorkOrder,
        Quotation,
        ShippingOrder,
        MaterialSheet,
        LaborCost,
        ChangeRequest,
        AddModification,
        PhoneDiagram,
        Flooring,
        Estimation,
        ChangeOrder,
        Remodel,
        LoadSheet,
        PanelSheet,
        SKUChecker,
        SystemSpec,
        UpsSheet,
        Unknow,
        Undefined,
    }
}
