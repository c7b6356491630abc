namespace Gartatec.Production
{
    /// <summary>
    /// How the waste of a tile product is worked out.
    /// </summary>
    public enum TileCalcMethod
    {
        WasteAddon,
        NoReuse,
        HalfReuse,
        CutAndFit,
    }
}
