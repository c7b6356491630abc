/*
 * Describes a tile pattern with its tile units, tile products, grout product and width, and
 * randomizers that tie a tile product to other tiles with a percent. It also gives the matrices
 * between pattern space and logical positions for a layout direction, plus template flags and a
 * validity check.
 */
namespace Gartatec.Production
{
    using System;
    using System.Collections.Generic;
    using Gartatec.Measurement;
    using Gartatec.GeometryLib;

    /// <summary>
    /// A pattern of tile units repeated along two vectors, with grout (answered by TilePattern).
    /// </summary>
    public interface ITilePattern : IAreaProduct, IProductCombo
    {
        bool IsTemplate { get; set; }
        bool IsSysTemplate { get; set; }
        string Matcher { get; set; }
        bool IsPlank { get; }
        bool IsRandomPlank { get; }
        IList<ITileUnit> TileUnits { get; }
        ITileUnit GetTileUnit(int index);
        Polygon2d PatternPolygon { get; }
        /// <summary>
        /// SetVectors sets both repeat vectors in one call; Vector1 and Vector2 have no setters of
        /// their own.
        /// </summary>
        void SetVectors(Vector2d vt1, Vector2d vt2);
        Vector2d Vector1 { get; }
        Vector2d Vector2 { get; }
        bool IsValid { get; }
        bool Validate();
        bool IsAssignable { get; }
        IList<KeyValuePair<Vector2d, Vector2d>> GetAllTiling(bool rectVariants);
        IList<ITileProduct> TileProducts { get; }
        IProduct GroutProduct { get; set; }
        double GroutWidth { get; set; }
        double Thickness { get; }
        bool UpdateAfterTileShapeChanged();
        IList<TileRandomizer> GetRandomizers(ITileProduct org);
        bool SetRandomizers(ITileProduct org, IList<TileRandomizer> lst);
        /// <summary>
        /// Every randomizer member below takes the original tile product as org; adding one gives a
        /// percent, removing one needs only the two tiles, and ClearRandomizer drops them all.
        /// </summary>
        bool AddRandomizer(ITileProduct org, ITileProduct tile, PrecisionDouble percent);
        bool RemoveRandomizer(ITileProduct org, ITileProduct tile);
        void ClearRandomizer();
        PrecisionDouble GetPercentAsOrignalOrRandomizer(ITileProduct org, ITileProduct rnd);
        IDictionary<ITileProduct, PrecisionDouble> GetOriginalTiles(ITileProduct rnd);
        bool? IsRandomizer(ITileProduct tile);
        bool HasRandomizer { get; }
        bool IsRandom(ITileProduct tile);
        bool ReplaceTileReference(ITileProduct oldTile, ITileProduct newTile, bool checkSame);
        Matrix2d MatrixToPatternSpace { get; }
        Matrix2d GetMatrixToLogical(Point2d patternPos, Angle layoutDir);
        Matrix2d GetMatrixToLogical(Point2d patternPos, Angle layoutDir, int pos1, int pos2);
        IDictionary<TilePosition,Poly2dInfo> PrimaryTilePositions { get; }
    }
}
