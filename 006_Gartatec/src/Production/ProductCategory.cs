namespace Gartatec.Production
{
    /// <summary>
    /// The estimating category of a product type (ProductTypeExt.GetCategory).
    /// </summary>
    public enum ProductCategory
    {
        None,
        Roll,
        Tile,
        Area,
        Volume,
        TilePattern,
        Linear,
        Count,
        General,
    }
}
