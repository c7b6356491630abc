/*
 * Describes one placed tile: its pattern, tile product, placement matrix, polygons and bounding
 * rectangle, plus members to move, transform, cut and re-tile it; property changes are announced
 * through INotifyPropertyChanged.
 */
namespace Gartatec.Production
{
    using System.ComponentModel;
    using Gartatec.Xmlable;
    using Gartatec.GeometryLib;

    /// <summary>
    /// One tile placed in a tile pattern (answered by TileUnit).
    /// </summary>
    public interface ITileUnit : IXmlable, INotifyPropertyChanged
    {
        ITilePattern Parent { get; }
        ITileProduct Tile { get; }
        bool IsInsert { get; set; }
        Matrix2dData TileMatrix { get; }
        Polygon2d TileUnitPolygon { get; }
        Rect2d TileUnitRect { get; }
        bool IsModified { get; }
        Polygon2dObj GroutedPolygon { get; }
        void ResetAllPolygons();
        bool SetAllPolygons(Polygon2dObj poly, bool isCutting);
        bool IsCutted { get; set; }
        void Offset(Vector2d v);
        void Transform(Matrix2d mt);
        bool ReplaceTileProduct(ITileProduct tile);
    }
}
