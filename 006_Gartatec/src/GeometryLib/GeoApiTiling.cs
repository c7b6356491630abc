/*
 * Finds the lattice translations by which copies of a polygon can tile the plane, given as pairs
 * of base vectors. GetTesselation may first split the sides of a horizontal rectangle, then
 * GetTesselationInner runs the corner search. Each polygon vertex becomes a Corner, and corners
 * are grouped by incoming direction. GetRounds glues corners whose edges line up until their
 * angles close a full turn. The offsets between glued corner points become single vectors or
 * vector pairs. Candidates are kept only when translated copies touch without overlapping, as
 * checked with GeoApiPoly.GetBoolean. The validVts/valids cache is shared through one whole
 * search.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
    /// <summary>
    /// <para>平面铺陈相关API</para>
    /// </summary>
    public static class GeoApiTiling
    {
        #region private class Corner
        /// <summary>
        /// One vertex of the polygon, or a chain of vertices glued around a shared point during
        /// GetRounds. Sections lists the base corners of the chain, and Original is the corner
        /// where the chain started.
        /// </summary>
        private class Corner
        {
            /// <summary>
            /// Builds a base corner from the tangent directions entering and leaving the vertex;
            /// index is the corner's position in the zero-length-filtered line list and later forms
            /// the Token.
            /// </summary>
            public Corner(Angle angIn, Angle angOut, Point2d pt, int index, bool roundBase)
            {
                this._radIn = angIn.Radian;
                this._radOut = angOut.Radian;
                this._pt = pt;
                // The opening angle is measured with AngleToRight from the reversed incoming
                // direction to the outgoing direction, so it depends on both the traversal
                // direction and the turn.
                this._radBetween = angIn.Reverse.AngleToRight(angOut).Radian;
                this._index = index;
                this._roundBase = roundBase;
            }

            /// <summary>
            /// Used for combined corners made in GetRounds; index stays -1 and the round-base flag
            /// stays false, so only base corners carry an index into the Token.
            /// </summary>
            public Corner(double radIn, double radOut, Point2d pt)
            {
                this._radIn = radIn;
                this._radOut = radOut;
                this._pt = pt;
                this._radBetween = (new Angle(radIn)).Reverse.AngleToRight(new Angle(radOut)).Radian;
            }

            private double _radIn;
            public double RadIn
            {
                get
                {
                    return this._radIn;
                }
            }

            private double _radOut;
            public double RadOut
            {
                get
                {
                    return this._radOut;
                }
            }

            private double _radBetween;
            public double RadBetween
            {
                get
                {
                    return this._radBetween;
                }
            }

            /// <summary>
            /// Set only in GetPolygonCorners from the lines' Data; only corners with this flag
            /// start a search in GetRounds.
            /// </summary>
            private bool _roundBase;
            public bool IsRoundBase
            {
                get
                {
                    return this._roundBase;
                }
            }

            /// <summary>
            /// True when the accumulated opening is within TILING_RADIAN_TOLERANCE of 0 or a full
            /// turn, meaning the glued corners close around their point with no gap.
            /// </summary>
            public bool IsRoundOrZero
            {
                get
                {
                    return (GeoMath.AreGeoEqual(this._radBetween, 0, TILING_RADIAN_TOLERANCE) ||
                        GeoMath.AreGeoEqual(this._radBetween, Geo2dConst.RAD_360, TILING_RADIAN_TOLERANCE));
                }
            }

            private Point2d _pt;
            public Point2d CornerPoint
            {
                get
                {
                    return this._pt;
                }
            }

            /// <summary>
            /// One shared read-only empty list, so Sections never returns null for a corner that
            /// has no sections.
            /// </summary>
            private static IList<Corner> _emptyConers = new List<Corner>().AsReadOnly();
            /// <summary>
            /// Used as a set: only the keys matter and every value is null; the dictionary stays
            /// null until the first AddSection call.
            /// </summary>
            private Dictionary<Corner, Object> _sections = null;
            public IEnumerable<Corner> Sections
            {
                get
                {
                    if (this._sections == null)
                    {
                        return _emptyConers;
                    }
                    return this._sections.Keys;
                }
            }
        
            /// <summary>
            /// Flattens chains: a corner that already has sections contributes its base corners
            /// instead of itself. The result is that Sections always holds base corners only.
            /// Dictionary.Add throws on a key that is already present, so GetRounds checks
            /// HasSection before combining.
            /// </summary>
            public void AddSection(Corner corner)
            {
                if (this._sections == null)
                {
                    this._sections = new Dictionary<Corner, object>();
                }
                if (corner._sections == null)
                {
                    this._sections.Add(corner, null);
                    return;
                }  
                foreach (Corner c in corner._sections.Keys)
                {
                    this._sections.Add(c, null);
                }
            }

            /// <summary>
            /// Reports false for a corner with no sections, including a base corner that only
            /// stands for itself.
            /// </summary>
            public bool HasSection(Corner corner)
            {
                if (this._sections == null)
                {
                    return false;
                }
                return this._sections.ContainsKey(corner);
            }

            /// <summary>
            /// Null means this corner is its own origin; GetRounds copies Original forward so every
            /// corner in a chain points back to the first base corner.
            /// </summary>
            private Corner _original = null;
            public Corner Original
            {
                get
                {
                    return this._original == null ? this : this._original;
                }
                set
                {
                    this._original = value;
                }
            }

            private int _index = -1;
            private string _token = null;
            public string Token
            {
                get
                {
                    return this._token;
                }
            }

            /// <summary>
            /// Builds the sorted base-corner indices joined by ';', so corners built from the same
            /// set of base corners in any order share a token. For example, sections with indices
            /// 3, 0 and 5 give "0;3;5;". A corner with no sections gets its own index, such as
            /// "2;".
            /// </summary>
            public void UpdateToken()
            {
                if (this._sections == null || this._sections.Count == 0)
                {
                    this._token = this._index.ToString() + ";";
                    return;
                }

                List<int> lst = new List<int>();
                foreach (var corner in this._sections.Keys)
                {
                    lst.Add(corner._index);
                }
                // The sort is numeric, but CnTokenCmper compares the finished strings, so the
                // rounds list ends up in string order; this is consistent because the same
                // comparer is used for every search and insert.
                lst.Sort();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < lst.Count; i++)
                {
                    sb.Append(lst[i].ToString());
                    sb.Append(';');
                }
                this._token = sb.ToString();
            }

            #region private class CnTokenCmper
            private class CnTokenCmper : IComparer<Corner>
            {
                public int Compare(Corner lhs, Corner rhs)
                {
                    // Culture-aware string ordering; equal tokens compare as 0, which is how
                    // GetRounds detects a duplicate round.
                    return String.Compare(lhs._token, rhs._token);
                }
            }
            #endregion

            private static CnTokenCmper _tokenCmper = new CnTokenCmper();
            /// <summary>
            /// 按照Token字符串比较
            /// </summary>
            public static IComparer<Corner> TokenCmper
            {
                get
                {
                    return _tokenCmper;
                }
            }
        }
        #endregion

        #region private class CornerGroup
        /// <summary>
        /// A bucket of corners whose incoming directions are equal within the default GeoMath
        /// tolerance, kept in a list sorted by RadIn.
        /// </summary>
        private class CornerGroup
        {
            public CornerGroup(double radIn)
            {
                this._radIn = radIn;
            }

            private double _radIn;
            public double RadIn
            {
                get
                {
                    return this._radIn;
                }
                // Writable so GroupCorners can reuse one probe object for every binary search
                // instead of allocating a group per corner.
                set
                {
                    this._radIn = value;
                }
            }

            private List<Corner> _corners = new List<Corner>();
            public List<Corner> Corners
            {
                get
                {
                    return this._corners;
                }
            }

            #region private class CGRadInCmper
            private class CGRadInCmper : IComparer<CornerGroup>
            {
                public int Compare(CornerGroup lhs, CornerGroup rhs)
                {
                    // Values within the default GeoMath tolerance count as equal, so nearly
                    // parallel incoming edges share a group; otherwise the smaller angle sorts
                    // first.
                    if (!GeoMath.AreGeoEqual(lhs.RadIn, rhs.RadIn))
                    {
                        return lhs.RadIn > rhs.RadIn ? 1 : -1;
                    }
                    return 0;
                }
            }
            #endregion

            private static CGRadInCmper _radInCmper = new CGRadInCmper();
            /// <summary>
            /// 按照入角比较, 入角小的在前
            /// </summary>
            public static IComparer<CornerGroup> RadInCmper
            {
                get
                {
                    return _radInCmper;
                }
            }
        }
        #endregion

        /// <summary>
        /// Angle tolerance in radians used when deciding that glued corners close a full turn or
        /// that one corner still fits in the remaining gap.
        /// </summary>
        private const double TILING_RADIAN_TOLERANCE = 0.001;

        /// <summary>
        /// <para>尝试获取平面铺陈基向量</para>
        /// <para>输出为 KeyValuePair<Vector2d, Vector2d>:Key = vtI, Value = vtJ</para>
        /// <para>rectVariants为真且是矩形时, 将边打散进行搜索</para>
        /// </summary>
        /// <param name="poly">多边形</param>
        /// <param name="tilingVts">输出的基向量对</param>
        /// <param name="rectVariants">是否对矩形进行镶嵌图形变换</param>
        /// <returns>成功并输出结果, 返回真, 失败假</returns>
        public static bool GetTesselation(Polygon2dObj poly, List<KeyValuePair<Vector2d, Vector2d>> tilingVts, bool rectVariants)
        {
            if (poly == null || poly.PolyType == PolyType.Holed)
            {// 不支持空洞
                throw new ArgumentException();
            }
            // Splitting the long sides gives the corner search extra vertices, so shifted,
            // brick-like arrangements of the rectangle can be found as well as the plain grid.
            if (rectVariants && poly.IsRectangleHori)
            {
                Polygon2d rect = new Polygon2d(poly.BoundingRect);
                var line0 = rect.Lines[0];
                var line1 = rect.Lines[1];

                var newLines = GetRectNewLines(line1, line0);
                rect.Lines.RemoveAt(1);
                // Inserting the pieces from last to first at the same index leaves them in their
                // original order in the line list.
                for (int i = newLines.Count - 1; i >= 0; i--)
                {
                    rect.Lines.Insert(1, newLines[i]);
                }

                newLines = GetRectNewLines(line0, line1);
                rect.Lines.RemoveAt(0);
                for (int i = newLines.Count - 1; i >= 0; i--)
                {
                    rect.Lines.Insert(0, newLines[i]);
                }

                poly = rect;
            }
            return GetTesselationInner(poly, tilingVts);
        }

        /// <summary>
        /// Chooses cut distances along line: always its midpoint, plus min(otherLen, len -
        /// otherLen) when line is the longer side and that distance is at least a tenth of its
        /// length. For example, len 10 and otherLen 4 give min(4, 6) = 4, so the cuts fall at 4 and
        /// 5. The line is split at those points.
        /// </summary>
        private static List<Line2dObj> GetRectNewLines(Line2dObj line, Line2dObj other)
        {
            double len = line.Length;
            double otherLen = other.Length;

            List<double> fDists = new List<double>();
            fDists.Add(len / 2);
            if (GeoMath.AreGeoGreater(len, otherLen))
            {
                double shortTohalf = Math.Min(otherLen, len - otherLen);
                if (GeoMath.AreGeoGreaterOrEqual(shortTohalf, len / 10))
                {
                    fDists.Add(shortTohalf);
                }
            }
            // Removes the duplicate cut that would occur when both distances coincide, such as len
            // 10 and otherLen 5, which gives 5 twice.
            GeoMath.SortAndUnique(fDists);

            List<Point2d> ptCuts = new List<Point2d>();
            foreach (var dist in fDists)
            {
                ptCuts.Add(GeoApiLine.GetPointOnPosition(line, dist));
            }

            List<Line2dObj> lines = new List<Line2dObj>();
            GeoApiLine.GetLineSubLines(line.From, line.To, ptCuts, lines, false, false);

            return lines;
        }

        /// <summary>
        /// <para>判断合法性</para>
        /// <para>确认给定的平面铺陈基向量合法.</para>
        /// </summary>
        /// <param name="poly">多边形</param>
        /// <returns>基向量有效, 返回真, 否则假</returns>
        public static bool IsValidTiling(Polygon2dObj poly, Vector2d vtI, Vector2d vtJ)
        {
            return IsValidTilingInner(poly, vtI, vtJ);
        }

        /// <summary>
        /// <para>判断铺陈相同</para>
        /// </summary>
        /// <param name="lhsI"></param>
        /// <param name="lhsJ"></param>
        /// <param name="rhsI"></param>
        /// <param name="rhsJ"></param>
        /// <returns>若作为铺陈基向量相同, 返回真, 不同则假</returns>
        public static bool AreSameTiling(Vector2d lhsI, Vector2d lhsJ, Vector2d rhsI, Vector2d rhsJ)
        {
            double areaL = Math.Abs(lhsI.Cross(lhsJ));
            double areaR = Math.Abs(rhsI.Cross(rhsJ));
            if (!GeoMath.AreGeoEqual(areaL, areaR, Math.Min(areaL, areaR) / 1000))
            {
                return false;
            }

            // Equal cell area plus every vector of one base being an integer combination of the
            // other means both bases span the same lattice. The search covers only small
            // coefficients. For example, (1,0),(1,1) matches (1,0),(0,1) because (1,1) = 1*(1,0) +
            // 1*(0,1).
            return TryDecomposition(lhsI, lhsJ, rhsI, rhsJ) || TryDecomposition(rhsI, rhsJ, lhsI, lhsJ);
        }

        /// <summary>
        /// <para>寻找给定两个向量夹角中的最近的tiling</para>
        /// </summary>
        /// <param name="vt1"></param>
        /// <param name="vt2"></param>
        /// <param name="tilings"></param>
        /// <returns>返回 -1 表示未找到</returns>
        public static int GetNearestTiling(Vector2d vt1, Vector2d vt2, IList<KeyValuePair<Vector2d, Vector2d>> tilings)
        {
            if (tilings == null || tilings.Count == 0)
            {
                return -1;
            }
            double areaDiffMin = double.MaxValue;
            int indexMin = -1;
            // Every alternative base of the lattice spanned by vt1 and vt2 with small integer
            // coefficients, in both orders.
            var compositeAll = CompositeAll(vt1, vt2);
            for (int i = 0; i < tilings.Count; i++)
            {
                var tiling = tilings[i];
                foreach (var kvp in compositeAll)
                {
                    // A candidate is skipped when either vector points away from the matching
                    // tiling vector, so only bases lying in the same half-planes are compared.
                    if (GeoMath.AreGeoLess(kvp.Key.Dot(tiling.Key), 0) || GeoMath.AreGeoLess(kvp.Value.Dot(tiling.Value), 0))
                    {
                        continue;
                    }
                    // |a x b| = |a||b|sin of the angle between them, so the sum is zero when both
                    // vectors are parallel to the tiling's vectors and grows as they turn away.
                    // The smallest sum over all candidates and tilings picks the returned index.
                    double areaDiff = Math.Abs(kvp.Key.Cross(tiling.Key));
                    areaDiff += Math.Abs(kvp.Value.Cross(tiling.Value));
                    if (areaDiff < areaDiffMin)
                    {
                        areaDiffMin = areaDiff;
                        indexMin = i;
                    }
                }
            }
            return indexMin;
        }

        #region private logic
        /// <summary>
        /// <para>获取沿vtI/vtJ方向偏移的所有可能偏移量</para>
        /// <para>注意：返回的不包括原点向量{0, 0}</para>
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="vtI"></param>
        /// <param name="vtJ"></param>
        /// <returns></returns>
        private static List<Vector2d> GetAllPossibleOffsets(Polygon2dObj poly, Vector2d vtI, Vector2d vtJ)
        {
            List<Vector2d> lst = new List<Vector2d>();
            // Collinear vectors span no lattice, so no offsets are produced and IsOffsetsValid
            // will then reject the pair.
            if (GeoMath.AreGeoEqual(vtI.Cross(vtJ), 0))
            {
                return lst;
            }

            // The extent of the polygon along each base direction bounds how many lattice steps a
            // copy can still touch the original.
            var intervalI = poly.Project(vtI.Angle);
            var intervalJ = poly.Project(vtJ.Angle);

            // For example, an extent of 10 along a vector of length 4 gives scale 2.5, numI = 4,
            // and i running from -3 to 3. A zero-length vector gives a non-finite scale, and numI
            // = 1 keeps i at 0.
            double scaleI = intervalI.Length / vtI.Length;
            // 防止过球进入死循环
            int numI = GeoMath.IsFinite(scaleI) ? (int)Math.Ceiling(scaleI) + 1 : 1;
            double scaleJ = intervalJ.Length / vtJ.Length;
            int numJ = GeoMath.IsFinite(scaleJ) ? (int)Math.Ceiling(scaleJ) + 1 : 1;

            for (int i = -numI + 1; i < numI; i++)
            {
                for (int j = -numJ + 1; j < numJ; j++)
                {
                    if (i == 0 && j == 0)
                    {// 原点向量不能偏移, 这里有短路判断, 不能提到循环外部
                        continue;
                    }
                    Vector2d vtOffset = vtI * i + vtJ * j;
                    lst.Add(vtOffset);
                }
            }

            return lst;
        }

        /// <summary>
        /// <para>得到多边形poly的所有镶嵌图形之基向量, 失败, 返回假</para>
        /// </summary>
        /// <param name="poly">多边形</param>
        /// <param name="tilingVts">输出结果</param>
        /// <returns>成功并输出结果, 返回真, 失败假 </returns>
        private static bool GetTesselationInner(Polygon2dObj poly, List<KeyValuePair<Vector2d, Vector2d>> tilingVts)
        {
            // Corner construction reads each line's Data to choose round-base corners, so the
            // whole search runs inside this scope, which is disposed on every return path.
            using (ObjDataStore.StoreAndClearLinesData(poly, false))
            {
                tilingVts.Clear();
                List<Vector2d> singleVts = new List<Vector2d>();
                List<KeyValuePair<Vector2d, Vector2d>> rawTiling = new List<KeyValuePair<Vector2d, Vector2d>>();
                List<Vector2d> validVts = new List<Vector2d>();
                List<bool> valids = new List<bool>();
                // The validVts/valids cache created here is passed on to the single-vector search,
                // so each vector is tested against the polygon at most once.
                if (!GetRawTilings(poly, rawTiling, singleVts, false, validVts, valids))
                {
                    return false;
                }
                // Raw pairs come only from the corner analysis; each one is kept only if
                // translating copies by all its combinations fills space without overlap.
                for (int i = 0; i < rawTiling.Count; i++)
                {
                    var pairRaw = rawTiling[i];
                    if (IsValidTiling(poly, pairRaw.Key, pairRaw.Value))
                    {
                        tilingVts.Add(pairRaw);
                    }
                }

                List<KeyValuePair<Vector2d, Vector2d>> innerTiling = new List<KeyValuePair<Vector2d, Vector2d>>();
                // rawTiling is passed as allVts and gains the new pairs, so inner pairs equivalent
                // to a raw pair or to each other are not reported twice.
                GetTilingFromSingleVectors(poly, singleVts, rawTiling, innerTiling, validVts, valids);
                for (int i = 0; i < innerTiling.Count; i++)
                {
                    var pairInner = innerTiling[i];
                    if (IsValidTiling(poly, pairInner.Key, pairInner.Value))
                    {
                        tilingVts.Add(pairInner);
                    }
                }

                // Returns false when the corner analysis found candidates but none passed
                // validation.
                return tilingVts.Count != 0;
            }
        }

        /// <summary>
        /// <para>由角信息中的单向量入手寻找铺陈, 结果塞入innerVts</para>
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="singleVts">单向量</param>
        /// <param name="allVts">已有的基向量对, 新结果同时加入</param>
        /// <param name="innerVts">新找到的基向量对</param>
        /// <param name="validVts"></param>
        /// <param name="valids"></param>
        private static void GetTilingFromSingleVectors(Polygon2dObj poly, List<Vector2d> singleVts,
            List<KeyValuePair<Vector2d, Vector2d>> allVts,
            List<KeyValuePair<Vector2d, Vector2d>> innerVts,
            List<Vector2d> validVts,
            List<bool> valids)
        {
            Poly2dInfo polyInfo = poly.PolyInfo;
            foreach (var line in polyInfo.PolyLines)
            {
                // Tagging each line with its owning polygon makes GetPolygonCorners mark corners
                // of the merged shape as round-base only where lines from different sources meet
                // or neither carries Data.
                line.Data = poly;
            }

            for (int index = 0; index < singleVts.Count; index++)
            {
                Vector2d vt = singleVts[index];
                // The polygon glued to a copy shifted by one single vector gives a larger shape
                // whose own corners may reveal the second base vector.
                Polygon2dObj offsetPoly = GetOffsetClone(poly, vt);
                foreach (var line in offsetPoly.PolyInfo.PolyLines)
                {
                    line.Data = offsetPoly;
                }
                List<Polygon2dObj> union = new List<Polygon2dObj>();
                List<Polygon2dObj> intersect = new List<Polygon2dObj>();
                GeoApiPoly.GetBoolean(polyInfo, offsetPoly.PolyInfo, union, intersect, false, false, true, false, true);

                // Exactly one result in intersect and none in union is the only case where the two
                // copies form a single merged shape; anything else is skipped.
                if (union.Count != 0 || intersect.Count != 1)
                {
                    continue; // 平行构造的图形发生了联通, 去掉; 图形相切又生成了至少两个图形, 未找到对应方法, 实际不可能相交为0的, 去掉
                }
                Polygon2dObj newPoly = intersect[0];
                List<Vector2d> singleVtsInner = new List<Vector2d>();
                List<KeyValuePair<Vector2d, Vector2d>> lstVtPairInner = new List<KeyValuePair<Vector2d, Vector2d>>();
                List<Vector2d> validVtsInner = new List<Vector2d>();
                List<bool> validsInner = new List<bool>();
                // onlySingle limits the merged shape to two-corner rounds, keeping this second
                // search shallow.
                if (!GetRawTilings(newPoly, lstVtPairInner, singleVtsInner, true, validVtsInner, validsInner))
                {
                    continue;
                }
                for (int i = 0; i < singleVtsInner.Count; i++)
                {// 在给定的图形内寻找和vt方向不同的向量
                    Vector2d innerVt = singleVtsInner[i];
                    // Only an exact match with vt is skipped here; an innerVt equal to -vt would
                    // give a collinear pair, which IsValidTiling later rejects.
                    if (AreVectorEqual(innerVt, vt))
                    {// 方向相同
                        continue;
                    }
                    // The candidate is checked against the original polygon, not the merged shape,
                    // and shares the outer result cache.
                    if (!IsValidVector(polyInfo, innerVt, validVts, valids))
                    {
                        continue;
                    }

                    KeyValuePair<Vector2d, Vector2d> newPair = new KeyValuePair<Vector2d, Vector2d>(vt, innerVt);
                    // The new pair is dropped when it spans the same lattice as any pair already
                    // found.
                    if (!CanBeTransformFrom(newPair, allVts))
                    {
                        allVts.Add(newPair);
                        innerVts.Add(newPair);
                    }
                }
            }
        }

        /// <summary>
        /// <para>通过角分析得到平面铺陈基向量, 存入tilingVts, singleVts</para>
        /// </summary>
        /// <param name="poly">多边形</param>
        /// <param name="tilingVts">基向量对</param>
        /// <param name="singleVts">单向量</param>
        /// <param name="onlySingle">只寻找两个角构成的圆角</param>
        /// <param name="validVts">已判断过的向量</param>
        /// <param name="valids">已判断过的向量的结果</param>
        /// <returns>找到任意结果返回真</returns>
        private static bool GetRawTilings(Polygon2dObj poly, 
            List<KeyValuePair<Vector2d, Vector2d>> tilingVts,
            List<Vector2d> singleVts,
            bool onlySingle,
            List<Vector2d> validVts,
            List<bool> valids)
        {
            tilingVts.Clear();
            singleVts.Clear();
            // Each stage fills the next stage's input: corners, then groups sorted by incoming
            // angle, then closed rounds, then vectors between glued corner points.
            List<Corner> corners = GetPolygonCorners(poly);
            List<CornerGroup> cornerGroups = new List<CornerGroup>();
            GroupCorners(corners, cornerGroups);
            List<Corner> rounds = new List<Corner>();
            GetRounds(corners, cornerGroups, rounds, onlySingle);
            GetVectorsFromRounds(rounds, tilingVts, singleVts, poly.PolyInfo, validVts, valids);
            // A single vector alone counts as success, because GetTilingFromSingleVectors can
            // still complete it into a pair.
            return tilingVts.Count > 0 || singleVts.Count > 0;
        }

        /// <summary>
        /// <para>判断合法性</para>
        /// </summary>
        private static bool IsValidTilingInner(Polygon2dObj poly, Vector2d vtI, Vector2d vtJ)
        {
            // A zero cross product means no parallelogram cell, so no lattice exists.
            if (GeoMath.AreGeoEqual(vtI.Cross(vtJ), 0))
            {// 两向量共线, 无法构成铺陈
                return false;
            }

            Poly2dInfo polyInfo = poly.PolyInfo;
            double areaSrc = Math.Abs(polyInfo.SignedArea);
            // A tiling with one polygon per lattice cell needs the cell area to equal the polygon
            // area, within 0.1%. For example, a unit square with (1,0),(0,1) gives 1 and 1 and
            // passes.
            if (!GeoMath.AreGeoEqual(areaSrc, Math.Abs(vtI.Cross(vtJ)), areaSrc / 1000))
            {
                return false;
            }
            // The final test merges every nearby lattice copy into one shape and fails if any copy
            // cannot attach.
            return IsOffsetsValid(polyInfo, GetAllPossibleOffsets(poly, vtI, vtJ));
        }

        /// <summary>
        /// 获取多边形polygon的所有角信息（按照逆时针顺序）
        /// </summary>
        /// <param name="poly">多边形</param>
        /// <returns>角的集合</returns>
        private static List<Corner> GetPolygonCorners(Polygon2dObj poly)
        {
            List<Corner> corners = new List<Corner>(); 
            
            // Works on a copy so that removing zero-length lines leaves the polygon's own line
            // list untouched.
            List<Line2dObj> lines = new List<Line2dObj>(poly.Lines);
            // 1. clear the 0 lines
            GeoApiLineSet.Remove0Lines(lines, GeoMath.GEO_LEN_TOLERANCE);

            // 2. add the points
            for (int i = 0; i < lines.Count; i++)
            {
                Line2dObj line1 = lines[i];
                // The modulo wraps the last line to the first, so a polygon with n lines yields n
                // corners, each at the end point of line i.
                Line2dObj line2 = lines[(i + 1) % lines.Count];
                Angle angIn;
                // At an arc end the direction is the tangent, taken perpendicular to the radius
                // and turned the way the arc runs.
                if (line1.IsValidArc)
                {
                    // At an arc end the tangent is perpendicular to the radius, turned right for a
                    // clockwise arc and left otherwise, so arc and straight edges give comparable
                    // directions.
                    Angle radial = (line1.To - (line1 as Arc2dAbs).Center).Angle;
                    angIn = (line1 as Arc2dAbs).IsClockwise ? radial.RightAngle : radial.LeftAngle;
                }
                else
                {
                    angIn = (line1.To - line1.From).Angle;
                }
                Angle angOut;
                if (line2.IsValidArc)
                {
                    Angle radial = (line2.From - (line2 as Arc2dAbs).Center).Angle;
                    angOut = (line2 as Arc2dAbs).IsClockwise ? radial.RightAngle : radial.LeftAngle;
                }
                else
                {
                    angOut = (line2.To - line2.From).Angle;
                }

                // With no Data on either line, which is how the outer search runs, every corner is
                // a round base.
                bool roundBase = line1.Data == null && line2.Data == null;
                // When both lines are tagged, only corners where lines from different polygons
                // meet count as round bases; a corner with exactly one tagged line never does.
                if (!roundBase && line1.Data != null && line2.Data != null)
                {
                    roundBase = line1.Data != line2.Data;
                }
                // The corner sits at the shared point line1.To, between the end of line1 and the
                // start of line2.
                corners.Add(new Corner(angIn, angOut, line1.To, i, roundBase));
            }
            return corners;
        }

        /// <summary>
        /// 在给定的角集合中，根据入角将角分组
        /// </summary>
        /// <param name="corners">角的集合</param>
        /// <param name="inRadGroups">角经过分组的集合</param>
        private static void GroupCorners(List<Corner> corners, List<CornerGroup> inRadGroups)
        {
            inRadGroups.Clear();
            // One reusable probe group; only its RadIn matters for the comparer.
            CornerGroup fakeEle = new CornerGroup(0);
            for (int i = 0; i < corners.Count; i++)
            {
                Corner c = corners[i];
                fakeEle.RadIn = c.RadIn;
                // A negative result is the bitwise complement of the insertion point; inserting
                // there keeps the list sorted for the searches in GetRounds.
                int index = inRadGroups.BinarySearch(fakeEle, CornerGroup.RadInCmper);
                CornerGroup group = null;
                if (index < 0)
                {
                    group = new CornerGroup(c.RadIn);
                    index = ~index;
                    inRadGroups.Insert(index, group);
                }
                else
                {
                    group = inRadGroups[index];
                }
                group.Corners.Add(c);
            }

        }

        /// <summary>
        /// 在给定的角集合的情况下，寻找符合条件的圆角，并存入rounds集合
        /// </summary>
        /// <param name="corners">角的集合</param>
        /// <param name="inRadGroups">按入角分组的角集合</param>
        /// <param name="rounds">成功的图形</param>
        private static void GetRounds(List<Corner> corners, List<CornerGroup>  inRadGroups, List<Corner> rounds, bool onlySingle)
        {
            for (int i = 0; i < corners.Count; i++)
            {
                Corner corner = corners[i];
                // Only round-base corners start a chain, but any corner, round base or not, can be
                // glued onto a chain as tObj.
                if (!corner.IsRoundBase)
                {
                    continue;
                }
                GetRounds(corners[i], inRadGroups, rounds, onlySingle);
    
            }
        }

        /// <summary>
        /// Extends a chain by gluing on corners whose incoming edge runs exactly opposite to the
        /// chain's outgoing edge. Such corners can share that edge with it. A chain that closes a
        /// full turn becomes a round. One that does not is extended further unless onlySingle is
        /// set. Every level adds one base corner that HasSection has not seen, so the depth is
        /// bounded by the number of corners.
        /// </summary>
        private static void GetRounds(Corner corner, List<CornerGroup> convexGroups, List<Corner> rounds, bool onlySingle)
        {
            double radX = corner.RadOut;
            // The reversed outgoing direction is wrapped into [0, 360). For example, an outgoing
            // direction of 270° gives 450°, which becomes 90°.
            double radYPi = Geo2dConst.RAD_180 + radX;
            if (GeoMath.AreGeoGreaterOrEqual(radYPi, Geo2dConst.RAD_360))
            {
                radYPi -= Geo2dConst.RAD_360;
            }

            CornerGroup fakeEle = new CornerGroup(radYPi);
            int index = convexGroups.BinarySearch(fakeEle, CornerGroup.RadInCmper);
            // No corner has an incoming edge along the reversed direction, so nothing can be glued
            // at this point.
            if (index < 0)
            {
                return;
            }

            CornerGroup targetGroup = convexGroups[index];

            // The angle still free around the point; a corner opening wider than this, beyond
            // TILING_RADIAN_TOLERANCE, would overlap the chain.
            double angDiff = Geo2dConst.RAD_360 - corner.RadBetween;
            for (int i = 0; i < targetGroup.Corners.Count; i++)
            {
                Corner tObj = targetGroup.Corners[i];
                // The first check stops a base corner from being glued to itself; HasSection stops
                // any base corner from appearing twice in one chain, which AddSection would
                // reject.
                if (corner == tObj || corner.HasSection(tObj))
                {
                    continue;
                }

                if (GeoMath.AreGeoGreater(tObj.RadBetween, angDiff, TILING_RADIAN_TOLERANCE))
                {// 角度过大, 跳过
                    continue;
                }
                // The combined corner keeps the chain's point and incoming edge and takes tObj's
                // outgoing edge, so its opening is the two openings together.
                Corner newCorner = new Corner(corner.RadIn, tObj.RadOut, corner.CornerPoint);
                newCorner.Original = corner.Original;
                
                // Adding corner before tObj flattens the existing chain, so Sections holds the
                // base corners only.
                newCorner.AddSection(corner);
                newCorner.AddSection(tObj);
                if (newCorner.IsRoundOrZero)
                {
                    newCorner.UpdateToken();
                    // Rounds stay sorted by token, so a round made of the same base corners in
                    // another order is found here and only the first one is kept.
                    int indexToInsert = rounds.BinarySearch(newCorner, Corner.TokenCmper);
                    if (indexToInsert < 0)
                    {// 相同的不重复加入
                        indexToInsert = ~indexToInsert;
                        rounds.Insert(indexToInsert, newCorner);
                    }
                }
                else if (!onlySingle)
                {
                    // Recursion always passes false, since a round with onlySingle set is only
                    // ever tried with two corners.
                    GetRounds(newCorner, convexGroups, rounds, false);
                }
            }
        }

        /// <summary>
        /// 根据角的信息，寻找最终完美的图形平面镶嵌法则
        /// </summary>
        /// <param name="rounds">角的集合</param>
        /// <param name="lstVtPair">关键的图形信息</param>
        /// <param name="singleVts">单向量</param>
        private static void GetVectorsFromRounds(List<Corner> rounds, List<KeyValuePair<Vector2d, Vector2d>> lstVtPair, List<Vector2d> singleVts, Poly2dInfo polyInfo,
            List<Vector2d> validVts, List<bool> valids)
        {
            lstVtPair.Clear();
            singleVts.Clear();
            for (int i = 0; i < rounds.Count; i++)
            {
                List<Vector2d> lstVt = new List<Vector2d>();
                Corner corner = rounds[i];
                // Original never returns null; a round whose Original is itself has no base corner
                // to measure from, so it is logged and skipped.
                Corner original = corner.Original;
                if (corner.Original == null || corner == original)
                {
                    LogGeo.LogWarn("GeoApiTiling.GetVectorsFromRounds abnormal rounds.");
                    continue;
                }

                foreach (var sec in corner.Sections)
                {
                    if (original == sec)
                    {
                        continue;
                    }

                    // Each vector runs from the chain's starting corner to another glued corner,
                    // which is the shift that brings a copy of the polygon onto that corner.
                    Vector2d vt = sec.CornerPoint - original.CornerPoint;
                    // A vector that equals, negates, or is a ± sum or difference of vectors
                    // already kept for this round is redundant. A vector whose translated copy
                    // does not attach cleanly is rejected as well.
                    if (CanBeTransformFrom(vt, lstVt) || !IsValidVector(polyInfo, vt, validVts, valids))
                    {// 当拐角数大于2个时, 可以组成多个不重复的组合, 这些组合不可以再分解
                        continue;
                    }
                    lstVt.Add(vt);
                }
                // One surviving vector is kept as a single vector, deduplicated against negations.
                // Two form a base pair. Rounds that yield zero or more than two vectors contribute
                // nothing.
                if (lstVt.Count == 1)
                {
                    if (FindSameVectorFrom(lstVt[0], singleVts) == -1)
                    {
                        singleVts.Add(lstVt[0]);
                    }
                }
                else if (lstVt.Count == 2)
                {// 等于1, 单向量, 单独保留; 大于2是之前的问题: 可以组成多个不重复的组合, 这些组合不可以再分解
                    KeyValuePair<Vector2d, Vector2d> newPair = new KeyValuePair<Vector2d, Vector2d>(lstVt[0], lstVt[1]);
                    if (!CanBeTransformFrom(newPair, lstVtPair))
                    {
                        lstVtPair.Add(newPair);
                    }
                }
            }
        }

        #region private is valid

        /// <summary>
        /// 判断向量是否合法, 向量对应的图形必须能够接续拼连且不重叠 
        /// </summary>
        /// <param name="polyInfo"></param>
        /// <param name="vt"></param>
        /// <param name="validVts"></param>
        /// <param name="valids"></param>
        /// <returns></returns>
        private static bool IsValidVector(Poly2dInfo polyInfo, Vector2d vt, List<Vector2d> validVts, List<bool> valids)
        {
            // The cache lookup also matches -vt, so a vector and its negation share one result;
            // the result is computed and stored only on a miss.
            int index = FindSameVectorFrom(vt, validVts);
            bool valid = false;
            if (index != -1)
            {
                valid = valids[index];
            }
            else
            {
                valid = IsValidVector(polyInfo, vt);
                validVts.Add(vt);
                valids.Add(valid);
            }
            return valid;
        }

        /// <summary>
        /// 判断向量是否合法, 向量对应的图形必须能够接续拼连且不重叠 
        /// </summary>
        /// <param name="polyInfo"></param>
        /// <param name="vt"></param>
        /// <returns></returns>
        private static bool IsValidVector(Poly2dInfo polyInfo, Vector2d vt)
        {
            // Only info that can reach its source polygon can be tested; other kinds are rejected.
            Polygon2dObjInfo polyObjInfo = polyInfo as Polygon2dObjInfo;
            if (polyObjInfo == null)
            {
                return false;
            }
            // First the polygon and its copy shifted by vt must touch without overlap and merge
            // into exactly one hole-free shape.
            Polygon2dObj offsetPoly = GetOffsetClone(polyObjInfo.SrcPolygon2dObj, vt);
            List<Polygon2dObj> topUnion = new List<Polygon2dObj>();
            List<Polygon2dObj> topIntersect = new List<Polygon2dObj>();
            Poly2dInfo offsetInfo = offsetPoly.PolyInfo;
            // The first call must produce no results in topIntersect, meaning the two copies must
            // not overlap.
            GeoApiPoly.GetBoolean(polyInfo, offsetInfo, topUnion, topIntersect, true, true, false, false, true);
            if (topIntersect.Count != 0) // 保证相切, 而不是相交
            {
                return false;
            }
            
            topUnion.Clear();
            topIntersect.Clear();
            // The second call must produce exactly one merged shape and nothing in topUnion.
            GeoApiPoly.GetBoolean(polyInfo, offsetInfo, topUnion, topIntersect, false, false, false, false, true);
            if (topIntersect.Count != 1 || topUnion.Count != 0)
            {
                return false;
            }

            if (topIntersect[0].PolyType == PolyType.Holed)
            {// 不支持空洞, 不存在此种镶嵌方式
                return false;
            }

            // Later checks run against the merged pair instead of the original polygon.
            polyInfo = topIntersect[0].PolyInfo;
            // The copy currently sits at +vt, so moving it by -2vt puts it at -vt, on the other
            // side of the merged pair. This checks that a row of three copies also chains cleanly.
            offsetInfo.Offset(-vt * 2); // 所有线条step跨越2倍

            List<Polygon2dObj> unionRes = new List<Polygon2dObj>();
            List<Polygon2dObj> intersectRes = new List<Polygon2dObj>();
            GeoApiPoly.GetBoolean(polyInfo, offsetInfo, unionRes, intersectRes, true, true, false, false, true);
            if (intersectRes.Count != 0)
            {
                return false;
            }
            unionRes.Clear();
            intersectRes.Clear();
            GeoApiPoly.GetBoolean(polyInfo, offsetInfo, unionRes, intersectRes, false, false, false, false, true);
            if (intersectRes.Count != 1 || unionRes.Count != 0)
            {
                return false;
            }
            if (intersectRes[0].PolyType == PolyType.Holed)
            {// 不支持空洞, 不存在此种镶嵌方式
                return false;
            }

            return true;
        }

        /// <summary>
        /// <para>判断给定的偏移量集合, 是否能填补的相同的空间区域, 若集合为空, 返回假</para>
        /// </summary>
        /// <param name="polyInfo"></param>
        /// <param name="vts"></param>
        /// <returns></returns>
        private static bool IsOffsetsValid(Poly2dInfo polyInfo, List<Vector2d> vts)
        {
            if (vts.Count == 0)
            {
                return false;
            }
            // As in IsValidVector, only info that can reach its source polygon can be tested.
            Polygon2dObjInfo polyObjInfo = polyInfo as Polygon2dObjInfo;
            if (polyObjInfo == null)
            {
                return false;
            }

            // Grows one merged shape greedily: each pass attaches the first offset copy that
            // touches the current shape. That copy is merged in and removed, then the pass
            // restarts from the front. The order of offsets can therefore decide which copy
            // attaches next.
            Polygon2dObj polyObj = polyObjInfo.SrcPolygon2dObj;
            List<Vector2d> lstCopy = new List<Vector2d>(vts);
            Poly2dInfo refPolyInfo = polyInfo;
            while(lstCopy.Count > 0)
            {
                // If a whole pass attaches no copy, the remaining offsets can never join the
                // shape, so the test fails; the loop ends with true only after every offset has
                // been merged.
                int lastCount = lstCopy.Count;
                for (int i = 0; i < lstCopy.Count; i++)
                {
                    Vector2d vt = lstCopy[i];
                    Polygon2dObj offsetPoly = GetOffsetClone(polyObj, vt);
                    var offsetPolyInfo = offsetPoly.PolyInfo;
                    List<Polygon2dObj> union = new List<Polygon2dObj>();
                    List<Polygon2dObj> intersect = new List<Polygon2dObj>();
                    // A copy that overlaps the current shape cannot belong to the tiling at this
                    // stage and is left for a later pass.
                    GeoApiPoly.GetBoolean(refPolyInfo, offsetPolyInfo, union, intersect, true, true, false, false, true);
                    if (intersect.Count != 0)
                    {// 相交的部分过多
                        continue;
                    }
                    union.Clear();
                    intersect.Clear();
                    GeoApiPoly.GetBoolean(refPolyInfo, offsetPolyInfo, union, intersect, false, false, false, false, true);
                    // Besides requiring a single merged result, a result that is a Region2dObj
                    // counts as not attaching.
                    if (union.Count != 0 || intersect.Count != 1 || intersect[0] is Region2dObj)
                    {// 空洞 和 公共部分为图元的(即不是圆弧的包含, 而是arc和其它边相交, 情况认为是不内接的), 认为不内接
                        continue;
                    }
                    // The next copies are tested against the enlarged shape, so a copy touching
                    // only earlier copies can still attach.
                    refPolyInfo = intersect[0].PolyInfo;
                    lstCopy.RemoveAt(i);
                    break;
                }

                if (lastCount == lstCopy.Count)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Translates a clone of poly rather than poly itself, leaving poly in its original place.
        /// </summary>
        private static Polygon2dObj GetOffsetClone(Polygon2dObj poly, Vector2d vt)
        {
            Polygon2dObj offsetPoly = GeoApiPoly.ClonePolygonOrRegion(poly, false);
            offsetPoly.Offset(vt);
            return offsetPoly;
        }
       
        #endregion

        #region private common
        /// <summary>
        /// Searches from the end of the list and treats vt and -vt as the same, since a lattice is
        /// symmetric under negation. Returns -1 when there is no match.
        /// </summary>
        public static int FindSameVectorFrom(Vector2d vt, List<Vector2d> vts)
        {
            for (int i = vts.Count - 1; i >= 0; i--)
            {
                var tVt = vts[i];
                if (AreVectorEqual(tVt, vt) || AreVectorEqual(tVt, -vt))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// <para>判断向量是否可以通过之前的结果转换, 形成新结果</para>
        /// </summary>
        /// <param name="vt"></param>
        /// <param name="vts"></param>
        /// <returns></returns>
        public static bool CanBeTransformFrom(Vector2d vt, List<Vector2d> vts)
        {
            // True when vt equals ± an entry, or ±a ± b for two distinct entries. For example,
            // with [(1,0),(0,1)], the vector (1,-1) matches tVt - tVt1.
            for (int i = 0; i < vts.Count; i++)
            {
                var tVt = vts[i];
                if (AreVectorEqual(tVt, vt) || AreVectorEqual(tVt, -vt))
                {
                    return true;
                }
                for (int j = i + 1; j < vts.Count; j++)
                {
                    var tVt1 = vts[j];
                    if (AreVectorEqual(vt, tVt + tVt1))
                    {
                        return true;
                    }

                    if (AreVectorEqual(vt, tVt - tVt1))
                    {
                        return true;
                    }
                    if (AreVectorEqual(vt, -tVt + tVt1))
                    {
                        return true;
                    }
                    if (AreVectorEqual(vt, -tVt - tVt1))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A pair counts as known when it spans the same lattice as any stored pair, as decided by
        /// AreSameTiling.
        /// </summary>
        private static bool CanBeTransformFrom(KeyValuePair<Vector2d, Vector2d> kvp, List<KeyValuePair<Vector2d, Vector2d>> kvps)
        {
            for (int i = 0; i < kvps.Count; i++)
            {
                var orgKvp = kvps[i];
                if (AreSameTiling(kvp.Key, kvp.Value, orgKvp.Key, orgKvp.Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Component-wise comparison with the default GeoMath tolerance, so nearly equal vectors
        /// count as equal.
        /// </summary>
        private static bool AreVectorEqual(Vector2d lhs, Vector2d rhs)
        {
            return GeoMath.AreGeoEqual(lhs.I, rhs.I) && GeoMath.AreGeoEqual(lhs.J, rhs.J);
        }
        #endregion
        #region private 
        /// <summary>
        /// 分解向量
        /// </summary>
        /// <param name="lhsI"></param>
        /// <param name="lhsJ"></param>
        /// <param name="rhsI"></param>
        /// <param name="rhsJ"></param>
        /// <returns>true if it can be decomposed, false otherwise</returns>
        private static bool TryDecomposition(Vector2d lhsI, Vector2d lhsJ,
            Vector2d rhsI, Vector2d rhsJ)
        {
            // Both vectors of the first base must be reachable from the second base; together with
            // the equal-area check in AreSameTiling, this means both span the same lattice.
            if (!TryDecomposition(lhsI, rhsI, rhsJ))
            {
                return false;
            }

            if (!TryDecomposition(lhsJ, rhsI, rhsJ))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries coefficients from -2 to 2 on each vector, skipping (0,0) and the four combinations
        /// where both coefficients are ±2. That leaves 20 combinations, so larger multiples are
        /// never found.
        /// </summary>
        private static bool TryDecomposition(Vector2d vt, Vector2d vt1, Vector2d vt2)
        {
            for (int i = -2; i <= 2; i++)
            {
                for (int j = -2; j <= 2; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }
                    if (Math.Abs(i) > 1 && Math.Abs(j) > 1)
                    {// 越远越不可能
                        continue;
                    }
                    if (AreVectorEqual(vt, vt1 * i + vt2 * j))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Lists the same 20 small combinations that TryDecomposition searches, as candidate
        /// lattice vectors.
        /// </summary>
        private static List<Vector2d> CompositeSingle(Vector2d vt1, Vector2d vt2)
        {
            List<Vector2d> lst = new List<Vector2d>();
            for (int i = -2; i <= 2; i++)
            {
                for (int j = -2; j <= 2; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }
                    if (Math.Abs(i) > 1 && Math.Abs(j) > 1)
                    {// 越远越不可能
                        continue;
                    }
                    lst.Add(vt1 * i + vt2 * j);
                }
            }
            return lst;
        }

        private static List<KeyValuePair<Vector2d, Vector2d>> CompositeAll(Vector2d vt1, Vector2d vt2)
        {
            List<KeyValuePair<Vector2d, Vector2d>> lstAll = new List<KeyValuePair<Vector2d, Vector2d>>();
            var lstSin = CompositeSingle(vt1, vt2);
            // Candidate pairs must keep the original cell area within 0.1%, which filters the
            // combinations down to alternative bases of the same lattice.
            double areaOri = Math.Abs(vt1.Cross(vt2));
            for (int i = 0; i < lstSin.Count; i++)
            {
                for (int j = 0; j < lstSin.Count; j++)
                {
                    // Every ordered pair of distinct candidates is tried, so each base appears in
                    // both orders and GetNearestTiling can match either vector to either slot.
                    if (i == j)
                    {
                        continue;
                    }
                    Vector2d vtFirst = lstSin[i];
                    Vector2d vtSecond = lstSin[j];
                    // Parallel candidates span no cell and are skipped before the area test.
                    if (GeoMath.AreGeoEqual(vtFirst.Cross(vtSecond), 0))
                    {
                        continue;
                    }

                    double areaTmp = Math.Abs(vtFirst.Cross(vtSecond));
                    if (!GeoMath.AreGeoEqual(areaOri, areaTmp, Math.Min(areaOri, areaTmp)/ 1000))
                    {
                        continue;
                    }

                    lstAll.Add(new KeyValuePair<Vector2d, Vector2d>(vtFirst, vtSecond));
                }
            }

            return lstAll;
        }
        #endregion
    }
}
