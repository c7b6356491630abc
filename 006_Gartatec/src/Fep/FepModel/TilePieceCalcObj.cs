/*
 * Base for tile estimators that count pieces per assignment. A subclass's Calc over a list of
 * assignments fills the per-assignment shape area and piece count dictionaries, and the
 * single-assignment Calc override reads them back, turning the count into usage by multiplying by
 * PieceArea. CalcNoPiece settles assignments with no pattern or a random pattern first.
 * ApplyMinWaste scales counts up to the minimum waste, and GetCutRegion caches tile-local outlines
 * of modified tile units.
 */
using System.Collections.Generic;
using System.Collections;
using Gartatec.Production;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
    internal abstract class TilePieceCalcObj : TileCalcObj
    {

        /// <summary>
        /// Piece counts may be fractional; usage is rebuilt later as count times PieceArea.
        /// </summary>
        protected Dictionary<IAssignment, double> _dictPieceCnt = new Dictionary<IAssignment, double>();
        protected Dictionary<IAssignment, double> _dictShapeArea = new Dictionary<IAssignment, double>();
        protected Dictionary<ITileUnit, Poly2dInfo> _dictTuCutRgn = new Dictionary<ITileUnit, Poly2dInfo>();

        protected TileWasteAddonCalcObj _wasteAddonObj = null;
        /// <summary>
        /// The waste calculator is created on first access, so it is built only when some caller
        /// reads this property.
        /// </summary>
        protected TileWasteAddonCalcObj WasteAddonObj
        {
            get
            {
                if (_wasteAddonObj == null)
                    _wasteAddonObj = new TileWasteAddonCalcObj(Tile, Ret);
                return _wasteAddonObj;
            }
        }

        public double HalfPieceArea
        {
            get { return _halfArea; }
        }


        protected double _halfArea;

        public TilePieceCalcObj(ITileProduct tile, TileEstimateResult ret)
            : base(tile, ret)
        {
            // Half of one piece's area: for example, PieceArea 0.09 gives 0.045.
            _halfArea = PieceArea / 2;
        }

        public abstract bool Calc(IList<IAssignment> ags, EstimatingEventArgs args);

        /// <summary>
        /// 優先判斷，平面、現場板圖才是放樣成果均應優先檢查
        /// </summary>
        protected bool CalcNoPiece(IAssignment ag, out double shapeArea, out double tileUsage)
        {
            if (CalcNoPattern(ag, out shapeArea, out tileUsage))
            {
                _dictShapeArea[ag] = shapeArea;
                // The usage is stored as a piece count: usage 0.18 with PieceArea 0.09 gives 2
                // pieces, so the single-assignment Calc returns 0.18 again.
                _dictPieceCnt[ag] = tileUsage / PieceArea;
                return true;
            }
            // 磚圖案, 此平面區域 無磚圖案覆蓋
            // 但假如應用於 變形磚付工區時，工料則和隨機貼磚一樣
            else if (ag.TilePattern.IsRandom(Tile))
            {
                WasteAddonObj.Calc(ag, out shapeArea, out tileUsage);
                _dictShapeArea[ag] = shapeArea;
                _dictPieceCnt[ag] = tileUsage / PieceArea;
                // The error bit is OR-ed in so that earlier error bits are kept, and the offending
                // shape's name is recorded.
                Ret.Error |= ResultError.PieceCalcTileInRandom;
                Ret.LastErrorShape = EstimateResult.GetErrorShapeName(ag.AssignShape);
                return true;
            }
            return false;
        }

        public override void Calc(IAssignment ag, out double shapeArea, out double tileUsage)
        {
            // For an assignment that was never stored, TryGetValue yields 0, so both the area and
            // the usage come back as 0.
            _dictShapeArea.TryGetValue(ag, out shapeArea);
            double totalPieceCnt;
            _dictPieceCnt.TryGetValue(ag, out totalPieceCnt);

            tileUsage = PieceArea * totalPieceCnt;
        }

        /// <summary>
        /// 最小浪費量考量: 如磚淨用量低於最低，則應該補足
        /// 本方式只能證明融合計算模式下的 總量成果，但不能確保 個別指定區證明
        /// </summary>
        protected void ApplyMinWaste(IList<IAssignment> ags, double totalShapeArea, double totalTileUsage)
        {
            // With zero usage the factor below would divide by zero, so the counts are left as
            // they are.
            if (GeoMath.AreGeoEqual(totalTileUsage, 0))
                return;

            var MinTileUsage = totalShapeArea * (1 + Tile.MinCalcWaste);
            if (GeoMath.AreGeoGreaterOrEqual(totalTileUsage, MinTileUsage ))
                return;

            // For example, area 10 with MinCalcWaste 0.05 gives a minimum of 10.5; a usage of 10
            // gives factor 1.05, and each listed assignment's count rises 5%. An assignment with
            // no count gets a new entry of 0.
            var factor = MinTileUsage / totalTileUsage;

            foreach (var ag in ags)
            {
                double count;
                _dictPieceCnt.TryGetValue(ag, out count);
                _dictPieceCnt[ag] = count * factor;
            }
        }

        /// <summary>
        /// 本指定區為區切則回傳邊框多邊形，否則直接回存原 tileRegion
        /// </summary>
        protected Poly2dInfo GetCutRegion(ITileUnit tu, Poly2dInfo rgnTile)
        {
            // A region passed in by the caller, or an unmodified unit, is returned unchanged.
            if (rgnTile != null || !tu.IsModified)
                return rgnTile;

            Poly2dInfo rgnCut;
            _dictTuCutRgn.TryGetValue(tu, out rgnCut);
            if (rgnCut == null)
            {
                // The inverted tile matrix maps the unit polygon into tile-local coordinates, and
                // the result is cached per tile unit.
                Matrix2d mtx = new Matrix2d(tu.TileMatrix);
                mtx.Invert();

                Polygon2d poly = tu.TileUnitPolygon;
                poly.Transform(mtx);

                rgnCut = poly.PolyInfo;
                _dictTuCutRgn[tu] = rgnCut;
            }

            return rgnCut;
        }
    }
}
