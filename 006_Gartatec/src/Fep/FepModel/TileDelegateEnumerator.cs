/*
 * Adapts two delegates to ITileEnumerator so a lambda can drive TilePatternEstimate.TraverseTiles.
 * EnumrateTile forwards straight to its delegate. Without a skip delegate, Skip returns false, so
 * every unit is walked.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    public class TileDelegateEnumerator : ITileEnumerator
    {
        public TileDelegateEnumerator(EnumrateTileDelegate delEnumTile, SkipUnitIndexDelegate delSkipIndex = null)
        {
            _delEnumTile = delEnumTile;
            _delSkipIndex = delSkipIndex;
        }

        private EnumrateTileDelegate _delEnumTile;
        private SkipUnitIndexDelegate _delSkipIndex;
        public bool Skip(int tileUnitIndex)
        {
            if (_delSkipIndex == null)
                return false;
            return _delSkipIndex(tileUnitIndex);
        }

        public bool EnumrateTile(TilePosition tilePos, ITileUnit tu, Poly2dInfo rgnTile)
        {
            return _delEnumTile(tilePos, tu, rgnTile);
        }
    }
}
