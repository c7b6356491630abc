/*
 * Concrete tile calculators that turn each IAssignment into a shape area and a tile usage.
 * TileNoReuseCalcObj and TileHalfReuseCalcObj walk every tile position through TraverseTiles, and
 * a cut tile costs a whole piece. The half-reuse kind instead books cuts of about half a piece or
 * less as 0.5 piece and records them as cut data on the assignment. Their list-level Calc weights
 * each assignment by its duplication count, stores per-assignment piece counts and shape areas,
 * checks progress through Ret.OnEstimating and ends with ApplyMinWaste. TileWasteAddonCalcObj
 * instead scales pattern-level area ratios to the assignment's pattern area and then adjusts for
 * replaced tiles.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    class TileNoReuseCalcObj : TilePieceCalcObj
    {
        public TileNoReuseCalcObj(ITileProduct tile, TileEstimateResult ret) : base(tile, ret)
        {
        }

        /// <summary>
        /// Clears both dictionaries so they hold only this list's results. Returns false as soon as
        /// Ret.OnEstimating declines, and ApplyMinWaste is then never reached. The stored piece
        /// count is tileUsage over PieceArea, which works out to cnt times QtyToUsageFactor.
        /// </summary>
        public override bool Calc(IList<IAssignment> ags, EstimatingEventArgs args)
        {
            _dictPieceCnt.Clear();
            _dictShapeArea.Clear();
            double shapeArea_usage = 0;
            double tileArea_usage = 0;

            args.TotalStep = ags.Count;
            // Starts at -1 so the first increment in the loop reports step 0.
            args.CurrentStep = -1;
            foreach (IAssignment ag in ags)
            {
                args.CurrentStep++;
                if (!Ret.OnEstimating(args))
                    return false;

                // The duplication count multiplies only the running totals; the dictionaries keep
                // single-instance values.
                int nDup = FepShape.GetDuplication(ag);
                double shapeArea;
                double tileUsage;
                CalcAssignment(ag, out shapeArea, out tileUsage);
                _dictPieceCnt[ag] = tileUsage / PieceArea;
                _dictShapeArea[ag] = shapeArea;
                shapeArea_usage += shapeArea * nDup;
                tileArea_usage += tileUsage * nDup;
            }

            ApplyMinWaste(ags, shapeArea_usage, tileArea_usage);
            return true;
        }

        // calc actual shapeArea and tileArea used in the assignment, which cannot be changed according to the Tile-calc-probability
        private void CalcAssignment(IAssignment ag, out double shapeArea, out double tileUsage)
        {
            // When CalcNoPiece reports a finished case, its outputs are returned unchanged and no
            // traversal runs.
            if (CalcNoPiece(ag, out shapeArea, out tileUsage))
                return;

            ITileProduct tile = Tile;
            ITilePattern tp = ag.TilePattern;
            shapeArea = 0;
            tileUsage = 0;
            // Keeps every unit index when this tile is among the assignment's replacers, since a
            // replacement can sit on a unit of any tile. Otherwise it skips indexes whose unit is
            // missing or carries another tile.
            SkipUnitIndexDelegate skip = (tuInd) =>
                {
                    // ok, if replaced, can not skip
                    if (ag.TileReplacers.Contains(tile))
                        return false;
                    // else skip if not match
                    ITileUnit tu = tp.GetTileUnit(tuInd);
                    return tu == null || tu.Tile != tile;
                };
            double cnt = 0;
            double innerShapeArea = 0;
            List<ITileCutData> cutPieces = new List<ITileCutData>();
            // Always returns false, so the traversal never stops early and every position is
            // visited. Positions whose product is not this tile are ignored. A tiny cut still adds
            // its area to innerShapeArea but adds no piece to cnt.
            EnumrateTileDelegate enumTile = (pos, tu, rgnTile) =>
                {
                    // check tile product by colRow
                    if (ag.GetProductAt(pos) != tile)
                        return false;

                    // A null region from GetCutRegion is handled as an uncut tile that costs a
                    // full piece and a full PieceArea.
                    rgnTile = GetCutRegion(tu, rgnTile);
                    if (rgnTile == null)
                    {
                        // not cut
                        cnt++;
                        innerShapeArea += PieceArea;
                    }
                    else
                    {
                        // calc region area
                        double area = rgnTile.SignedArea;
                        innerShapeArea += area;

                        // no cut if tiny portion
                        if (IsTinyCut(rgnTile))
                            return false;

                        cnt++;
                    }

                    return false;
                };
            TraverseTiles(ag, enumTile, skip);

            // store the cut data to assignment for later use
            ag.SetTileCutData(tile, cutPieces);

            // Usage comes from the piece count, not the covered area. For example, 3 whole and 2
            // cut pieces with PieceArea 0.09 and factor 1 give 5 * 0.09 = 0.45, while shapeArea is
            // the sum of the real areas.
            shapeArea = innerShapeArea;
            double f = tile.QtyToUsageFactor;
            tileUsage = PieceArea * cnt * f;
        }
    }

    class TileHalfReuseCalcObj : TilePieceCalcObj
    {
        public TileHalfReuseCalcObj(ITileProduct tile, TileEstimateResult ret) : base(tile, ret)
        { }

        /// <summary>
        /// Compares the cut area with _halfArea through GeoMath.AreGeoLessOrEqual, passing 0.5 as
        /// an explicit third argument.
        /// </summary>
        private bool IsHalfPieceOrLess(double area)
        {
            return GeoMath.AreGeoLessOrEqual(area, _halfArea, 0.5);
        }

        public override bool Calc(IList<IAssignment> ags, EstimatingEventArgs args)
        {
            _dictPieceCnt.Clear();
            _dictShapeArea.Clear();
            double shapeArea_usage = 0;
            double tileArea_usage = 0;

            args.TotalStep = ags.Count;
            args.CurrentStep = -1;
            foreach (IAssignment ag in ags)
            {
                args.CurrentStep++;
                if (!Ret.OnEstimating(args))
                    return false;

                int nDup = FepShape.GetDuplication(ag);
                double shapeArea;
                double tileUsage;
                CalcAssignment(ag, out shapeArea, out tileUsage);
                _dictPieceCnt[ag] = tileUsage / PieceArea;
                _dictShapeArea[ag] = shapeArea;
                shapeArea_usage += shapeArea * nDup;
                tileArea_usage += tileUsage * nDup;
            }

            ApplyMinWaste(ags, shapeArea_usage, tileArea_usage);
            return true;
        }

        // calc actual shapeArea and tileArea used in the assignment, which cannot be changed according to the Tile-calc-probability
        private void CalcAssignment(IAssignment ag, out double shapeArea, out double tileUsage)
        {
            if (CalcNoPiece(ag, out shapeArea, out tileUsage))
                return;

            ITileProduct tile = Tile;
            ITilePattern tp = ag.TilePattern;
            shapeArea = 0;
            tileUsage = 0;
            // Same skip rule as the no-reuse kind: every index is walked when this tile is a
            // replacer, otherwise only units holding this tile.
            SkipUnitIndexDelegate skip = (tuInd) =>
            {
                // ok, if replaced, can not skip
                if (ag.TileReplacers.Contains(tile))
                    return false;
                // else skip if not match
                ITileUnit tu = tp.GetTileUnit(tuInd);
                return tu == null || tu.Tile != tile;
            };
            double cnt = 0;
            double innerShapeArea = 0;
            List<ITileCutData> halfCutDatas = new List<ITileCutData>();

            // Returns false at every position, so the whole pattern is walked. Tiny cuts add area
            // but no count, as in the no-reuse kind.
            EnumrateTileDelegate enumTile = (pos, tu, rgnTile) =>
            {
                // check tile product by colRow
                if (ag.GetProductAt(pos) != tile)
                    return false;

                rgnTile = GetCutRegion(tu, rgnTile);
                if (rgnTile == null)
                {
                    // not cut
                    cnt++;
                    innerShapeArea += PieceArea;
                }
                else
                {
                    // calc region area
                    double area = rgnTile.SignedArea;
                    innerShapeArea += area;

                    // no cut if tiny portion
                    if (IsTinyCut(rgnTile))
                        return false;

                    // cut logic   
                    if (IsHalfPieceOrLess(area))
                    {
                        // A cut at or under the half threshold costs half a piece, so two such
                        // cuts add 0.5 + 0.5 = 1 to cnt. Its TileCutData, holding the assignment,
                        // the position and the region, is kept for SetTileCutData.
                        cnt += 0.5;

                        TileCutData cd = new TileCutData(ag, pos, rgnTile);
                        halfCutDatas.Add(cd);
                    }
                    else
                    {
                        // use full piece
                        cnt++;
                    }
                }

                return false;
            };
            TraverseTiles(ag, enumTile, skip);

            // store the cut data to assignment for later use
            ag.SetTileCutData(tile, halfCutDatas);

            shapeArea = innerShapeArea;
            double f = tile.QtyToUsageFactor;
            // Fractional counts carry through to usage: cnt 4.5 with PieceArea 0.09 and factor 1
            // gives 0.405.
            tileUsage = PieceArea * cnt * f;
        }
    }

    /// <summary>
    /// Does not count cut pieces. Usage and shape area come from the tile's share of one pattern
    /// repeat, and the IsModified flag raises warnings when the pattern's units were cut.
    /// </summary>
    class TileWasteAddonCalcObj : TileCalcObj
    {
        public TileWasteAddonCalcObj(ITileProduct tile, TileEstimateResult ret) : base(tile, ret)
        { }

        /// <summary>
        /// Area figures for one unit or a whole pattern. UsageArea comes from the full tile
        /// polygon. ShapeArea comes from the unit polygon when the unit is modified. IsModified is
        /// true if any contributing unit was modified.
        /// </summary>
        protected class TileAreaInPattern
        {
            public TileAreaInPattern(double usageArea, double shapeArea, double groutedArea, bool isModified)
            {
                UsageArea = usageArea;
                ShapeArea = shapeArea;
                GroutedArea = groutedArea;
                IsModified = isModified;
            }

            public double UsageArea { get; set; }
            public double ShapeArea { get; set; }
            public double GroutedArea { get; set; }
            public bool IsModified { get; set; }
        }

        /// <summary>
        /// Caches filled on first request and reused for this object's lifetime. One is keyed by
        /// pattern; the other is keyed by unit index together with pattern.
        /// </summary>
        private Dictionary<ITilePattern, TileAreaInPattern> _dictTotal = new Dictionary<ITilePattern, TileAreaInPattern>();
        private Dictionary<ProductIndexKey, TileAreaInPattern> _dictUnit = new Dictionary<ProductIndexKey, TileAreaInPattern>();

        // only once calc
        static TileAreaInPattern GetTotalTileAreaInPattern(ITileProduct tile, ITilePattern tp,
            Dictionary<ITilePattern, TileAreaInPattern> dictTotal,
            Dictionary<ProductIndexKey, TileAreaInPattern> dictSingle)
        {
            // Logs and returns null for a null pattern or tile. Callers read null as "no area to
            // scale".
            if (tp == null || tile == null)
            {
                Fep.FepModel.LogFepModel.LogWarn("null argument in GetTotalTileAreaInPattern");
                return null;
            }

            TileAreaInPattern tap;
            // A cached null is also returned, so a pattern with no matching units is computed only
            // once.
            if (dictTotal.TryGetValue(tp, out tap))
                return tap;

            double totalUsageArea = 0;
            double totalShapeArea = 0;
            double totalGroutedArea = 0;
            bool hasArea = false;
            bool hasModify = false;
            for (int i = 0; i < tp.TileUnits.Count; i++)
            {
                ITileUnit tu = tp.TileUnits[i];
                // integer number of original tile pre unit-tile if substituted
                PrecisionDouble tileCnt = tp.GetPercentAsOrignalOrRandomizer(tu.Tile, tile);

                // Units whose count for this tile is zero within tolerance add nothing. If every
                // unit is skipped, hasArea stays false and the result is null.
                if (GeoMath.AreGeoEqual(tileCnt.Value, 0))
                    continue;

                hasArea = true; // may has no Area at all, so ...

                TileAreaInPattern tapSingle = GetTileArea(new ProductIndexKey(i, tp), dictSingle);

                // use Tile-substitution , this is integer tileCnt
                totalUsageArea += tapSingle.UsageArea * tileCnt.Value;
                // Each unit's areas are weighted by its count. A unit with usage area 0.09 and
                // count 2 adds 0.18.
                totalShapeArea += tapSingle.ShapeArea * tileCnt.Value;
                totalGroutedArea += tapSingle.GroutedArea * tileCnt.Value;
                hasModify = hasModify || tapSingle.IsModified;
            }

            tap = hasArea ? new TileAreaInPattern(totalUsageArea, totalShapeArea, totalGroutedArea, hasModify) : null;
            dictTotal[tp] = tap;
            return tap;
        }

        protected TileAreaInPattern GetTotalTileAreaInPattern(ITilePattern tp)
        {
            return GetTotalTileAreaInPattern(this.Tile, tp, _dictTotal, _dictUnit);
        }

        /// <summary>
        /// Builds the area triple for the unit at key.Index of the key's pattern on first use and
        /// stores it under the key.
        /// </summary>
        static TileAreaInPattern GetTileArea(ProductIndexKey key, Dictionary<ProductIndexKey, TileAreaInPattern> dict)
        {
            TileAreaInPattern tap;
            if (dict.TryGetValue(key, out tap))
                return tap;

            ITilePattern pattern = key.Product as ITilePattern;
            int index = key.Index;
            if (index >= 0 && index < pattern.TileUnits.Count)
            {
                // tile unit of pattern
                ITileUnit tu = pattern.TileUnits[index];

                // area by usage
                double usageArea = tu.Tile.TilePolygon.SignedArea;
                // Shape area differs from usage area only for modified units, whose
                // TileUnitPolygon carries the changed outline.
                double shapeArea = tu.IsModified ? tu.TileUnitPolygon.SignedArea : usageArea;
                tap = new TileAreaInPattern(usageArea, shapeArea, tu.GroutedPolygon.SignedArea, tu.IsModified);
            }

            dict[key] = tap;
            return tap;
        }

        #region TilePatternEstimate

        /// <summary>
        /// Pattern totals are scaled by TilePatternArea over one repeat's area. A 0.36 repeat
        /// holding 0.32 of usage area, in a 9.0 pattern area, gives 9.0 * 0.32 / 0.36 = 8.0. The
        /// replacer adjustments are then applied to both sums.
        /// </summary>
        public override void Calc(IAssignment ag, out double shapeArea, out double tileUsage)
        {
            if (CalcNoPattern(ag, out shapeArea, out tileUsage))
                return;

            shapeArea = 0;
            tileUsage = 0;
            double tileCutArea = 0;

            ITileProduct tile = Tile;
            ITilePattern tp = ag.TilePattern;

            // total tiles in pattern
            TileAreaInPattern tapPattern = GetTotalTileAreaInPattern(tp);

            IPlanRegion pr;
            Poly2dInfo poly;
            // Without pattern totals or a pattern polygon, both sums stay 0 before the replacer
            // adjustments.
            if (tapPattern != null && tp.PatternPolygon != null)
            {
                // modified
                double totalPatternArea = ag.TilePatternArea;
                double patternArea = Math.Abs(tp.PatternPolygon.SignedArea);

                // non-cuted 
                shapeArea = totalPatternArea * (tapPattern.ShapeArea / patternArea);

                // cuted
                tileCutArea = totalPatternArea * (tapPattern.UsageArea / patternArea);
            }

            // error report
            // warning when: pattern get modified & current tile is wasteAddon (plank or other tile)
            if (tapPattern != null && tapPattern.IsModified && tile.CalcMethod == TileCalcMethod.WasteAddon)
            {
                // Planks get their own flag; every other waste-addon tile gets the generic one.
                // The shape name is recorded in either case.
                if (tile is Gartatec.Production.IPlankProduct)
                    Ret.Error |= ResultError.PlankCutInPattern;
                else Ret.Error |= ResultError.WasteAddonTileCutInPattern;
                Ret.LastErrorShape = EstimateResult.GetErrorShapeName(ag.AssignShape);
            }

            // handle replacer - subract orignal, add replacer
            pr = ag.AssignShape as IPlanRegion;
            // Replacer handling needs the region polygon; without a plan region, GeoRegion or
            // PolyInfo, no adjustment is made.
            poly = pr?.GeoRegion?.PolyInfo;
            if (poly != null)
            {
                List<TilePosition> posList = new List<TilePosition>();
                ag.GetReplacerPositions(tile, posList);
                foreach (TilePosition tpos in posList)
                {
                    ITileUnit tu = tp.GetTileUnit(tpos.UnitIndex);

                    // Places the unit polygon at the replacer's column and row in region
                    // coordinates. The area of its intersection with the region is what this tile
                    // covers there.
                    Matrix2d mat = tp.GetMatrixToLogical(pr.PatternPos, pr.LayoutDirection, tpos.Position1, tpos.Position2);

                    // new polygon
                    Polygon2dObj polyNew = tu.TileUnitPolygon;
                    polyNew.Transform(mat);
                    Poly2dInfo inter = poly & polyNew.PolyInfo;
                    double area = Math.Abs(inter.SignedArea);
                    shapeArea += area;
                    tileCutArea += area;
                }

                // remove the replaced 
                foreach (var kp in tp.GetOriginalTiles(tile))
                {
                    // posList is shared, so it is cleared before collecting the positions replaced
                    // from each original tile.
                    posList.Clear();
                    ag.GetPositionsBeenReplaced(kp.Key, posList);
                    foreach (TilePosition tpos in posList)
                    {
                        ITileUnit tu = tp.GetTileUnit(tpos.UnitIndex);

                        Matrix2d mat = tp.GetMatrixToLogical(pr.PatternPos, pr.LayoutDirection, tpos.Position1, tpos.Position2);

                        // new polygon
                        Polygon2dObj polyNew = tu.TileUnitPolygon;
                        polyNew.Transform(mat);
                        Poly2dInfo inter = poly & polyNew.PolyInfo;
                        // The removed overlap is weighted by the original's count value: an
                        // overlap of 0.09 with value 2 subtracts 0.18 from both sums.
                        double area = Math.Abs(inter.SignedArea) * kp.Value.Value;
                        shapeArea -= area;
                        tileCutArea -= area;
                    }

                    // Any replaced position marks the result with WasteAddonTileReplaced and
                    // records the shape name.
                    if (posList.Count > 0)
                    {
                        // set incomplete Flag
                        Ret.Error |= ResultError.WasteAddonTileReplaced;
                        Ret.LastErrorShape = EstimateResult.GetErrorShapeName(ag.AssignShape);
                    }
                }
            }

            // store no cut info to assignment
            ag.SetTileCutData(tile, null);

            // return
            shapeArea = Math.Max(shapeArea, 0);
            // Both outputs are clamped at zero because the subtractions can exceed what was added.
            double f = tile.QtyToUsageFactor;
            tileUsage = Math.Max(tileCutArea, 0) * f;
        }
        #endregion
    }
}
