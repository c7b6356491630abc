/*
 * Base for per-tile estimating objects. CreateCalcObj picks a subclass from the tile's CalcMethod,
 * and any value other than the three named ones gets TileWasteAddonCalcObj. The constructor caches
 * the tile polygon's signed area as PieceArea and keeps the shared TileEstimateResult, whose
 * settings and error flags the helpers read and write. CalcNoPattern settles assignments that have
 * no field pattern or a random-plank pattern before any per-tile work. TraverseTiles wraps two
 * delegates in a TileDelegateEnumerator and hands them to TilePatternEstimate.TraverseTiles.
 */
using Gartatec.Production;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
    internal abstract class TileCalcObj
    {
        protected internal TileEstimateResult Ret
        {
            get { return _ret; }
        }
        ITileProduct _tile;

        TileEstimateResult _ret;

        public double PieceArea
        {
            get { return _pieceArea; }
        }
        double _pieceArea;

        public static TileCalcObj CreateCalcObj(ITileProduct tile, TileEstimateResult ret)
        {
            switch (tile.CalcMethod)
            {
                case TileCalcMethod.HalfReuse:
                    return new TileHalfReuseCalcObj(tile, ret);

                case TileCalcMethod.CutAndFit:
                    return new TileCutAndFitCalcObj(tile, ret);

                case TileCalcMethod.NoReuse:
                    return new TileNoReuseCalcObj(tile, ret);
            }

            return new TileWasteAddonCalcObj(tile, ret);
        }

        public abstract void Calc(IAssignment ag, out double shapeArea, out double tileUsage);

        /// <summary>
        /// Returns true when the result is final. With no pattern, the whole TilePatternArea is
        /// used. A random-plank pattern scales that area by this tile's share of unit widths: units
        /// 100, 100 and 200 wide, with this tile on the 200 one, give 200/400 = 0.5. Otherwise it
        /// returns false with zeros, and sets InvalidTilePattern plus the shape name only when the
        /// pattern is not assignable.
        /// </summary>
        protected bool CalcNoPattern(IAssignment ag, out double shapeArea, out double tileUsage)
        {
            // 平面有效，但無現場放樣圖案
            if (ag.TilePattern == null)
            {
                shapeArea = ag.TilePatternArea;
                tileUsage = shapeArea * Tile.QtyToUsageFactor;
                return true;
            }
            // 貼現場放樣圖案： 隨機板之工料=指定區域*板圖案的覆蓋率
            else if (ag.TilePattern.IsRandomPlank)
            {
                shapeArea = ag.TilePatternArea;

                double w1 = 0;
                double w2 = 0;
                foreach (var tu in ag.TilePattern.TileUnits)
                {
                    if (tu.Tile == this.Tile)
                        w1 += tu.Tile.Width;
                    w2 += tu.Tile.Width;
                }

                shapeArea *= w1 / w2;

                tileUsage = shapeArea * Tile.QtyToUsageFactor;
                return true;
            }

            //磚類板類 平面可工料，卻拿不到磚圖案 (1) shape 面積太小  (2) shape face 有 bug
            else if (!ag.TilePattern.IsAssignable)
            {
                Ret.Error |= ResultError.InvalidTilePattern;
                Ret.LastErrorShape = EstimateResult.GetErrorShapeName(ag.AssignShape);
            }

            shapeArea = 0;
            tileUsage = 0;
            return false;
        }

        public bool IsTinyCut(Gartatec.GeometryLib.Poly2dInfo rgn)
        {
            // A TinyTileWidth of 0 turns the check off. Otherwise a cut region counts as tiny when
            // its MinScanWidth is at or below that width, within GeoMath tolerance.
            var width = _ret.Setting.TinyTileWidth;
            if (GeoMath.AreGeoEqual(width, 0))
                return false;

            return GeoMath.AreGeoLessOrEqual(rgn.MinScanWidth, _ret.Setting.TinyTileWidth);
        }

        public TileCalcObj(ITileProduct tile, TileEstimateResult ret)
        {
            _tile = tile;
            _ret = ret;
            _pieceArea = _tile.TilePolygon.SignedArea;
        }

        public ITileProduct Tile
        { get { return _tile; } }


        /// <summary>
        /// Does nothing when the assignment's shape is not an IPlanRegion or its FirstProduct is
        /// not an ITilePattern. delSkip may be null, in which case no unit index is skipped.
        /// </summary>
        protected void TraverseTiles(IAssignment ag, EnumrateTileDelegate delEnum, SkipUnitIndexDelegate delSkip)
        {
            if (ag == null || delEnum == null)
                return;

            var region = ag.AssignShape as IPlanRegion;
            var tilePattern = ag.FirstProduct as ITilePattern;
            if (region == null || tilePattern == null)
                return;


            TileDelegateEnumerator enm = new TileDelegateEnumerator(
                delEnum, delSkip);
            TilePatternEstimate.TraverseTiles(ag, enm);
        }

    }
}
