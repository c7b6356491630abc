namespace Gartatec.Print
{
    /// <summary>
    /// Vertical placement of a print object in its cell.
    /// </summary>
    public enum VertAlignment
    {
        Center,
        Top,
        Bottom
    }
}
