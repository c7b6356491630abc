namespace Gartatec.Xmlable
{
    /// <summary>
    /// Fill hatching of a product's area; None draws a plain fill.
    /// </summary>
    public enum HatchStyle
    {
        None
    }
}
