/*
 * Builds and maintains a binary seam tree that divides a plan region's outline into pieces cut
 * from a roll product: inner nodes are seams that split a region into a left and a right part, and
 * leaves are cuts. Update walks an existing tree from the top. It reuses each old seam where its
 * lines still split the current region, and otherwise places a new length seam (width rule) or
 * T-seam (length rule). It recurses left before right, carrying one stagger length by reference
 * through the whole walk. Width-rule seam positions are scored by nearness to the room's wall
 * units and by narrow leftover strips. Seam geometry comes from boolean operations between the
 * region and temporary strip polygons whose lines carry Data marks. Public helpers collect,
 * measure, detach and replace tree nodes.
 */
namespace Gartatec.Fep.FepModel
{
    using System;
    using System.Collections.Generic;
    using Gartatec.Fep.Model;
    using Gartatec.GeometryLib;
    using Gartatec.Production;

    /// <summary>
    /// Stateless helpers; every tree change goes through the nodes passed in or through the plan
    /// region's SeamTreeRoot.
    /// </summary>
    public static class SeamTree
    {
        /// <summary>
        /// Penalty weights added to a candidate's priority in GetLSeamCutFromPos, where the lowest
        /// total wins; this one scales with how close a seam comes to a wall unit.
        /// </summary>
        private const int SEAM_ON_DOOR_WEIGHT = 4700;
        /// <summary>
        /// Weight for the per-candidate value in minCutWidthList, scaled against the largest such
        /// value, so it adds 0 to 700.
        /// </summary>
        private const int SEAM_LENGTH_WEIGHT = 700;
        /// <summary>
        /// Weight for a strip narrower than the minimum cut width, scaled by how far short it
        /// falls, so it adds 0 to 3100.
        /// </summary>
        private const int SEAM_SMALL_CUT_WIDTH_WEIGHT = 3100;

        /// <summary>
        /// Update planregion's seamtree.
        /// </summary>
        /// <param name="rgn">PlanRegion's region.</param>
        /// <param name="seam">The first seam to cut region, it is PlanRegion's old SeamTreeRoot.</param>
        /// <param name="cutFromLeft">True - cut from left side of region.</param>
        /// <param name="staggerable">PlanRegion.IsStaggerCut.</param>
        /// <returns>Return the seamTree's root node.</returns>
        public static ISeamTreeNode Update(IPlanRegion pr, Polygon2dObj rgn,
            ISeam seam, bool? cutFromLeft, bool staggerable, string dyelot, LayoutSetting ls)
        {
            // Arcs are replaced by an inscribed polygon once, before any splitting, so every
            // boolean and projection below works on straight lines only.
            if (rgn.HasArcLines(false))
                rgn = rgn.GetInscribedPolygon(false); // simplify outline

            #region if staggerable is true, clear old length rule seams.

            // if staggerable is true, need to clear old seam tree's length rule seams.
            if (pr.IsStaggerCut && staggerable)
            {
                // GetLengthRuleSeams creates the list only when it finds a length-rule seam, so it
                // stays null when there is none; the loop condition handles that.
                List<ISeam> seams = null;
                GetLengthRuleSeams(seam, ref seams);
                for (int i = 0; seams != null && i < seams.Count; i++)
                    RemoveFromTree(seams[i]); // remove first node and change it's parent's child null.
            }
            #endregion

            IRollProduct rp = pr.SurfaceProduct as IRollProduct;
            // Only roll products are seamed; for any other product the tree is cleared and the
            // region's seams and cuts are refreshed from the now-null root.
            if (rp == null) // pr is not roll product
            {
                pr.SeamTreeRoot = null;
                pr.UpdateSeamsCutsBySeamTreeRoot();
                return null; // done
            }

            // A null stagger length turns staggering off for the whole walk; a value is the
            // running offset that ApplyLengthRule consumes and advances.
            double? staggerLen = null;
            if (pr.IsStaggerCut && staggerable)
            {
                staggerLen = pr.StaggerOffset;
            }

            // The root has no parent seam and counts as a right node, so the stagger guard in
            // UpdateInner never blocks the length rule at the top.
            return UpdateInner(pr, rgn, seam, null, false, cutFromLeft, ref staggerLen,
                dyelot, ls);
        }

        /// <summary>
        /// Rebuilds one subtree for region rgn. The old node is tried first: if it is a seam that
        /// still splits rgn validly, it is kept with refreshed lines; if not, the width rule is
        /// tried, then the length rule. When neither yields a seam, the region becomes a leaf cut.
        /// Children are rebuilt from the kept or new seam's old children with the two split
        /// regions, and the returned node becomes the parent's child.
        /// </summary>
        private static ISeamTreeNode UpdateInner(IPlanRegion pr, Polygon2dObj rgn, ISeamTreeNode node,
            ISeam parentSeam, bool leftNode, bool? cutFromLeft, ref double? staggerLen,
            string dyelot, LayoutSetting ls)
        {
            // When the old node is a cut or null, seam is null, SplitRegion returns null and a
            // rule has to place a new seam.
            ISeam seam = node as ISeam;
            Polygon2dObj rgn1, rgn2;
            ISeam newSeam = SplitRegion(rgn, seam, out rgn1, out rgn2);
            #region unless job setting allow stagger seam, the length seam shall always be 0 stagger.
            // Stays true unless ApplyLengthRule resets it; it is only written to the leaf cut
            // created below.
            bool staggerable = true;
            #endregion
            if (!IsValid(newSeam, pr))
            {
                // A new seam has no parent seam of its own yet, so the old seam at this spot
                // stands in as the reference for the width-rule position search.
                parentSeam = (parentSeam == null ? seam : parentSeam);
                newSeam = ApplyWidthRule(pr, rgn, parentSeam, cutFromLeft, out rgn1, out rgn2);
                if (newSeam == null)
                {
                    #region unless job setting allow stagger seam, the length seam shall always be 0 stagger.
                    // While staggering, a left child of a length-rule seam gets no further
                    // length-rule seam, so that piece ends as a cut even if it is longer than the
                    // roll.
                    if (!(staggerLen.HasValue && leftNode && parentSeam != null && parentSeam.IsLengthRuleSeam))
                    {
                        #endregion
                        newSeam = ApplyLengthRule(pr, rgn, parentSeam, ref staggerLen,
                            dyelot, ls, out rgn1, out rgn2, out staggerable);
                    }
                }
            }
            if (newSeam == null) // one theory, has no seam before, all cut pieces fit in.
            {
                ICut cut = FepShapeFactory.Instance.CreateCut(rgn);
                cut.IsStaggerable = staggerable;
                return cut;
            }

            // Left is rebuilt before right on purpose: staggerLen is shared by reference, so the
            // offset left by one piece carries into the next piece in left-to-right order.
            newSeam.LeftChild = UpdateInner(pr, rgn1, newSeam.LeftChild, newSeam, true, cutFromLeft,
                ref staggerLen, dyelot, ls);
            newSeam.RightChild = UpdateInner(pr, rgn2, newSeam.RightChild, newSeam, false, cutFromLeft,
                ref staggerLen, dyelot, ls);
            return newSeam;
        }

        /// <summary>
        /// A seam is rejected when it is null, when the plan region is null or, for a T-seam, when
        /// the product is not a roll or the summed length of its lines exceeds the roll's
        /// estimating width.
        /// </summary>
        private static bool IsValid(ISeam seam, IPlanRegion pr)
        {
            if (seam == null || pr == null)
                return false;
            // length rule seam must less than roll width.
            if (seam.SeamType == SeamType.TSeam)
            {
                IRollProduct rp = pr.SurfaceProduct as IRollProduct;
                if (rp == null)
                    return false;
                double len = GetSeamLength(seam);
                if (GeoMath.AreGeoGreater(len, rp.EstimatingWidth))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Splits a region by a seam's current lines without changing the seam; it returns false
        /// and leaves both parts null when the root is null or the split fails.
        /// </summary>
        public static bool SplitRegionBySeam(Polygon2dObj rgn, ISeam root, out Polygon2dObj leftRgn, out Polygon2dObj rightRgn)
        {
            leftRgn = null;
            rightRgn = null;
            if (root == null)
                return false;

            var lines = GetSeamLines(root);
            return GeoApiPoly.GetSplittedRegion(rgn, lines, false, out leftRgn, out rightRgn);
        }

        /// <summary>
        /// Splits rgn by the seam's line chains and, on success, swaps the seam's lines for the
        /// lines that actually cut rgn, so a reused seam matches the current outline. It returns
        /// the same seam object, or null when there is no seam or the split fails.
        /// </summary>
        private static ISeam SplitRegion(Polygon2dObj rgn, ISeam root,
            out Polygon2dObj rgn1, out Polygon2dObj rgn2)
        {
            rgn1 = null;
            rgn2 = null;
            if (root == null)
                return null;

            var lines = GetSeamLines(root);
            if (lines == null)
                return null;

            {
                List<IList<Line2dObj>> cutLines = new List<IList<Line2dObj>>();
                if (!GeoApiPoly.GetSplittedRegion(rgn, lines, false, out rgn1, out rgn2, cutLines))
                    return null;

                // replace root's seamlines.
                List<ISeamLine> seamLines = new List<ISeamLine>();
                // Every cut line becomes a new seam line; the seam's old line objects are all
                // replaced, never edited in place.
                foreach (IList<Line2dObj> list in cutLines)
                {
                    foreach (Line2dObj geoLine in list)
                    {
                        ISeamLine line = FepShapeFactory.Instance.CreateSeamLine(geoLine.From, geoLine.To);
                        seamLines.Add(line);
                    }
                }

                // significant improve performance.
                var ls = root.Lines as ShapeChildrenList<ISeamLine>;
                // A ShapeChildrenList takes the whole new set in one Update call; any other list
                // is cleared and refilled line by line.
                if (ls != null)
                    ls.Update(seamLines);
                else
                {
                    root.Lines.Clear();
                    foreach (ISeamLine line in seamLines)
                        root.Lines.Add(line);
                }
            }
            return root;
        }

        /// <summary>
        /// Places one length seam across a region wider than the roll. It builds a strip one roll
        /// width wide starting at a chosen grid position, intersects it with the region and keeps a
        /// piece that leaves exactly one remainder. The piece goes to rgn1 and the remainder to
        /// rgn2. Returns null with both regions null when the product is not a roll, the width is
        /// not positive, the region fits or no valid split is found.
        /// </summary>
        public static ISeam ApplyWidthRule(IPlanRegion pr, Polygon2dObj rgn, ISeam parentSeam, bool? cutFromLeft,
            out Polygon2dObj rgn1, out Polygon2dObj rgn2)
        {
            rgn1 = null;
            rgn2 = null;

            IRollProduct rp = pr.SurfaceProduct as IRollProduct;
            if (rp == null)
            {
                return null;
            }

            double maxWidth = rp.EstimatingWidth;
            if (Shape.AreLessOrEqual(maxWidth, 0))
                return null;

            // The stretch allowance widens the fit test only; the strip below still uses the plain
            // roll width.
            double stretchRate = 1 + FepShape.Settings.GetSeamSetting(rp).StretchRate;
            Angle dirH = pr.LayoutDirection;
            Angle dirV = dirH.LeftAngle;
            Interval intH = rgn.Project(dirV);
            // Example: roll width 12 and stretch rate 0.02 give a limit of 12.24, so a region 12.2
            // wide across the layout direction needs no seam.
            if (Shape.AreLessOrEqual(intH.Length, maxWidth * stretchRate))
            {
                return null; // no need to seam.(not seam rule; forcedCutPos maybe is not on edge, cause seam)
            }

            // get planRegion rect on direction dirH/
            Interval intV = rgn.Project(dirH);
            Vector2d vH = (Vector2d)dirH;
            Vector2d vV = (Vector2d)dirV;
            List<Point2d> lineList = new List<Point2d>();
            Point2d pt = new Point2d();

            double minCutWidth = FepShape.Settings.GetSeamSetting(rp).MinCutWidth;
            // The projections are passed as intV and intH in the helper's own parameter order, so
            // inside it intV is the extent across the layout direction, where grid positions live.
            double pos = GetLSeamCutFromPos(pr, parentSeam, rgn, cutFromLeft, dirH, intV, dirV, intH,
                maxWidth, minCutWidth);
            // The strip spans from pos - 1 to pos + maxWidth across the layout direction and
            // overhangs the region by 1 at both ends along it. Positions from GetLSeamCutFromPos
            // are at or below the region's low edge, so only the far edge, at pos + maxWidth, can
            // cross the region and become the seam.
            pt += vV * (pos - 1);
            pt += vH * (intV.Min - 1);
            lineList.Add(pt); // 1
            pt += vH * (intV.Length + 2);
            lineList.Add(pt); // 2
            pt += vV * (maxWidth + 1);
            lineList.Add(pt);// 3
            pt -= vH * (intV.Length + 2);
            lineList.Add(pt); // 4

            Polygon2d cutRgn = new Polygon2d();
            cutRgn.Create(lineList,true);

            // Lines from the strip are told apart later by a non-null Data value:
            // GetPossibleSeamCut and the line loops take exactly those lines as seam lines, so all
            // booleans run inside these scopes.
            using (ObjDataStore.StoreAndClearLinesData(rgn, false))
            {
                using (ObjDataStore.StoreAndClearLinesData(cutRgn, true))
                {

                    Poly2dInfo rgnInfo = rgn.PolyInfo;
                    List<Polygon2dObj> notSeam = new List<Polygon2dObj>();
                    List<Polygon2dObj> seams = new List<Polygon2dObj>();

                    int nDollTries = 0;
                    // Any piece of the region outside the strip, or no shared piece at all, counts
                    // as a failure. The region info is then shifted 0.1 against dirV and tried
                    // again, up to 4 shifts (0.4 in total), for 5 attempts before giving up with
                    // null.
                    while (true)
                    {
                        GeoApiPoly.GetBoolean(rgnInfo, cutRgn.PolyInfo, notSeam, seams, true, true, true);
                        if (notSeam.Count > 0 || seams.Count == 0)
                        {
                            if (nDollTries > 3)
                                return null;
                            nDollTries++;
                            notSeam.Clear();
                            seams.Clear();
                            rgnInfo.Offset(-vV * 0.1);
                        }
                        else
                        {
                            break;
                        }
                    }

                    List<Polygon2dObj> cutPolys = new List<Polygon2dObj>();
                    // A shared piece that crosses itself is divided into simple polygons, so each
                    // candidate handed to GetPossibleSeamCut is a single simple shape.
                    foreach (Polygon2dObj p in seams)
                    {
                        List<Polygon2dObj> pList = new List<Polygon2dObj>();
                        if (GeoApiPoly.DivideSelfIntersection(p.PolyInfo, pList, false, true, true, false))
                            cutPolys.AddRange(pList);
                        else
                            cutPolys.Add(p);
                    }

                    List<Line2dAbs> lines = new List<Line2dAbs>();
                    // When no candidate leaves exactly one remainder, the boolean is run once more
                    // with its first flag cleared and the candidates are tested again; that second
                    // result is used as it stands.
                    if (!GetPossibleSeamCut(rgnInfo, cutPolys, out rgn1, out rgn2, lines))
                    {
                        // shouldn't cut there, try middle cut.
                        notSeam.Clear();
                        seams.Clear();
                        GeoApiPoly.GetBoolean(rgnInfo, cutRgn.PolyInfo, notSeam, seams, false, true, true);

                        cutPolys.Clear();
                        foreach (Polygon2dObj p in seams)
                        {
                            List<Polygon2dObj> pList = new List<Polygon2dObj>();
                            if (GeoApiPoly.DivideSelfIntersection(p.PolyInfo, pList, false, true, true, false))
                                cutPolys.AddRange(pList);
                            else
                                cutPolys.Add(p);
                        }

                        GetPossibleSeamCut(rgnInfo, cutPolys, out rgn1, out rgn2, lines);
                    }

                    // A seam is only created when both regions and at least one marked line came
                    // from the accepted candidate.
                    if (rgn1 == null || rgn2 == null || lines.Count == 0)
                        return null;

                    ISeam seam = FepShapeFactory.Instance.CreateSeam(SeamType.LengthSeam, lines);

                    return seam;
                }
            }
        }

        /// <summary>
        /// Places one T-seam across a region that is longer than the usable roll length. The strip
        /// reaches cut_maxLen past the region's start along the layout direction, so its far edge
        /// is the seam. The stagger offset is consumed when a seam is placed or advanced when the
        /// region fits, and staggerable is set to true once the product is known to be a roll. The
        /// seam records which dye lot length it was planned against.
        /// </summary>
        public static ISeam ApplyLengthRule(IPlanRegion pr, Polygon2dObj rgn,
            ISeam parentSeam, ref double? staggerLen, string dyelot, LayoutSetting ls,
            out Polygon2dObj rgn1, out Polygon2dObj rgn2, out bool staggerable)
        {
            rgn1 = null;
            rgn2 = null;
            staggerable = false;

            IRollProduct rp = pr.SurfaceProduct as IRollProduct;
            if (rp == null)
            {
                return null;
            }

            // get planRegion rect on direction dirH/
            Angle dirH = pr.LayoutDirection;
            Angle dirV = dirH.LeftAngle;
            Interval intH = rgn.Project(dirV);

            staggerable = true;
            // With a layout setting, the usable length comes from the dye lot allocation for this
            // product's length margin instead of the product's own estimating length.
            double maxLen = rp.EstimatingLength;
            RollDyeLotLenInd ind = null;
            if (ls != null)
            {
                ind = ls.AllocationInfo.GetRollDyeLotLenInd(dyelot, rp.LengthMargin, maxLen);
                maxLen = ind.Length;
            }

            double cut_maxLen;
            // The stagger offset shortens only the first piece. Example: maxLen 25 and staggerLen
            // 10 give cut_maxLen = GetLengthBeforeMargin(15). If that is not positive, the offset
            // is dropped and the full length is used.
            if (staggerLen.HasValue && staggerable)
            {
                cut_maxLen = GetLengthBeforeMargin(pr, maxLen - staggerLen.Value);
                if (Shape.AreLessOrEqual(cut_maxLen, 0)) // means no cut befor sl if not recalc cutbymaxlen.
                {
                    staggerLen = 0;
                    cut_maxLen = GetLengthBeforeMargin(pr, maxLen);
                }
            }
            else
            {
                cut_maxLen = GetLengthBeforeMargin(pr, maxLen);
            }
            // When the margins take up all of the length, the raw maxLen is used, so the strip
            // below always has positive length.
            if (Shape.AreLessOrEqual(cut_maxLen, 0)) // if sl=17 len=17 /cm=0.4, 16 len ...
                cut_maxLen = maxLen;

            Interval intV = rgn.Project(dirH);
            // The region fits in one length: with staggering on, the offset grows by this piece's
            // length with margins added, and wraps to 0 once it reaches a full roll length, so the
            // next piece starts again from a fresh roll.
            if (Shape.AreLessOrEqual(intV.Length, cut_maxLen))
            {
                if (staggerLen.HasValue && staggerable)
                {
                    staggerLen += GetLengthAfterMargin(pr, intV.Length); // make it no cut(can't >maxlen)
                    if (GeoMath.AreGeoGreaterOrEqual(staggerLen.Value, maxLen))
                        staggerLen = 0;
                }
                return null; // done, no need to seam.
            }

            // delay sl to seam.
            if (staggerLen.HasValue && staggerable)
                staggerLen = 0;

            // if seam occur, we dismiss this lot. also in get best region
            if (ls != null)
                ls.AllocationInfo.RemoveDyeLot(ind);

            // on the horzontal direction (rgn.Project vertical dir
            Vector2d vH = (Vector2d)dirH;
            Vector2d vV = (Vector2d)dirV;
            double oldVerPos = intV.Min;
            List<Point2d> lineList = new List<Point2d>();
            Point2d pt = new Point2d();
            // The strip overhangs the region by 1 on each side across the layout direction and
            // starts 1 before the region's start along it, so only its far edge, at start +
            // cut_maxLen, crosses the region.
            pt += vV * (intH.Min - 1);
            pt += vH * (oldVerPos - 1);
            lineList.Add(pt); // 1
            pt += vH * (cut_maxLen + 1);
            lineList.Add(pt); // 2
            pt += vV * (intH.Length + 2);
            lineList.Add(pt);// 3
            pt -= vH * (cut_maxLen + 2);
            lineList.Add(pt); // 4

            Polygon2d cutRgn = new Polygon2d(); // temp poly for calc. the cut.
            cutRgn.Create(lineList,true);

            using (ObjDataStore.StoreAndClearLinesData(rgn, false))
            {
                using (ObjDataStore.StoreAndClearLinesData(cutRgn, true))
                {
                    Poly2dInfo rgnInfo = rgn.PolyInfo;
                    List<Polygon2dObj> notSeam = new List<Polygon2dObj>();
                    List<Polygon2dObj> seams = new List<Polygon2dObj>();

                    GeoApiPoly.GetBoolean(rgnInfo, cutRgn.PolyInfo, notSeam, seams,
                        true, true, true);

                    // Unlike the width rule there is no retry: any piece outside the strip, or no
                    // shared piece, means no seam.
                    if (notSeam.Count > 0 || seams.Count == 0)
                        return null; // shouldn't cut there, != not cut there. (after remove cuted region, the region maxWedth less than roll width, not need cut.

                    List<Polygon2dObj> cutPolys = new List<Polygon2dObj>();
                    foreach (Polygon2dObj p in seams)
                    {
                        List<Polygon2dObj> pList = new List<Polygon2dObj>();
                        if (GeoApiPoly.DivideSelfIntersection(p.PolyInfo, pList, false, true, true, false))
                            cutPolys.AddRange(pList);
                        else
                            cutPolys.Add(p);
                    }

                    List<Line2dAbs> lines = new List<Line2dAbs>();
                    // Same fallback as in ApplyWidthRule: on failure the boolean is rerun with the
                    // first flag cleared and the candidates are checked again.
                    if (!GetPossibleSeamCut(rgnInfo, cutPolys, out rgn1, out rgn2, lines))
                    {
                        // shouldn't cut there, try the middle cut.
                        notSeam.Clear();
                        seams.Clear();
                        GeoApiPoly.GetBoolean(rgnInfo, cutRgn.PolyInfo, notSeam, seams,
                            false, true, true);

                        cutPolys.Clear();
                        foreach (Polygon2dObj p in seams)
                        {
                            List<Polygon2dObj> pList = new List<Polygon2dObj>();
                            if (GeoApiPoly.DivideSelfIntersection(p.PolyInfo, pList, false, true, true, false))
                                cutPolys.AddRange(pList);
                            else
                                cutPolys.Add(p);
                        }

                        GetPossibleSeamCut(rgnInfo, cutPolys, out rgn1, out rgn2, lines);
                    }

                    if (rgn1 == null || rgn2 == null || lines.Count == 0)
                        return null;

                    ISeam seam = FepShapeFactory.Instance.CreateSeam(SeamType.TSeam, lines);
                    // Marked as a length-rule seam so that a later Update with staggering can find
                    // and detach it, and so UpdateInner keeps its left child from taking another
                    // length-rule seam.
                    seam.IsLengthRuleSeam = true;
                    seam.LengthRuleDyeLot = ind == null ? null : ind.DyeLot;
                    return seam;
                }
            }
        }

        /// <summary>
        /// Turns a cut length into the length it uses on the roll: it adds the cut margin and, for
        /// patterned rolls, either rounds through the vertical repeat or adds the pattern match
        /// length, then caps the result at the default roll length. Example without a pattern: 10
        /// with a margin of 0.5 gives 10.5. If any part of the lookup chain is missing, len comes
        /// back unchanged.
        /// </summary>
        private static double GetLengthAfterMargin(IPlanRegion pr, double len)
        {
            if (pr == null)
                return len;
            IFepModel model = pr.Model as IFepModel;
            if (model == null)
                return len;
            IEstimateArea estArea = model.GetEstimateArea(pr);
            if (estArea == null)
                return len;
            IRollEstimateResult rollEstResult = estArea.GetEstimateResult(pr.SurfaceProduct, true, false) as IRollEstimateResult;
            if (rollEstResult == null)
                return len;

            len += rollEstResult.LayoutOptions.CutLengthMargin;
            if (rollEstResult.RollProduct.HasPattern)
            {
                if (rollEstResult.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.Both
                    || rollEstResult.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.LengthOnly)
                    len = GeoMath.RoundUpInt(len / rollEstResult.RollProduct.VertRepeat, 3) * rollEstResult.RollProduct.VertRepeat;
                else
                    len += rollEstResult.LayoutOptions.PatternMatchLength.Value;
            }
            return Math.Min(len, rollEstResult.DefaultRollLength);
        }

        /// <summary>
        /// Reverses GetLengthAfterMargin: it subtracts the margin and either rounds down through
        /// the vertical repeat or subtracts the match length. There is no cap, so the result can be
        /// zero or negative, which ApplyLengthRule checks for.
        /// </summary>
        private static double GetLengthBeforeMargin(IPlanRegion pr, double len)
        {
            if (pr == null)
                return len;
            IFepModel model = pr.Model as IFepModel;
            if (model == null)
                return len;
            IEstimateArea estArea = model.GetEstimateArea(pr);
            if (estArea == null)
                return len;
            IRollEstimateResult rollEstResult = estArea.GetEstimateResult(pr.SurfaceProduct, true, false) as IRollEstimateResult;
            if (rollEstResult == null)
                return len;

            len -= rollEstResult.LayoutOptions.CutLengthMargin;
            if (rollEstResult.RollProduct.HasPattern)
            {
                if (rollEstResult.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.Both
                    || rollEstResult.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.LengthOnly)
                    len = GeoMath.RoundDownInt(len / rollEstResult.RollProduct.VertRepeat, 3) * rollEstResult.RollProduct.VertRepeat;
                else
                    len -= rollEstResult.LayoutOptions.PatternMatchLength.Value;
            }

            return len;
        }

        /// <summary>
        /// Accepts the first candidate piece that has marked lines and that, subtracted from the
        /// region by a boolean, leaves exactly one remainder and nothing else. poly1 is that piece,
        /// poly2 the remainder, and lines holds only that piece's marked lines.
        /// </summary>
        private static bool GetPossibleSeamCut(Poly2dInfo rgnInfo, List<Polygon2dObj> candidateCuts,
            out Polygon2dObj poly1, out Polygon2dObj poly2, List<Line2dAbs> lines)
        {
            poly1 = null;
            poly2 = null;
            lines.Clear();
            List<Polygon2dObj> notSeam = new List<Polygon2dObj>();
            List<Polygon2dObj> seams = new List<Polygon2dObj>();
            foreach (Polygon2dObj p in candidateCuts)
            {
                notSeam.Clear();
                seams.Clear();
                // The line list is cleared for each candidate so that, on success, it holds only
                // the accepted candidate's lines.
                lines.Clear();

                foreach (Line2dObj line in p.Lines)
                {
                    if (line.Data != null)
                    {
                        Line2dAbs lineAbs = line as Line2dAbs;
                        if (lineAbs != null)
                            lines.Add(lineAbs);
                        else
                            LogFepModel.LogWarn("Seam.GetPossibleSeamCut abnormal.");
                        // The mark is cleared once collected, so a piece that is tested again
                        // later does not hand back the same line twice.
                        line.Data = null;
                    }
                }
                if (lines.Count == 0)
                    continue;

                GeoApiPoly.GetBoolean(rgnInfo, p.PolyInfo, notSeam, seams, false, true, false);
                if (notSeam.Count == 0 && seams.Count == 1)
                {
                    poly1 = p;
                    poly2 = seams[0];
                    break;
                }
            }

            return poly1 != null && poly2 != null && lines.Count > 0;
        }

        /// <summary>
        /// Groups the seam's lines into chains of end-to-start connected lines. The index wraps, so
        /// the last line is compared with the first. Example: AB, BC, DE gives [AB, BC] and [DE]. A
        /// seam with no lines gives an empty list; only a null seam gives null.
        /// </summary>
        private static List<IList<Line2dObj>> GetSeamLines(ISeam seam)
        {
            if (seam == null)
                return null;
            // note: seam line may very complex, contain arcLines/ conicArcLine.
            List<IList<Line2dObj>> lines = new List<IList<Line2dObj>>();
            List<Line2dObj> list = new List<Line2dObj>();
            for (int i = 0; i < seam.Lines.Count; i++)
            {
                int next = (i + 1) % seam.Lines.Count;
                Line2dObj l1 = seam.Lines[i].GeoLine;
                Line2dObj l2 = seam.Lines[next].GeoLine;
                list.Add(l1);
                if (l1.To != l2.From)
                {
                    lines.Add(list);
                    list = new List<Line2dObj>();
                }
            }
            if (list.Count != 0)
                lines.Add(list);

            return lines;
        }

        /// <summary>
        /// Picks the grid position (on the low side of the region, spaced one roll width apart) for
        /// a width-rule strip. Under a length seam found among the parent's ancestors, the grid
        /// follows that seam's line. Otherwise it scores candidates starting at the low edge, the
        /// high edge and the centre offset by half a width. cutFromLeft true or false selects the
        /// low-edge or high-edge candidate; null takes the lowest total priority.
        /// </summary>
        private static double GetLSeamCutFromPos(IPlanRegion pr, 
            ISeam parentSeam, Polygon2dObj rgn, bool? cutFromLeft,
            Angle dirH, Interval intH, Angle dirV, Interval intV,
            double maxCutWidth, double minCutWidth)
        {
            ISeam seam = parentSeam;
            while (seam != null && seam.SeamType == SeamType.TSeam)
            {
                if (seam.SeamType == SeamType.LengthSeam)
                {
                    break;
                }
                seam = seam.ParentSeam;
            }
            // Aligning to the found length seam's first point keeps new length seams on the same
            // roll-width grid as that seam.
            if (seam != null && seam.SeamType == SeamType.LengthSeam)
            {
                Point2d pt = seam.Lines[0].GeoLine.From;
                double sPos = pt.Project(dirV);
                return GetRealLSeamCutFromPos(sPos, intV, maxCutWidth);
            }

            List<double> realPosList = new List<double>();
            List<double> minCutWidthList = new List<double>();
            List<double?> maxCut_MinCutWidthList = new List<double?>();
            List<List<Line2dObj>> seamLinesList = new List<List<Line2dObj>>();
            // The centre candidate puts the middle of one roll-width band on the region's centre.
            List<double> posList = new List<double> { intV.Min, intV.Max, intV.Center + maxCutWidth / 2 };
            for (int i = 0; i < posList.Count; i++)
            {
                double realPos = GetRealLSeamCutFromPos(posList[i], intV, maxCutWidth);
                realPosList.Add(realPos);

                double minWidth;
                double? maxCut_MinWidth;
                List<Line2dObj> seamLines = new List<Line2dObj>();
                GetLCutSeamLinesAndMinWidth(realPos, rgn, dirH, intH, dirV, intV,
                    maxCutWidth, minCutWidth, seamLines, out minWidth, out maxCut_MinWidth);
                minCutWidthList.Add(minWidth);
                maxCut_MinCutWidthList.Add(maxCut_MinWidth);
                seamLinesList.Add(seamLines);

                // if two small region, find middle pos
                if (i < 3 && maxCut_MinWidth != null
                        && minCutWidth > 1) // only for min cut width > 1
                {
                    switch (i)
                    {
                        case 0:
                            posList.Add(posList[0] + minCutWidth);
                            break;
                        case 1:
                            posList.Add(posList[1] - minCutWidth);
                            break;
                        default:
                            posList.Add(posList[2] + minCutWidth);
                            posList.Add(posList[2] - minCutWidth);
                            break;
                    }
                }
            }

            if (cutFromLeft == null)
            {
                // calc priority
                List<int> priority = new List<int>(realPosList.Count);
                for (int i = 0; i < realPosList.Count; i++)
                {
                    // The base priority is the wall unit weight; lower totals are preferred, so
                    // seams near wall units are avoided.
                    priority.Add(GetLSeamCutFromPosDoorWeigth(pr, seamLinesList[i], maxCutWidth));
                }

                // calc priority by seam length, more shorter more high
                double maxSeamLen = 0;
                for (int i = 0; i < realPosList.Count; i++)
                {
                    if (minCutWidthList[i] > maxSeamLen)
                        maxSeamLen = minCutWidthList[i];
                }

                if (!GeoMath.IsZero(maxSeamLen))
                {
                    for (int i = 0; i < realPosList.Count; i++)
                    {
                        // Example: values 3 and 6 with a largest of 6 add 350 and 700. When every
                        // value is zero, this step adds nothing.
                        double offset = minCutWidthList[i] / maxSeamLen; // less is best
                        priority[i] += (int)(offset * SEAM_LENGTH_WEIGHT);
                    }
                }

                for (int i = 0; i < realPosList.Count; i++)
                {
                    // Example: minCutWidth 2 and narrowest strip 0.5 add (2 - 0.5) / 2 * 3100 =
                    // 2325.
                    if (maxCut_MinCutWidthList[i] != null
                        && GeoMath.AreGeoLess(maxCut_MinCutWidthList[i].Value, minCutWidth) 
                        && GeoMath.AreGeoGreater(minCutWidth, 0))
                    {
                        priority[i] += (int)((minCutWidth - maxCut_MinCutWidthList[i].Value) / minCutWidth
                            * SEAM_SMALL_CUT_WIDTH_WEIGHT);
                    }
                }

                // if region is very small, the middle cut should best choices
                // to avoid 3 pieces.
                if (realPosList.Count > 3)
                {
                    // Swaps the centre candidate with the first appended one, together with their
                    // priorities. The minimum search below keeps the lowest index on ties, so this
                    // only changes which of the two wins when their priorities are equal.
                    double r = realPosList[2];
                    realPosList[2] = realPosList[3];
                    realPosList[3] = r;
                    int p = priority[2];
                    priority[2] = priority[3];
                    priority[3] = p;
                }

                int minPriority = int.MaxValue;
                int index = 0;
                for (int i = 0; i < realPosList.Count; i++)
                {
                    if (priority[i] < minPriority)
                    {
                        index = i;
                        minPriority = priority[i];
                    }
                }

                return realPosList[index];
            }

            // if old cut was cutted from left, we are ok to use the left side seam.
            // same as right side
            return cutFromLeft.Value ? realPosList[0] : realPosList[1];
        }

        /// <summary>
        /// Show vertical pos to horizontal line, Max - visible from left.
        /// </summary>
        private static double GetMinCutWidthFromPos(double realPos, Interval intV, double maxCutWidth)
        {
            // h1: the position is stepped down by whole widths while at or above intV.Min, then up
            // one step. Example: realPos -6, min 0, width 12 gives 6, so h1 = 6.
            double pos;
            pos = realPos;
            while (Shape.AreGreaterOrEqual(pos, intV.Min))
                pos -= maxCutWidth;
            pos += maxCutWidth;
            double h1 = pos - intV.Min;

            pos = realPos;
            while (Shape.AreLessOrEqual(pos, intV.Min))
                pos += maxCutWidth;
            pos -= maxCutWidth;
            double h2 = intV.Max - pos;

            return Math.Max(Math.Abs(h2), Math.Abs(h1));
        }

        /// <summary>
        /// Shifts pos by whole widths into the range (intV.Min - maxCutWidth, intV.Min]. Example:
        /// min 0, width 12, pos 30 steps to 18, 6 and -6, so bands edges fall at 6, 18 and 30.
        /// </summary>
        private static double GetRealLSeamCutFromPos(double pos, Interval intV, double maxCutWidth)
        {
            while (Shape.AreGreater(pos, intV.Min))
                pos -= maxCutWidth;
            while (Shape.AreLessOrEqual(pos, intV.Min - maxCutWidth))
                pos += maxCutWidth;

            return pos;
        }

        /// <summary>
        /// Intersects the region with the banded polygon for this grid position. It collects the
        /// marked lines of every shared piece as seam lines and sets minWidth to the narrowest
        /// piece extent below minCutWidth, if any. seamLen is set only to 0 here. When any region
        /// part lies outside the polygon or nothing is shared, it returns with no lines and
        /// minWidth null.
        /// </summary>
        private static void GetLCutSeamLinesAndMinWidth(double pos, Polygon2dObj rgn,
            Angle dirH, Interval intH,
            Angle dirV, Interval intV, double maxCutWidth, double minCutWidth,
            List<Line2dObj> seamLines, out double seamLen, out double? minWidth)
        {
            seamLen = 0;
            minWidth = null;
            seamLines.Clear();

            Poly2dInfo rgnInfo = rgn.PolyInfo;
            Polygon2d cutRgn = GetLCutSeamPoly(pos, dirH, intH, dirV, intV, maxCutWidth);

            using (ObjDataStore.StoreAndClearLinesData(rgn, false))
            {
                using (ObjDataStore.StoreAndClearLinesData(cutRgn, true))
                {
                    List<Polygon2dObj> notSeam = new List<Polygon2dObj>();
                    List<Polygon2dObj> seams = new List<Polygon2dObj>();

                    GeoApiPoly.GetBoolean(rgn.PolyInfo, cutRgn.PolyInfo,
                        notSeam, seams, true, true, true);

                    if (notSeam.Count > 0 || seams.Count == 0)
                        return;

                    for (int i = 0; i < seams.Count; i++)
                    {
                        Polygon2dObj p = seams[i];
                        SetMinCutWidth(minCutWidth,p, dirV, ref minWidth);

                        foreach (Line2dObj line in p.Lines)
                        {
                            if (line.Data != null)
                            {
                                seamLines.Add(line);
                                line.Data = null;
                            }
                        }
                    }
                }
            }

            // last cut don't has minWidth, add it(90 is too small).
            if (GeoMath.AreGeoGreater(minCutWidth, 0))
            {
                List<Polygon2dObj> notSeam = new List<Polygon2dObj>();
                List<Polygon2dObj> seams = new List<Polygon2dObj>();

                GeoApiPoly.GetBoolean(rgn.PolyInfo, cutRgn.PolyInfo,
                    notSeam, seams, false, true, false);

                for (int i = 0; i < seams.Count; i++)
                {
                    Polygon2dObj p = seams[i];
                    SetMinCutWidth(minCutWidth, p, dirV, ref minWidth);
                }
            }
        }

        /// <summary>
        /// Keeps the smallest extent across the layout direction among pieces narrower than
        /// minCutWidth. Example: minCutWidth 2 and pieces 1.5, 0.8 and 3 give 0.8. Does nothing
        /// when minCutWidth is not positive.
        /// </summary>
        private static void SetMinCutWidth(double minCutWidth, Polygon2dObj poly, Angle dirV, ref double? minWidth)
        {
            if (GeoMath.AreGeoLessOrEqual(minCutWidth, 0))
                return;
            double verLen = poly.Project(dirV).Length;
            if (GeoMath.AreGeoLess(verLen, minCutWidth) 
                && (minWidth == null || GeoMath.AreGeoLess(verLen, minWidth.Value)))
            {
                minWidth = verLen;
            }
        }

        /// <summary>
        /// Same intersection as GetLCutSeamLinesAndMinWidth, returning only the marked seam lines;
        /// the list is empty when the polygon does not cover the region as required.
        /// </summary>
        private static List<Line2dObj> GetLCutSeamLines(double pos, Polygon2dObj rgn, Angle dirH, Interval intH,
            Angle dirV, Interval intV, double maxCutWidth)
        {
            List<Line2dObj> seamLines = new List<Line2dObj>();

            Polygon2d cutRgn = GetLCutSeamPoly(pos, dirH, intH, dirV, intV, maxCutWidth);

            using (ObjDataStore.StoreAndClearLinesData(rgn, false))
            {
                using (ObjDataStore.StoreAndClearLinesData(cutRgn, true))
                {
                    // intersect with old region.
                    Poly2dInfo rgnInfo = rgn.PolyInfo;
                    List<Polygon2dObj> notSeam = new List<Polygon2dObj>();
                    List<Polygon2dObj> seams = new List<Polygon2dObj>();
                    GeoApiPoly.GetBoolean(rgn.PolyInfo, cutRgn.PolyInfo,
                        notSeam, seams, true, true, true);

                    if (notSeam.Count > 0 || seams.Count == 0)
                        return seamLines;

                    foreach (Polygon2dObj p in seams)
                    {
                        foreach (Line2dObj line in p.Lines)
                        {
                            if (line.Data != null)
                            {
                                seamLines.Add(line);
                                line.Data = null;
                            }
                        }
                    }
                }
            }

            return seamLines;
        }

        /// <summary>
        /// Builds a comb-shaped polygon: full-length bands one roll width wide alternate with gaps,
        /// every band edge crossing the region at pos + k * maxCutWidth. The bands are joined by a
        /// thin spine between intH.Min - 2 and intH.Min - 1, outside the region. Intersected with
        /// the region, it gives every other roll-width strip, and its edges inside the region are
        /// the seam lines.
        /// </summary>
        private static Polygon2d GetLCutSeamPoly(double pos, Angle dirH, Interval intH,
            Angle dirV, Interval intV, double maxCutWidth)
        {
            Vector2d vH = (Vector2d)dirH;
            Vector2d vV = (Vector2d)dirV;
            List<Point2d> lineList = new List<Point2d>();
            double curVPos = 0;
            Point2d pt = new Point2d();
            pt += vH * (intH.Min - 2);
            pt += vV * (pos - 1);
            curVPos = pos - 1;
            lineList.Add(pt); // 1
            pt += vH * (intH.Length + 3);
            lineList.Add(pt); // 2
            pt += vV * (maxCutWidth + 1);
            curVPos += maxCutWidth + 1;
            lineList.Add(pt);// 3

            // Each pass adds a gap and a band, two roll widths in all, until the polygon passes
            // the region's high edge; the final edge returns to the spine to close the outline.
            while (Shape.AreLessOrEqual(curVPos, intV.Max))
            {
                pt -= vH * (intH.Length + 2);
                lineList.Add(pt); // 4
                pt += vV * maxCutWidth;
                curVPos += maxCutWidth;
                lineList.Add(pt);// 5
                pt += vH * (intH.Length + 2);
                lineList.Add(pt); // 6
                pt += vV * maxCutWidth;
                curVPos += maxCutWidth;
                lineList.Add(pt);// 7
            }

            pt -= vH * (intH.Length + 3);
            lineList.Add(pt); // 8

            Polygon2d cutRgn = new Polygon2d(); // temp poly for calc. the cut.
            cutRgn.Create(lineList,true);

            return cutRgn;
        }

        /// <summary>
        /// Sums, over the wall units the plan region's room owns, the highest weight any of the
        /// seam lines gets for that wall unit. It returns 0 when the region's parent is not a floor
        /// or the floor's parent is not a room.
        /// </summary>
        private static int GetLSeamCutFromPosDoorWeigth(IPlanRegion pr, List<Line2dObj> seamLines, double maxCutWidth)
        {
            IFloor floor = pr.Parent as IFloor;
            if (floor == null)
                return 0;
            IRoom room = floor.Parent as IRoom;
            if (room == null)
                return 0;

            int value = 0;
            foreach (IWallUnit wu in room.OwnWallUnits)
            {
                value += GetLSeamCutFromPosDoorWeigth(wu, seamLines, maxCutWidth);
            }

            return value;
        }

        private static int GetLSeamCutFromPosDoorWeigth(IWallUnit wu, List<Line2dObj> seamLines, double maxCutWidth)
        {
            int value = 0;
            foreach (Line2dObj seamLine in seamLines)
            {
                int v = GetLSeamCutFromPosDoorWeigth(wu, seamLine, maxCutWidth);
                if (v > value)
                    value = v;
            }
            return value;
        }

        /// <summary>
        /// The distance is taken from the seam line to the start point of each outline line of the
        /// wall unit, so only its corners count. It falls off linearly to 0 at one roll width.
        /// Example: width 12 and distance 3 give 9 / 12 * 4700 = 3525.
        /// </summary>
        private static int GetLSeamCutFromPosDoorWeigth(IWallUnit wu, Line2dObj seamLine, double maxCutWidth)
        {
            var rgn = wu.GeoRegion;
            double minDist = double.MaxValue;
            foreach (Line2dObj line in rgn.Lines)
            {
                double dist = seamLine.DistanceSqr(line.From);
                if (dist < minDist)
                    minDist = dist;
            }
            // Squared distances are compared first and the root is taken only once, for the
            // nearest corner.
            minDist = Math.Sqrt(minDist); // product sqrt os distanceSqr is better.
            if (Shape.AreGreaterOrEqual(minDist, maxCutWidth))
                return 0;
            return (int)((maxCutWidth - minDist) / maxCutWidth * SEAM_ON_DOOR_WEIGHT);
        }

        /// <summary>
        /// Pre-order walk: each seam is added before its subtrees, left before right, so cuts come
        /// out in left-to-right tree order. Either list may be null to skip that kind; both null
        /// returns at once.
        /// </summary>
        public static void GetSeamCuts(ISeamTreeNode root, IList<ISeam> seams, IList<ICut> cuts)
        {
            if (root == null)
                return;
            if (seams == null && cuts == null)
                return;
            ICut cut = root as ICut;
            if (cut != null)
            {
                if (cuts != null)
                    cuts.Add(cut);
            }
            else
            {
                ISeam seam = root as ISeam;
                if (seam != null)
                {
                    if (seams != null)
                        seams.Add(seam);
                    GetSeamCuts(seam.LeftChild, seams, cuts);
                    GetSeamCuts(seam.RightChild, seams, cuts);
                }
            }
        }

        /// <summary>
        /// Get T-seams which is part of the planRegion.StaggerCutLen
        /// </summary>
        public static void GetLengthRuleSeams(ISeamTreeNode root, ref List<ISeam> seams)
        {
            // Pre-order collection that stops at the first node that is not a seam; the list is
            // created lazily and stays null when no length-rule seam is found.
            ISeam seam = root as ISeam;
            if (seam == null)
                return;
            if (seam.IsLengthRuleSeam)
            {
                if (seams == null)
                    seams = new List<ISeam>();
                seams.Add(seam);
            }
            GetLengthRuleSeams(seam.LeftChild, ref seams);
            GetLengthRuleSeams(seam.RightChild, ref seams);
        }

        /// <summary>
        /// Sums the lengths of all of the seam's lines; a null seam measures 0.
        /// </summary>
        public static double GetSeamLength(ISeam seam)
        {
            double len = 0.0;
            if (seam == null)
                return len;
            for (int i = 0; i < seam.Lines.Count; i++)
            {
                len += seam.Lines[i].GeoLine.Length;
            }
            return len;
        }

        /// <summary>
        /// Total seam length of the plan region's tree, taken over every seam node.
        /// </summary>
        public static double GetSeamLength(IPlanRegion pr)
        {
            double len = 0.0;
            if (pr == null)
                return len;
            List<ISeam> seams = new List<ISeam>();
            GetSeamCuts(pr.SeamTreeRoot, seams, null);
            for(int i = 0; i < seams.Count; i++)
            {
                len += GetSeamLength(seams[i]);
            }
            return len;
        }

        /// <summary>
        /// The last cut in the left subtree's walk order, or null when that subtree holds no cut.
        /// </summary>
        public static ICut GetLeftSideCutNearby(ISeam seam)
        {
            List<ISeam> seams = new List<ISeam>();
            List<ICut> cuts = new List<ICut>();
            GetSeamCuts(seam.LeftChild, seams, cuts);
            return cuts.Count > 0 ? cuts[cuts.Count - 1] : null;
        }

        /// <summary>
        /// The first cut in the right subtree's walk order, or null when that subtree holds no cut.
        /// </summary>
        public static ICut GetRightSideCutNearby(ISeam seam)
        {
            List<ISeam> seams = new List<ISeam>();
            List<ICut> cuts = new List<ICut>();
            GetSeamCuts(seam.RightChild, seams, cuts);
            return cuts.Count > 0 ? cuts[0] : null;
        }

        /// <summary>
        /// Detect it is cut from left or right, if pr is not roll product,
        /// it means double surface.
        /// </summary>
        /// <returns></returns>
        public static bool? IsCutFromLeftSide(IPlanRegion pr)
        {
            // Compares the free space on the two sides of the length seams: the gap above the
            // highest seam and the gap below the lowest, along LayoutDirection plus Angle.Up. It
            // returns true when the high-side gap is smaller. Example: region 0 to 30 with seams
            // at 12 and 24 gives 6 against 12, so true. A region without a length seam at the root
            // gives null.
            if (pr == null || !pr.NeedSeam || pr.SeamTreeRoot == null)
                return null; // no seam.

            ISeam seam = pr.SeamTreeRoot as ISeam;
            if (seam == null || seam.SeamType != SeamType.LengthSeam)
                return null; // no seam.

            Angle dirH = pr.LayoutDirection;
            dirH += Angle.Up;
            double cutPos = double.MinValue;
            double seamPos = double.MaxValue;

            List<ISeam> seams = new List<ISeam>();
            GetSeamCuts(seam, seams, null);
            foreach (ISeam s in seams)
            {
                // Only length seams with at least one line are measured, from the start of their
                // first line.
                if (s.SeamType != SeamType.LengthSeam)
                    continue;
                if (s.Lines.Count == 0)
                {
                    continue;
                }

                double val = s.Lines[0].GeoLine.From.Project(dirH);
                cutPos = Math.Max(val, cutPos);
                seamPos = Math.Min(val, seamPos);
            }
            Interval intV = pr.GeoRegion.Project(dirH);

            double cutGap = intV.Max - cutPos;
            double seamGap = seamPos - intV.Min;

            return cutGap < seamGap;
        }

        // A
        //  B    C
        //     D    E
        //              F
        // node == C return A
        // all root parameter of seam is null.
        public static ISeam GetTopParentSeam(ISeamTreeNode node)
        {
            ISeam parent = node.ParentSeam;
            if (parent == null)
                return null;
            while (parent.ParentSeam != null)
                parent = parent.ParentSeam;
            return parent;
        }

        /// <summary>
        /// Clears the slot in the parent that points to this node; this code does not touch the
        /// node itself. A root node returns false, and a parent that points elsewhere throws.
        /// </summary>
        public static bool RemoveFromTree(ISeamTreeNode node)
        {
            ISeam parent = node.ParentSeam;
            if (parent == null)
                return false;
            if (parent.LeftChild == node)
                parent.LeftChild = null;
            else if (parent.RightChild == node)
                parent.RightChild = null;
            else
                throw new FepModelException("invalid seam tree status.");
            return true;
        }

        /// <summary>
        /// Splits a cut into nTimes equal pieces along the layout direction with nTimes - 1
        /// T-seams, each the right child of the one before. The chain is passed through Update,
        /// which re-splits it against the cut's region. Success needs the root returned unchanged
        /// with exactly nTimes - 1 seams and nTimes cuts. Example: length 30 and nTimes 3 put seams
        /// at 10 and 20 from the start.
        /// </summary>
        public static bool CalcEventTSeam(ICut cut, int nTimes, out ISeam rootSeam,
            IList<ISeam> seams, IList<ICut> cuts)
        {
            rootSeam = null;
            // Null inputs throw; both lists are cleared before any early false, so a failed call
            // never leaves stale results.
            if (cut == null || seams == null || cuts == null)
                throw new ArgumentNullException();

            seams.Clear();
            cuts.Clear();
            if (nTimes <= 0 || cut.PlanRegion == null)
                return false;

            Angle dirH = cut.PlanRegion.LayoutDirection;
            Angle dirV = dirH.LeftAngle;
            Vector2d vH = (Vector2d)dirH;
            Vector2d vV = (Vector2d)dirV;
            Interval intV = cut.GeoRegion.Project(dirH);
            Interval intH = cut.GeoRegion.Project(dirV);

            double width = intV.Length / nTimes;
            Poly2dInfo rgnInfo = cut.GeoRegion.PolyInfo;

            ISeam seam = null;
            for (int i = 0; i < nTimes - 1; i++)
            {
                Point2d pt;
                pt = new Point2d();
                pt += vH * intV.Min;
                pt += vV * intH.Min;
                pt += vH * (width * (i + 1));
                // The seam line starts 1 unit before the cut's low edge across the layout
                // direction and is 1 unit longer than the bounding rectangle height, so it reaches
                // through the region.
                pt += vV * -1;
                // add seam
                Line2d seamLine = new Line2d(pt, pt + vV * (rgnInfo.BoundingRect.Height + 1));
                List<Line2dObj> iLines = new List<Line2dObj>();
                iLines.Add(seamLine);
                var seamCutLines = new List<IList<Line2dObj>>();
                seamCutLines.Add(iLines);

                Polygon2dObj rgn1, rgn2;
                var ls = new List<IList<Line2dObj>>();
                // Each line splits the whole cut region on its own; the lines that actually cut it
                // become the seam's lines.
                if (!GeoApiPoly.GetSplittedRegion(cut.GeoRegion, seamCutLines, false, out rgn1, out rgn2, ls))
                    return false;

                List<Line2dAbs> splitLines = new List<Line2dAbs>();
                foreach (var ll in ls)
                {
                    foreach (Line2dObj l in ll)
                        splitLines.Add(l as Line2dAbs);
                }

                ISeam newSeam = FepShapeFactory.Instance.CreateSeam(SeamType.TSeam, splitLines);
                if (newSeam == null)
                    return false;
                if (seam == null)
                {
                    rootSeam = newSeam;
                    seam = newSeam;
                }
                else
                {
                    seam.RightChild = newSeam;
                    seam = newSeam; // for next time;
                }
            }

            // Staggering is off and no dye lot or layout setting is given, so Update can only
            // reuse these seams or add width-rule and length-rule seams; any change to the shape
            // is caught by the root check and the counts.
            var resultRoot = Update(cut.PlanRegion, cut.GeoRegion, rootSeam, null, false, null, null);
            if (resultRoot == rootSeam)
            {
                GetSeamCuts(resultRoot, seams, cuts);
                if (seams.Count != (nTimes - 1) || cuts.Count != nTimes)
                {
                    rootSeam = null;
                    seams.Clear();
                    cuts.Clear();
                    return false;
                }
                return true;
            }

            rootSeam = null;
            return false;
        }

        /// <summary>
        /// Puts newNode in oldNode's place. For a root node, this only happens when the nearest
        /// plan region's SeamTreeRoot is that node. Otherwise the parent's left slot is used when
        /// it holds oldNode and the right slot in every other case. The parent then stops being a
        /// length-rule seam.
        /// </summary>
        public static bool ReplaceChildNode(ISeamTreeNode oldNode, ISeamTreeNode newNode)
        {
            if (oldNode == null)
                return false;
            ISeam seam = oldNode.ParentSeam;
            if (seam == null)
            {
                IPlanRegion pr = Shape.GetParentShape<IPlanRegion>(oldNode);
                if (pr == null || pr.SeamTreeRoot != oldNode)
                    return false;
                pr.SeamTreeRoot = newNode;
                return true;
            }
            if (seam.LeftChild == oldNode)
                seam.LeftChild = newNode;
            else
                seam.RightChild = newNode;
            seam.IsLengthRuleSeam = false;
            return true;
        }
    }


}
