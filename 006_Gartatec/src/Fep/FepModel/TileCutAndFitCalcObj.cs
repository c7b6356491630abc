/*
 * Estimates how much of one tile product a set of assignments needs by pairing cut pieces, so the
 * unused part of one cut tile can supply other cut pieces. Calc groups the assignments by
 * waste-share scope. For each group, LayoutAssignments walks every tile position, counts whole
 * tiles, and turns each non-tiny cut into a TileCutLayoutData. These are sorted largest first, and
 * LayoutCutDatas matches smaller takers with larger givers through PlaceCutNormal or
 * PlaceCutFactoryEdge; the latter uses per-piece transform lists built from factory edges and
 * cached on the piece. Piece counts go into the inherited per-assignment dictionaries and cut data
 * back onto each assignment, and Calc ends with ApplyMinWaste on the duplication-weighted totals.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Uses PieceArea, HalfPieceArea, Tile, Ret and the per-assignment piece-count and area
    /// dictionaries from TilePieceCalcObj.
    /// </summary>
    class TileCutAndFitCalcObj : TilePieceCalcObj
    {
        //tile cal help properties
        private TileCutTransform[] _normalTransforms;
        /// <summary>
        /// Holds one transform with no matrix, the Right axis and a zero-width offset interval.
        /// PlaceCutFactoryEdge uses it for whichever side has no transforms of its own, so that
        /// side is tried only as it lies.
        /// </summary>
        private List<FactoryEdgeTransform> _fixedTileCutTransforms;
        /// <summary>
        /// Shared read-only empty list returned for every piece that needs no factory-edge
        /// alignment.
        /// </summary>
        private IList<FactoryEdgeTransform> _emptyTrans;
        /// <summary>
        /// Backing field for IdentityTrans, filled on first access.
        /// </summary>
        private IList<FactoryEdgeTransform> _identityTrans;

        public TileCutAndFitCalcObj(Production.ITileProduct tile, TileEstimateResult ret)
            : base(tile, ret)
        {
            // PlaceCutNormal tries these in order: no matrix with the Up axis, no matrix placed
            // bottom-left, then matrices built from Up, Left and Down placed bottom-left. Entries
            // with a matrix are skipped when rotation is not allowed.
            _normalTransforms = new TileCutTransform[] { 
                new TileCutTransform(null, Angle.Up),
                new TileCutTransform(null, null),//identity
                new TileCutTransform(new Matrix2d(Angle.Up), null),
                new TileCutTransform(new Matrix2d(Angle.Left), null),
                new TileCutTransform(new Matrix2d(Angle.Down), null) };

            _fixedTileCutTransforms = new List<FactoryEdgeTransform>() { new FactoryEdgeTransform(null, Angle.Right, default(Interval)) };

            _emptyTrans = new List<FactoryEdgeTransform>().AsReadOnly();
            
        }

        /// <summary>
        /// Returns false as soon as a group's layout is cancelled through OnEstimating, leaving the
        /// dictionaries partly filled. ApplyMinWaste runs only after every group has finished.
        /// </summary>
        public override bool Calc(IList<IAssignment> ags, EstimatingEventArgs args)
        {
            // Cleared first because later passes add cut-piece counts to these entries with +=.
            _dictPieceCnt.Clear();
            _dictShapeArea.Clear();
            double totalShapeArea = 0;
            double totalTileUsage = 0;

            TileWasteShareOption op = this.Ret.Setting.WasteShareOption;
            // Cut pieces can only be combined within one group. For example, under the Project
            // option with no duplicated shapes, every assignment maps to Shape.DumbShape and all
            // of them form one group.
            Dictionary<IShape, List<IAssignment>> dictShapeAgs = new Dictionary<IShape, List<IAssignment>>();
            foreach (IAssignment ag in ags)
            {
                IShape tp = GetShareScopeShape(ag, op);
                List<IAssignment> list;
                if (!dictShapeAgs.TryGetValue(tp, out list))
                {
                    list = new List<IAssignment>();
                    dictShapeAgs[tp] = list;
                }
                list.Add(ag);
            }

            foreach (KeyValuePair<IShape, List<IAssignment>> pair in dictShapeAgs)
            {
                if (!LayoutAssignments(pair.Value, ref totalShapeArea, ref totalTileUsage, args))
                    return false;
            }
            ApplyMinWaste(ags, totalShapeArea, totalTileUsage);
            return true;
        }

        /// <summary>
        /// Returns the key that decides which assignments may share offcuts; a null assignment or
        /// shape goes to the DumbShape bucket.
        /// </summary>
        private IShape GetShareScopeShape(IAssignment ag, TileWasteShareOption op)
        {
            if (ag == null || ag.AssignShape == null)
                return Shape.DumbShape;

            // Outside ByRoom, a top-level shape duplicated more than once becomes its own scope,
            // and under Project so does a duplicated parent layer, so duplicated geometry is
            // grouped apart from the rest.
            if (op != TileWasteShareOption.ByRoom)
            {
                ITopLevelShape ts = Shape.GetTopLevelShape(ag.AssignShape);
                if (ts != null)
                {
                    if (ts.Duplication > 1)
                        return ts;
                    else if(op==TileWasteShareOption.Project)
                    {
                        ILayer lr = ts.Parent as ILayer;
                        if(lr!=null && lr.Duplication>1)
                            return lr;
                    }
                }
            }
            IShape ret=null;
            switch (op)
            {
                case TileWasteShareOption.Project:
                    ret = Shape.DumbShape;
                    break;
                case TileWasteShareOption.ByLayer:
                    ret = Shape.GetParentShape(ag.AssignShape, ShapeType.Layer);
                    break;
                case TileWasteShareOption.ByRoom:
                    ret = Shape.GetTopLevelShape(ag.AssignShape);
                    break;
            }
            // A null lookup falls back to DumbShape, so the grouping dictionary in Calc never
            // receives a null key.
            return ret ?? Shape.DumbShape;
        }

        /// <summary>
        /// Runs three passes. The first measures each assignment and collects its cut pieces, the
        /// second pairs pieces, and the third counts a tile for each untouched piece and each
        /// giver, then stores the paired cut data on the assignments. Returns false if cancelled.
        /// </summary>
        private bool LayoutAssignments(IList<IAssignment> ags,
            ref double totalShapeArea, ref double totalTileUsage, EstimatingEventArgs args)
        {
            var tile = this.Tile;

            Poly2dInfo tilePoly = tile.TilePolygon.PolyInfo;
            // Converts tile pieces to invoice quantity and is applied to every count below.
            double pieceToInvoiceFactor = tile.QtyToUsageFactor;

            List<TileCutLayoutData> sizedCutDatas = new List<TileCutLayoutData>();

            //calc for cut position
            args.TotalStep = ags.Count;
            // Starting at -1 lets the increment at the top of the loop report step 0 for the first
            // assignment.
            args.CurrentStep = -1;
            foreach (IAssignment ag in ags)
            {
                args.CurrentStep++;
                if (!this.Ret.OnEstimating(args))
                    return false;

                double shapeArea = 0, cnt;
                int duplication = FepShape.GetDuplication(ag);
                // CalcNoPiece handles the assignment without tile layout. Its cnt is in area
                // units: it is added to usage directly and divided by PieceArea to get the piece
                // count.
                if (CalcNoPiece(ag, out shapeArea, out cnt))
                {
                    _dictPieceCnt[ag] = cnt / PieceArea;
                    _dictShapeArea[ag] = shapeArea;
                    totalShapeArea += shapeArea * duplication;
                    totalTileUsage += cnt * duplication;
                    continue;
                }

                Production.ITilePattern tp = ag.TilePattern;

                // Skips tile units that hold a different tile. If the assignment lists this tile
                // as a replacer, no unit is skipped, because a replacer may put this tile at any
                // position.
                SkipUnitIndexDelegate skipTileUnit = (tuInd) =>
                    {
                        if (ag.TileReplacers.Contains(tile))
                            return false;                        
                        Production.ITileUnit tu = tp.GetTileUnit(tuInd);
                        return tu == null || tu.Tile != tile;
                    };

                double wholeCnt = 0;
                shapeArea = 0;
                EnumrateTileDelegate enumrate = (pos, tu, rgnTile) =>
                {
                    // Positions whose product is another tile are ignored.
                    if (ag.GetProductAt(pos) != tile)
                        return false;

                    // A null cut region means the position takes a whole tile.
                    rgnTile = GetCutRegion(tu, rgnTile);

                    if (rgnTile == null)
                    {
                        wholeCnt++;
                        shapeArea += PieceArea;
                        return false;
                    }

                    double rgnArea = rgnTile.SignedArea;
                    shapeArea += rgnArea;

                    // Tiny cuts still add their area to shapeArea but get no layout data, so they
                    // are never paired or counted as pieces.
                    if (IsTinyCut(rgnTile))
                        return false;

                    // The margin is applied after the area is recorded. shapeArea therefore holds
                    // the cut area without margin, while the layout data holds the margined
                    // region.
                    rgnTile = ApplyCutMargin(rgnTile, tilePoly);

                    sizedCutDatas.Add(new TileCutLayoutData(ag, tilePoly, pos, rgnTile));

                    return false;
                };

                TraverseTiles(ag, enumrate, skipTileUnit);
                // Only whole tiles are counted here; the third pass adds the cut pieces to this
                // same entry.
                _dictPieceCnt[ag] = wholeCnt * pieceToInvoiceFactor;
                _dictShapeArea[ag] = shapeArea;
                totalShapeArea += shapeArea * duplication;
                totalTileUsage += wholeCnt * PieceArea * pieceToInvoiceFactor * duplication;
            }


            //calc for alignment
            sizedCutDatas.Sort(new Revertible.StableComparer<TileCutLayoutData>(sizedCutDatas, TileCutLayoutData.AreaComparer));

            // The stable sort above puts pieces in descending UsedArea, the order both binary
            // searches in LayoutCutDatas rely on. Givers that reach capacity leave that list
            // during layout and come back through this list.
            List<TileCutLayoutData> finishedGivers = null;

            // PreferFactoryEdge chooses one placement strategy for every pair in this group.
            if (Ret.Setting.PreferFactoryEdge)
            {
                if (!LayoutCutDatas(sizedCutDatas, PlaceCutFactoryEdge, ref finishedGivers, args))
                    return false;
            }
            else
            {
                if (!LayoutCutDatas(sizedCutDatas, PlaceCutNormal, ref finishedGivers, args))
                    return false;
            }

            // Finished givers are added back so their pieces are counted and stored with the rest.
            if (finishedGivers != null)
                sizedCutDatas.AddRange(finishedGivers);

            Dictionary<IAssignment, List<TileCutLayoutData>> agCutDatas = new Dictionary<IAssignment, List<TileCutLayoutData>>();

            foreach (TileCutLayoutData tld in sizedCutDatas)
            {
                IAssignment ag = tld.CutData.Assignment;
                List<TileCutLayoutData> lstTld;
                agCutDatas.TryGetValue(ag, out lstTld);
                if (lstTld == null)
                {
                    lstTld = new List<TileCutLayoutData>();
                    agCutDatas[ag] = lstTld;
                }
                lstTld.Add(tld);
            }

            foreach (KeyValuePair<IAssignment, List<TileCutLayoutData>> pair in agCutDatas)
            {
                int pieceCnt = 0;

                List<ITileCutData> takedDatas = new List<ITileCutData>();
                foreach (TileCutLayoutData tld in pair.Value)
                {
                    if (tld.CutData.Takers.Count == 0 && tld.CutData.CutFrom == null) //no takers, no cut from -> not cut
                    {
                        pieceCnt++;
                        continue;
                    }
                    takedDatas.Add(tld.CutData);

                    // A giver with takers counts one tile. A piece with CutFrom set is stored with
                    // the cut data but adds no tile.
                    if (tld.CutData.Takers.Count > 0)
                        pieceCnt++;
                }

                // Added to the whole-tile count from the first pass, and weighted by duplication
                // in the usage total.
                _dictPieceCnt[pair.Key] += pieceCnt * pieceToInvoiceFactor;
                totalTileUsage += pieceCnt * PieceArea * pieceToInvoiceFactor * FepShape.GetDuplication(pair.Key);

                // Only pieces that took part in a pairing are handed to the assignment; untouched
                // pieces are counted but not stored.
                pair.Key.SetTileCutData(this.Tile, takedDatas);
            }
            return true;
        }

        /// <summary>
        /// Uses a straight skeleton to offset the cut region's edges by half of CutMargin, then
        /// clips the result to the tile outline. The weight function moves only edges tagged
        /// IPlanRegion. A non-positive margin, an empty offset result or an empty clip returns the
        /// input region unchanged.
        /// </summary>
        private Poly2dInfo ApplyCutMargin(Poly2dInfo rgnTile, Poly2dInfo tilePoly)
        {
            if (Ret.Setting.CutMargin.AreGeoLessOrEqual(0))
                return rgnTile;

            GeometryLib.Skeleton.Skeleton sk = new GeometryLib.Skeleton.Skeleton(rgnTile, 45);
            sk.GetOffsetWeightFunc = (line) => { return line.Data is IPlanRegion ? 1 : 0; };
            List<Polygon2dObj> opPolys = new List<Polygon2dObj>();
            sk.Process(Ret.Setting.CutMargin / 2);
            sk.GetOffset(opPolys);

            Poly2dInfo polyResult;
            if (opPolys.Count == 0)
                polyResult = rgnTile;
            else
            {
                polyResult = Poly2dInfo.GetPolyInfo<Polygon2dObj>(opPolys);
                // Where a line's Data is a Line2dObj, that object's own Data is put back. This
                // keeps the IPlanRegion tags that GetFactoryEdgeData and the skeleton weight
                // function test.
                foreach (var line in polyResult.PolyLines)
                {
                    Line2dObj lObj = line.Data as Line2dObj;
                    if (lObj == null)
                        continue;
                    line.Data = lObj.Data;
                }
                // Intersecting with the tile outline keeps the offset region inside the tile.
                polyResult &= tilePoly;
                if (polyResult == null || polyResult.PolyLineCount == 0)
                    polyResult = rgnTile;
            }
            return polyResult;
        }

        /// <summary>
        /// Greedy pairing over a list in descending UsedArea. Each candidate taker is matched with
        /// the first earlier, larger giver that has room, passes the cut-count and radius limits,
        /// and is accepted by placeCutDel. The list is edited in place as givers grow, and givers
        /// that can take no more move to finishedGivers. Returns false only on cancellation.
        /// </summary>
        private bool LayoutCutDatas(List<TileCutLayoutData> cutDatas, PlaceCutDelegate placeCutDel,
            ref List<TileCutLayoutData> finishedGivers, EstimatingEventArgs args)
        {
            if (cutDatas.Count <= 1)
                return true;

            // The last element has the smallest area. A giver whose leftover is below it cannot
            // take any remaining piece.
            double smallestArea = cutDatas[cutDatas.Count - 1].UsedArea;

            var tofindTld = new TileCutLayoutData();
            tofindTld.UsedArea = this.HalfPieceArea;
            // Takers start where pieces of half a tile or less begin, one index earlier. Example:
            // areas 900, 600, 400, 300 with half 500 give ~2, so 2, then 1, so the 600 piece is
            // tried first.
            int fitGiverStart = cutDatas.BinarySearch(tofindTld, TileCutLayoutData.AreaComparer);
            if (fitGiverStart < 0)
                fitGiverStart = ~fitGiverStart;
            if (fitGiverStart > 0)
                fitGiverStart--;

            // The radius is squared so it compares directly with DistanceSqr. It stays null when
            // no positive radius is set, which turns off the layer and distance checks.
            double? share2_d2 = null;
            if (Ret.Setting.WasteShareRadius.AreGeoGreater(0))
                share2_d2 = Ret.Setting.WasteShareRadius * Ret.Setting.WasteShareRadius;

            args.Description = String.Format("{0} {1} pieces", args.ProductInfo, cutDatas.Count);
            args.TotalStep = cutDatas.Count;

            int loopCounter = 0;
            for (int takerStart = fitGiverStart; takerStart < cutDatas.Count; takerStart++)
            {
                var taker = cutDatas[takerStart];

                // Pieces that already give or were cut from another piece are not takers.
                if (taker.CutData.Takers.Count > 0 || taker.CutData.CutFrom != null)
                    continue;

                // Givers may have at most PieceArea minus the taker's area in use. Example:
                // PieceArea 1000 and a taker of 300 search for 700. The decrement admits one giver
                // just above that value, which the placement delegate's own area test then
                // rejects.
                tofindTld.UsedArea = this.PieceArea - taker.UsedArea;

                int maxGiverSegStart = cutDatas.BinarySearch(tofindTld, TileCutLayoutData.AreaComparer);
                if (maxGiverSegStart < 0)
                    maxGiverSegStart = ~maxGiverSegStart;
                if (maxGiverSegStart > 0)
                    maxGiverSegStart--;

                //try to take from give
                for (int giverStart = maxGiverSegStart; giverStart < takerStart; giverStart++)
                {
                    loopCounter++;
                    TileCutLayoutData giver = cutDatas[giverStart];

                    // A giver that was itself cut from another piece cannot give.
                    if (taker == giver || giver.CutData.CutFrom != null)
                    {
                        continue;
                    }

                    if (giver.CutData.Takers.Count >= Ret.Setting.MaxCutTimes)
                    {
                        continue;
                    }

                    // With a share radius, only givers on the same layer and within the radius are
                    // tried.
                    if (share2_d2.HasValue)
                    {
                        if (giver.Layer != taker.Layer ||
                            giver.Point3d.DistanceSqr(taker.Point3d) > share2_d2.Value)
                        {
                            continue;
                        }
                    }
                    // loopCounter wraps at TotalStep and triggers a progress report whenever it is
                    // more than one percent of TotalStep away from the last reported step.
                    if (loopCounter > args.TotalStep)
                        loopCounter = 0;

                    if (Math.Abs(loopCounter - args.CurrentStep) > args.TotalStep / 100.0)
                    {
                        args.CurrentStep = loopCounter;
                        if (!this.Ret.OnEstimating(args))
                            return false;
                    }

                    Matrix2d mtGiver, mtTaker;
                    // A taker placed in place comes back with a null matrix; PlaceCutNormal always
                    // returns a null giver matrix.
                    if (!placeCutDel(giver, taker, out mtGiver, out mtTaker))
                        continue;

                    // The giver's alignment is set only with its first taker; later takers must
                    // fit around that alignment.
                    if (giver.CutData.Takers.Count == 0)
                        giver.CutData.Alignment = mtGiver;
                    taker.CutData.Alignment = mtTaker;

                    giver.CutData.AddTakers(taker.CutData);

                    // Growing UsedArea changes the giver's sort key, so it is removed below and
                    // may be reinserted in order.
                    giver.UsedArea += taker.UsedArea;

                    // Both cached transform lists are cleared because the pieces' alignment and
                    // taken regions have changed.
                    giver.FactoryEdgeTransforms = null;
                    taker.FactoryEdgeTransforms = null;

                    cutDatas.RemoveAt(giverStart);

                    // The giver sat before the taker, so removing it shifts the taker down one
                    // index.
                    takerStart--;
                    // The giver stays available only while it has cut slots left and its leftover
                    // area can hold at least the smallest piece.
                    if (giver.CutData.Takers.Count < Ret.Setting.MaxCutTimes &&
                        (PieceArea - giver.UsedArea).AreGeoGreaterOrEqual(smallestArea))
                    {
                        int giverPushPoint = cutDatas.BinarySearch(giver, TileCutLayoutData.AreaComparer);
                        if (giverPushPoint < 0)
                            giverPushPoint = ~giverPushPoint;

                        cutDatas.Insert(giverPushPoint, giver);
                        // The grown giver usually moves earlier. Inserting it at or before
                        // takerStart shifts the taker back up, so after the loop's increment the
                        // scan resumes just past the taker.
                        if (giverPushPoint <= takerStart)
                            takerStart++;
                    }
                    else
                    {
                        // With the giver gone for good, this second decrement makes the loop's
                        // increment land on the taker's own new index.
                        takerStart--;
                        if (finishedGivers == null)
                            finishedGivers = new List<TileCutLayoutData>(cutDatas.Count / 2);
                        finishedGivers.Add(giver);
                    }

                    // Each taker gets at most one giver per visit; the outer loop then moves on.
                    break;

                }
            }
            return true;
        }

        /// <summary>
        /// Fits the taker into the giver's tile, first in place and then, unless cuts are fixed,
        /// through _normalTransforms. Only the taker can receive a matrix.
        /// </summary>
        private bool PlaceCutNormal(TileCutLayoutData giver, TileCutLayoutData taker,
            out Matrix2d mtGiver, out Matrix2d mtTaker)
        {
            mtGiver = null;
            mtTaker = null;

            double needArea = giver.UsedArea + taker.UsedArea;
            double availArea = this.PieceArea;
            // A combined used area above one tile rejects the pair before any geometry test.
            if (needArea.AreGeoGreater(availArea))
                return false;

            if (PlaceCutSimple(giver.CutData, taker.CutData.InnerOriginalRegion))
            {
                mtTaker = null;
                return true;
            }

            if (Ret.Setting.IsCutFixed)
                return false;

            //test fixed piece combine
            //can place but not exactly aligned to other pieces

            Poly2dInfo giveRgn = giver.AvailableRgn;
            // Nothing of the giver's tile is left to place into.
            if (giveRgn.PolyLineCount == 0)
                return false;

            foreach (var transTup in _normalTransforms)
            {
                if (!Ret.Setting.AllowRotation && transTup.Matrix!=null)
                    continue;

                Poly2dInfo trans = taker.CutData.OriginalRegion;
                trans.Transfrom(transTup.Matrix);
                // The bottom-left corner before placement is kept, so the shift that placement
                // makes can be appended to the matrix as a translation.
                Point2d offMatrixPoint = trans.BoundingRect.BottomLeft;
                var axis = transTup.PlaceAxis;
                if (axis == null)
                {
                    //1st place

                    if (trans.PlaceBottomLeft(giver.AvailableRgn))
                    {
                        mtTaker = new Matrix2d(transTup.Matrix);
                        mtTaker.Translate(trans.BoundingRect.BottomLeft - offMatrixPoint, Matrix2dOrder.Matrix2dOrderAppend);
                        return true;
                    }
                }
                else
                {
                    //keep dir
                    Matrix2d fixMatrix = new Matrix2d(Angle.Up - axis.Value);
                    // The giver region is rotated so the placing axis points Up. A clone is
                    // transformed rather than the region returned by AvailableRgn, and the taker
                    // region gets the same rotation.
                    if (fixMatrix.MatrixData != Matrix2dData.Identity)
                    {
                        giveRgn = giveRgn.Clone(false);
                        giveRgn.Transfrom(fixMatrix);
                    }
                    trans.Transfrom(fixMatrix);

                    if (trans.PlacePolyOnBottomAloneXYAxis(giveRgn, true))
                    {
                        mtTaker = new Matrix2d(transTup.Matrix);
                        mtTaker.Translate(trans.BoundingRect.BottomLeft - offMatrixPoint, Matrix2dOrder.Matrix2dOrderAppend);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts the taker's inner region as it lies when it overlaps neither the giver's inner
        /// aligned region nor what was already taken from it.
        /// </summary>
        private bool PlaceCutSimple(TileCutData giver, Poly2dInfo takerRgn)
        {
            if (GeoApiPoly.IsOverlapping(takerRgn, giver.InnerAlignedRegion)) //test bounding rect correctness 
            {
                return false;
            }
            if (GeoApiPoly.IsOverlapping(takerRgn, giver.InnerTakenRegion))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only when at least one piece still needs factory-edge alignment. Tries every
        /// combination of giver transform, taker transform and their axis offsets, and takes the
        /// first where the taker overlaps neither the moved giver nor what was already taken from
        /// it. Each matrix is the transform followed by its offset.
        /// </summary>
        private bool PlaceCutFactoryEdge(TileCutLayoutData giver, TileCutLayoutData taker,
            out Matrix2d mtGiver, out Matrix2d mtTaker)
        {
            mtGiver = null;
            mtTaker = null;
            if (!giver.NeedFactoryEdgeAlignment && !taker.NeedFactoryEdgeAlignment)
                return false;

            double needArea = giver.UsedArea + taker.UsedArea;
            double availArea = this.PieceArea;
            if (needArea.AreGeoGreater(availArea))
                return false;


            //test edge 
            IList<FactoryEdgeTransform> giverTrans = GetFactoryEdgeTransforms(giver);
            IList<FactoryEdgeTransform> takerTrans = GetFactoryEdgeTransforms(taker);
            

            if (giverTrans.Count == 0 && takerTrans.Count == 0)
                return false;

            if (giverTrans.Count == 0)
                giverTrans = _fixedTileCutTransforms;
            if (takerTrans.Count == 0)
                takerTrans = _fixedTileCutTransforms;

            foreach (var giverTran in giverTrans)
            {
                foreach (var takerTran in takerTrans)
                {
                    foreach (Vector2d giverOffset in giverTran.OffsetsOnAxis)
                    {
                        foreach (Vector2d takerOffset in takerTran.OffsetsOnAxis)
                        {
                            Poly2dInfo takerNewPoly = taker.CutData.OriginalRegion;
                            takerNewPoly.Transfrom(takerTran.Matrix);
                            takerNewPoly.Offset(takerOffset);

                            // The giver moves from its current alignment, while the taker moves
                            // from its original position.
                            Poly2dInfo giverNewPoly = giver.CutData.AlignedRegion;
                            giverNewPoly.Transfrom(giverTran.Matrix);
                            giverNewPoly.Offset(giverOffset);


                            if (GeoApiPoly.IsOverlapping(giverNewPoly, takerNewPoly))
                            {
                                continue;
                            }

                            Poly2dInfo giverNewTaken = giver.CutData.TakenRegion;
                            // A giver with no takers yet has no taken region to test.
                            if (giverNewTaken != null)
                            {
                                giverNewTaken.Transfrom(giverTran.Matrix);
                                giverNewTaken.Offset(giverOffset);
                                if (GeoApiPoly.IsOverlapping(giverNewTaken, takerNewPoly))
                                {
                                    continue;
                                }
                            }
                            mtGiver = new Matrix2d(giverTran.Matrix);
                            mtGiver.Translate(giverOffset, Matrix2dOrder.Matrix2dOrderAppend);
                            mtTaker = new Matrix2d(takerTran.Matrix);
                            mtTaker.Translate(takerOffset, Matrix2dOrder.Matrix2dOrderAppend);

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Edges of the inner original region tagged IPlanRegion, or forming a valid arc, are cut
        /// edges; every other edge is a factory edge. One factory edge becomes slideEdge, and two
        /// that cross give a corner. A third returns early with only hasFactoryEdge set.
        /// </summary>
        private void GetFactoryEdgeData(TileCutData tcd,
            out bool hasFactoryEdge, out Line2d slideEdge, out Point2d? corner)
        {
            hasFactoryEdge = false;
            slideEdge = null;
            corner = null;

            Line2d ln1 = null, ln2 = null;

            foreach (Line2dObj line in tcd.InnerOriginalRegion.PolyLines)
            {
                if (line.Data is IPlanRegion || line.IsValidArc)
                    continue;

                hasFactoryEdge = true;

                if (ln1 == null)
                    ln1 = new Line2d(line.From, line.To);
                else if (ln2 == null)
                    ln2 = new Line2d(line.From, line.To);
                else //dont care more than 2 lines
                    return;
            }

            // With no factory edge ln1 is also null, so slideEdge stays null and hasFactoryEdge
            // false.
            if (ln2 == null)
            {
                slideEdge = ln1;
                return;
            }

            CrossPoint2d cp = default(CrossPoint2d);
            // Two factory edges that do not cross leave corner null, which sends
            // GetFactoryEdgeTransforms to the symmetry case.
            if (ln1.Line_Crosses(ln2, ref cp))
                corner = cp.point;
        }

        /// <summary>
        /// Lazily built read-only list holding one transform with no matrix, the Right axis and a
        /// zero-width offset.
        /// </summary>
        IList<FactoryEdgeTransform> IdentityTrans
        {
            get
            {
                if (_identityTrans == null)
                {
                    List<FactoryEdgeTransform> trans = new List<FactoryEdgeTransform>();
                    FactoryEdgeTransform tranTuple = new FactoryEdgeTransform(null, Angle.Right, default(Interval));
                    trans.Add(tranTuple);
                    _identityTrans = trans.AsReadOnly();
                }
                return _identityTrans;
            }
        }

        /// <summary>
        /// Built once per piece and cached on it until a pairing clears the cache. The list starts
        /// with an identity entry, then adds slide transforms for one factory edge, corner
        /// transforms for two crossing edges, or symmetry rotations otherwise.
        /// </summary>
        private IList<FactoryEdgeTransform> GetFactoryEdgeTransforms(TileCutLayoutData tcld)
        {
            // Pieces that are aligned, cut from another or already giving get the shared empty
            // list.
            if (!tcld.NeedFactoryEdgeAlignment)
                return _emptyTrans;

            if (tcld.FactoryEdgeTransforms != null)
                return tcld.FactoryEdgeTransforms;

            bool hasFactoryEdge;
            Line2d slideEdge;
            Point2d? corner;
            GetFactoryEdgeData(tcld.CutData, out hasFactoryEdge, out slideEdge, out corner);

            List<FactoryEdgeTransform> trans = new List<FactoryEdgeTransform>();
            AddIdentityTrans(trans);

            if (!hasFactoryEdge)
                //tile cutting
                AddFreeFactoryTrans(trans, tcld);
            else if (slideEdge != null)
                //tile buttom need slide
                AddSlideFactoryTrans(trans, tcld, slideEdge);
            else if (corner != null)
                //tile corner.
                AddCornerFactoryTrans(trans, tcld, corner.Value);
            else
                AddSymmetryFactoryTrans(trans);

            tcld.FactoryEdgeTransforms = trans;
            return tcld.FactoryEdgeTransforms;
        }

        void AddIdentityTrans(List<FactoryEdgeTransform> trans)
        {
            trans.Add(new FactoryEdgeTransform(null, Angle.Right, default(Interval)));
        }

        void AddFreeFactoryTrans(List<FactoryEdgeTransform> trans, TileCutLayoutData tcld)
        {
        }

        /// <summary>
        /// For rectangular tiles, rotates the piece about the tile centroid so its factory edge
        /// runs along each tile edge in turn. A rotation is kept when that tile edge is at least as
        /// long as the factory edge and the next edge is at least as long as the piece's projection
        /// along tileAngle.LeftAngle. Other tile shapes get symmetry rotations.
        /// </summary>
        void AddSlideFactoryTrans(List<FactoryEdgeTransform> trans, TileCutLayoutData tcld, Line2d slideEdge)
        {
            if (Tile.PolyType != Production.TilePolyType.Rectangle)
            {
                AddSymmetryFactoryTrans(trans);
                return;
            }

            Poly2dInfo innerTilePoly = tcld.TilePoly;
            Point2d tileCentroid = innerTilePoly.Centroid;
            Angle tileAngle = slideEdge.Vector.Angle;
            double slideEdgeLenth = slideEdge.Length;
            IList<Line2dObj> tileLines = innerTilePoly.PolyLines;
            double orgSlideLen = tcld.CutData.InnerOriginalRegion.Project(tileAngle.LeftAngle).Length;

            if (tileAngle.IsValid && tileLines.Count == 4)
                for (int step = 0; step < tileLines.Count; step++)
                {
                    Line2dObj line = tileLines[step];

                    // Without rotation, only the slide edge itself is tried.
                    if (!Ret.Setting.AllowRotation && slideEdge != line)
                        continue;

                    Line2dAbs lin1 = line as Line2dAbs;
                    if (lin1 == null)
                        continue;

                    Angle dirAngle = lin1.Vector.Angle;

                    if (!dirAngle.IsValid)
                        continue;

                    double len1 = lin1.Length, len2 = slideEdgeLenth;
                    if (len2.AreGeoGreater(len1))
                        continue; //line to too small

                    Line2dObj lin2 = tileLines[(step + 1) % tileLines.Count];
                    if (orgSlideLen.AreGeoGreater(lin2.Length))
                        continue;

                    Matrix2d opMatrix = new Matrix2d();
                    opMatrix.RotateAt(tileCentroid, dirAngle - tileAngle, Matrix2dOrder.Matrix2dOrderAppend);
                    Poly2dInfo tcdOrg = tcld.CutData.OriginalRegion;
                    tcdOrg.Transfrom(opMatrix);

                    // The projection is measured from the start of the tile edge. A range within
                    // [0, len1] means the rotated piece already fits along the edge, so it is also
                    // kept with no offset.
                    Interval projectForward = tcdOrg.Project(lin1.From, dirAngle);
                    if (projectForward.Min.AreGeoGreaterOrEqual(0) && projectForward.Max.AreGeoLessOrEqual(len1))
                        trans.Add(new FactoryEdgeTransform(opMatrix, dirAngle, default(Interval)));

                    // These offsets slide the piece to either end of the edge. Example: len1 600
                    // and a projection of [100, 400] give [-100, 200], so the piece is tried 100
                    // back to touch the start and 200 forward to touch the end.
                    Interval offsetRangeOnVctVertical =
                        new Interval(-projectForward.Min, len1 - projectForward.Max);

                    trans.Add(new FactoryEdgeTransform(opMatrix, dirAngle, offsetRangeOnVctVertical));
                }

            if (trans.Count == 0)
                AddSymmetryFactoryTrans(trans);

        }

        /// <summary>
        /// Needs rotation and a non-square rectangular tile. Rotates the piece about the tile
        /// centroid so the direction to its factory corner points at each tile vertex, and keeps
        /// rotations that leave nothing outside the tile. Square or non-rectangular tiles get
        /// symmetry rotations.
        /// </summary>
        void AddCornerFactoryTrans(List<FactoryEdgeTransform> trans, TileCutLayoutData tcld, Point2d ptCorner)
        {
            if (!Ret.Setting.AllowRotation)
                return;
            if (Tile.PolyType == Production.TilePolyType.Rectangle && !Tile.Length.AreGeoEqual(Tile.Width))
            {
                Poly2dInfo innerTilePoly = tcld.TilePoly;
                Point2d tileCentroid = innerTilePoly.Centroid;

                Angle vctAngle = (ptCorner - tileCentroid).Angle;

                if (!vctAngle.IsValid)
                {
                    AddSymmetryFactoryTrans(trans);
                    return;
                }

                foreach (Line2dObj edge in innerTilePoly.PolyLines)
                {
                    Angle angle = (edge.From - tileCentroid).Angle;
                    if (!angle.IsValid)
                        continue;

                    Matrix2d opMatrix = new Matrix2d();

                    opMatrix.RotateAt(tileCentroid, angle - vctAngle, Matrix2dOrder.Matrix2dOrderAppend);

                    Poly2dInfo tcdOrg = tcld.CutData.OriginalRegion;
                    tcdOrg.Transfrom(opMatrix);

                    // A non-null difference means part of the rotated piece falls outside the
                    // tile.
                    if ((tcdOrg - innerTilePoly) != null)
                        continue;

                    trans.Add(new FactoryEdgeTransform(opMatrix, Angle.Right, default(Interval)));
                }

                if (trans.Count == 0)
                    AddSymmetryFactoryTrans(trans);
            }
            else
            {
                AddSymmetryFactoryTrans(trans);
            }
        }

        /// <summary>
        /// Adds one rotation about the tile's symmetry centre for each symmetric rotation of the
        /// tile, and only when rotation is allowed.
        /// </summary>
        void AddSymmetryFactoryTrans(List<FactoryEdgeTransform> trans)
        {
            if (!Ret.Setting.AllowRotation)
                return;
            int srcCnt = Tile.SymRotationCount;
            if (srcCnt > 0)
            {
                Point2d center = Tile.SymRotationCenter;
                for (int i = 0; i < srcCnt; i++)
                {
                    Angle angle = Tile.GetSymRotationAngle(i);
                    Matrix2d opMatrix = new Matrix2d();
                    opMatrix.RotateAt(center, angle, Matrix2dOrder.Matrix2dOrderAppend);
                    trans.Add(new FactoryEdgeTransform(opMatrix, Angle.Right, default(Interval)));
                }
            }
        }

        /// <summary>
        /// Layout-time wrapper around a TileCutData. It tracks how much of its tile is in use,
        /// caches the free region, 3D position and factory-edge transforms, and supplies the
        /// descending area comparer.
        /// </summary>
        class TileCutLayoutData
        {
            Poly2dInfo _tilePoly;
            TileCutData _cutData;
            double _usedArea;
            Poly2dInfo _takenRgn;
            Poly2dInfo _availableRgn;
            GeometryLib.G3d.Point3d? _pt3d;

            public TileCutLayoutData() { }

            public TileCutLayoutData(IAssignment ag, Poly2dInfo tilePoly, Production.TilePosition pos, Poly2dInfo rgnTile)
            {
                _tilePoly = tilePoly;

                TileSymRotationInd locSym;
                // A replacer with a non-zero symmetric rotation at this position causes the region
                // to be rotated by the negative of that angle about the tile centroid, working on
                // a clone.
                if (ag.GetTileReplacer(pos, out locSym) && locSym.SymRotationInd != 0)
                {
                    rgnTile = rgnTile.Clone(false);
                    Angle angle = locSym.SymRotationAngle;
                    Point2d center = tilePoly.Centroid;
                    rgnTile.RotateAt(center, -angle);
                }

                _cutData = new TileCutData(ag, pos, rgnTile);
                // UsedArea starts at the piece's own area and grows as takers are added.
                _usedArea = _cutData.OriginalRegion.SignedArea;
            }

            public TileCutData CutData
            {
                get { return _cutData; }
            }

            public double UsedArea
            {
                get { return _usedArea; }
                set { _usedArea = value; }
            }


            public Poly2dInfo TilePoly
            {
                get { return _tilePoly; }
            }

            public Poly2dInfo AvailableRgn
            {
                get
                {
                    // Recomputed when InnerTakenRegion returns a different object from the one
                    // last used: the tile minus the aligned piece minus what was taken.
                    if (_availableRgn == null || _takenRgn != _cutData.InnerTakenRegion)
                    {
                        _takenRgn = _cutData.InnerTakenRegion;
                        _availableRgn = _tilePoly - _cutData.InnerAlignedRegion - _takenRgn;
                    }
                    return _availableRgn;
                }
            }

            static TileCutLayoutDataCmper _cmper = new TileCutLayoutDataCmper();
            /// <summary>
            /// Sorts larger UsedArea first and treats geo-equal areas as equal, giving descending
            /// order.
            /// </summary>
            class TileCutLayoutDataCmper : IComparer<TileCutLayoutData>
            {
                public int Compare(TileCutLayoutData lhs, TileCutLayoutData rhs)
                {
                    if (GeoMath.AreGeoEqual(lhs.UsedArea, rhs.UsedArea))
                        return 0;
                    return lhs.UsedArea > rhs.UsedArea ? -1 : 1;
                }
            }
            
            public GeometryLib.G3d.Point3d Point3d
            {
                get
                {
                    // Computed once from the inner region's centroid, mapped through
                    // Tile2DiagramMatrix when present and lifted to 3D through the assignment's
                    // shape; the share-radius test uses it.
                    if (_pt3d == null)
                    {
                        Point2d innerOrg = _cutData.InnerOriginalRegion.Centroid;
                        Matrix2d mt = _cutData.Tile2DiagramMatrix;
                        if (mt != null)
                            mt.Transform(ref innerOrg);
                        _pt3d = Shape3d.GetPoint3d(_cutData.Assignment.AssignShape, innerOrg);
                    }
                    return _pt3d.Value;
                }
            }

            public ILayer Layer
            {
                get
                {
                    return Model.Shape.GetParentShape<ILayer>(_cutData.Assignment.AssignShape);
                }
            }

            public bool NeedFactoryEdgeAlignment
            {
                get
                {
                    // True only for a piece that is not aligned, not cut from another and has no
                    // takers.
                    if (!(!CutData.IsAligned && CutData.CutFrom == null) || CutData.Takers.Count > 0)
                        return false;
                    return true;
                }
            }

            IList<FactoryEdgeTransform> _factEdgeTrans = null;
            public IList<FactoryEdgeTransform> FactoryEdgeTransforms
            {
                get { return _factEdgeTrans; }
                set { _factEdgeTrans = value; }
            }

            static public IComparer<TileCutLayoutData> AreaComparer
            {
                get { return _cmper; }
            }
        }

        /// <summary>
        /// PlaceCutNormal places by bottom-left when PlaceAxis is null and along the axis when it
        /// is set.
        /// </summary>
        class TileCutTransform
        {
            Matrix2d _matrix;
            /// <summary>
            /// 更换长宽位置时计算靠墙的方向，不靠墙时设为null
            /// </summary>
            Angle? _placeAxis;

            public TileCutTransform(Matrix2d trans, Angle? axis)
            {
                _matrix = trans;
                _placeAxis = axis;
            }

            public Matrix2d Matrix
            {
                get { return _matrix; }
            }

            public Angle? PlaceAxis
            {
                get { return _placeAxis; }
            }
        }

        /// <summary>
        /// Adds the axis offsets to try with the matrix: one when the interval's ends are
        /// geo-equal, otherwise one for each end.
        /// </summary>
        class FactoryEdgeTransform : TileCutTransform
        {
            Vector2d[] _offsetsOnAxis;
            public FactoryEdgeTransform(Matrix2d trans, Angle axis, Interval offset)
                : base(trans, axis)
            {
                if (offset.Min.AreGeoEqual(offset.Max))
                    _offsetsOnAxis = new Vector2d[] { (Vector2d)axis * offset.Min };
                else
                    _offsetsOnAxis = new Vector2d[] { 
                        (Vector2d)axis * offset.Min, 
                        (Vector2d)axis * offset.Max };
            }

            public Vector2d[] OffsetsOnAxis { get { return _offsetsOnAxis; } }
        }


        /// <summary>
        /// Shared signature of PlaceCutNormal and PlaceCutFactoryEdge, so LayoutCutDatas can run
        /// either strategy.
        /// </summary>
        delegate bool PlaceCutDelegate(TileCutLayoutData giver, TileCutLayoutData taker,
            out Matrix2d mtGiver, out Matrix2d mtTaker);


    }
}
