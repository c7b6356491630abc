namespace Gartatec.Print
{
    /// <summary>
    /// Line styles of a print pen.
    /// </summary>
    public enum PrintPenStyle
    {
        Solid,
        Dash,
        Dot
    }
}
