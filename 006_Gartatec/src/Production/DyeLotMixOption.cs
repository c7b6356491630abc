namespace Gartatec.Production
{
    /// <summary>
    /// Whether the cuts of one room may come from rolls of different dye lots.
    /// </summary>
    public enum DyeLotMixOption
    {
        None,
        Sequential,
        Prohibited,
    }
}
