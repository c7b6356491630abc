namespace Gartatec.Print
{
    /// <summary>
    /// Paper sizes a report can prefer; Unknown leaves the choice to the printer.
    /// </summary>
    public enum PrintPapeSize
    {
        Unknown,
        A3,
        A4,
        A5,
        Letter,
        Legal
    }
}
