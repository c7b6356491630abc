/*
 * Describes a tile product: how its waste is worked out, its outline kind and polygon, its sizes
 * as read-only doubles with settable PrecisionDouble partners named after Pre, the rotations under
 * which it looks the same, and an event about its shape changing in the model.
 */
namespace Gartatec.Production
{
    using System;
    using Gartatec.Measurement;
    using Gartatec.GeometryLib;

    /// <summary>
    /// A tile: its outline, size, symmetry and waste method (answered by TileProduct).
    /// </summary>
    public interface ITileProduct : IAreaProduct
    {
        TileCalcMethod CalcMethod { get; set; }
        double MinCalcWaste { get; }
        PrecisionDouble PreMinCalcWaste { get; set; }
        Polygon2d TilePolygon { get; }
        TilePolyType PolyType { get; set; }
        double EdgeLength { get; }
        PrecisionDouble PreEdgeLength { get; set; }
        double Width { get; }
        PrecisionDouble PreWidth { get; set; }
        double Length { get; }
        PrecisionDouble PreLength { get; set; }
        int SymRotationCount { get; }
        Point2d SymRotationCenter { get; }
        /// <summary>
        /// GetSymRotationAngle gives an angle per index, next to SymRotationCount and
        /// SymRotationCenter.
        /// </summary>
        Angle GetSymRotationAngle(int ind);
        bool CanReplace(ITileProduct rhs);
        double Thickness { get; }
        PrecisionDouble PreThickness { get; set; }
        event EventHandler<TileShapeChangedEventArgs> TileShapeChangedInModel;
    }
}
