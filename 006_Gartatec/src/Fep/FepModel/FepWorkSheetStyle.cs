namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// How a new worksheet groups its items (WorkSheetFactory.CreateFepWorkSheet).
    /// </summary>
    public enum FepWorkSheetStyle
    {
        ByProduct,
        ByRoom,
        ByProductTrade,
        ByProductBreakByRoom,
    }
}
