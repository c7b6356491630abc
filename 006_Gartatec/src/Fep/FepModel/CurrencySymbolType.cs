namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Where a worksheet view puts the currency symbol; the view's setting is a set of these flags.
    /// </summary>
    [System.Flags]
    public enum CurrencySymbolType
    {
        Summary = 1,
        ItemTotal = 2,
        ItemOther = 4,
        All = Summary | ItemTotal | ItemOther,
    }
}
