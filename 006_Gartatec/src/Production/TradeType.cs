namespace Gartatec.Production
{
    /// <summary>
    /// The trade a product belongs to; Extended names its own trade in ExtendedTrade.
    /// </summary>
    public enum TradeType
    {
        None,
        Carpet,
        Vinyl,
        WallPaper,
        Laminate,
        HardWood,
        Tile,
        Concrete,
        Paint,
        Misc,
        Labor,
        Freight,
        Extended,
    }
}
