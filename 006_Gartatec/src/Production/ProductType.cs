namespace Gartatec.Production
{
    /// <summary>
    /// The kind of a product; ProductTypeExt maps it to its category, trade, assign type and units.
    /// </summary>
    public enum ProductType
    {
        None,
        CarpetRoll,
        VinylRoll,
        WallPaper,
        CarpetTile,
        VinylTile,
        Tile,
        Laminate,
        Hardwood,
        Concrete,
        Paint,
        Grout,
        TilePattern,
        AreaSurface,
        AreaUnderlay,
        AreaAdhesive,
        Transition,
        Bullnose,
        Trim,
        WallBase,
        LinearRegular,
        Count,
        Labor,
        Freight,

        // Older types, read from files and loaded as LinearRegular or Tile.
        TileRegular2,
        TileRegular3,
        LinearRegular2,
        LinealRegular3,

        // Kinds of tile that only pick their layout settings.
        NatureStone,
        ParquetStone,
        WoodPlank,
        Parquet,
    }
}
