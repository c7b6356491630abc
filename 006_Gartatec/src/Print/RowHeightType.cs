namespace Gartatec.Print
{
    /// <summary>
    /// How a table row's height is given: fitted to its content, in pixels, or as a percentage of the page.
    /// </summary>
    public enum RowHeightType
    {
        Auto,
        Pixel,
        PagePercent
    }
}
