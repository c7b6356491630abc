namespace Gartatec.Production
{
    /// <summary>
    /// Where the first cut of a layout starts.
    /// </summary>
    public enum FirstCutOption
    {
        None,
        Single,
        Alternating,
    }
}
