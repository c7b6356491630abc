/*
 * Fits tile pattern templates to products. It rescales templates to a measure system, swaps
 * products into pattern units and lists alternative lattices (variants) for a pattern. Scaling
 * changes products and the two lattice vectors together. Product replacement goes through a
 * PatternMatcher picked from the pattern's Matcher name: custom matchers build an OperationData
 * recipe, CustomizedMatcher.SetTile turns it into placed and optionally cut polygons, and
 * SetTemplate writes them into the units. Variant search takes the inserts out, asks the pattern
 * for its tilings, cuts the tiles by the inserts again for each candidate lattice and drops
 * lattices already found. MatchSource indexes the available products into sorted size lists that
 * the matchers query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Production
{
    /// <summary>
    /// Static helpers; the only shared state is the matcher registry that PatternMatcher builds on
    /// first use.
    /// </summary>
    public static class TilePatternTemplate
    {
        /// <summary>
        /// Rescales a template whose sizes don't match ms, then sets the unit and pre-thickness of
        /// every product. A null template is ignored. The scale decision reads ms, while the unit
        /// and thickness are chosen from Measure.CurrentSystem.
        /// </summary>
        public static void NormalizeTilePattern(ITilePattern template, MeasureSystem ms)
        {
            if (template == null)
                return;

            // Any product that already has a non-empty FepID ends the method, so no product of
            // that template is rescaled or gets a new unit or thickness.
            foreach (var tp in template.TileProducts)
            {
                if (!string.IsNullOrEmpty(tp.FepID))
                    return;
            }

            // A metric-sized template is scaled by the first factor only when ms is Imperial, and
            // a non-metric one by the second factor only when ms is Metric. Every other
            // combination keeps the sizes as they are, and Scale itself skips factors close to 1.
            if (IsTilePatternSizeMetric(template))
            {
                if (ms == MeasureSystem.Imperial)
                    Scale(template, 1.0159999999999998);
            }
            else
            {
                if (ms == MeasureSystem.Metric)
                    Scale(template, 0.9842519685039371);
            }

            // Unit and pre-thickness depend only on Measure.CurrentSystem and overwrite whatever
            // each product held before.
            PrecisionDouble preThickness;
            ProductUnit unit;
            if (Measure.CurrentSystem == MeasureSystem.Imperial)
            {
                unit = ProductUnit.SquareFeet;
                preThickness = new PrecisionDouble(9.524999999999999, LengthPrecision.Millimeter);
            }
            else
            {
                unit = ProductUnit.SquareMeter;
                preThickness = new PrecisionDouble(10.0, LengthPrecision.Millimeter);
            }

            foreach (var producdt in template.TileProducts)
            {
                producdt.Unit = unit;
                producdt.PreThickness = preThickness;
            }
        }

        /// <summary>
        /// Treats a pattern as metric-sized when, for every product, the edge length (or PreLength
        /// when the edge length is zero) is no more than 0.1 above a multiple of 10. Example: 600
        /// leaves remainder 0 and passes, while 304.8 leaves 4.8 and returns false at once. A
        /// pattern with no products counts as metric; a null pattern does not.
        /// </summary>
        private static bool IsTilePatternSizeMetric(ITilePattern tp)
        {
            if (tp == null)
                return false;

            foreach (var prod in tp.TileProducts)
            {
                var len = prod.PreEdgeLength;
                if (GeoMath.AreGeoEqual(len.Value, 0.0))
                    len = prod.PreLength;
                // Remainder modulo 10 computed with Floor, so a length of 612 gives 2 and a length
                // of 599.95 gives 9.95, which also fails the 0.1 test.
                var mod = len.Value - Math.Floor(len.Value / 10.0) * 10;
                if (GeoMath.AreGeoGreater(mod, 0.1))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns how many times larger lhs is than rhs when the two shapes are similar, otherwise
        /// null. Identical references give 1. If either shape is irregular, the polygon-based
        /// comparison decides. Different poly types give null. For the rest, the width ratio and
        /// the length ratio must agree; their mean is returned, and when required is given the mean
        /// must also equal it.
        /// </summary>
        public static double? GetSimilarityRatio(ITileProduct lhs, ITileProduct rhs, double? required, bool allRotate)
        {
            if (lhs == null || rhs == null)
                return null;

            if (object.ReferenceEquals(lhs, rhs))
                return 1;

            if (lhs.PolyType == TilePolyType.Irregular || rhs.PolyType == TilePolyType.Irregular)
                return GeoApiPoly.GetSimilarityRatio(lhs.TilePolygon, rhs.TilePolygon, true, required);

            if (lhs.PolyType != rhs.PolyType)
                return null;

            double w1 = lhs.Width;
            double l1 = lhs.Length;
            double w2 = rhs.Width;
            double l2 = rhs.Length;

            // With allRotate, each rectangle's sides are ordered so width is not greater than
            // length. Example: 600x300 against 150x300 is compared as 300x600 against 150x300,
            // giving r1 = 2, r2 = 2 and a result of 2. Without allRotate, or for other poly types,
            // the sides are compared as stored.
            if (allRotate && lhs.PolyType == TilePolyType.Rectangle)
            {
                if (GeoMath.AreGeoGreater(w1, l1))
                {
                    double wt = w1;
                    w1 = l1;
                    l1 = wt;
                }

                if (GeoMath.AreGeoGreater(w2, l2))
                {
                    double wt = w2;
                    w2 = l2;
                    l2 = wt;
                }
            }

            double r1 = w1 / w2;
            double r2 = l1 / l2;

            // A zero side on rhs makes a ratio infinite, which gives null. Unequal ratios also
            // give null: 300x600 against 150x200 gives 2 and 3.
            if (GeoMath.IsInfinite(r1) || GeoMath.IsInfinite(r2) || !GeoMath.AreGeoEqual(r1, r2))
                return null;

            var ret = (r1 + r2) / 2.0;
            if (required == null || GeoMath.AreGeoEqual(ret, required.Value))
                return ret;

            return null;
        }

        /// <summary>
        /// Congruent means similar at ratio 1 with rectangles free to rotate. So 300x600 and
        /// 600x300 are congruent, while 300x600 and 150x300 (ratio 2) are not.
        /// </summary>
        public static bool AreCongruent(ITileProduct lhs, ITileProduct rhs)
        {
            return GetSimilarityRatio(lhs, rhs, 1.0, true) != null;
        }

        /// <summary>
        /// Scales a clone and returns it. A scale factor that is not finite, or is zero or less,
        /// returns null. FepID is cleared on every product of the clone before scaling. The clone
        /// is returned even when the factor is close to 1 and Scale leaves it unchanged.
        /// </summary>
        public static ITilePattern GetScaled(ITilePattern old, double scale)
        {
            if (!GeoMath.IsFinite(scale) || GeoMath.AreGeoLessOrEqual(scale, 0.0))
                return null;

            ITilePattern ret = old.Clone() as ITilePattern;
            foreach (var tp in ret.TileProducts)
                tp.FepID = string.Empty;

            Scale(ret, scale);
            return ret;
        }

        /// <summary>
        /// Scales, in place, the products of all units and the pattern's two translation vectors by
        /// the same factor. It does nothing for factors that are not finite, are zero or less, or
        /// are close to 1. The vectors are scaled about the origin by a pure scale matrix, so (400,
        /// 0) with factor 0.5 becomes (200, 0).
        /// </summary>
        private static void Scale(ITilePattern template, double scale)
        {
            if (!GeoMath.IsFinite(scale) || GeoMath.AreGeoLessOrEqual(scale, 0.0) || GeoMath.AreClose(scale, 1.0))
                return;

            // One dictionary is created here and passed to every unit's ScaleTileProduct call, so
            // all units of this pattern share the same map.
            var dctProd = new Dictionary<ITileProduct, ITileProduct>();
            for (int i = 0; i < template.TileUnits.Count; i++)
            {
                // ScaleTileProduct is a TileUnit member, so each unit is cast to that concrete
                // type.
                var u = template.TileUnits[i] as TileUnit;
                u.ScaleTileProduct(scale, dctProd);
            }

            var mtx = new Matrix2d();
            mtx.Scale(scale, scale, Matrix2dOrder.Matrix2dOrderAppend);

            var vt1 = template.Vector1;
            mtx.Transform(ref vt1);

            var vt2 = template.Vector2;
            mtx.Transform(ref vt2);

            template.SetVectors(vt1, vt2);
        }

        /// <summary>
        /// Puts tile into the unit at indUnit, then into every later unit that still holds, by
        /// reference, the product that unit held before. Units before indUnit are not scanned. If
        /// the first replacement fails, the method returns false and nothing else is touched.
        /// Results of the later replacements are not checked.
        /// </summary>
        private static bool ReplaceTile(ITilePattern template, int indUnit, ITileProduct tile)
        {
            TileUnit u = template.TileUnits[indUnit] as TileUnit;
            var old = u.Tile;
            if (!u.ReplaceTileProduct(tile))
                return false;

            for (int i = indUnit + 1; i < template.TileUnits.Count; i++)
            {
                TileUnit u2 = template.TileUnits[i] as TileUnit;
                if (object.ReferenceEquals(u2.Tile, old))
                    u2.ReplaceTileProduct(tile);
            }

            return true;
        }

        #region All Variants

        /// <summary>
        /// Collects alternative lattices for the pattern in three passes: tilings of the whole
        /// block, tilings of a smaller block with repeated units removed, and a one-unit lattice
        /// for three-unit patterns that use one product. A null pattern, a pattern with no pattern
        /// polygon, or one whose units overlap gives an empty list. The first pass appends
        /// directly. The other two go through AddVariants, which drops lattices equal to ones
        /// already collected.
        /// </summary>
        public static IList<ITilePattern> GetAllVariants(ITilePattern tp, bool rectVariants)
        {
            var ret = new List<ITilePattern>();

            ITileUnit lhs, rhs;
            if (tp == null || tp.PatternPolygon == null || IsTileUnitOverlapped(tp, out lhs, out rhs))
                return ret;

            GetVariantsWholeBlock(tp, rectVariants, ret);
            GetVariantsSubBlock(tp, ret);
            GetVariantsBy2OffSet(tp, ret);

            return ret;
        }

        /// <summary>
        /// Runs only for exactly three non-insert units and a single product. Each unit's matrix
        /// carries the origin to that unit's placed position. The offsets from unit 0 to units 1
        /// and 2 become the vectors of a new one-unit pattern. Example: positions (0,0), (300,0)
        /// and (150,200) give vectors (300,0) and (150,200). The new pattern is offered only when
        /// it is valid.
        /// </summary>
        private static void GetVariantsBy2OffSet(ITilePattern tp, List<ITilePattern> vars)
        {
            if (tp.TileProducts.Count != 1 || tp.TileUnits.Count != 3)
                return;

            ITileUnit ll = tp.TileUnits[0];
            ITileUnit rr = tp.TileUnits[1];
            ITileUnit dd = tp.TileUnits[2];
            if (ll.IsInsert || rr.IsInsert || dd.IsInsert)
                return;

            Matrix2d mll = new Matrix2d(ll.TileMatrix);
            Matrix2d mrr = new Matrix2d(rr.TileMatrix);
            Matrix2d mdd = new Matrix2d(dd.TileMatrix);

            // All three points start at the origin; after the transforms below, each holds its
            // unit's placed origin.
            Point2d pll = new Point2d();
            Point2d prr = pll;
            Point2d pdd = pll;

            mll.Transform(ref pll);
            mrr.Transform(ref prr);
            mdd.Transform(ref pdd);

            // The new pattern takes only the display color and hatch style from the source; its
            // single unit is built from unit 0's product alone.
            var tp2 = new TilePattern();
            tp2.TileUnits.Add(new TileUnit(ll.Tile));
            tp2.SetVectors(prr - pll, pdd - pll);
            tp2.DisplayColor = tp.DisplayColor;
            tp2.HatchStyle = tp.HatchStyle;

            if (tp2.IsValid)
            {
                var lst = new List<ITilePattern>();
                lst.Add(tp2);
                AddVariants(vars, lst);
            }
        }

        /// <summary>
        /// Tries every tiling the block's shape supports. It works on a clone: inserts are taken
        /// out, and non-insert units that are not cut have their polygons reset, so the lattice
        /// search sees only the bare tiles. For each candidate vector pair, a further clone gets
        /// the vectors. It is appended only if it is valid and the inserts can be put back. Returns
        /// true when at least one variant was added.
        /// </summary>
        private static bool GetVariantsWholeBlock(ITilePattern block, bool rectVariants, List<ITilePattern> vars)
        {
            if (block.PatternPolygon == null)
                return false;

            var tp = block.Clone() as TilePattern;
            var inserts = new List<ITileUnit>();
            // After RemoveAt, stepping i back keeps the loop on the unit that slid into slot i, so
            // no unit is skipped.
            for (int i = 0; i < tp.TileUnits.Count; i++)
            {
                var u = tp.TileUnits[i];
                if (u.IsInsert)
                {
                    inserts.Add(u);
                    tp.TileUnits.RemoveAt(i);
                    i--;
                }
                else if (!u.IsCutted)
                {
                    u.ResetAllPolygons();
                }
            }

            bool ret = false;
            // rectVariants is passed straight to GetAllTiling; the sub-block pass always calls
            // this method with false.
            var lstVts = tp.GetAllTiling(rectVariants);
            for (int i = 0; i < lstVts.Count; i++)
            {
                var v = lstVts[i];
                TilePattern tp2 = tp.Clone() as TilePattern;
                tp2.SetVectors(v.Key, v.Value);
                if (!tp2.IsValid)
                    continue;

                if (ApplyInsert(tp2, inserts))
                {
                    vars.Add(tp2);
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Cuts the pattern's tiles by the inserts. Only if that succeeds does it add, for each
        /// insert, the object returned by the XML formatter's Clone, so the units added belong to
        /// this pattern rather than being the list's own objects. The result is the pattern's
        /// validity after the additions.
        /// </summary>
        private static bool ApplyInsert(ITilePattern tp, List<ITileUnit> inserts)
        {
            if (!CutByInserts(tp, inserts))
                return false;

            IXmlFormatter formt = XmlableFactory.CreateXmlFormatter();
            for (int i = 0; i < inserts.Count; i++)
            {
                tp.TileUnits.Add(formt.Clone(inserts[i]) as ITileUnit);
            }

            return tp.IsValid;
        }

        /// <summary>
        /// Trims each non-insert unit by every insert and by that insert's copies one lattice step
        /// away, then requires that each insert trimmed at least one unit. An empty insert list
        /// succeeds at once. A boolean that does not give exactly one polygon, or a failed
        /// SetAllPolygons, returns false, possibly after earlier units were already changed.
        /// </summary>
        private static bool CutByInserts(ITilePattern tp, List<ITileUnit> inserts)
        {
            if (inserts.Count == 0)
                return true;

            // The zero shift plus ±v1, ±v2, ±(v1+v2) and ±(v1−v2): the insert and its eight
            // neighbouring repeats. An insert placed near the edge of the block can reach a tile
            // through one of those repeats.
            List<Vector2d> shifts = new List<Vector2d>();
            shifts.Add(new Vector2d());
            shifts.Add(tp.Vector1);
            shifts.Add(-tp.Vector1);
            shifts.Add(tp.Vector2);
            shifts.Add(-tp.Vector2);
            shifts.Add(tp.Vector1 + tp.Vector2);
            shifts.Add(-(tp.Vector1 + tp.Vector2));
            shifts.Add(tp.Vector1 - tp.Vector2);
            shifts.Add(-(tp.Vector1 - tp.Vector2));

            // Used as a set: an insert is recorded the first time it gives the second-list piece
            // for some unit. The count is compared with the number of inserts at the end.
            Dictionary<ITileUnit, object> hit = new Dictionary<ITileUnit, object>();
            List<Polygon2dObj> outPolies = new List<Polygon2dObj>();
            List<Polygon2dObj> insiePolies = new List<Polygon2dObj>();
            for (int i = 0; i < tp.TileUnits.Count; i++)
            {
                outPolies.Clear();
                insiePolies.Clear();
                var tu = tp.TileUnits[i];
                if (tu.IsInsert)
                    continue;

                // The working polygon starts as the unit's grouted polygon and is replaced after
                // each boolean, so later inserts and shifts act on the shape already trimmed.
                var ply = tu.GroutedPolygon;
                bool hasInsert = false;
                var hs = new List<Poly2dInfo>();
                for (int k = 0; k < inserts.Count; k++)
                {
                    var ins = inserts[k];
                    for (int m = 0; m < shifts.Count; m++)
                    {
                        var ply2 = ins.GroutedPolygon;
                        ply2.Offset(shifts[m]);

                        outPolies.Clear();
                        insiePolies.Clear();
                        // Exactly one polygon across both result lists is required; two pieces or
                        // none make the whole cut fail. A first-list piece becomes the new working
                        // shape. Otherwise the single second-list piece is taken, the unit is
                        // marked as changed, and the insert is recorded as hit.
                        GeoApiPoly.GetBoolean(ply.PolyInfo, ply2.PolyInfo, outPolies, insiePolies, false, true, false, false, true);
                        if (outPolies.Count + insiePolies.Count != 1)
                            return false;

                        if (outPolies.Count != 0)
                            ply = outPolies[0];
                        else
                        {
                            hasInsert = true;
                            ply = insiePolies[0];
                            hit[ins] = null;
                        }
                    }
                }

                // Only units that an insert changed get new polygons, passing true, the same flag
                // SetTemplate passes for items that have a cutting shape.
                if (hasInsert && !tu.SetAllPolygons(ply, true))
                    return false;
            }

            // Any insert never recorded in hit makes the whole cut fail.
            if (hit.Count != inserts.Count)
                return false;

            return true;
        }

        /// <summary>
        /// Reports the first pair of units whose grouted polygons overlap; both out parameters are
        /// null when no pair does. Regular units are checked among themselves, then inserts among
        /// themselves, so an insert overlapping a regular unit is not reported here. The dictionary
        /// maps each PolyInfo back to the unit it came from.
        /// </summary>
        public static bool IsTileUnitOverlapped(ITilePattern tp, out ITileUnit lhs, out ITileUnit rhs)
        {
            lhs = null;
            rhs = null;

            List<Poly2dInfo> groutOuts = new List<Poly2dInfo>();
            List<Poly2dInfo> groutIns = new List<Poly2dInfo>();
            Dictionary<Poly2dInfo, ITileUnit> dictInfos = new Dictionary<Poly2dInfo, ITileUnit>();
            for (int i = 0; i < tp.TileUnits.Count; i++)
            {
                var tu = tp.TileUnits[i];
                var info = tu.GroutedPolygon.PolyInfo;
                dictInfos[info] = tu;

                if (tu.IsInsert)
                    groutIns.Add(info);
                else
                    groutOuts.Add(info);
            }

            if (IsOverlapping(groutOuts, dictInfos, out lhs, out rhs))
                return true;

            if (IsOverlapping(groutIns, dictInfos, out lhs, out rhs))
                return true;

            return false;
        }

        /// <summary>
        /// Checks every pair i &lt; j and stops at the first overlap. GeoApiPoly.IsOverlapping gets
        /// 1.0 as its third argument. A list with zero or one entry returns false.
        /// </summary>
        private static bool IsOverlapping(List<Poly2dInfo> infos, Dictionary<Poly2dInfo, ITileUnit> dictInfos, out ITileUnit lhs, out ITileUnit rhs)
        {
            lhs = null;
            rhs = null;
            for (int i = 0; i < infos.Count - 1; i++)
            {
                var info = infos[i];
                for (int j = i + 1; j < infos.Count; j++)
                {
                    var info2 = infos[j];
                    if (GeoApiPoly.IsOverlapping(info, info2, 1.0))
                    {
                        lhs = dictInfos[info];
                        rhs = dictInfos[info2];
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks for lattices of a smaller block, made by deleting units that only repeat others by
        /// a fixed offset. First each offset is tried alone: the repeating units are removed, the
        /// reduced block's tilings are computed, and only those with the offset as a lattice step
        /// are kept. An offset that yields any variant is removed from dup. Then each pair of the
        /// remaining offsets is tried together.
        /// </summary>
        private static void GetVariantsSubBlock(ITilePattern tp, List<ITilePattern> vars)
        {
            var dup = GetDuplicateVectors(tp);
            if (dup.Count == 0)
                return;

            List<ITilePattern> tmpVars = new List<ITilePattern>();
            List<int> indexes = new List<int>();

            // The offset at i is removed when it yields variants, and i is stepped back so the
            // next entry is not skipped. Only offsets that gave nothing alone reach the pair phase
            // below.
            for (int i = 0; i < dup.Count; i++)
            {
                var vtInfo = dup[i];

                indexes.Clear();
                MergeDuplicateIndex(indexes, vtInfo.Value);
                ITilePattern tp2 = RemoveDuplicate(tp, indexes);
                tmpVars.Clear();
                GetVariantsWholeBlock(tp2, false, tmpVars);

                for (int k = 0; k < tmpVars.Count; k++)
                {
                    var pat = tmpVars[k];
                    // Keeps a lattice only if the removed offset, up to sign, is v1, v2, v1+v2 or
                    // v1−v2 of that lattice.
                    if (!AreEquivalence(pat.Vector1, pat.Vector2, vtInfo.Key))
                    {
                        tmpVars.RemoveAt(k);
                        k--;
                    }
                }

                if (tmpVars.Count != 0)
                {
                    AddVariants(vars, tmpVars);
                    dup.RemoveAt(i);
                    i--;
                }
            }

            // For each pair of offsets, the units for both are merged into one sorted index list.
            // The six sums and differences of the two offsets are passed so RemoveDuplicate also
            // deletes units that repeat along those combinations. Results must have at least one
            // of the two offsets as a lattice step.
            for (int i = 0; i < dup.Count - 1; i++)
            {
                var vtInfo = dup[i];
                for (int j = i + 1; j < dup.Count; j++)
                {
                    var vtInfo2 = dup[j];

                    indexes.Clear();
                    MergeDuplicateIndex(indexes, vtInfo.Value);
                    MergeDuplicateIndex(indexes, vtInfo2.Value);

                    var vts = new List<Vector2d>();
                    vts.Add(-vtInfo.Key);
                    vts.Add(-vtInfo2.Key);
                    vts.Add(vtInfo.Key + vtInfo2.Key);
                    vts.Add(-vtInfo.Key - vtInfo2.Key);
                    vts.Add(vtInfo.Key - vtInfo2.Key);
                    vts.Add(-vtInfo.Key + vtInfo2.Key);

                    ITilePattern tp2 = RemoveDuplicate(tp, indexes, vts);
                    tmpVars.Clear();
                    GetVariantsWholeBlock(tp2, false, tmpVars);

                    for (int k = 0; k < tmpVars.Count; k++)
                    {
                        var pat = tmpVars[k];
                        if (!AreEquivalence(pat.Vector1, pat.Vector2, vtInfo.Key) && !AreEquivalence(pat.Vector1, pat.Vector2, vtInfo2.Key))
                        {
                            tmpVars.RemoveAt(k);
                            k--;
                        }
                    }

                    AddVariants(vars, tmpVars);
                }
            }
        }

        /// <summary>
        /// Appends each candidate unless GeoApiTiling finds its vectors describe the same lattice
        /// as one already in vars. Accepted candidates join vars at once, so repeats inside tempTps
        /// are dropped as well and the first of them is kept.
        /// </summary>
        private static void AddVariants(List<ITilePattern> vars, List<ITilePattern> tempTps)
        {
            for (int k = 0; k < tempTps.Count; k++)
            {
                var pat = tempTps[k];
                bool same = false;
                for (int m = 0; m < vars.Count; m++)
                {
                    var style = vars[m];
                    if (GeoApiTiling.AreSameTiling(pat.Vector1, pat.Vector2, style.Vector1, style.Vector2))
                    {
                        same = true;
                        break;
                    }
                }

                if (same)
                    continue;

                vars.Add(pat);
            }
        }

        /// <summary>
        /// True when vt, up to sign, equals v1, v2, v1+v2 or v1−v2. Example: v1 = (300,0), v2 =
        /// (0,300) and vt = (−300,300) match the negation of v1−v2.
        /// </summary>
        private static bool AreEquivalence(Vector2d vt1, Vector2d vt2, Vector2d vt)
        {
            if (AreEqualVectors(vt1, vt))
                return true;
            if (AreEqualVectors(vt2, vt))
                return true;
            if (AreEqualVectors(vt1 + vt2, vt))
                return true;
            if (AreEqualVectors(vt1 - vt2, vt))
                return true;

            return false;
        }

        /// <summary>
        /// Equality up to sign, using Vector2d's == operator.
        /// </summary>
        private static bool AreEqualVectors(Vector2d lhs, Vector2d rhs)
        {
            return lhs == rhs || lhs == -rhs;
        }

        /// <summary>
        /// Adds each pair's second index (the unit the offset leads to) to lst and keeps lst
        /// ascending without repeats. Example: lst [1, 4] and index 3: BinarySearch returns ~1, so
        /// 3 is inserted at position 1, giving [1, 3, 4]; a second 3 is found and skipped.
        /// RemoveDuplicate depends on this ascending order.
        /// </summary>
        private static void MergeDuplicateIndex(List<int> lst, List<KeyValuePair<int, int>> dup)
        {
            for (int i = 0; i < dup.Count; i++)
            {
                var ind = dup[i].Value;
                var comp = lst.BinarySearch(ind);
                if (comp < 0)
                    lst.Insert(~comp, ind);
            }
        }

        /// <summary>
        /// Returns a clone with the units at the given indices removed. Indices are deleted from
        /// the highest down so each lower index still points at its original unit, which requires
        /// dup to be ascending. With vts, it also removes any unit that has the same product
        /// instance as another unit, a congruent polygon, and a bounding-box bottom-left offset
        /// from it equal (by ==) to one of vts. A null pattern is returned as is.
        /// </summary>
        private static ITilePattern RemoveDuplicate(ITilePattern tp, List<int> dup, List<Vector2d> vts = null)
        {
            if (tp == null)
                return tp;

            var ret = tp.Clone() as ITilePattern;
            for (int i = dup.Count - 1; i >= 0; i--)
            {
                ret.TileUnits.RemoveAt(dup[i]);
            }

            if (vts == null || vts.Count == 0)
                return ret;

            // After a removal, k is stepped back so the unit that moved into slot k is also
            // compared with u1.
            for (int i = 0; i < ret.TileUnits.Count; i++)
            {
                var u1 = ret.TileUnits[i];
                for (int k = 0; k < ret.TileUnits.Count; k++)
                {
                    var u2 = ret.TileUnits[k];
                    if (object.ReferenceEquals(u1.Tile, u2.Tile))
                    {
                        var p1 = u1.TileUnitPolygon;
                        var p2 = u2.TileUnitPolygon;
                        if (GeoApiPoly.AreCongruent(p1, p2))
                        {
                            var v = p2.BoundingRect.BottomLeft - p1.BoundingRect.BottomLeft;
                            bool match = false;
                            for (int m = 0; m < vts.Count; m++)
                            {
                                if (v == vts[m])
                                {
                                    match = true;
                                    break;
                                }
                            }

                            if (match)
                            {
                                ret.TileUnits.RemoveAt(k);
                                k--;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Groups pairs of units that are translated copies of each other. For each pair i &lt; k
        /// with the same product instance and congruent normalized polygons, the key is the offset
        /// between their rect bottom-left corners. The tolerant comparer merges offsets that are
        /// nearly equal. Each pair is stored as (from, to) so that from plus the key lands on to.
        /// </summary>
        private static List<KeyValuePair<Vector2d, List<KeyValuePair<int, int>>>> GetDuplicateVectors(ITilePattern tp)
        {
            List<KeyValuePair<Vector2d, List<KeyValuePair<int, int>>>> ret = new List<KeyValuePair<Vector2d, List<KeyValuePair<int, int>>>>();
            if (tp == null)
                return ret;

            var dct = new Dictionary<Vector2d, List<KeyValuePair<int, int>>>(new Vector2dCmper());
            List<Polygon2d> lstPolies = new List<Polygon2d>();
            for (int i = 0; i < tp.TileUnits.Count; i++)
            {
                // Polygons are normalized once so that every pairwise congruence test below reuses
                // them.
                lstPolies.Add(GeoApiPoly.NormalizePolygon(tp.TileUnits[i].TileUnitPolygon, false));
            }

            for (int i = 0; i < tp.TileUnits.Count - 1; i++)
            {
                var t1 = tp.TileUnits[i];
                Polygon2d p1 = lstPolies[i];
                for (int k = i + 1; k < tp.TileUnits.Count; k++)
                {
                    var t2 = tp.TileUnits[k];
                    if (!object.ReferenceEquals(t2.Tile, t1.Tile))
                        continue;
                    Polygon2d p2 = lstPolies[k];
                    if (!GeoApiPoly.AreCongruent(p1, p2))
                        continue;

                    // Offset from unit i to unit k: rect corners at (0,0) and (300,0) give
                    // (300,0).
                    var vt = tp.TileUnits[k].TileUnitRect.BottomLeft - tp.TileUnits[i].TileUnitRect.BottomLeft;
                    List<KeyValuePair<int, int>> lst;
                    bool indReversed = false;
                    // An offset and its negation share one entry. If only −vt is present, the pair
                    // is stored reversed as (k, i) under −vt, so the key still leads from the
                    // first unit to the second. Otherwise a new list is created under vt when none
                    // exists.
                    if (!dct.TryGetValue(vt, out lst))
                    {
                        if (dct.TryGetValue(-vt, out lst))
                        {
                            indReversed = true;
                        }
                    }

                    if (lst == null)
                    {
                        lst = new List<KeyValuePair<int, int>>();
                        dct[vt] = lst;
                    }

                    if (indReversed)
                        lst.Add(new KeyValuePair<int, int>(k, i));
                    else
                        lst.Add(new KeyValuePair<int, int>(i, k));
                }
            }

            ret.AddRange(dct);

            for (int i = 0; i < ret.Count; i++)
            {
                var entry = ret[i];
                var key = entry.Key;
                var value = entry.Value;

                // Drops the zero offset, empty groups, and any offset along which the block, minus
                // the units the offset would remove, overlaps its own shifted copy.
                if (key == new Vector2d() || value.Count == 0
                    || WillOverlapp(tp, key, value))
                {
                    ret.RemoveAt(i);
                    i--;
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds two merged outlines from the grouted polygons of every unit that is not the
        /// second member of a pair: one in place and one shifted by vt. Returns whether they
        /// overlap, with 1.0 as the third argument to GeoApiPoly.IsOverlapping. The units skipped
        /// are the same ones MergeDuplicateIndex and RemoveDuplicate later remove for this offset.
        /// </summary>
        private static bool WillOverlapp(ITilePattern tp, Vector2d vt, List<KeyValuePair<int, int>> skipUnits)
        {
            List<Polygon2dObj> pys1 = new List<Polygon2dObj>();
            List<Polygon2dObj> pys2 = new List<Polygon2dObj>();

            for (int i = 0; i < tp.TileUnits.Count; i++)
            {
                bool skip = false;
                for (int k = 0; k < skipUnits.Count; k++)
                {
                    var ski = skipUnits[k].Value;
                    if (ski == i)
                    {
                        skip = true;
                        break;
                    }
                }

                if (skip)
                    continue;

                var u = tp.TileUnits[i];
                var pyObj1 = u.GroutedPolygon;
                var pyObj2 = u.GroutedPolygon;
                pyObj2.Offset(vt);

                pys1.Add(pyObj1);
                pys2.Add(pyObj2);
            }

            pys1 = GeoApiPoly.MergePolygons(pys1, false, false);
            Poly2dInfo info1 = Poly2dInfo.GetPolyInfo(pys1);

            pys2 = GeoApiPoly.MergePolygons(pys2, false, false);
            Poly2dInfo info2 = Poly2dInfo.GetPolyInfo(pys2);
            
            if (GeoApiPoly.IsOverlapping(info1, info2, 1.0))
                return true;

            return false;
        }

        /// <summary>
        /// Equality allows a difference of up to 1e-10 in each component, and the hash rounds each
        /// component to nine decimals, so nearly equal offsets can share a dictionary entry. Used
        /// only as the comparer of the dictionary in GetDuplicateVectors.
        /// </summary>
        class Vector2dCmper : IEqualityComparer<Vector2d>
        {
            public bool Equals(Vector2d x, Vector2d y)
            {
                return AreEqual(x, y);
            }

            public int GetHashCode(Vector2d obj)
            {
                var x = Process(obj);
                return x.I.GetHashCode() ^ x.J.GetHashCode();
            }

            private Vector2d Process(Vector2d x)
            {
                return new Vector2d(Math.Round(x.I, 9), Math.Round(x.J, 9));
            }

            private bool AreEqual(Vector2d lhs, Vector2d rhs)
            {
                return GeoMath.AreGeoEqual(lhs.I, rhs.I, 1e-10)
                    && GeoMath.AreGeoEqual(lhs.J, rhs.J, 1e-10);
            }
        }

        /// <summary>
        /// True when the list holds vt or its negation, compared with Vector2d's ==.
        /// </summary>
        private static bool IsVectorInList(List<Vector2d> vts, Vector2d vt)
        {
            for (int i = 0; i < vts.Count; i++)
            {
                Vector2d v = vts[i];
                if (v == vt || v == -vt)
                    return true;
            }

            return false;
        }
        #endregion

        #region Add Tiles
        /// <summary>
        /// Lazily yields the tiles of allTiles, in their FepID-sorted order, that could become unit
        /// 0. matchedShapes is a cache shared with the caller. A tile congruent to an entry is
        /// yielded without asking the matcher, and a tile the matcher accepts is appended, so later
        /// congruent tiles skip the matcher. Because this is an iterator, the checks and list
        /// changes happen only while the result is enumerated.
        /// </summary>
        public static IEnumerable<ITileProduct> GetPossibleFirstTiles(ITilePattern tp, MatchSource allTiles, List<ITileProduct> matchedShapes)
        {
            if (tp == null || tp.TileUnits.Count == 0 || allTiles == null)
                yield break;

            var pm = PatternMatcher.GetMatcher(tp);
            foreach (var tile in allTiles.Tiles)
            {
                bool matched = false;
                foreach (var prv in matchedShapes)
                {
                    if (AreCongruent(prv, tile))
                    {
                        matched = true;
                        break;
                    }
                }

                if (matched)
                {
                    yield return tile;
                }
                else if (pm.IsPossibleTile(tp, 0, tile, allTiles))
                {
                    matchedShapes.Add(tile);
                    yield return tile;
                }
            }
        }

        /// <summary>
        /// No argument or range checks are made here; the matcher is chosen afresh on each call
        /// from the pattern's Matcher name.
        /// </summary>
        public static bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
        {
            return PatternMatcher.GetMatcher(tp).IsPossibleTile(tp, indUnit, tile, allTiles);
        }

        /// <summary>
        /// Rejects null arguments and unit indices out of range, then lets the pattern's matcher
        /// place the tile. Depending on the matcher, this can also rescale the pattern or resize,
        /// move and re-lattice later units.
        /// </summary>
        public static bool SetTile(ITilePattern tp, int indUnit, ITileProduct tile)
        {
            if (tp == null || indUnit < 0 || indUnit >= tp.TileUnits.Count || tile == null)
                return false;

            return PatternMatcher.GetMatcher(tp).SetTile(tp, indUnit, tile);
        }

        /// <summary>
        /// True for every matcher other than GeneralMatcher, including RandomPlankMatcher. Registry
        /// instances of GeneralMatcher also pass the is test and count as general.
        /// </summary>
        public static bool IsCustomizedMatching(ITilePattern tp)
        {
            return !(PatternMatcher.GetMatcher(tp) is GeneralMatcher);
        }

        /// <summary>
        /// Index of candidate products, built in the constructor. The dictionary it is given
        /// answers Contains, and changes to it later still show there. Tiles is a list sorted with
        /// the FepID comparer. Squares and non-square rectangles feed sorted lists without
        /// near-duplicates: square side, shorter side, longer side, side difference and full size.
        /// Other poly types appear only in Tiles.
        /// </summary>
        public class MatchSource
        {
            private IDictionary<ITileProduct, object> _tiles;
            private List<ITileProduct> _lstTiles;
            private List<double> _squareSizes = new List<double>();
            private List<double> _rectWidths = new List<double>();
            private List<double> _rectLengths = new List<double>();
            private List<double> _rectSameDiffs = new List<double>();
            private List<Size2d> _rectSizes = new List<Size2d>();

            /// <summary>
            /// Lists are filled through InsertSize, so each holds values ascending and unique
            /// within geometric tolerance. Example: rectangles 300x600 and 600x300 give one width
            /// 300, one length 600, one difference 300 and one size.
            /// </summary>
            public MatchSource(IDictionary<ITileProduct, object> tiles)
            {
                _tiles = tiles;
                _lstTiles = new List<ITileProduct>(tiles.Keys);
                _lstTiles.Sort((x, y) => ProductBase.ProductFepIDCmper.Compare(x, y));

                foreach (var tile in tiles.Keys)
                {
                    if (CustomizedMatcher.IsSquare(tile))
                    {
                        InsertSize(_squareSizes, tile.Width);
                    }
                    else if (CustomizedMatcher.IsRect(tile))
                    {
                        InsertSize(_rectWidths, CustomizedMatcher.GetWidth(tile));
                        InsertSize(_rectLengths, CustomizedMatcher.GetLength(tile));
                        InsertSize(_rectSameDiffs, CustomizedMatcher.GetDiff(tile));
                        InsertSize(_rectSizes, new Size2d(tile.Width, tile.Length));
                    }
                }
            }

            public IList<ITileProduct> Tiles
            {
                get { return _lstTiles; }
            }

            public bool Contains(ITileProduct tile)
            {
                return _tiles.ContainsKey(tile);
            }

            public IList<double> SquareSizes
            {
                get { return _squareSizes; }
            }

            public bool IsInSquareSizes(double value)
            {
                int ind;
                return FindSize(_squareSizes, value, out ind);
            }

            /// <summary>
            /// Checks whether the value, ignoring its sign, is the difference of two known square
            /// sizes, a size paired with itself included, so 0 matches whenever any square exists.
            /// Example: sizes [100, 200, 300] and value 100: the span is 200 and minRelat is 200;
            /// 100 + 100 = 200 is present, so true. A value of 250 exceeds the span and gives
            /// false. With no squares the result is false.
            /// </summary>
            public bool IsInSquareDiffs(double value)
            {
                if (_squareSizes.Count == 0)
                    return false;

                value = Math.Abs(value);

                double min = MinSquareSize;
                double max = MaxSquareSize;
                double span = max - min;
                if (GeoMath.AreGeoEqual(value, span))
                    return true;
                else if (value > span)
                    return false;

                // Because sizes ascend, once a size exceeds max − value its partner would exceed
                // the largest size, so the scan stops at the first such size.
                var minRelat = max - value;
                for (int i = 0; i < _squareSizes.Count; i++)
                {
                    var curSize = _squareSizes[i];
                    if (GeoMath.AreGeoGreater(curSize, minRelat))
                        return false;

                    var nextSize = curSize + value;
                    if (IsInSquareSizes(nextSize))
                        return true;
                }

                return false;
            }

            /// <summary>
            /// An empty list gives double.MaxValue as the minimum and double.MinValue as the
            /// maximum, so greater-than-minimum or less-than-maximum tests fail rather than throw.
            /// BlockMatcher, for instance, rejects every first tile when the source has no squares.
            /// </summary>
            public double MinSquareSize
            {
                get { return _squareSizes.Count == 0 ? double.MaxValue : _squareSizes[0]; }
            }

            public double MaxSquareSize
            {
                get { return _squareSizes.Count == 0 ? double.MinValue : _squareSizes[_squareSizes.Count - 1]; }
            }

            public IList<double> RectWidths
            {
                get { return _rectWidths; }
            }

            public bool IsInRectWidths(double value)
            {
                int ind;
                return FindSize(_rectWidths, value, out ind);
            }

            public double MinRectWidth
            {
                get { return _rectWidths.Count == 0 ? double.MaxValue : _rectWidths[0]; }
            }

            public double MaxRectWidth
            {
                get { return _rectWidths.Count == 0 ? double.MinValue : _rectWidths[_rectWidths.Count - 1]; }
            }

            public IList<double> RectLengths
            {
                get { return _rectLengths; }
            }

            public bool IsInRectLengths(double value)
            {
                int ind;
                return FindSize(_rectLengths, value, out ind);
            }

            public double MinRectLength
            {
                get { return _rectLengths.Count == 0 ? double.MaxValue : _rectLengths[0]; }
            }

            public double MaxRectLength
            {
                get { return _rectLengths.Count == 0 ? double.MinValue : _rectLengths[_rectLengths.Count - 1]; }
            }

            public IList<double> SameRectDiffs
            {
                get { return _rectSameDiffs; }
            }

            public bool IsInSameRectDiffs(double value)
            {
                int ind;
                return FindSize(_rectSameDiffs, value, out ind);
            }

            public IList<Size2d> RectSizes
            {
                get { return _rectSizes; }
            }

            public bool IsInRectSizes(Size2d size)
            {
                int ind;
                return FindSizes(_rectSizes, size, out ind);
            }

            /// <summary>
            /// Orders sizes regardless of orientation. Each size is first swapped so Width is the
            /// larger side, then sizes compare by Width and, on a tie within tolerance, by Height.
            /// So 300x600 and 600x300 compare equal, and 200x600 sorts before 300x600.
            /// </summary>
            class Size2dSorter : IComparer<Size2d>
            {
                public static Size2d Normalize(Size2d size)
                {
                    if (size.Height <= size.Width)
                        return size;

                    return new Size2d(size.Height, size.Width);
                }

                public int Compare(Size2d x, Size2d y)
                {
                    x = Normalize(x);
                    y = Normalize(y);

                    if (GeoMath.AreGeoEqual(x.Width, y.Width))
                    {
                        if (GeoMath.AreGeoEqual(x.Height, y.Height))
                            return 0;

                        return x.Height < y.Height ? -1 : 1;
                    }
                    else
                    {
                        return x.Width < y.Width ? -1 : 1;
                    }
                }

                public static bool AreGeoEqual(Size2d x, Size2d y)
                {
                    x = Normalize(x);
                    y = Normalize(y);

                    return GeoMath.AreGeoEqual(x.Width, y.Width) && GeoMath.AreGeoEqual(x.Height, y.Height);
                }

                public static readonly Size2dSorter Instance = new Size2dSorter();
            }

            /// <summary>
            /// Binary search on the ascending list gives an exact hit or the insertion point.
            /// Stored values are only geometrically distinct, so a value within tolerance of an
            /// entry can land just beside it; the entries at ind − 1, ind and ind + 1 are therefore
            /// compared with AreGeoEqual. ind is left at the found index or the insertion point,
            /// which InsertSize uses.
            /// </summary>
            private bool FindSize(List<double> sizes, double size, out int ind)
            {
                ind = sizes.BinarySearch(size);
                if (ind < 0)
                    ind = ~ind;

                int idx = ind - 1;
                if (idx >= 0 && GeoMath.AreGeoEqual(sizes[idx], size))
                    return true;

                if (ind < sizes.Count && GeoMath.AreGeoEqual(sizes[ind], size))
                    return true;

                int idy = ind + 1;
                if (idy < sizes.Count && GeoMath.AreGeoEqual(sizes[idy], size))
                    return true;

                return false;
            }

            /// <summary>
            /// Inserts only values not already present within tolerance, at the insertion point
            /// FindSize reports, keeping the list ascending.
            /// </summary>
            private void InsertSize(List<double> sizes, double size)
            {
                int ind;
                if (FindSize(sizes, size, out ind))
                    return;

                sizes.Insert(ind, size);
            }

            /// <summary>
            /// Same neighbour-checking search as FindSize over the Size2d list. Size2dSorter
            /// supplies both the order and the orientation-free, tolerant equality.
            /// </summary>
            private bool FindSizes(List<Size2d> sizes, Size2d size, out int ind)
            {
                ind = sizes.BinarySearch(size, Size2dSorter.Instance);
                if (ind < 0)
                    ind = ~ind;

                int idx = ind - 1;
                if (idx >= 0 && Size2dSorter.AreGeoEqual(sizes[idx], size))
                    return true;

                if (ind < sizes.Count && Size2dSorter.AreGeoEqual(sizes[ind], size))
                    return true;

                int idy = ind + 1;
                if (idy < sizes.Count && Size2dSorter.AreGeoEqual(sizes[idy], size))
                    return true;

                return false;
            }

            private void InsertSize(List<Size2d> sizes, Size2d size)
            {
                int ind;
                if (FindSizes(sizes, size, out ind))
                    return;

                sizes.Insert(ind, size);
            }

            /// <summary>
            /// Asks whether the source holds a tile that src is ratio times the size of, that is,
            /// src shrunk by ratio. Squares and plain rectangles use the sorted lists: a 600 square
            /// with ratio 2 looks for a 300 square, and a 300x600 rectangle looks for 150x300 in
            /// either orientation. Other shapes compare with every tile through GetSimilarityRatio.
            /// A null src or a ratio of zero or less gives false.
            /// </summary>
            public bool HasRatioTile(ITileProduct src, double ratio)
            {
                if (src == null || GeoMath.AreGeoLessOrEqual(ratio, 0.0))
                    return false;

                if (CustomizedMatcher.IsSquare(src))
                    return IsInSquareSizes(src.Width / ratio);

                if (CustomizedMatcher.IsRect(src))
                    return IsInRectSizes(new Size2d(src.Width / ratio, src.Length / ratio));

                foreach (var tile in this.Tiles)
                {
                    var similarity = GetSimilarityRatio(src, tile, ratio, true);
                    if (similarity != null && GeoMath.AreGeoEqual(similarity.Value, ratio))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Base for the strategies that decide which products may go into a unit and how placing
        /// one changes the pattern. GetMatcher picks one strategy per call. SetTemplate and
        /// ApplyInsert are shared helpers that write computed placements back into a pattern.
        /// </summary>
        private abstract class PatternMatcher
        {
            /// <summary>
            /// Registry from trimmed class name to one matcher instance, built on first use and
            /// then reused by all later calls.
            /// </summary>
            static Dictionary<string, PatternMatcher> _dict;

            public abstract bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles);
            public abstract bool SetTile(ITilePattern tp, int indUnit, ITileProduct tile);

            /// <summary>
            /// Picks the matcher in this order: a null pattern gets GeneralMatcher; a random-plank
            /// pattern gets RandomPlankMatcher whatever its Matcher says; otherwise the Matcher
            /// string, with spaces removed, is looked up in the registry. Empty or unknown names
            /// also fall back to GeneralMatcher. Example: "Herringbone 2_1" becomes
            /// "Herringbone2_1" and resolves to Herringbone2_1Matcher.
            /// </summary>
            public static PatternMatcher GetMatcher(ITilePattern tp)
            {
                if (tp == null)
                    return GeneralMatcher.Instance;

                if (tp.IsRandomPlank)
                    return RandomPlankMatcher.Instance;

                string matcher = tp.Matcher;
                matcher = matcher == null ? null : matcher.Replace(" ", string.Empty);
                if (string.IsNullOrEmpty(matcher))
                    return GeneralMatcher.Instance;

                if (_dict == null)
                {
                    _dict = new Dictionary<string, PatternMatcher>();
                    // Every concrete nested subclass of PatternMatcher is created once. Its key is
                    // the class name minus its last seven characters, so ChevronMatcher is
                    // registered as "Chevron". Abstract bases such as CustomizedMatcher and
                    // HardwoodMatcher are skipped.
                    var types = typeof(TilePatternTemplate).GetNestedTypes(BindingFlags.NonPublic | BindingFlags.Public);
                    foreach (var type in types)
                    {
                        if (!type.IsSubclassOf(typeof(PatternMatcher)) || type.IsAbstract)
                            continue;

                        string name = type.Name;
                        name = name.Substring(0, name.Length - 7);
                        _dict[name] = Activator.CreateInstance(type) as PatternMatcher;
                    }
                }

                PatternMatcher pm;
                _dict.TryGetValue(matcher, out pm);
                return pm == null ? GeneralMatcher.Instance : pm;
            }

            /// <summary>
            /// Writes a computed placement into target. Each unit from indUnit on gets its item's
            /// matrix, polygon with the cut flag, insert flag and product. Then the lattice is set:
            /// a variant index picks from GetAllTiling(false) and fails when that list is too
            /// short; otherwise a vector function computes the vectors, and the tiles are cut again
            /// if any written unit is an insert. With neither, the vectors stay as they were.
            /// Returns target.IsValid.
            /// </summary>
            protected bool SetTemplate(ITilePattern target, int indUnit, ResultData rd)
            {
                // The items must cover exactly the units from indUnit to the end; a three-unit
                // pattern set at indUnit 1 needs exactly two items.
                if (target == null || rd == null || target.TileUnits.Count != rd.Items.Length + indUnit)
                    return false;

                bool inst = false;
                bool cut = false;

                for (int i = 0; i < rd.Items.Length; i++)
                {
                    var ru = target.TileUnits[indUnit + i] as TileUnit;
                    ru.InnerTileMatrix.Set(rd.Items[i].Matrix);
                    ru.ResetAllPolygons();
                    ru.SetAllPolygons(rd.Items[i].Polygon, rd.Items[i].IsCutting);
                    ru.IsInsert = rd.Items[i].IsInsert;
                    ru.Tile = rd.Items[i].Tile;

                    inst |= ru.IsInsert;
                    cut |= ru.IsCutted;
                }

                if (rd.VariantInd != null)
                {
                    var vts = target.GetAllTiling(false);
                    if (vts.Count <= rd.VariantInd.Value)
                        return false;

                    target.SetVectors(vts[rd.VariantInd.Value].Key, vts[rd.VariantInd.Value].Value);
                }
                else if (rd.GetVectorsFunc != null)
                {
                    Vector2d vt1, vt2;
                    if (!rd.GetVectorsFunc(target, out vt1, out vt2))
                        return false;

                    target.SetVectors(vt1, vt2);

                    if (inst && !ApplyInsert(target))
                        return false;
                }

                return target.IsValid;
            }

            /// <summary>
            /// In-place counterpart of the outer ApplyInsert. Inserts stay in the pattern, every
            /// other unit has its polygons reset, and all tiles are cut again by the inserts under
            /// the current vectors. CutByInserts skips insert units when trimming, so the inserts
            /// themselves are not cut.
            /// </summary>
            private static bool ApplyInsert(ITilePattern tp)
            {
                List<ITileUnit> inserts = new List<ITileUnit>();
                foreach (var u in tp.TileUnits)
                {
                    if (u.IsInsert)
                    {
                        inserts.Add(u);
                        continue;
                    }
                    else
                    {
                        u.ResetAllPolygons();
                    }
                }

                return CutByInserts(tp, inserts);
            }
        }

        /// <summary>
        /// Accepts any plank product for any unit and only swaps the product in, resetting that
        /// unit's polygons. Nothing is scaled, moved or passed on to other units.
        /// </summary>
        class RandomPlankMatcher : PatternMatcher
        {
            public static readonly RandomPlankMatcher Instance = new RandomPlankMatcher();

            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                return tile is IPlankProduct;
            }

            public override bool SetTile(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var u = tp.TileUnits[indUnit] as TileUnit;
                u.Tile = tile;
                u.ResetAllPolygons();
                return true;
            }
        }
        
        /// <summary>
        /// Default strategy based on similarity. A new first tile may be any shape similar to the
        /// current one, provided every other product has a counterpart in the source at the same
        /// ratio. Later units accept only congruent replacements.
        /// </summary>
        class GeneralMatcher : PatternMatcher
        {
            public static readonly GeneralMatcher Instance = new GeneralMatcher();

            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                if (indUnit == 0)
                {
                    // Ratio is current first product over candidate: a current 600 square and a
                    // candidate 300 square give 2.
                    var similarity = GetSimilarityRatio(tp.TileUnits[0].Tile, tile, null, true);
                    return similarity != null && MatchAllOther(tp, similarity.Value, allTiles);
                }
                else
                {
                    return AreCongruent(tp.TileUnits[indUnit].Tile, tile);
                }
            }

            /// <summary>
            /// Checks each distinct product of units 1 onward once. Products congruent to unit 0's
            /// product pass. Others need a source tile at the same ratio: with ratio 2, a unit
            /// holding a 200 square requires a 100 square. The set of checked products is created
            /// only after the first product that needed a lookup.
            /// </summary>
            private static bool MatchAllOther(ITilePattern tp, double ratio, MatchSource allTiles)
            {
                var tile = tp.TileUnits[0].Tile;

                Dictionary<ITileProduct, object> dictDone = null;
                for (int i = 1; i < tp.TileUnits.Count; i++)
                {
                    var t = tp.TileUnits[i].Tile;

                    if (dictDone != null && dictDone.ContainsKey(t))
                        continue;

                    if (AreCongruent(t, tile))
                        continue;

                    if (!allTiles.HasRatioTile(t, ratio))
                        return false;

                    if (dictDone == null)
                        dictDone = new Dictionary<ITileProduct, object>();

                    dictDone[t] = null;
                }

                return true;
            }

            /// <summary>
            /// For unit 0 the whole pattern is first scaled by new over current, so a new 300
            /// square replacing a 600 one gives 0.5, halving all products and both vectors. Tiles
            /// that are not similar return false. ReplaceTile then swaps the product into that unit
            /// and into later units that shared it. Other units are replaced without scaling.
            /// </summary>
            public override bool SetTile(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var u = tp.TileUnits[indUnit];
                if (indUnit == 0)
                {
                    var ratio = GetSimilarityRatio(tile, u.Tile, null, true);
                    if (ratio == null)
                        return false;

                    Scale(tp, ratio.Value);
                }

                return ReplaceTile(tp, indUnit, tile);
            }
        }

        #region helper

        /// <summary>
        /// Final placement of one unit as computed by CustomizedMatcher.SetTile: the product, the
        /// placed polygon (cut when a cutting shape was given), the matrix that took the product's
        /// own polygon to that placement, and the flags copied into the unit.
        /// </summary>
        private struct ResultItem
        {
            public ITileProduct Tile;
            public Polygon2d Polygon;
            public Matrix2d Matrix;
            public bool IsCutting;
            public bool IsInsert;
        }

        /// <summary>
        /// Recipe for placing one unit. Placement uses DockFunc, a translation computed from the
        /// rotated polygon, or, for items after the first, moves HookPoint onto the previous item's
        /// DockPoint. Both points turn with the item. Cutting trims the polygon before rotation,
        /// SetSize resizes the cloned product from the tile being placed, and ProductIndex selects
        /// the product key the item uses.
        /// </summary>
        class OperationItem
        {
            public Point2d HookPoint;
            public Point2d DockPoint;
            public GetDockVector DockFunc;
            /// <summary>
            /// Rotation applied when an item sets none.
            /// </summary>
            public Angle Rotate = Angle.Right;
            public bool IsInsert;
            public Polygon2d Cutting;
            public SetNewTileSize SetSize;
            public int? ProductIndex;
        }

        /// <summary>
        /// Items for consecutive units, starting at the unit being set, plus how the lattice is
        /// chosen afterwards: a variant index, a vector function, or neither, in which case the
        /// vectors are kept. Each constructor sets only one of these modes.
        /// </summary>
        class OperationData
        {
            public OperationItem[] Items;
            public int? VariantInd;
            public GetVectors GetVectorsFunc;

            public OperationData(OperationItem[] items, int variantInd)
            {
                Items = items;
                VariantInd = variantInd;
            }

            public OperationData(OperationItem[] items, GetVectors getVectors)
            {
                Items = items;
                GetVectorsFunc = getVectors;
            }

            public OperationData(OperationItem[] items)
            {
                Items = items;
            }
        }

        /// <summary>
        /// Placed items plus the lattice mode copied from the OperationData that produced them.
        /// </summary>
        class ResultData
        {
            public ResultItem[] Items;
            public int? VariantInd;
            public GetVectors GetVectorsFunc;

            public ResultData(ResultItem[] items, OperationData op)
            {
                Items = items;
                VariantInd = op.VariantInd;
                GetVectorsFunc = op.GetVectorsFunc;
            }
        }

        /// <summary>
        /// GetVectors computes both lattice vectors and returns false when it cannot. GetDockVector
        /// gives the translation for a rotated polygon. SetNewTileSize resizes newTile, a clone,
        /// from curTile, which SetTile passes as the tile being placed.
        /// </summary>
        private delegate bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2);
        private delegate Vector2d GetDockVector(Polygon2d poly);
        private delegate void SetNewTileSize(int tarUnitIndex, ITileProduct newTile, ITileProduct curTile);
        #endregion

        /// <summary>
        /// Base for named patterns whose units keep fixed geometric relations to each other. When
        /// GetOperationData returns a recipe for the unit being set, SetTile lays out that unit and
        /// every later one; otherwise it does what GeneralMatcher does. Units without a
        /// pattern-specific check also fall back to the general rule.
        /// </summary>
        abstract class CustomizedMatcher : PatternMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                return GeneralMatcher.Instance.IsPossibleTile(tp, indUnit, tile, allTiles);
            }

            /// <summary>
            /// Builds one ResultItem per recipe item for units indUnit onward. Products are
            /// resolved through fixedTiles, keyed by the item's ProductIndex (or its own unit
            /// index) together with the unit's current product. Earlier units register their own
            /// products, and the new tile is stored under a key built like item 0's. Any other key
            /// gets a clone with FepID cleared, resized by SetSize when one is given. Items whose
            /// keys match reuse the object stored first.
            /// </summary>
            public override bool SetTile(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                OperationData op = GetOperationData(tp, indUnit, tile);
                if (op != null)
                {
                    var ops = op.Items;
                    ResultItem[] items = new ResultItem[ops.Length];
                    Dictionary<ProductIndexKey, ITileProduct> fixedTiles = new Dictionary<ProductIndexKey, ITileProduct>();
                    for (int i = 0; i < indUnit; i++)
                        fixedTiles[new ProductIndexKey(i, tp.TileUnits[i].Tile)] = tp.TileUnits[i].Tile;
                    // Key index for the new tile: the first item's ProductIndex, or indUnit when
                    // that is null.
                    int ind = ops[0].ProductIndex == null ? indUnit : ops[0].ProductIndex.Value;
                    fixedTiles[new ProductIndexKey(ind, tp.TileUnits[indUnit].Tile)] = tile;
                    for (int i = 0; i < items.Length; i++)
                    {
                        int absInd = indUnit + i;
                        var curTile = tp.TileUnits[absInd].Tile;
                        ProductIndexKey ki = new ProductIndexKey(ops[i].ProductIndex == null ? absInd : ops[i].ProductIndex.Value, curTile);
                        ITileProduct ct;
                        fixedTiles.TryGetValue(ki, out ct);
                        if (ct == null)
                        {
                            ct = curTile.Clone() as ITileProduct;
                            ct.FepID = string.Empty;

                            // SetSize is skipped for item 0; only later items resize their clones
                            // to the tile being placed.
                            if (i > 0 && ops[i].SetSize != null)
                                ops[i].SetSize(absInd, ct, tile);

                            fixedTiles[ki] = ct;
                        }

                        var curPoly = ct.TilePolygon;
                        Matrix2d curMatrix = new Matrix2d();

                        // When the tile being placed is a rectangle, a product wider than long is
                        // first turned by −Angle.Up. Then the bounding box is moved so its
                        // bottom-left sits at the origin. The matrix records both steps so it
                        // stays in step with the polygon.
                        if (tile.PolyType == TilePolyType.Rectangle && GeoMath.AreGeoGreater(ct.Width, ct.Length))
                        {
                            curPoly.Rotate(-Angle.Up);
                            curMatrix.Rotate(-Angle.Up, Matrix2dOrder.Matrix2dOrderAppend);
                        }

                        var offset = new Point2d() - curPoly.BoundingRect.BottomLeft;
                        curMatrix.Translate(offset, Matrix2dOrder.Matrix2dOrderAppend);
                        curPoly.Offset(offset);
                        items[i].Polygon = curPoly;
                        items[i].Matrix = curMatrix;
                        items[i].IsInsert = ops[i].IsInsert;
                        items[i].IsCutting = ops[i].Cutting != null;
                        // The cut must leave exactly one piece in the second result list;
                        // otherwise the whole method returns false before tp is touched.
                        if (ops[i].Cutting != null)
                        {
                            var pp1 = new List<Polygon2dObj>();
                            var pp2 = new List<Polygon2dObj>();
                            GeoApiPoly.GetBoolean(curPoly.PolyInfo, ops[i].Cutting.PolyInfo, pp1, pp2, true, true, false, false, true);
                            if (pp2.Count != 1)
                                return false;

                            curPoly = GeoApiPoly.ClonePolygon(pp2[0]);
                            items[i].Polygon = curPoly;
                        }

                        // Rotation comes after the cut and is applied to the hook and dock points
                        // too, so the docking geometry turns with the piece.
                        curMatrix.Rotate(ops[i].Rotate, Matrix2dOrder.Matrix2dOrderAppend);
                        curPoly.Rotate(ops[i].Rotate);
                        Point2d.Rotate(ref ops[i].HookPoint, ops[i].Rotate);
                        Point2d.Rotate(ref ops[i].DockPoint, ops[i].Rotate);
                        // DockFunc returns a translation for the rotated polygon. Without it, item
                        // i > 0 moves so its hook meets the previous item's dock point, and its
                        // moved dock point becomes the target for item i + 1. Item 0 without
                        // DockFunc stays at the origin. Example: previous dock (0, 300) and own
                        // hook (150, 0) shift the piece by (−150, 300).
                        if (ops[i].DockFunc != null)
                        {
                            Vector2d vt = ops[i].DockFunc(curPoly);
                            curPoly.Offset(vt);
                            curMatrix.Translate(vt, Matrix2dOrder.Matrix2dOrderAppend);
                        }
                        else if (i > 0)
                        {
                            Vector2d vt = ops[i - 1].DockPoint - ops[i].HookPoint;
                            ops[i].HookPoint += vt;
                            ops[i].DockPoint += vt;

                            curPoly.Offset(vt);
                            curMatrix.Translate(vt, Matrix2dOrder.Matrix2dOrderAppend);
                        }

                        items[i].Tile = ct;
                    }

                    // A trial on a clone comes first; only if it succeeds is the real pattern
                    // written, so a failed recipe leaves tp unchanged. The second call's result is
                    // not checked.
                    ResultData rd = new ResultData(items, op);

                    var tp2 = tp.Clone() as ITilePattern;
                    if (!SetTemplate(tp2, indUnit, rd))
                        return false;

                    SetTemplate(tp, indUnit, rd);
                    return true;
                }
                else
                {
                    return GeneralMatcher.Instance.SetTile(tp, indUnit, tile);
                }
            }

            protected abstract OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile);

            #region Utils
            /// <summary>
            /// Returns a rect of the same size, built from a Size2d only, with Width the longer and
            /// Height the shorter side; any position of rc is dropped. Example: a rect 300 wide and
            /// 1200 high gives Width 1200 and Height 300.
            /// </summary>
            protected static Rect2d NormalizeRect(Rect2d rc)
            {
                double h = rc.Height;
                double w = rc.Width;

                if (GeoMath.AreGeoGreater(h, w))
                {
                    double t = h;
                    h = w;
                    w = t;
                }

                return new Rect2d(new Size2d(w, h));
            }

            /// <summary>
            /// SetSize handler: gives the clone the poly type and pre-dimensions of the tile being
            /// placed. The unit index is not used.
            /// </summary>
            protected static void CopySize(int tarUnitIndex,ITileProduct newTile, ITileProduct curTile)
            {
                newTile.PolyType = curTile.PolyType;
                newTile.PreWidth = curTile.PreWidth;
                newTile.PreLength = curTile.PreLength;
            }

            /// <summary>
            /// IsRect and IsSquare split rectangles by whether width and length are geometrically
            /// equal; null and non-rectangles are neither.
            /// </summary>
            public static bool IsRect(ITileProduct tile)
            {
                if (tile == null || tile.PolyType != TilePolyType.Rectangle)
                    return false;

                if (IsSquare(tile))
                    return false;

                return true;
            }

            public static bool IsSquare(ITileProduct tile)
            {
                if (tile == null || tile.PolyType != TilePolyType.Rectangle)
                    return false;

                return GeoMath.AreGeoEqual(tile.Width, tile.Length);
            }

            /// <summary>
            /// GetWidth, GetLength and GetDiff give the shorter side, the longer side and their
            /// difference regardless of orientation: 600x300 gives 300, 600 and 300.
            /// </summary>
            public static double GetWidth(ITileProduct tile)
            {
                return Math.Min(tile.Width, tile.Length);
            }

            public static double GetLength(ITileProduct tile)
            {
                return Math.Max(tile.Width, tile.Length);
            }

            public static double GetDiff(ITileProduct tile)
            {
                return Math.Abs(tile.Width - tile.Length);
            }

            /// <summary>
            /// Makes the clone a square on the placed tile's shorter side; SetSquareOnLength uses
            /// the longer side. For a 100x300 tile these give 100 and 300.
            /// </summary>
            protected static void SetSquareOnWidth(int tarUnitIndex, ITileProduct newTile, ITileProduct curTile)
            {
                double l = GetWidth(curTile);
                newTile.PreWidth = new PrecisionDouble(l);
                newTile.PreLength = new PrecisionDouble(l);
            }

            protected static void SetSquareOnLength(int tarUnitIndex, ITileProduct newTile, ITileProduct curTile)
            {
                double l = GetLength(curTile);
                newTile.PreWidth = new PrecisionDouble(l);
                newTile.PreLength = new PrecisionDouble(l);
            }

            /// <summary>
            /// Each alignment check needs a non-square rectangle and a square, then compares the
            /// square's side with the rectangle's longer or shorter side. The argument order
            /// differs between the two checks for a side, but they test the same condition.
            /// </summary>
            protected static bool CanRectLengthAlignSquare(ITileProduct rect, ITileProduct square)
            {
                if (!IsRect(rect) || !IsSquare(square))
                    return false;

                return GeoMath.AreGeoEqual(GetLength(rect), square.Width);
            }

            protected static bool CanRectWidthAlignSquare(ITileProduct rect, ITileProduct square)
            {
                if (!IsRect(rect) || !IsSquare(square))
                    return false;

                return GeoMath.AreGeoEqual(GetWidth(rect), square.Width);
            }

            protected static bool CanSquareAlignRectWidth(ITileProduct square, ITileProduct rect)
            {
                if (!IsRect(rect) || !IsSquare(square))
                    return false;

                return GeoMath.AreGeoEqual(GetWidth(rect), square.Width);
            }

            protected static bool CanSquareAlignRectLength(ITileProduct square, ITileProduct rect)
            {
                if (!IsRect(rect) || !IsSquare(square))
                    return false;

                return GeoMath.AreGeoEqual(GetLength(rect), square.Width);
            }
            #endregion
        }

        /// <summary>
        /// The first unit must be a plank product that is a rectangle whose length and width differ
        /// by more than 304.8. Other units fall back to the general congruence rule.
        /// </summary>
        abstract class HardwoodMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                if (indUnit == 0)
                    return tile is IPlankProduct && tile.PolyType == TilePolyType.Rectangle
                        && GeoMath.AreGeoGreater(Math.Abs(tile.Length - tile.Width), 304.8);

                return base.IsPossibleTile(tp, indUnit, tile, allTiles);
            }
        }

        /// <summary>
        /// Recipe for setting unit 0 of a two-piece chevron. The new tile is cut by poly1 and
        /// turned by half of Angle.Up. It is followed by a piece sized like it, cut by poly2,
        /// turned the other way and hooked by its top-left onto the first piece's top-right dock
        /// point. The lattice is the first entry of GetAllTiling(false).
        /// </summary>
        class ChevronMatcher : HardwoodMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 0)
                    return null;

                var rcPoly = NormalizeRect(tile.TilePolygon.BoundingRect);

                var tri1 = new Point2d[4];
                tri1[1] = new Point2d(0.0, rcPoly.Height - rcPoly.Width);
                tri1[2] = new Point2d(rcPoly.Width, rcPoly.Height);
                tri1[3] = new Point2d(rcPoly.Width, rcPoly.Width);
                var poly1 = new Polygon2d();
                poly1.Create(tri1, true);

                var tri2 = new Point2d[4];
                tri2[0] = new Point2d(0.0, rcPoly.Width);
                tri2[1] = new Point2d(0.0, rcPoly.Height);
                tri2[2] = new Point2d(rcPoly.Width, rcPoly.Height - rcPoly.Width);
                tri2[3] = new Point2d(rcPoly.Width, 0.0);
                var poly2 = new Polygon2d();
                poly2.Create(tri2, true);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Up.Halve,
                        HookPoint = rcPoly.TopRight,
                        DockPoint = rcPoly.TopRight,
                        Cutting = poly1
                    },
                    new OperationItem
                    {
                        Rotate = -Angle.Up.Halve,
                        HookPoint = rcPoly.TopLeft,
                        DockPoint = rcPoly.TopLeft,
                        Cutting = poly2,
                        SetSize = CopySize
                    }
                };

                // With indUnit 0 this gives the second item index 0, the index the new tile is
                // stored under. So when unit 1 holds the same product as unit 0, its key matches
                // and it takes the new tile rather than a clone.
                put[1 - indUnit].ProductIndex = 0;

                var ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Same layout, but the second piece is keyed under index 1, which nothing registers
        /// beforehand, so it always gets its own resized clone.
        /// </summary>
        class Chevron2Matcher : ChevronMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var op = base.GetOperationData(tp, indUnit, tile);
                if (op == null)
                    return null;

                op.Items[1 - indUnit].ProductIndex = 1;
                return op;
            }
        }

        /// <summary>
        /// Four-piece chevron for unit 0. The pieces alternate the two cuts and rotations, and the
        /// extra pair hooks at points offset by the rect's Height along the bottom edge. Piece 1
        /// may share the new tile through index 0, and piece 3 may share piece 2's product through
        /// index 2. Other units get no recipe.
        /// </summary>
        class Chevron2_1Matcher : Chevron2Matcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 0)
                {
                    var rcPoly = NormalizeRect(tile.TilePolygon.BoundingRect);

                    var tri1 = new Point2d[4];
                    tri1[1] = new Point2d(0.0, rcPoly.Height - rcPoly.Width);
                    tri1[2] = new Point2d(rcPoly.Width, rcPoly.Height);
                    tri1[3] = new Point2d(rcPoly.Width, rcPoly.Width);
                    var poly1 = new Polygon2d();
                    poly1.Create(tri1, true);

                    var tri2 = new Point2d[4];
                    tri2[0] = new Point2d(0.0, rcPoly.Width);
                    tri2[1] = new Point2d(0.0, rcPoly.Height);
                    tri2[2] = new Point2d(rcPoly.Width, rcPoly.Height - rcPoly.Width);
                    tri2[3] = new Point2d(rcPoly.Width, 0.0);
                    var poly2 = new Polygon2d();
                    poly2.Create(tri2, true);

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            Rotate = Angle.Up.Halve,
                            HookPoint = rcPoly.TopRight,
                            DockPoint = rcPoly.TopRight,
                            Cutting = poly1
                        },
                        new OperationItem
                        {
                            Rotate = -Angle.Up.Halve,
                            HookPoint = rcPoly.BottomLeft + new Vector2d(rcPoly.Height, 0),
                            DockPoint = rcPoly.BottomLeft + new Vector2d(rcPoly.Height, 0),
                            Cutting = poly2,
                            SetSize = CopySize
                        },
                        new OperationItem
                        {
                            Rotate = -Angle.Up.Halve,
                            HookPoint = rcPoly.TopLeft,
                            DockPoint = rcPoly.TopLeft,
                            Cutting = poly2,
                            SetSize = CopySize
                        },
                        new OperationItem
                        {
                            Rotate = Angle.Up.Halve,
                            HookPoint = rcPoly.BottomRight - new Vector2d(rcPoly.Height, 0),
                            DockPoint = rcPoly.BottomRight - new Vector2d(rcPoly.Height, 0),
                            Cutting = poly1,
                            SetSize = CopySize
                        }
                    };

                    put[1 - indUnit].ProductIndex = 0;
                    put[3 - indUnit].ProductIndex = 2;

                    var ret = new OperationData(put, 0);
                    return ret;
                }

                return null;
            }
        }

        /// <summary>
        /// Same four pieces with different product keys: piece 1 gets its own, piece 2 may share
        /// the new tile, and piece 3 may share piece 1's product. The fixed indices are safe
        /// because the base returns a recipe only for unit 0.
        /// </summary>
        class Chevron2_2Matcher : Chevron2_1Matcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var op = base.GetOperationData(tp, indUnit, tile);
                if (op == null)
                    return null;

                op.Items[1].ProductIndex = null;
                op.Items[2].ProductIndex = 0;
                op.Items[3].ProductIndex = 1;

                return op;
            }
        }

        /// <summary>
        /// Chevron2_2 layout, using the second entry of GetAllTiling(false) as the lattice.
        /// </summary>
        class Chevron2_3Matcher : Chevron2_2Matcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var op = base.GetOperationData(tp, indUnit, tile);
                if (op != null)
                    op.VariantInd = 1;

                return op;
            }
        }

        /// <summary>
        /// Two pieces turned by half of Angle.Up in opposite directions. The second is hooked by
        /// its bottom-left onto the first piece's top-right dock point and may share the new tile
        /// through index 0.
        /// </summary>
        class HerringboneMatcher : HardwoodMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 0)
                    return null;

                var rcPoly = NormalizeRect(tile.TilePolygon.BoundingRect);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Up.Halve,
                        HookPoint = rcPoly.TopRight,
                        DockPoint = rcPoly.TopRight,
                    },
                    new OperationItem
                    {
                        Rotate = -Angle.Up.Halve,
                        HookPoint = rcPoly.BottomLeft,
                        DockPoint = rcPoly.BottomLeft,
                        SetSize = CopySize
                    }
                };

                put[1 - indUnit].ProductIndex = 0;

                var ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Same herringbone, but the second piece is keyed under index 1, so it resolves to its own
        /// clone.
        /// </summary>
        class Herringbone2_1Matcher : HerringboneMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var op = base.GetOperationData(tp, indUnit, tile);
                if (op != null)
                    op.Items[1 - indUnit].ProductIndex = 1;

                return op;
            }
        }

        /// <summary>
        /// Four pieces for unit 0. The first piece's dock point is moved (Height, Height) from its
        /// top-right and the second's (Height, 0) from its bottom-left, both turning with their
        /// pieces. Piece 3 hooks by its bottom-right onto piece 2's top-left. Index 0 lets piece 1
        /// share the new tile, and index 2 lets piece 3 share piece 2's product.
        /// </summary>
        class Herringbone2_2Matcher : HerringboneMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 0)
                    return null;

                var rcPoly = NormalizeRect(tile.TilePolygon.BoundingRect);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Up.Halve,
                        HookPoint = rcPoly.TopRight,
                        DockPoint = rcPoly.TopRight + new Vector2d(rcPoly.Height, rcPoly.Height),
                    },
                    new OperationItem
                    {
                        Rotate = -Angle.Up.Halve,
                        HookPoint = rcPoly.BottomLeft,
                        DockPoint = rcPoly.BottomLeft + new Vector2d(rcPoly.Height,0),
                        SetSize = CopySize
                    },
                    new OperationItem
                    {
                        Rotate = -Angle.Up.Halve,
                        HookPoint = rcPoly.TopLeft,
                        DockPoint = rcPoly.TopLeft,
                        SetSize = CopySize
                    },
                    new OperationItem
                    {
                        Rotate = Angle.Up.Halve,
                        HookPoint = rcPoly.BottomRight,
                        DockPoint = rcPoly.BottomRight,
                        SetSize = CopySize
                    }
                };

                put[1 - indUnit].ProductIndex = 0;
                put[3 - indUnit].ProductIndex = 2;

                var ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Herringbone2_2 layout, using the second entry of GetAllTiling(false) as the lattice.
        /// </summary>
        class Herringbone2_3Matcher : Herringbone2_2Matcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var op = base.GetOperationData(tp, indUnit, tile);
                if (op != null)
                    op.VariantInd = 1;

                return op;
            }
        }

        /// <summary>
        /// Unit 0 must be a square whose side equals some rectangle length in the source, and unit
        /// 1 a rectangle whose longer side equals that square's side. Later units use the general
        /// rule.
        /// </summary>
        abstract class RectOnSquareMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && allTiles.IsInRectLengths(tile.Width);

                    case 1:
                        return IsRect(tile) && CanRectLengthAlignSquare(tile, tp.TileUnits[0].Tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }
        }

        /// <summary>
        /// Setting unit 1 turns it by Angle.Up and puts its bounding box's bottom-right on unit 0's
        /// bottom-left. The lattice is then the third tiling (index 2) from GetAllTiling(false);
        /// SetTemplate fails if there are fewer than three.
        /// </summary>
        class AlternatingMatcher : RectOnSquareMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                // rc0 is read here and captured by the lambda, so the docking uses unit 0's rect
                // as it was before any unit changes.
                var rc0 = tp.TileUnits[0].TileUnitRect;

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Up,
                        DockFunc = p => rc0.BottomLeft - p.BoundingRect.BottomRight
                    }
                };

                OperationData ret = new OperationData(put, 2);
                return ret;
            }
        }

        /// <summary>
        /// Alternating layout, using the second tiling as the lattice.
        /// </summary>
        class AlternatingHorizontalMatcher : AlternatingMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                var op = base.GetOperationData(tp, indUnit, tile);
                if (op != null)
                    op.VariantInd = 1;

                return op;
            }
        }

        /// <summary>
        /// Same first-unit rule. For unit 1, the alignment check alone also enforces the rectangle
        /// test. Setting unit 1 lays out units 1 to 3 around unit 0: one above it, and two to its
        /// left, stacked by the new tile's shorter side. Unit 2 may share unit 0's product and unit
        /// 3 the new tile. The vectors come from the resulting pattern polygon.
        /// </summary>
        class AlternatingVerticalMatcher : AlternatingMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && allTiles.IsInRectLengths(tile.Width);

                    case 1:
                        return CanRectLengthAlignSquare(tile, tp.TileUnits[0].Tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                var rc0 = tp.TileUnits[0].TileUnitRect;
                var height = Math.Min(tile.Width, tile.Length);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        DockFunc = p => rc0.TopLeft - p.BoundingRect.BottomLeft
                    },
                    new OperationItem
                    {
                        DockFunc = p => rc0.BottomLeft + new Vector2d(0,height) - p.BoundingRect.BottomRight
                    },
                    new OperationItem
                    {
                        DockFunc = p => rc0.BottomLeft - p.BoundingRect.BottomRight
                    }
                };

                put[2 - indUnit].ProductIndex = 0;
                put[3 - indUnit].ProductIndex = 1;

                OperationData ret = new OperationData(put, GetVectors);
                return ret;
            }

            /// <summary>
            /// The lattice is the bounding box of the pattern polygon, width along x and height
            /// along y; a 600x400 box gives (600,0) and (0,400). Returns false without a pattern or
            /// polygon.
            /// </summary>
            private static bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null)
                    return false;

                var poly = tp.PatternPolygon;
                if (poly == null)
                    return false;

                var rc = poly.BoundingRect;
                vt1 = new Vector2d(rc.Width, 0);
                vt2 = new Vector2d(0, rc.Height);

                return true;
            }
        }

        /// <summary>
        /// Unit 0 must be a square smaller than the largest square in the source, and unit 1 a
        /// strictly larger square. Setting unit 1 puts it to the right of unit 0 with bottoms
        /// aligned. Unit 2, sized like the new square, goes with its bottom-right on unit 0's
        /// top-right.
        /// </summary>
        class BlockMatcher : RectOnSquareMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && GeoMath.AreGeoLess(tile.Width, allTiles.MaxSquareSize);

                    case 1:
                        return IsSquare(tile) && GeoMath.AreGeoGreater(tile.Width, tp.TileUnits[0].Tile.Width);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                var rc0 = tp.TileUnits[0].TileUnitRect;
                var height = Math.Min(tile.Width, tile.Length);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        DockFunc = p => rc0.BottomRight - p.BoundingRect.BottomLeft
                    },
                    new OperationItem
                    {
                        DockFunc = p => rc0.TopRight - p.BoundingRect.BottomRight,
                        SetSize = CopySize
                    }
                };

                OperationData ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Setting unit 1 turns it by Angle.Up and puts its top-right on unit 0's top-left. Unit 2
        /// goes with its top-left at unit 0's bottom-left, moved left by the new tile's shorter
        /// side. Unit 2's key index 1 matches the new tile's, so it can share that product.
        /// </summary>
        class BrickweaveMatcher : RectOnSquareMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                var rc0 = tp.TileUnits[0].TileUnitRect;
                var height = Math.Min(tile.Width, tile.Length);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Up,
                        DockFunc = p => rc0.TopLeft - p.BoundingRect.TopRight
                    },
                    new OperationItem
                    {
                        DockFunc = p => rc0.BottomLeft + new Vector2d(-height,0) - p.BoundingRect.TopLeft
                    }
                };

                put[2 - indUnit].ProductIndex = 1;

                OperationData ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Unit 0 must be a non-square rectangle. Setting it chains four pieces by hook and dock
        /// points, with half-length offsets for pieces 1 and 3, and takes vectors from GetVectors.
        /// Pieces 2 and 3 may share the products of pieces 0 and 1.
        /// </summary>
        class BrickworkMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 0)
                    return null;

                var rcPoly = NormalizeRect(tile.TilePolygon.BoundingRect);
                var offsetX = new Vector2d(rcPoly.Width / 2, 0);
                var offsetY = new Vector2d(0, rcPoly.Height / 2);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        HookPoint = rcPoly.TopLeft,
                        DockPoint = rcPoly.TopLeft
                    },
                    new OperationItem
                    {
                        HookPoint = rcPoly.BottomLeft + offsetX,
                        DockPoint = rcPoly.BottomLeft + offsetX,
                        SetSize = CopySize
                    },
                    new OperationItem
                    {
                        HookPoint = rcPoly.TopRight,
                        DockPoint = rcPoly.BottomRight,
                        SetSize = CopySize
                    },
                    new OperationItem
                    {
                        HookPoint = rcPoly.TopLeft + offsetX,
                        DockPoint = rcPoly.BottomLeft,
                        SetSize = CopySize
                    }
                };

                put[2 - indUnit].ProductIndex = 0;
                put[3 - indUnit].ProductIndex = 1;

                OperationData ret = new OperationData(put, GetVectors);
                return ret;
            }

            /// <summary>
            /// Vectors (2L, 0) and (L, −2W), with L the longer and W the shorter side of unit 0's
            /// product: a 300x100 brick gives (600,0) and (300,−200).
            /// </summary>
            private static bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null || tp.TileUnits.Count == 0)
                    return false;

                var tile = tp.TileUnits[0].Tile;
                var rc = NormalizeRect(tile.TilePolygon.BoundingRect);
                vt1 = new Vector2d(rc.Width * 2, 0);
                vt2 = new Vector2d(rc.Width, -rc.Height * 2);

                return true;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose two sides are both square sizes in the source; unit 1 a
        /// square on its shorter side and unit 2 a square on its longer side. Setting unit 0 turns
        /// it by Angle.Right at the origin and shifts unit 1 by (L, 0) and unit 2 by (0, W), each
        /// resized to the matching square. The first tiling is used.
        /// </summary>
        class BrokenJointMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) && allTiles.IsInSquareSizes(GetWidth(tile)) && allTiles.IsInSquareSizes(GetLength(tile));

                    case 1:
                        return CanSquareAlignRectWidth(tile, tp.TileUnits[0].Tile);

                    case 2:
                        return CanSquareAlignRectLength(tile, tp.TileUnits[0].Tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 0)
                    return null;

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Right
                    },
                    new OperationItem
                    {
                        DockFunc = p => new Vector2d(GetLength(tile),0),
                        SetSize = SetSquareOnWidth
                    },
                    new OperationItem
                    {
                        DockFunc = p => new Vector2d(0,GetWidth(tile)),
                        SetSize = SetSquareOnLength
                    }
                };

                OperationData ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Setting unit 1 turns it by Angle.Up and moves it so the midpoint of its bounding box's
        /// left edge lands on unit 0's top-right corner.
        /// </summary>
        class CorridorMatcher : RectOnSquareMatcher
        {
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                var rc0 = tp.TileUnits[0].TileUnitRect;

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Up,
                        DockFunc = p =>
                        {
                            var rc = p.BoundingRect;
                            var vt = p.BoundingRect.TopLeft - p.BoundingRect.BottomLeft;

                            return rc0.TopRight - (p.BoundingRect.BottomLeft + vt / 2.0);
                        }
                    }
                };

                OperationData ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Unit 0 must be a square more than √2 times the smallest square, and unit 1 a square
        /// whose diagonal (side × √2) is shorter than unit 0's side. Setting unit 1 turns it by
        /// half of Angle.Up, centers it on unit 0's top-right corner and marks it as an insert.
        /// Because the vectors come from a function, SetTemplate then cuts the tiles by this
        /// insert.
        /// </summary>
        class GeorgianMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && GeoMath.AreGeoGreater(tile.Width , allTiles.MinSquareSize * Math.Sqrt(2.0));

                    case 1:
                        return IsSquare(tile) && GeoMath.AreGeoGreater(tp.TileUnits[0].Tile.Width , tile.Width * Math.Sqrt(2.0));

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                var rc0 = tp.TileUnits[0].TileUnitRect;

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        Rotate = Angle.Up.Halve,
                        DockFunc = p => rc0.TopRight - p.BoundingRect.Center,
                        IsInsert = true
                    }
                };

                OperationData ret = new OperationData(put, GetVectors);
                return ret;
            }

            /// <summary>
            /// The lattice is unit 0's rect width along x and height along y.
            /// </summary>
            private static bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null || tp.TileUnits.Count == 0)
                    return false;

                var rc = tp.TileUnits[0].TileUnitRect;
                vt1 = new Vector2d(rc.Width, 0);
                vt2 = new Vector2d(0, rc.Height);

                return true;
            }
        }

        /// <summary>
        /// Unit 0 may be any non-square rectangle. A second piece, sized like it and turned by
        /// Angle.Up, is hooked by its top-right onto the first piece's bottom-left dock point.
        /// </summary>
        class HerringboneTileMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 0)
                    return null;

                var rcPoly = NormalizeRect(tile.TilePolygon.BoundingRect);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        HookPoint = rcPoly.BottomLeft,
                        DockPoint = rcPoly.BottomLeft
                    },
                    new OperationItem
                    {
                        Rotate = Angle.Up,
                        HookPoint = rcPoly.TopRight,
                        DockPoint = rcPoly.TopRight,
                        SetSize = CopySize
                    }
                };

                OperationData ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose shorter side is a square size, and unit 1 a square on
        /// that side. Setting unit 0 chains three pieces: the rectangle, a square resized to its
        /// shorter side and hooked at (Height, 0), and a piece sized like the new tile, turned by
        /// Angle.Up, which may share the new tile through index 0.
        /// </summary>
        class HerringboneInsertedMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) && allTiles.IsInSquareSizes(GetWidth(tile));

                    case 1:
                        return CanSquareAlignRectWidth(tile, tp.TileUnits[0].Tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 0)
                    return null;

                var rcPoly = NormalizeRect(tile.TilePolygon.BoundingRect);

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        HookPoint = rcPoly.BottomLeft,
                        DockPoint = rcPoly.BottomLeft
                    },
                    new OperationItem
                    {
                        HookPoint = new Point2d(rcPoly.Height,0),
                        DockPoint = new Point2d(rcPoly.Height,0),
                        SetSize = SetSquareOnWidth
                    },
                    new OperationItem
                    {
                        Rotate = Angle.Up,
                        HookPoint = rcPoly.BottomRight,
                        DockPoint = rcPoly.BottomRight,
                        SetSize = CopySize
                    }
                };

                put[2 - indUnit].ProductIndex = 0;

                OperationData ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Unit 0 must be a square larger than the smallest square, and unit 1 a strictly smaller
        /// square. Setting unit 1 puts its top-left on unit 0's top-right, so their tops align.
        /// </summary>
        class HopscotchMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && GeoMath.AreGeoGreater(tile.Width, allTiles.MinSquareSize);

                    case 1:
                        return IsSquare(tile) && GeoMath.AreGeoGreater(tp.TileUnits[0].Tile.Width, tile.Width);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                var rc0 = tp.TileUnits[0].TileUnitRect;

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        DockFunc = p => rc0.TopRight - p.BoundingRect.TopLeft
                    }
                };

                OperationData ret = new OperationData(put, 0);
                return ret;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose width, length and their sum are all square sizes. Unit
        /// 1 is a square on its shorter side, unit 2 a square equal to its longer side plus unit
        /// 1's side, and unit 3 a square on its longer side. Setting unit 0 turns it by Angle.Up
        /// and docks three squares, sized W, W + L and L, on corners of rc. A 100x300 rectangle
        /// gives squares 100, 400 and 300.
        /// </summary>
        class HopscotchModifiedMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) 
                            && allTiles.IsInSquareSizes(tile.Width)
                            && allTiles.IsInSquareSizes(tile.Length) 
                            && allTiles.IsInSquareSizes(tile.Length + tile.Width);

                    case 1:
                        return CanSquareAlignRectWidth(tile, tp.TileUnits[0].Tile);

                    case 2:
                        return IsSquare(tile)
                            && GeoMath.AreGeoEqual(tile.Width, GetLength(tp.TileUnits[0].Tile) + tp.TileUnits[1].Tile.Width);

                    case 3:
                        return CanSquareAlignRectLength(tile, tp.TileUnits[0].Tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 0)
                {
                    Rect2d rc = new Rect2d(-GetWidth(tile), GetLength(tile), 0, 0);

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            Rotate = Angle.Up,
                        },
                        new OperationItem
                        {
                             DockFunc = p => rc.BottomLeft - p.BoundingRect.TopLeft,
                             SetSize = SetSquareOnWidth
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc.TopRight - p.BoundingRect.TopLeft,
                            SetSize = (i,n,c)=>
                            {
                                n.PreLength = n.PreWidth = new PrecisionDouble(c.Width + c.Length);
                            }
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc.BottomLeft - p.BoundingRect.BottomRight,
                            SetSize = SetSquareOnLength
                        }
                    };

                    OperationData ret = new OperationData(put, 0);
                    return ret;
                }

                return null;
            }
        }

        /// <summary>
        /// Unit 0 must be a square whose side equals some rectangle width, and unit 1 a rectangle
        /// with that shorter side. Setting unit 1 places it left of unit 0 with tops aligned. Unit
        /// 2 goes under it, one rectangle length left of unit 0's bottom-left, and unit 3 under
        /// unit 0. Units 2 and 3 may share the products of units 0 and 1. The vectors come from the
        /// pattern polygon.
        /// </summary>
        class LaceworkMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && allTiles.IsInRectWidths(tile.Width);

                    case 1:
                        return CanRectWidthAlignSquare(tile, tp.TileUnits[0].Tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit != 1)
                    return null;

                var rc0 = tp.TileUnits[0].TileUnitRect;

                var put = new OperationItem[]
                {
                    new OperationItem
                    {
                        DockFunc=p=>rc0.TopLeft - p.BoundingRect.TopRight
                    },
                    new OperationItem
                    {
                        DockFunc=p=>rc0.BottomLeft - new Vector2d(GetLength(tile),0) - p.BoundingRect.TopLeft
                    },
                    new OperationItem
                    {
                        DockFunc=p=>rc0.BottomRight - p.BoundingRect.TopRight,
                    }
                };

                put[2 - indUnit].ProductIndex = 0;
                put[3 - indUnit].ProductIndex = 1;

                OperationData ret = new OperationData(put, GetVectors);
                return ret;
            }

            private bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null)
                    return false;

                var poly = tp.PatternPolygon;
                if (poly == null)
                    return false;

                var rc = poly.BoundingRect;
                vt1 = new Vector2d(rc.Width, 0);
                vt2 = new Vector2d(0, rc.Height);

                return true;
            }
        }

        /// <summary>
        /// Unit 0 must be a square whose side is some rectangle's length minus width, and unit 1 a
        /// rectangle with exactly that difference; for example a 200 square and a 100x300
        /// rectangle. Setting unit 1 places four rectangles, one against each side of the square.
        /// Unit 5, a square on the shorter side, is offset (W, L) from unit 0's bottom-right. Units
        /// 2 to 4 share key index 1 with the new tile. Setting unit 5 docks it on unit 1's
        /// top-right.
        /// </summary>
        class PinwheelModifiedMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && allTiles.IsInSameRectDiffs(tile.Width);

                    case 1:
                        return IsRect(tile)
                            && GeoMath.AreGeoEqual(tp.TileUnits[0].Tile.Width, GetDiff(tile));

                    case 5:
                        return IsSquare(tile)
                            && GeoMath.AreGeoLess(tile.Width, GetWidth(tp.TileUnits[1].Tile) + GetLength(tp.TileUnits[1].Tile));

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 1)
                {
                    var rc0 = tp.TileUnits[0].TileUnitRect;

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            Rotate = Angle.Up,
                            DockFunc = p => rc0.BottomRight - p.BoundingRect.BottomLeft
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc0.TopRight - p.BoundingRect.BottomRight
                        },
                        new OperationItem
                        {
                            Rotate = Angle.Up,
                            DockFunc = p => rc0.TopLeft - p.BoundingRect.TopRight
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc0.BottomLeft - p.BoundingRect.TopLeft
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc0.BottomRight + new Vector2d(GetWidth(tile),GetLength(tile)) - p.BoundingRect.TopLeft,
                            SetSize = SetSquareOnWidth
                        }
                    };

                    put[2 - indUnit].ProductIndex = 1;
                    put[3 - indUnit].ProductIndex = 1;
                    put[4 - indUnit].ProductIndex = 1;

                    OperationData ret = new OperationData(put, 0);
                    return ret;
                }
                else if (indUnit == 5)
                {
                    var rc1 = tp.TileUnits[1].TileUnitRect;

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            DockFunc = p => rc1.TopRight - p.BoundingRect.TopLeft
                        }
                    };

                    var ret = new OperationData(put, 0);
                    return ret;
                }

                return null;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose shorter side is a difference of two square sizes. Unit
        /// 1 is a square shorter than its length, whose side plus that shorter side is a square
        /// size, and unit 2 a square of exactly that sum. For a 100x300 rectangle: squares 100 and
        /// 200.
        /// </summary>
        class PlainWeaveMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) && allTiles.IsInSquareDiffs(GetWidth(tile));

                    case 1:
                        return IsSquare(tile) && GeoMath.AreGeoLess(tile.Width, GetLength(tp.TileUnits[0].Tile))
                            && allTiles.IsInSquareSizes(tile.Width + GetWidth(tp.TileUnits[0].Tile));

                    case 2:
                        return IsSquare(tile)
                            && GeoMath.AreGeoEqual(tile.Width, tp.TileUnits[1].Tile.Width + GetWidth(tp.TileUnits[0].Tile));

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            /// <summary>
            /// Setting unit 0 keeps the rectangle at the origin and docks a W square on rc's
            /// top-left and a 2W square to the left of rc's bottom-left. Setting unit 1 places it
            /// on unit 0's top-left and resizes unit 2 to the new side plus unit 0's rect height.
            /// </summary>
            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 0)
                {
                    var rc = new Rect2d(new Size2d(GetLength(tile), GetWidth(tile)));

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc.TopLeft - p.BoundingRect.BottomLeft,
                            SetSize = (i,n,c)=>
                            {
                                n.PreLength = n.PreWidth = new PrecisionDouble(rc.Height);
                            }
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc.BottomLeft - p.BoundingRect.BottomRight,
                            SetSize=(i,n,c)=>
                            {
                                n.PreLength = n.PreWidth = new PrecisionDouble(rc.Height * 2);
                            }
                        }
                    };

                    OperationData ret = new OperationData(put, 0);
                    return ret;
                }
                else if (indUnit == 1)
                {
                    var rc = tp.TileUnits[0].TileUnitRect;

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            DockFunc = p => rc.TopLeft - p.BoundingRect.BottomLeft,
                        },
                        new OperationItem
                        {
                            DockFunc = p => rc.BottomLeft - p.BoundingRect.BottomRight,
                            SetSize = (i,n,c)=>
                            {
                                n.PreLength = n.PreWidth = new PrecisionDouble(c.Width + rc.Height);
                            }
                        }
                    };

                    OperationData ret = new OperationData(put, 0);
                    return ret;
                }

                return null;
            }
        }

        /// <summary>
        /// Unit 0 must be a square whose side equals some rectangle width and is shorter than the
        /// longest rectangle. Units 1 and 2 must be rectangles with that width and a longer length.
        /// Setting unit 0, 1 or 2 lays out all later units with fixed translations. Units 3, 4 and
        /// 5 may reuse the products of units 0, 2 and 1 through indices 0, 2 and 1.
        /// </summary>
        class PlankRandomSizeMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsSquare(tile) && allTiles.IsInRectWidths(tile.Width) && GeoMath.AreGeoLess(tile.Width, allTiles.MaxRectLength);

                    case 1:
                        return CanRectWidthAlignSquare(tile, tp.TileUnits[0].Tile) && GeoMath.AreGeoGreater(GetLength(tile), tp.TileUnits[0].Tile.Width);

                    case 2:
                        return CanRectWidthAlignSquare(tile, tp.TileUnits[0].Tile) && GeoMath.AreGeoGreater(GetLength(tile), tp.TileUnits[0].Tile.Width);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                // For a square of side 100, the planks become 100x200 and the pieces move by
                // (100,0), (300,0), (400,100), (200,100) and (0,100) from the origin.
                if (indUnit == 0)
                {
                    var rc = NormalizeRect(tile.TilePolygon.BoundingRect);

                    var put = new OperationItem[]
                    {
                        new OperationItem(),
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc.Width, 0),
                            SetSize = (i, n, c) =>
                            {
                                n.PreWidth = new PrecisionDouble(rc.Height);
                                n.PreLength = new PrecisionDouble(rc.Width * 2);
                            }
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc.Width * 3, 0),
                            SetSize = (i, n, c)=>
                            {
                                n.PreWidth = new PrecisionDouble(rc.Height);
                                n.PreLength = new PrecisionDouble(rc.Width * 2);
                            }
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc.Width * 4, rc.Height)
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc.Width * 2, rc.Height)
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(0, rc.Height)
                        }
                    };

                    put[3 - indUnit].ProductIndex = 0;
                    put[4 - indUnit].ProductIndex = 2;
                    put[5 - indUnit].ProductIndex = 1;

                    OperationData ret = new OperationData(put, 0);
                    return ret;
                }
                else if (indUnit == 1)
                {
                    var rc0 = new Rect2d(new Size2d(GetWidth(tile), GetWidth(tile)));
                    var rc1 = new Rect2d(new Size2d(GetLength(tile), GetWidth(tile)));

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc0.Width, 0),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc0.Width + rc1.Width, 0)
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc1.Width + rc0.Width * 2, rc1.Height),
                            SetSize = (i,n,c)=>
                            {
                                n.PreWidth = n.PreLength = new PrecisionDouble(c.Width + rc1.Height);
                            }
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc1.Width, rc1.Height)
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(0, rc1.Height)
                        }
                    };

                    put[3 - indUnit].ProductIndex = 0;
                    put[4 - indUnit].ProductIndex = 2;
                    put[5 - indUnit].ProductIndex = 1;

                    OperationData ret = new OperationData(put, 0);
                    return ret;
                }
                else if (indUnit == 2)
                {
                    var rc0 = new Rect2d(new Size2d(GetWidth(tile), GetWidth(tile)));
                    var rc1 = new Rect2d(new Size2d(GetLength(tp.TileUnits[1].Tile), GetWidth(tp.TileUnits[1].Tile)));
                    var rc2 = new Rect2d(new Size2d(GetLength(tile), GetWidth(tile)));

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc0.Width + rc1.Width, 0),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc1.Width + rc2.Width, rc1.Height),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc1.Width, rc1.Height)
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(0, rc1.Height)
                        }
                    };

                    put[3 - indUnit].ProductIndex = 0;
                    put[4 - indUnit].ProductIndex = 2;
                    put[5 - indUnit].ProductIndex = 1;

                    OperationData ret = new OperationData(put, 0);
                    return ret;
                }

                return null;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose shorter side is a square size, and unit 1 a square on
        /// that side. Setting unit 0 shifts the square by (L, 0).
        /// </summary>
        class RopesMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) && allTiles.IsInSquareSizes(GetWidth(tile));

                    case 1:
                        return CanSquareAlignRectWidth(tile, tp.TileUnits[0].Tile);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 0)
                {
                    var rc = new Rect2d(new Size2d(GetLength(tile), GetWidth(tile)));

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(rc.Width, 0),
                            SetSize = SetSquareOnWidth
                        }
                    };

                    OperationData ret = new OperationData(put, GetVectors);
                    return ret;
                }

                return null;
            }

            /// <summary>
            /// Vectors (L, −W) and (L + W, 0): a 100x300 rectangle gives (300,−100) and (400,0).
            /// </summary>
            private bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null || tp.TileUnits.Count == 0)
                    return false;

                var tile = tp.TileUnits[0].Tile;
                var w = GetWidth(tile);
                var l = GetLength(tile);

                vt1 = new Vector2d(l, -w);
                vt2 = new Vector2d(l + w, 0);

                return true;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose two sides are both square sizes. Setting unit 0 lays
        /// out nine pieces with fixed translations. Unit 1 becomes a W square and unit 8 an L
        /// square. Pieces 2, 4 and 6 may share the rectangle through index 0, and pieces 3, 5 and 7
        /// may share unit 1's square through index 1.
        /// </summary>
        class SoldieredMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) && allTiles.IsInSquareSizes(tile.Width) && allTiles.IsInSquareSizes(tile.Length);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 0)
                {
                    var width = GetWidth(tile);
                    var length = GetLength(tile);

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            Rotate = Angle.Up,
                            DockFunc = p => new Vector2d(width, 0)
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(width, 0),
                            SetSize = SetSquareOnWidth
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(width * 2, 0),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(width + length, width),
                        },
                        new OperationItem
                        {
                            Rotate = Angle.Up,
                            DockFunc = p => new Vector2d(width * 2 + length, width * 2)
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(length, width + length),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(0, width + length),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(0, length),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(width, width),
                            SetSize = SetSquareOnLength
                        }
                    };

                    put[2 - indUnit].ProductIndex = 0;
                    put[3 - indUnit].ProductIndex = 1;
                    put[4 - indUnit].ProductIndex = 0;
                    put[5 - indUnit].ProductIndex = 1;
                    put[6 - indUnit].ProductIndex = 0;
                    put[7 - indUnit].ProductIndex = 1;

                    OperationData ret = new OperationData(put, GetVectors);
                    return ret;
                }

                return null;
            }

            /// <summary>
            /// Square lattice of side 2W + L: a 100x300 rectangle gives 500 along each axis.
            /// </summary>
            private bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null || tp.TileUnits.Count == 0)
                    return false;

                var tile = tp.TileUnits[0].Tile;
                var w = GetWidth(tile);
                var l = GetLength(tile);
                var span = w * 2 + l;

                vt1 = new Vector2d(span, 0);
                vt2 = new Vector2d(0, span);

                return true;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose two sides are both square sizes. Setting unit 0 turns
        /// it by Angle.Up at the origin. For 100x300, a 100 square goes to (−100,300), a piece that
        /// may share the rectangle to (−400,300), and a 300 square to (−400,0).
        /// </summary>
        class TrellisMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) && allTiles.IsInSquareSizes(tile.Width) && allTiles.IsInSquareSizes(tile.Length);

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 0)
                {
                    var width = GetWidth(tile);
                    var length = GetLength(tile);

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            Rotate = Angle.Up
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(-width, length),
                            SetSize = SetSquareOnWidth
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(- (width + length), length),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(-(width + length), 0),
                            SetSize = SetSquareOnLength
                        }
                    };

                    put[2 - indUnit].ProductIndex = 0;

                    OperationData ret = new OperationData(put, GetVectors);
                    return ret;
                }

                return null;
            }

            /// <summary>
            /// Square lattice of side W + L: 400 for a 100x300 rectangle.
            /// </summary>
            private bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null || tp.TileUnits.Count == 0)
                    return false;

                var tile = tp.TileUnits[0].Tile;
                var w = GetWidth(tile);
                var l = GetLength(tile);
                var span = w + l;

                vt1 = new Vector2d(span, 0);
                vt2 = new Vector2d(0, span);

                return true;
            }
        }

        /// <summary>
        /// Unit 0 must be a rectangle whose length minus width is a square size. Setting unit 0
        /// turns it by Angle.Up. Unit 1, which may share the rectangle, moves by (−(W+L), L−W), and
        /// unit 2 becomes a square of side L − W at (−L, 0). For 100x300 that is a 200 square.
        /// </summary>
        class WindmillMatcher : CustomizedMatcher
        {
            public override bool IsPossibleTile(ITilePattern tp, int indUnit, ITileProduct tile, MatchSource allTiles)
            {
                switch (indUnit)
                {
                    case 0:
                        return IsRect(tile) && allTiles.IsInSquareSizes(GetLength(tile) - GetWidth(tile));

                    default:
                        return base.IsPossibleTile(tp, indUnit, tile, allTiles);
                }
            }

            protected override OperationData GetOperationData(ITilePattern tp, int indUnit, ITileProduct tile)
            {
                if (indUnit == 0)
                {
                    var width = GetWidth(tile);
                    var length = GetLength(tile);

                    var put = new OperationItem[]
                    {
                        new OperationItem
                        {
                            Rotate = Angle.Up
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(-(width + length), length - width),
                        },
                        new OperationItem
                        {
                            DockFunc = p => new Vector2d(-length, 0),
                            SetSize=(i,n,c)=>
                            {
                                n.PreWidth = n.PreLength = new PrecisionDouble(length - width);
                            }
                        }
                    };

                    put[1 - indUnit].ProductIndex = 0;

                    OperationData ret = new OperationData(put, GetVectors);
                    return ret;
                }

                return null;
            }

            /// <summary>
            /// Vectors (L, W) and (W + L, W − L): a 100x300 rectangle gives (300,100) and
            /// (400,−200).
            /// </summary>
            private bool GetVectors(ITilePattern tp, out Vector2d vt1, out Vector2d vt2)
            {
                vt1 = vt2 = new Vector2d();
                if (tp == null || tp.TileUnits.Count == 0)
                    return false;

                var tile = tp.TileUnits[0].Tile;
                var w = GetWidth(tile);
                var l = GetLength(tile);

                vt1 = new Vector2d(l, w);
                vt2 = new Vector2d(w + l, w - l);

                return true;
            }
        }
        #endregion
    }
}
