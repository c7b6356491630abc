namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// The kind of a worksheet; stored as a number, values outside Proposal..ShippingOrder load as Proposal.
    /// </summary>
    public enum FepWorkSheetType
    {
        Proposal,
        Invoice,
        PurchaseOrder,
        WorkOrder,
        Quotation,
        ShippingOrder,
    }
}
