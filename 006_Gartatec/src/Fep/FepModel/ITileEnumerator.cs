/*
 * Declares a tile walk callback that can skip a tile unit index and receives a tile's position,
 * unit and region.
 */
namespace Gartatec.Fep.FepModel {

   using Gartatec.GeometryLib;
   using Gartatec.Production;
   using Gartatec.Fep.Model;

   public interface ITileEnumerator {
      bool Skip(int tileUnitIndex);
      bool EnumrateTile(TilePosition tilePos, ITileUnit tu, Poly2dInfo rgnTile);
   }
}
