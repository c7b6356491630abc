using Gartatec.GeometryLib;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Called for each tile of a pattern laid on a region: its position, its unit and the part of
    /// it inside the region (TileDelegateEnumerator).
    /// </summary>
    public delegate bool EnumrateTileDelegate(TilePosition tilePos, ITileUnit tu, Poly2dInfo rgnTile);
}
