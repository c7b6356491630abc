/*
 * Declares how a shape holds tile layout data: the tile pattern and its area, and cut data set per
 * tile product. It also holds a list of replacements that put another tile, with symmetry and
 * rotation, at chosen positions. ITileCutData describes one cut piece, with its original, aligned
 * and taken regions and the other pieces recorded as takers.
 */
namespace Gartatec.Fep.FepModel {

   using Gartatec.GeometryLib;
   using Gartatec.Production;
   using Gartatec.Fep.Model;
   using Gartatec.Xmlable;
   using System.Collections.Generic;

   public interface ITileContainer {
      ITilePattern TilePattern { get; }
      double TilePatternArea { get; }
      IEnumerable<ITileCutData> TileCutDatas { get; }
      void SetTileCutData(ITileProduct tile, IList<ITileCutData> datas);
      void ClearTileCutData();

      IList<KeyValuePair<TilePosition, TileSymRotationInd>> TileReplacement { get; }
      bool ReplaceTile(TilePosition pos, TileSymRotationInd tile);
      bool AddTileReplacement(IEnumerable<KeyValuePair<TilePosition, TileSymRotationInd>> replacement);
      bool CanTileBeReplaced(TilePosition pos, ITileProduct tile);
      void ValidateTileReplacement();
      bool HasInvalidReplacement { get; }
      void RemoveTileReplacement(IList<TilePosition> poses);
      void ClearTileReplacement();
      bool HasTileReplacement { get; }
      IList<ITileProduct> TileReplacers { get; }
      /// <summary>
      /// Bool plus out parameter: check the result before using tile.
      /// </summary>
      bool GetTileReplacer(TilePosition pos, out TileSymRotationInd tile);
      ITileProduct GetProductAt(TilePosition pos);
      /// <summary>
      /// Both this and the next method write positions into a list the caller supplies.
      /// </summary>
      void GetReplacerPositions(ITileProduct replacer, IList<TilePosition> poses);
      void GetPositionsBeenReplaced(ITileProduct subject, IList<TilePosition> poses);

      bool IsReplacedByOther(ITileProduct subject);
      bool RemoveTileReplacer(ITileProduct replacer);
      bool ReplaceTileReplacer(ITileProduct tile, ITileProduct newTile);
   }

   public interface ITileCutData : IXmlable {
      IAssignment Assignment { get; }
      /// <summary>
      /// CutFrom refers to another ITileCutData, so cut data can form chains.
      /// </summary>
      ITileCutData CutFrom { get; }
      TilePosition Position { get; }
      Poly2dInfo OriginalRegion { get; }
      Matrix2d Alignment { get; }
      bool IsAligned { get; }
      Poly2dInfo AlignedRegion { get; }
      Poly2dInfo TakenRegion { get; }
      IList<ITileCutData> Takers { get; }
      void AddTakers(ITileCutData taker);
      bool HitTest(Point2d pt);
   }
}
