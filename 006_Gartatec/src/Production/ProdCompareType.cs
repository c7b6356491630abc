namespace Gartatec.Production
{
    /// <summary>
    /// Which groups of product data IsSameWith compares and CopyDataFrom copies.
    /// </summary>
    [System.Flags]
    public enum ProdCompareType
    {
        None = 0,
        Desc = 1 << 0,
        Color = 1 << 1,
        Hatch = 1 << 2,
        Symbol = 1 << 3,
        Trade = 1 << 4,
        VendorManu = 1 << 5,
        VendorSku = 1 << 6,
        Texture = 1 << 7,
        Image = 1 << 8,
        Unit = 1 << 9,
        SalesPrice = 1 << 10,
        CostPrice = 1 << 11,
        BoxSalesPrice = 1 << 12,
        BoxCostPrice = 1 << 13,
        BoxName = 1 << 14,
        BoxAmount = 1 << 15,
        SaleByBox = 1 << 16,
        Taxable = 1 << 17,
        Path = 1 << 18,
        IsAddon = 1 << 19,
        Addons = 1 << 20,

        All = (1 << 21) - 1,

        /// <summary>Everything that the plan keeps of a product: all but its hatch and its catalogue folder.</summary>
        Model = All & ~(Hatch | Path),
    }
}
