namespace Gartatec.Production
{
    /// <summary>
    /// What a product unit measures.
    /// </summary>
    public enum ProductUnitType
    {
        None,
        Length,
        Area,
        Volume,
        Each,
    }
}
