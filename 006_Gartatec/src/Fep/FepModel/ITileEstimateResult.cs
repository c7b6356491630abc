/*
 * Declares an area-based estimate result for a tile product, adding its tile settings and a count
 * of tile pieces.
 */
namespace Gartatec.Fep.FepModel {
   using Gartatec.Fep.Model;
   using Gartatec.Production;
   using Gartatec.Xmlable;
   using System.ComponentModel;

   public interface ITileEstimateResult : IAreaEstimateResult, IEstimateResult, INotifyPropertyChanged, IXmlable {
      TileSetting Setting { get; }
      ITileProduct TileProduct { get; }

      int TilePieceCount { get; }
   }
}
