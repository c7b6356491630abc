namespace Gartatec.Production
{
    /// <summary>
    /// How the usage of an add-on product follows from its owner's estimate.
    /// </summary>
    public enum AddonMethod
    {
        ShapeQty,
        ProductUsage,
        FloorArea,
        BasePerimeter,
        SeamLen,
        AllCornerCnt,
        InsideCornerCnt,
        OutsideCornerCnt,
        Grout,
        TilePerimeterMode,
        TilePieceMode,
        TilePerimeterCostAroundOneTilePiece,
        TilePerimeterCostAroundAllTilePiece,
        TilePerimeterCostAroundShapePiece,
    }
}
