namespace Gartatec.Production
{
    /// <summary>
    /// What TilePattern.InvalidatePattern drops so that it is worked out again.
    /// </summary>
    [System.Flags]
    internal enum TPInvalidateFlag
    {
        Pattern = 1,
        TileProducts = 2,
        All = Pattern | TileProducts,
    }
}
