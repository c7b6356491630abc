namespace Gartatec.Print
{
    /// <summary>
    /// Whether a print object is drawn: Hidden keeps its space, Collapsed gives it up. Visible is 0, the value a missing attribute reads as.
    /// </summary>
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
