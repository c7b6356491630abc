/*
 * Lays a tile pattern over a plan region and reports each tile position that touches the region,
 * with null for a tile fully inside or with the clipped piece in the unit's coordinates.
 * GetTilePieces runs the geometric walk once per assignment through a caching enumerator and
 * stores the list on the assignment. The assignment-based TraverseTiles replays that stored list
 * to any ITileEnumerator, honouring Skip and stopping as soon as EnumrateTile returns true. The
 * polygon-based TraverseTiles does the geometry row by row. GetTile2DiagramMatrixOnPos builds the
 * matrix that places one unit at one position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
    public static class TilePatternEstimate
    {
        #region walk through tiles

        // check geometry per tile, so the best estimating accuracy when tile enumerate inline-order
        // 取得 tilePos 為 col,row 位置
        public static IDictionary<TilePosition, Poly2dInfo> GetTilePieces(IPlanRegion pr)
        {
            // Passes the region's AreaAssignment to the assignment overload; a null region gives
            // null.
            return GetTilePieces(pr?.AreaAssignment);
        }

        public static IDictionary<TilePosition, Poly2dInfo> GetTilePieces(IAssignment ag)
        {
            // Returns null unless the shape is a plan region whose SurfaceProduct is an
            // ITilePattern. The walk runs only while the assignment has no piece info, so later
            // calls return the stored list without recomputing.
            IPlanRegion pr = ag?.AssignShape as IPlanRegion;
            ITilePattern tp = pr?.SurfaceProduct as ITilePattern;
            if (tp == null)
                return null;
            if (!ag.HasTilePieceInfo)
            {
                // The cache enumerator never skips and never stops, so every touching position is
                // stored.
                CacheTileEnumerator enumCache = new CacheTileEnumerator();
                // 從 region 可見到 GeoRegion
                // pr.GeoRegion 的 lines 已是 Transform 過後的座標
                using (ObjDataStore.StoreAndClearLinesData(pr.GeoRegion, pr))
                {
                    // 找出所有有交集的 tile 片
                    TraverseTiles(pr.GeoRegion, tp, pr.PatternPos, pr.LayoutDirection, enumCache);
                }
                ag.SetTilePieceInfo(enumCache.PieceInfo);
            }
            return ag.TilePieceInfo;
        }

        public static bool TraverseTiles(IAssignment ag, ITileEnumerator obj)
        {
            // Returns true only when the enumerator asked to stop, and false for unusable input or
            // a finished walk. The pieces come from the stored list, not from fresh geometry.
            if (ag == null || obj == null)
                return false;
            IPlanRegion pr = ag.AssignShape as IPlanRegion;
            ITilePattern tp = pr == null ? null : pr.SurfaceProduct as ITilePattern;
            if (pr == null || tp == null)
                return false;

            // 假設：pr 的 GeoRegion 已經因為 translation 換座標
            // 取得tilePos/tilePoly 的對應清單
            IDictionary<TilePosition, Poly2dInfo> tiles = GetTilePieces(ag);

            // 用 TilePos 處便，有可能 tile 的 Poly2dInfo 為 null, 若不為 null 是目前應被 cut 的區域
            foreach (var kp in tiles)
            {
                if (obj.Skip(kp.Key.UnitIndex))
                    continue;
                // The unit is looked up from the position's UnitIndex so the enumerator gets it
                // with the position.
                ITileUnit tileUnit = tp.GetTileUnit(kp.Key.UnitIndex);
                if (obj.EnumrateTile(kp.Key, tileUnit, kp.Value))
                    return true;
            }

            return false;
        }


        public static bool TraverseTiles(Polygon2dObj polyPr, ITilePattern tp,
            Point2d ptPatternPos, Angle layoutDir, ITileEnumerator obj)
        {
            // error return
            if (!(polyPr != null && tp != null && tp.IsValid && layoutDir.IsValid) || (obj == null))
                return false;


            //取得 pattern 的兩個方向, 並且以 bounding-box 的 left-bottom 為起始但為 0 的座標系, 把 region polygon 變換到此座標系
            Vector2d vec1 = tp.Vector1;
            Vector2d vec2 = tp.Vector2;
            // 找到能把 polyPr 換成 tile-pattern 可用的平面的座標
            Matrix2d mat = tp.GetMatrixToLogical(ptPatternPos, layoutDir);
            mat.Invert();
            Matrix2d m2 = tp.MatrixToPatternSpace;
            mat.Multiply(m2, Matrix2dOrder.Matrix2dOrderAppend);
            polyPr = GeoApiPoly.ClonePolygonOrRegion(polyPr, true).GetInscribedPolygon(true);
            polyPr.Transform(mat);
            Poly2dInfo infoPr = polyPr.PolyInfo;
            Rect2d boundRectPr = infoPr.BoundingRect;
            double width = vec1.Length;
            double height = vec2.Length;

            // 取得 res 的 所有 polyline 與自身 pr 的交集    
            List<Polygon2dObj> polyInsList = new List<Polygon2dObj>();
            List<Polygon2dObj> polyBndList = new List<Polygon2dObj>();

            // The inverse of MatrixToPatternSpace later maps clipped pieces back out of pattern
            // space.
            Matrix2d matToPatSpace = tp.MatrixToPatternSpace;
            matToPatSpace.Invert();
            for (int tui = 0; tui < tp.TileUnits.Count; tui++)
            {
                // skip check
                if (obj.Skip(tui))
                    continue;

                //package data per tile unit
                ITileUnit tu = tp.TileUnits[tui];
                Polygon2dObj poly = tu.TileUnitPolygon.GetInscribedPolygon(false);
                // tile matrix is combined by shear & rotate, so store it to count later
                Matrix2d matTile = new Matrix2d(tu.TileMatrix);
                // The inverted unit matrix is the last step in mapping pieces back, so reported
                // pieces are in the unit's own coordinates.
                Matrix2d matInvTile = new Matrix2d(matTile);
                matInvTile.Invert();

                poly.Transform(m2);
                Poly2dInfo infoTile = poly.PolyInfo;
                Point2d ptLB = infoTile.BoundingRect.BottomLeft;

                // 使用鋪磚之後，tile 不再是 aixs-align，所以不能只用 bounding-box, 要以 transform 前的 Polyline 記憶體參考為依據 
                int ind0 = (int)Math.Floor((infoPr.BoundingRect.Bottom - infoTile.BoundingRect.Top) / height) - 1;
                int ind1 = (int)Math.Ceiling((infoPr.BoundingRect.Top - infoTile.BoundingRect.Bottom) / height) + 1;
                int ind2 = (int)Math.Floor((infoPr.BoundingRect.Left - infoTile.BoundingRect.Right) / width) - 1;
                int ind3 = (int)Math.Ceiling((infoPr.BoundingRect.Right - infoTile.BoundingRect.Left) / width) + 1;

                for (int row = ind0; row <= ind1; row++)
                {
                    // move to origin             
                    Vector2d moveToOrg = ptLB - infoTile.BoundingRect.BottomLeft;
                    // ptLB is the unit's first bottom-left, so each row resets the box to it
                    // before shifting up by row * height.
                    moveToOrg += new Vector2d(0, row * height);
                    infoTile.Offset(moveToOrg);

                    // 先計算 tile 區域一定在 polyPr 外面的紀錄起來
                    Rect2d brTile = infoTile.BoundingRect;
                    // A band as tall as this tile row and wider than the region on both sides.
                    // Clipping the region with it gives the region edges in this row, and the row
                    // is skipped when it gives none.
                    Rect2d brTileOuter = new Rect2d(boundRectPr.Left - brTile.Width, brTile.Top,
                        boundRectPr.Right + brTile.Width, brTile.Bottom);
                    Polygon2d polyOuter = new Polygon2d(brTileOuter);

                    using (ObjDataStore.StoreAndClearLinesData(polyOuter, polyOuter))
                    {
                        polyInsList.Clear();
                        polyBndList.Clear();
                        GeoApiPoly.GetBoolean(infoPr, polyOuter.PolyInfo, polyInsList, polyBndList, true, true, true, false, true);
                        if (polyBndList.Count == 0)
                            continue;
                    }


                    //取得 broun line for all tile on same row
                    List<Interval> xIntsList = new List<Interval>();
                    // The band's own edges carry polyOuter as their Data and are dropped. The
                    // remaining region edges are projected on X, merged into xIntsList, and
                    // spanned by xIntOuter.
                    Poly2dInfo polyTmp = Poly2dInfo.GetPolyInfo<Polygon2dObj>(polyBndList);

                    // 利用 polyline 的 ID 來決定 projectX 是不是要除掉共線的線,  
                    // 因為 tile 是 rectangle, 只有除掉共線可以不匯出沒意義的 cut line section 
                    Interval xIntOuter = new Interval();
                    foreach (Line2dObj lnb in polyTmp.PolyLines)
                    {
                        if (lnb.Data == polyOuter)
                            continue;
                        Interval i = lnb.Project(Angle.Right);
                        if (xIntsList.Count == 0)
                            xIntOuter = i;
                        else
                            xIntOuter.ExpandToInclude(i);
                        Interval.Merge(xIntsList, i);
                    }

                    if (xIntsList.Count == 0)
                        continue;

                    // Tri-state for the column run. null means this tile must be clipped exactly.
                    // true or false is the last clipped tile's all-in or all-out answer, reused
                    // until a column's X span meets a region edge's X span.
                    bool? isMatchTile = null;

                    // we have our ints of interest. move the current tile back to the
                    // same axis as used to create intsPolyBnd above.
                    Vector2d vecReset = ptLB - infoTile.BoundingRect.BottomLeft;
                    infoTile.Offset(vecReset);

                    Interval x1Int = infoTile.BoundingRect.XInterval;
                    // The X span is stretched to reach at least one column width left of its right
                    // end and inflated by 0.1 before the edge-overlap tests.
                    x1Int.ExpandToInclude(x1Int.Max - width);
                    x1Int.Inflate(0.1);

                    for (int col = ind2; col <= ind3; col++)
                    {
                        Interval moveX1Int = x1Int;
                        moveX1Int.Offset(col * width);

                        if (isMatchTile.HasValue)
                        {
                            bool match = false;
                            // An overlap with any region edge's X span clears the reused answer,
                            // so this column is clipped exactly.
                            if (xIntOuter.IsIntersect(moveX1Int))
                            {
                                for (int i = 0; i < xIntsList.Count; i++)
                                    if (xIntsList[i].IsIntersect(moveX1Int))
                                    {
                                        match = true;
                                        break;
                                    }
                            }
                            if (match)
                                isMatchTile = null;
                        }

                        if (isMatchTile.HasValue)
                        {
                            // tile is all in or all out
                            if (isMatchTile.Value)
                            {
                                // A tile reused as all-in is reported with a null region; an
                                // all-out tile is not reported at all.
                                if (obj.EnumrateTile(new TilePosition(col, row, tui), tu, null))
                                    return true;
                            }
                        }
                        else
                        {
                            // release the boolApi data before move back             
                            Vector2d vecReset1 = ptLB - infoTile.BoundingRect.BottomLeft;
                            // Moves the tile box from its reset origin to this column and row in
                            // pattern space.
                            Vector2d vecMove = new Vector2d(col * width, row * height);
                            vecReset1 += vecMove;
                            infoTile.Offset(vecReset1);

                            polyInsList.Clear();
                            polyBndList.Clear();

                            bool inside;
                            GeoApiPoly.GetBoolean(out inside, infoPr, infoTile, polyInsList, polyBndList,
                                true, true, true, false, true);

                            if (polyBndList.Count == 0)
                            {
                                // No boundary pieces from the clip means the tile lies outside the
                                // region.
                                isMatchTile = false;
                            }
                            else
                            {
                                if (inside)
                                {
                                    // A tile that crosses the region edge is reported clipped, and
                                    // the next column is clipped again too.
                                    isMatchTile = null;

                                    // transform back to the coordinate system of the pr polygon
                                    Poly2dInfo infoTileTmp =
                                        Poly2dInfo.GetPolyInfo<Polygon2dObj>(polyBndList);

                                    // create a matrix to transform the polyInds back
                                    Matrix2d mat1 = new Matrix2d();
                                    // Undoes the grid shift, then leaves pattern space, then
                                    // applies the inverse unit matrix.
                                    mat1.Translate(-vecMove, Matrix2dOrder.Matrix2dOrderAppend);
                                    mat1.Multiply(matToPatSpace, Matrix2dOrder.Matrix2dOrderAppend);
                                    mat1.Multiply(matInvTile, Matrix2dOrder.Matrix2dOrderAppend);
                                    infoTileTmp.Transfrom(mat1);
                                    TilePosition pos = new TilePosition(col, row, tui);
                                    if (obj.EnumrateTile(pos, tu, infoTileTmp))
                                        return true;
                                }
                                else
                                {
                                    // 不知道為何此時 PolyInfo 的交集得到的 Count == 0, 可能的原因是有些線對不太齊，
                                    if (polyPr.Lines.Count > 0 && infoTile.Contains(polyPr.Lines[0].From) > 0)
                                    {
                                        // create fitting poly info

                                        isMatchTile = null;

                                        // transform back to the coordinate system of the pr polygon
                                        Polygon2dObj polyClone = GeoApiPoly.ClonePolygonOrRegion(polyPr, false);
                                        // When the tile contains the region's first point, the
                                        // whole region is taken as the piece and mapped back with
                                        // the same matrix chain.
                                        Poly2dInfo infoTileTmp = polyClone.PolyInfo;

                                        // create a matrix to transform the polyInds back
                                        Matrix2d mat1 = new Matrix2d();
                                        mat1.Translate(-vecMove, Matrix2dOrder.Matrix2dOrderAppend);
                                        mat1.Multiply(matToPatSpace, Matrix2dOrder.Matrix2dOrderAppend);
                                        mat1.Multiply(matInvTile, Matrix2dOrder.Matrix2dOrderAppend);
                                        infoTileTmp.Transfrom(mat1);
                                        if (obj.EnumrateTile(new TilePosition(col, row, tui), tu, infoTileTmp))
                                            return true;
                                    }
                                    else
                                    {
                                        // Otherwise the tile is taken as wholly inside. Following
                                        // columns reuse that answer until one meets a region
                                        // edge's X span.
                                        isMatchTile = true;
                                        if (obj.EnumrateTile(new TilePosition(col, row, tui), tu, null))
                                            return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when every candidate tile was offered and none asked to stop.
            return false;
        }
        #endregion

        #region tilePattern

        // translateToTile / transRotateToTile
        public static Matrix2d GetTile2DiagramMatrixOnPos(ITileUnit tu, TilePosition pos,
            Point2d patternPos, Angle layoutDir,
            Angle rotation)
        {
            //  rotation + tilepattern's diagonal shiftingc
            //  有記住前端 tile unit 的 shear/rotation matrix, 
            //  套相反的旋轉到 tile unit polyline, 旋轉回 0 (axis-align)
            Matrix2d mat = new Matrix2d();
            if (rotation != Angle.Right)
            {
                Matrix2d matForward = new Matrix2d(tu.TileMatrix);
                mat.Rotate(rotation, Matrix2dOrder.Matrix2dOrderAppend);
                mat.Multiply(matForward, Matrix2dOrder.Matrix2dOrderAppend);
                matForward.Invert();
                mat.Multiply(matForward, Matrix2dOrder.Matrix2dOrderPrepend);
            }

            // pattern to logic
            mat.Multiply(tu.Parent.GetMatrixToLogical(patternPos, layoutDir,
                pos.Position1, pos.Position2), Matrix2dOrder.Matrix2dOrderAppend);

            // tile to pattern
            mat.Multiply(new Matrix2d(tu.TileMatrix), Matrix2dOrder.Matrix2dOrderPrepend);
            return mat;
        }

        public static IList<KeyValuePair<TilePosition, TileSymRotationInd>> GetRandomTileAsRep(IAssignment ag)
        {
            // Runs the assignment-based walk, which reuses the stored piece list, and returns the
            // replacements the RandomTile2RepEnumerator collected.
            RandomTile2RepEnumerator enumCache = new RandomTile2RepEnumerator();
            TilePatternEstimate.TraverseTiles(ag, enumCache);
            return enumCache.Replacements;
        }
        #endregion

        #region enum class

        /// <summary>
        /// Records each position with its piece, null for whole tiles, in traversal order. Because
        /// it never skips or stops, GetTilePieces can store a complete list.
        /// </summary>
        class CacheTileEnumerator : ITileEnumerator
        {
            public bool Skip(int tileUnitIndex)
            {
                return false;
            }

            public bool EnumrateTile(TilePosition tilePos, ITileUnit tu, Poly2dInfo rgnTile)
            {
                _cache.Add(new KeyValuePair<TilePosition, Poly2dInfo>(tilePos, rgnTile));
                return false;
            }

            private List<KeyValuePair<TilePosition, Poly2dInfo>> _cache = new List<KeyValuePair<TilePosition, Poly2dInfo>>();
            public IList<KeyValuePair<TilePosition, Poly2dInfo>> PieceInfo { get { return _cache; } }
        }
        #endregion
    }
}
