/*
 * Computes a weighted straight skeleton of one or more polygons, including region holes, and
 * derives offset outlines from it. Initialisation turns each boundary into a circular list of
 * vertices (LAV) joined by edges, splits valid arcs into chords, and inserts short trim edges at
 * sharp reflex corners. It then queues edge and split events in _priorityPoints, sorted so the
 * nearest event sits at the end. Process pops events in distance order, rewrites LAVs through the
 * roof, edge, split and merge handlers, queues the new events they cause, and records how far it
 * got in _distanceProcessed. GetOffset and GetBrokenBorder read the LAVs and vertices at that
 * distance, so they return nothing until Process has set it.
 */
using System.Collections.Generic;
using System;
namespace Gartatec.GeometryLib.Skeleton
{
    public class Skeleton
    {
        //prv = prev。
        /// <param name="polyObj">楼面外轮廓或孔洞边线多边形.</param>
        /// <param name="acuteAngle">向数值越大中轴收缩会越平滑，但增加degree差也会使收缩过度，作用只是改善收缩效果，但是增加耗时.</param>
        public Skeleton(Polygon2dObj polyObj, bool innerOffset, System.Nullable<double> acuteAngle = 45)
        {
            // The single-polygon form keeps the bounding rectangle because AddSplitInfoToEdge uses
            // it to drop split points outside the source when offsetting inward.
            _srcPolygonObjs.Add(polyObj);
            _innerOffset = innerOffset;

            _distanceProcessed = null;
            _boundingRect = polyObj.BoundingRect;
            _acuteAngle = acuteAngle;
        }

        //多边形数组，不能含洞口，不能含line的自由conect>0
        public Skeleton(IList<Polygon2dObj> polyObjs,System.Nullable<double> acuteAngle = 45)
        {
            // Every polygon is copied into the source list in order. This form always offsets
            // outward, so its empty bounding rectangle is never consulted by AddSplitInfoToEdge.
            for (int i = 0; i < polyObjs.Count; i++)
                _srcPolygonObjs.Add(polyObjs[i]);

            _innerOffset = false;
            _distanceProcessed = null;
            _boundingRect = new Rect2d();
            _acuteAngle = acuteAngle;
        }

        /// <summary>
        /// Delegates to the multi-polygon constructor with info's source polygons, so it too
        /// offsets outward.
        /// </summary>
        public Skeleton(Poly2dInfo info, System.Nullable<double> acuteAngle = 45) :
            this(info.SourcePolygon2dObjs,acuteAngle)
        {

        }

        /// <summary>
        /// 如果不设置则所有line的收缩权重都是1
        /// </summary>
        public IGetOffsetWeight GetOffsetWeightObj
        {
            // Checked first when weights are read in IniPolygonEdgeVertexLav. When set, it wins
            // over GetOffsetWeightFunc and over any double stored in a line's Data.
            get{return _getWeightObj;}
            set{ _getWeightObj = value; }
        }
        /// <summary>
        /// 如果不设置则所有line的收缩权重都是1
        /// </summary>
        public GetOffsetWeightDelegate GetOffsetWeightFunc
        {
            // Used only when GetOffsetWeightObj is null. Like the object, it must be set before
            // the first Init or Process call, because weights are read only while the LAVs are
            // built.
            get{return _getWeightFunc;}
            set{ _getWeightFunc = value; }
        }

        /// 是否向原来范围的内部收缩.
        public bool IsInnerOffset { get { return _innerOffset; } }

        /// <summary>
        /// A non-empty LAV list means setup is done, so later calls, including the one inside every
        /// Process call, return at once. The steps must keep this order: split infos need the
        /// reflex vertices gathered while the LAVs are built, and priority points read those split
        /// infos.
        /// </summary>
        public void Init()
        {
            if (_lavs.Count != 0)
                return;
            InitEdgesVertexes();
            InitEdgeSplitInfos();
            InitPriorityPoints();
        }
        /// <summary>
        /// _iniVertexesCnt marks where the vertices built from the source boundaries end; every
        /// vertex added later by events comes after it in _vertexes.
        /// </summary>
        private void InitEdgesVertexes()
        {
            for (int i = 0; i < _srcPolygonObjs.Count; i++)
                IniPolyObjEdgeVertexLav(_srcPolygonObjs[i]);
            _iniVertexesCnt = _vertexes.Count;
        }
        private void IniPolyObjEdgeVertexLav( Polygon2dObj polyObj)
        {
            // The outer boundary is walked backwards when offsetting outward. Holes are reversed
            // in that case too, and are flagged as hole LAVs only when offsetting inward.
            IniPolygonEdgeVertexLav(polyObj, !IsInnerOffset, !IsInnerOffset);

            Region2dObj region = polyObj as Region2dObj;
            if (region != null)
            {
                for (int i = 0; i < region.HoleCount; i++)
                {
                    Polygon2dObj hole = region.GetHole(i);
                    IniPolygonEdgeVertexLav(hole, !IsInnerOffset, IsInnerOffset);
                }
            }
        }
        private void IniPolygonEdgeVertexLav( Polygon2dObj poly, bool reverse, bool hole)
        {
            // Two lines or fewer enclose nothing unless one of them is an arc, so no LAV is made.
            if (poly.Lines.Count <= 2 && !(poly.Lines.Count > 0 &&
                (poly.Lines[0].IsValidArc || poly.Lines[poly.Lines.Count - 1].IsValidArc)))
                return;
           
            // A null slot is reserved for this polygon's first vertex, and at the end the closing
            // vertex is moved into it. When no vertex was added, the last element is this null
            // itself, so the move and the removal simply drop the placeholder.
            int ver0I = _vertexes.Count; _vertexes.Add(null);
            LAV lav = new LAV(hole);
            Edge prv = null;
            Edge first = null;
            List<Line2dAbs> iniLines = new List<Line2dAbs>();
            for (int i = 0; i < poly.Lines.Count; ++i)
            {
                // With reverse set, lines are taken from last to first, and reverse is also passed
                // to each Edge.
                Line2dObj line = reverse ? poly.Lines[poly.Lines.Count - 1 - i] : poly.Lines[i];
                // Lines whose squared length is within the tolerance are skipped, so no
                // zero-length edge or vertex is made for them.
                if (line.From.DistanceSqr(line.To) <= GeoMath.GEO_LEN_TOLERANCE_SQR)
                    continue;
                // The weight comes from the interface object, then the delegate, then a double
                // stored in the line's Data, and is otherwise 1. It scales how far this edge has
                // moved at a given distance, as used in AddSplitInfoToEdge.
                double weight = 1;
                if (_getWeightObj != null)
                   weight = _getWeightObj.GetOffsetWeight(line);
                else if (_getWeightFunc != null)
                    weight = _getWeightFunc(line);
                else if (line.Data != null && line.Data is double)
                    weight = (double)line.Data;

                iniLines.Clear();
                // A valid arc is replaced by inscribed chords, 24 for a major arc and 12
                // otherwise. The chord list is reversed along with the walk so the chords stay in
                // travel order. An Arc2dAbs that is not a valid arc becomes its straight chord.
                if (line.IsValidArc)
                {
                    Arc2dAbs a = (Arc2dAbs)line;
                    a.GetInscribedLines(iniLines, false, a.IsMajorArc?24:12);
                    if (reverse)iniLines.Reverse();
                }
                else
                {
                    if (line is Arc2dAbs)
                        iniLines.Add(new Line2d(line.From, line.To));
                    else
                        iniLines.Add(line as Line2dAbs);
                }
                for (int j = 0; j < iniLines.Count; ++j)
                {
                    Line2dAbs cLine = iniLines[j];
                    // Each chord becomes an Edge that keeps the original line, so later code can
                    // find runs of edges from one arc or source line by comparing SourceLine. A
                    // vertex is added between every consecutive pair of edges.
                    Edge edge = new Edge(line, cLine, reverse, weight);
                    if (first == null)
                        first = edge;
                    if (prv != null)
                        AddIniVertex(prv, edge, lav);
                    prv = edge;
                }
            }
            // prv equal to first means only one edge was made, so no closing vertex is added.
            if (prv != null && prv != first)
            {
                /* add the vertex between last and first edge*/
                AddIniVertex(prv, first, lav);
            }
            _vertexes[ver0I] = _vertexes[_vertexes.Count - 1];
            _vertexes.RemoveAt(_vertexes.Count - 1);
            _lavs.Add(lav);
        }
        /// <summary>
        /// Adds the vertex between prv and edge, or, at a sharp reflex corner, two vertices joined
        /// by a short trim edge. The corner angle runs from the reversed normal of prv to the
        /// normal of edge, folded into 0..180 degrees. With the default 45, a difference of 300
        /// degrees folds to 60 and stays one vertex, while 320 folds to 40 and is trimmed. A null
        /// acute angle turns trimming off.
        /// </summary>
        private void AddIniVertex(Edge prv, Edge edge, LAV lav)
        {
            bool trim = false;
            Vertex ver = new Vertex(prv, edge);
            if (_acuteAngle.HasValue && ver.IsConvex == false)
            {
                Vector2d? prvN = prv.NormalVector;
                Vector2d? edgN = edge.NormalVector;
                if (prvN.HasValue && edgN.HasValue)
                {
                    Angle prvA = new Angle(-prvN.Value.I, -prvN.Value.J, true);
                    Angle edgA = new Angle(edgN.Value.I, edgN.Value.J, true);
                    Angle del = edgA - prvA;
                    double de = del.Degree;
                    if (de > 180)
                        de = 360 - de;
                    if (de <= _acuteAngle.Value)
                        trim = true;
                }
            }
            // Trimming is also skipped when the vertex's bisector has zero length.
            if (trim == false || GeoMath.AreGeoEqual(ver.BisectorVector.Length, 0))
            {
                AddIniVertexInner(ver, lav);
            }
            else
            {
                //prev line
                Vector2d pVec = prv.To - prv.From;
                //edge line
                Vector2d eVec = edge.To - edge.From;

                double pLen = pVec.Length;
                double eLen = eVec.Length;

                //投影长度截取不宜过大，保证四边形发展基本没有影响
                double trimLen = System.Math.Min(pLen, eLen) / 12;
                // The cut-back length is a twelfth of the shorter edge, capped at 1000 times the
                // length tolerance: edges of 6 and 24 give 0.5 unless the cap is smaller. pPoint
                // lies that far back from prv's end, and ePoint that far along edge from its
                // start.
                trimLen = System.Math.Min(trimLen, GeoMath.GEO_LEN_TOLERANCE * 1000);
                pVec.Reverse();
                Point2d pPoint = prv.To + (pVec / pLen) * trimLen;
                Point2d ePoint = edge.From + (eVec / eLen) * trimLen;
                Line2d trimLine = new Line2d(pPoint, ePoint);
                // The trim edge gets the mean weight of its neighbours. It is recorded in
                // _trimLines, whose Data GetBrokenBorder saves along with the Data of the source
                // lines.
                Edge trimEdge = new Edge(trimLine, trimLine, false, (prv.Weight + edge.Weight) / 2);
                _trimLines.Add(trimLine);
                // The two new vertices sit at the cut points instead of the original corner, and
                // both go through AddIniVertexInner, so either may still be recorded as reflex.
                Vertex ver1 = new Vertex(prv, trimEdge, pPoint);
                AddIniVertexInner(ver1, lav);

                Vertex ver2 = new Vertex(trimEdge, edge, ePoint);
                AddIniVertexInner(ver2, lav);
            }
        }
        /// <summary>
        /// Registers a vertex in the global list and at the end of its LAV, and sets its
        /// back-reference. A reflex (not convex) vertex is also collected for split testing.
        /// </summary>
        private void AddIniVertexInner(Vertex ver, LAV lav)
        {
            _vertexes.Add(ver);
            lav.AddLast(ver);
            ver.Lav = lav;

            if (ver.IsConvex == false)
                _nonConvexVertexes.Add(ver);
        }
        /// <summary>
        /// Only reflex vertices can cause split events, so only they are tested against the edges.
        /// </summary>
        private void InitEdgeSplitInfos()
        {
            /*Assess split events*/
            for (int i = 0; i < _nonConvexVertexes.Count; i++)
            {
                AddSplitInfoToLavs(_nonConvexVertexes[i]);
            }
        }
        /// <summary>
        /// Tests ver against the edge of every vertex in each LAV it may split or merge with,
        /// skipping LAVs that hold a single vertex. The first flag lets the walk start at First and
        /// stop on returning to it, since the LAV is circular.
        /// </summary>
        private void AddSplitInfoToLavs( Vertex ver)
        {
            LAV lav = ver.Lav;
            for (int i = 0; i < _lavs.Count; i++)
            {
                LAV other = _lavs[i];
                if (other.Count == 1)
                    continue;
                if (other.CanMergeOrSplitWith(lav) == false)
                    continue;
                bool first = true;
                for (Vertex oVer = other.First; first || oVer != other.First; oVer = oVer.Next)
                {
                    first = false;
                    Edge edge = oVer.Edge;
                    if (edge == null)
                        continue;
                    AddSplitInfoToEdge(edge, ver);
                }
            }
        }
        /// <summary>
        /// Event-time form of AddSplitInfoToLavs: each new split also becomes a priority point on
        /// the vertex that owns the hit edge, appended to ppts for the caller to merge into the
        /// queue. Edge.Data serves as a per-call cache so each edge is tested once. store.Save runs
        /// before the first write, the store object itself marks an edge that gave no split, a
        /// SplitInfo marks one that did, and the store is disposed when the using block ends.
        /// </summary>
        private void AddNewSplitInfoToLavs(Vertex ver, List<PriorityPoint> ppts)
        {
            using (ObjDataStore store = new ObjDataStore())
            {
                LAV lav = ver.Lav;
                for (int i = 0; i < _lavs.Count; i++)
                {
                    LAV other = _lavs[i];
                    // Empty LAVs and LAVs with no First are skipped. Unlike the initial pass, LAVs
                    // collapsed to one vertex are still walked.
                    if (other.Count == 0 || other.First == null)
                        continue;
                    if (other.CanMergeOrSplitWith(lav) == false)
                        continue;
                    bool first = true;
                    for (Vertex oVer = other.First; first || oVer != other.First; oVer = oVer.Next)
                    {
                        first = false;
                        Edge edge = oVer.Edge;
                        if (edge == null)
                            continue;
                        object edgeData = edge.Data;
                        if (edgeData == store)
                            continue;
                        SplitInfo info = edgeData as SplitInfo;
                        if (info == null)
                        {
                            store.Save(edge);
                            info = AddSplitInfoToEdge(edge, ver);
                            if (info == null)
                                edge.Data = store;
                            else
                                edge.Data = info;
                        }
                        if (info == null)
                            continue;
                        // A point is queued only if the split is valid for oVer and beats that
                        // vertex's current split, which may be absent, no longer valid, or farther
                        // away.
                        if (oVer.IsValidSplitInfo(info) == false)
                            continue;
                        if (oVer.CurrentSplitInfo == null || !oVer.CurrentSplitInfo.IsValid ||
                            GeoMath.AreGeoLess(info.Distance, oVer.CurrentSplitInfo.Distance))
                        {
                            PriorityPoint ppt = new PriorityPoint(oVer, info);
                            oVer.CurrentSplitInfo = info;
                            if (ppt.IsValid == false) LogGeo.LogWarn("Skeleton.AddNewSplitInfoToLavs abnormal ppt to add.");
                            ppts.Add(ppt);
                        }
                    }
                }
            }//end using
        }
        /// <summary>
        /// Returns where ver's bisector meets edge as the edge moves, or null. Edges next to ver
        /// (its own, its neighbours' and the one two back) are never tested. dep is the cross
        /// product of edge.From minus ver's point with the edge normal; a negative value means ver
        /// lies on the wrong side.
        /// </summary>
        private SplitInfo AddSplitInfoToEdge(Edge edge, Vertex ver)
        {
            if (ver.Edge == edge || ver.Prev.Edge == edge || ver.Next.Edge == edge ||
                ver.Prev.Prev.Edge == edge)
                return null;
            Vector2d? edgeN = edge.NormalVector;
            if (edgeN.HasValue == false)
                return null;
            Point2d p = ver.Point;
            Point2d ep = edge.From;
            double dep = (ep - p).Cross(edgeN.Value);
            if (GeoMath.AreGeoLess(dep, 0))
                return null;
            // The gap still open is dep minus how far the edge has already moved, which is its
            // weight times ver.Distance. With dep 10, weight 1, ver.Distance 2 and a
            // bisector-normal cross of 1, the gap is 8 and d is 4. The point is then ver.Point
            // plus 4 times the bisector, at event distance 6.
            double ew = edge.Weight;
            double distEp2Bs = dep - ew * ver.Distance;
            if (GeoMath.AreGeoLess(distEp2Bs, 0))
                return null;

            double vn = ver.BisectorVector.Cross(edgeN.Value);

            double d = distEp2Bs / (ew + vn);

            // A zero denominator gives a non-finite d, and a negative d lies behind the vertex;
            // both give no split.
            if (GeoMath.IsFinite(d) == false || GeoMath.AreGeoLess(d, 0))
                return null;

            Point2d point = p + ver.BisectorVector * d;
            // For inward offsets, a point outside the source's bounding rectangle is rejected.
            if (IsInnerOffset)
            {
                if (_boundingRect.Contains(point) < 0)
                    return null;
            }

            // The info is kept on the edge as well as returned.
            SplitInfo info = new SplitInfo(ver, point, d + ver.Distance);
            edge.AddSplitInfo(info);
            return info;
        }
      
        /// <summary>
        /// One shared comparer orders both the queue and every batch merged into it, and
        /// AddPriorityPoint's range search depends on that.
        /// </summary>
        private static VertexDistanceDescendCmper _pptCmper = new VertexDistanceDescendCmper();
        private class VertexDistanceDescendCmper : IComparer<PriorityPoint>
        {
            public int Compare(PriorityPoint ppt1, PriorityPoint ppt2)
            {
                // Vertices, that logically occur earlier in the straight skeleton should be processed first, 
                // and should thus be ordered _descendingly_
                if (GeoMath.AreGeoEqual(ppt1.Distance, ppt2.Distance) == false)
                {
                    if (ppt1.Distance > ppt2.Distance)
                        return -1;
                    else
                        return 1;
                }
                // At equal distance (within tolerance), points are popped in this order: inverse
                // edge events first, then points with a ParallelDifference (larger difference
                // first), then non-split events before split events. Process pops from the end of
                // the sorted list, so later in the list means handled sooner.
                if (ppt1.IsInverseEdgeEvent && !ppt2.IsInverseEdgeEvent)
                    return 1;
                if (!ppt1.IsInverseEdgeEvent && ppt2.IsInverseEdgeEvent)
                    return -1;

                if (ppt1.ParallelDifference.HasValue && ppt2.ParallelDifference == null)
                    return 1;
                if (ppt1.ParallelDifference == null && ppt2.ParallelDifference.HasValue)
                    return -1;
                if (ppt1.ParallelDifference.HasValue && ppt2.ParallelDifference.HasValue &&
                    !GeoMath.AreGeoEqual(ppt1.ParallelDifference.Value, ppt2.ParallelDifference.Value))
                {
                    return ppt1.ParallelDifference.Value > ppt2.ParallelDifference.Value ? 1 : -1;
                }

                if (ppt1.IsSplitEvent && !ppt2.IsSplitEvent)
                    return -1;
                if (!ppt1.IsSplitEvent && ppt2.IsSplitEvent)
                    return 1;
                return 0;
            }
        }

        private void InitPriorityPoints()
        {
            // Each vertex yields at most two points, an edge event and a split event, hence the
            // capacity.
            _priorityPoints.Capacity = this._vertexes.Count * 2;
            for (int i = 0; i < this._vertexes.Count; i++)
            {
                Vertex ver = _vertexes[i];
                _ppts.Clear();
                GetVertexEventPpts(ver, _ppts);
                for (int j = 0; j < _ppts.Count; j++)
                    _priorityPoints.Add(_ppts[j]);
            }
            this._priorityPoints.Sort(_pptCmper);
            // Process gives up after this many steps: ten per initial point, capped at one
            // million, so 250 points allow 2500 steps.
            _maxPace = System.Math.Min(1000000, 10 * _priorityPoints.Count);
        }
        /// <summary>
        /// Queues the vertex's edge event when it has a point. It then takes the vertex's first
        /// split info, stores it as the current split and queues it too. Calling this also resets
        /// CurrentSplitInfo, which the handlers rely on for every vertex whose neighbours changed.
        /// </summary>
        private static void GetVertexEventPpts(Vertex ver, List<PriorityPoint> ppts)
        {
            PriorityPoint ppt1 = new PriorityPoint(ver);
            if (ppt1.Point.HasValue)
                ppts.Add(ppt1);
            SplitInfo info = ver.GetFirstSplitInfo();
            ver.CurrentSplitInfo = info;
            if (info == null)
                return;
            PriorityPoint ppt2 = new PriorityPoint(ver, info);
            if (ppt2.IsValid == false) LogGeo.LogWarn("Skeleton.GetVertexEventPpts abnormal ppt2.");
            ppts.Add(ppt2);
        }
        /// <summary>
        /// Inserts one point and keeps the order. BinarySearch returns the bitwise complement of
        /// the insertion index when no equal item exists; otherwise it returns an equal item's
        /// index, and the new point goes in front of that item.
        /// </summary>
        private void AddPriorityPoint(PriorityPoint ppt)
        {
            int i = this._priorityPoints.BinarySearch(ppt, _pptCmper);
            if (i < 0) i = ~i;
            this._priorityPoints.Insert(i, ppt);
        }
        /// <summary>
        /// Merges a batch into the queue. The batch is sorted with the same comparer first, so each
        /// point's place is at or after the previous insertion and each search starts there. Once
        /// that index reaches the end, the rest of the batch is appended.
        /// </summary>
        private void AddPriorityPoint(List<PriorityPoint> ppts)
        {
            ppts.Sort(_pptCmper);
            int i = 0;
            for (int j = 0; j < ppts.Count; j++)
            {
                PriorityPoint ppt = ppts[j];
                if (i == _priorityPoints.Count)
                {
                    _priorityPoints.Add(ppt);
                    i++;
                    continue;
                }
                i = _priorityPoints.BinarySearch(i, _priorityPoints.Count - i, ppt, _pptCmper);
                if (i < 0)
                    i = ~i;
                _priorityPoints.Insert(i, ppt);
                i++;
            }
        }

        /// <summary>
        /// 遍历过程中两个中轴点x坐标和y坐标的距离平方和sqrt后一定大于distance，
        //  因此可以保证不同distance处理时之间的连贯性和完整性.
        /// </summary>
        /// <param name="distance">走廊和外墙面的偏移距离.</param>
        public void Process(System.Nullable<double> distance)
        {
            // Setup therefore happens on the first call. A negative distance is logged and its
            // absolute value used; a null distance means run until the queue is empty.
            Init();
            if (distance.HasValue)
            {
                if (distance.Value < 0)
                    LogGeo.LogWarn("Skeleton.Process abnormal distance.");
                distance = System.Math.Abs(distance.Value);
            }
            // A request below the distance already reached returns without change, because nothing
            // here restores earlier LAVs. Calls can go forward in steps: Process(3) then
            // Process(5) continues from the events left queued.
            if (_distanceProcessed.HasValue && distance.HasValue &&
                GeoMath.AreGeoGreater(_distanceProcessed.Value, distance.Value))
                return;
            PriorityPoint ppt = default(PriorityPoint);
            int pace = 0;
            int cnt = _priorityPoints.Count;
            for (; this._priorityPoints.Count > 0; pace++)
            {
                // Past _maxPace steps, this logs and returns, leaving _distanceProcessed as set by
                // the last handled event.
                if (pace > _maxPace)
                {
                    LogGeo.LogWarn("Skeleton.Process max pace {0} reached. Initial priority point count is {1}. Current priority point count is {2}",
                        _maxPace, cnt, _priorityPoints.Count);
                    return;
                }
                // The nearest event is at the end of the list. An event beyond the requested
                // distance is left in the queue for a later, larger call.
                ppt = this._priorityPoints[this._priorityPoints.Count - 1];
                if (distance.HasValue && GeoMath.AreGeoGreater(ppt.Distance, distance.Value))
                    break;
                this._priorityPoints.RemoveAt(this._priorityPoints.Count - 1);
                bool processed = false;
                
                // Invalid points are dropped. For an invalid split point whose vertex is still
                // active, the vertex's first split info is recomputed and queued again. The new
                // split is expected to be no nearer than the old one, and a warning is logged
                // otherwise.
                if (ppt.IsValid == false)
                {
                    
                    if (ppt.IsSplitEvent && ppt.PriorityVertex.IsActive)//激活两个闭合点之前的split事件需要重新评估
                    {
                        SplitInfo info = ppt.PriorityVertex.GetFirstSplitInfo();//会超过激活的splitInfo
                        ppt.PriorityVertex.CurrentSplitInfo = info;
                        if (info != null)
                        {
                            PriorityPoint pptNew = new PriorityPoint(ppt.PriorityVertex, info);
                            if (pptNew.IsValid == false || !GeoMath.AreGeoGreaterOrEqual(pptNew.Distance, ppt.Distance))
                                LogGeo.LogWarn("Skeleton.Process abnormal pptNew.");
                            AddPriorityPoint(pptNew);
                        }
                    }
                    
                    continue;
                }
                // A roof event is tried first, for LAVs of three or fewer vertices. Otherwise a
                // non-split point is an edge event, and a split point splits its LAV when both
                // vertices share it, or merges two LAVs that may merge. When neither holds,
                // nothing changes and the point is just dropped.
                processed = ProcessRoofEvent(ppt);
                if (processed == false)
                {
                    if (ppt.IsSplitEvent == false)
                    {
                        processed = ProcessEdgeEvent(ppt);
                    }
                    else
                    {
                        if (ppt.PriorityVertex.Lav == ppt.ClosingVertex.Lav)
                            processed = ProcessSplitEvent(ppt);
                        else if (ppt.PriorityVertex.Lav.CanMergeOrSplitWith(ppt.ClosingVertex.Lav))
                            processed = ProcessMergeEvent(ppt);
                    }
                }
                // _distanceProcessed only grows, to the largest distance handled.
                if (processed)
                {
                    if (_distanceProcessed.HasValue == false)
                        _distanceProcessed = ppt.Distance;
                    else
                        _distanceProcessed = System.Math.Max(_distanceProcessed.Value, ppt.Distance);
                }
            }
            // When a target was given and the loop ended by passing it or emptying the queue, the
            // processed distance becomes the target itself. With events at 1, 2.5 and 4,
            // Process(3) handles two of them and records 3.
            if (distance.HasValue)
                _distanceProcessed = distance.Value;
        }
        /// <summary>
        ///中轴收缩内湾深度.
        /// </summary>
        public System.Nullable<double> DistanceProcessed
        {
            get { return _distanceProcessed; }
        }
 
        /// <summary>
        /// Collapses a LAV of three or fewer vertices to one roof vertex at the event's point and
        /// distance. It returns false for larger LAVs so Process tries the other handlers, and logs
        /// a LAV not left with exactly one vertex.
        /// </summary>
        private bool ProcessRoofEvent(  PriorityPoint ppt)
        {
            if (ppt.IsValid == false)
                return false;
            Vertex ver = ppt.PriorityVertex;
            LAV lav = ver.Lav;
            if (lav.Count > 3)
                return false;
            Vertex roof = new Vertex(ppt.Distance, ppt.Point.Value);
            lav.SetRoof(roof);
            if (lav.Count != 1)
                LogGeo.LogWarn("Skeleton.ProcessRoofEvent abnormal lav.Count : {0}.", lav.Count);
            return true;
        }
        /// <summary>
        /// The priority vertex and its closing vertex are replaced in their LAV by one merged
        /// vertex built from the event. A reflex merged vertex is tested against all compatible
        /// edges. New events are gathered for it and both neighbours in the shared _ppts buffer and
        /// merged into the queue as one batch.
        /// </summary>
        private bool ProcessEdgeEvent( PriorityPoint ppt)
        {
            Vertex ver = ppt.PriorityVertex;
            LAV lav = ver.Lav;
            Vertex merged = new Vertex(ppt);

            this._vertexes.Add(merged);
            lav.Replace(ver, ppt.ClosingVertex, merged);
            if (lav.Count < 3)
                LogGeo.LogWarn("Skeleton.ProcessEdgeEvent abnormal lav.Count : {0}.", lav.Count);
            _ppts.Clear();
            if (merged.IsConvex == false)
                AddNewSplitInfoToLavs(merged, _ppts);
            GetVertexEventPpts(merged.Prev, _ppts);
            GetVertexEventPpts(merged, _ppts);
            GetVertexEventPpts(merged.Next, _ppts);
            AddPriorityPoint(_ppts);
            return true;
        }
        /// <summary>
        /// LAV.Split builds a new second LAV, which is added to _lavs. Split tests and events then
        /// follow for verCtr and verEnd and for the vertices before each of them.
        /// </summary>
        private bool ProcessSplitEvent( PriorityPoint ppt)
        {
            LAV lav = ppt.PriorityVertex.Lav;
            Vertex verCtr = new Vertex(ppt, true);
            Vertex verEnd = new Vertex(ppt, false);

            this._vertexes.Add(verCtr);
            this._vertexes.Add(verEnd);
            LAV lavNext = lav.Split( ppt.PriorityVertex, ppt.ClosingVertex, verCtr, verEnd);
            this._lavs.Add(lavNext);
            if (lav.Count < 3 || lavNext.Count < 3)
                LogGeo.LogWarn("Skeleton.ProcessSplitEvent abnormal lav.Count lavNext.Count: {0}, {1}.", lav.Count, lavNext.Count);

            _ppts.Clear();
            if (verCtr.IsConvex == false)
                AddNewSplitInfoToLavs(verCtr, _ppts);
            if (verEnd.IsConvex == false)
                AddNewSplitInfoToLavs(verEnd, _ppts);
            GetVertexEventPpts(verCtr.Prev, _ppts);
            GetVertexEventPpts(verCtr, _ppts);
            GetVertexEventPpts(verEnd.Prev, _ppts);
            GetVertexEventPpts(verEnd, _ppts);
            AddPriorityPoint(_ppts);
            return true;
        }
        /// <summary>
        /// Same steps as ProcessSplitEvent, but LAV.MergeLavs joins the LAVs of the priority and
        /// closing vertices, and _lavs is not changed here.
        /// </summary>
        private bool ProcessMergeEvent(PriorityPoint ppt)
		{
            Vertex verCtr = new Vertex(ppt, true);
            Vertex verEnd = new Vertex(ppt, false);

            _vertexes.Add(verCtr);
            _vertexes.Add(verEnd);
            LAV.MergeLavs(ppt.PriorityVertex, ppt.ClosingVertex, verCtr, verEnd);

            _ppts.Clear();
            if (verCtr.IsConvex == false)
                AddNewSplitInfoToLavs(verCtr, _ppts);
            if (verEnd.IsConvex == false)
                AddNewSplitInfoToLavs(verEnd, _ppts);
            GetVertexEventPpts(verCtr.Prev, _ppts);
            GetVertexEventPpts(verCtr, _ppts);
            GetVertexEventPpts(verEnd.Prev, _ppts);
            GetVertexEventPpts(verEnd, _ppts);
            AddPriorityPoint(_ppts);
            return true;
		}


        //结果区域外框，墙内边缘线.
        private Polygon2d GetLavPolygon2d(LAV lav)
        {
            // Lines from an outward offset are reversed to undo the reversal applied when the LAVs
            // were built. Returns null when the LAV produced no lines, as happens for LAVs under
            // three vertices.
            List<Line2dObj> lines = new List<Line2dObj>();
            GetLavOffsetLines(lav,lines);
            if(_innerOffset == false)
                GeoApiLineSet.ReverseDirection(lines);

            if (lines.Count == 0)
                return null;

            Polygon2d poly = GeoApiPoly.ConverRouteToPoly(lines);

            return poly;
        }
         /// <summary>
         /// Appends one LAV's offset outline to lines, counting from index cnt so a list shared
         /// across LAVs still works. Each vertex moves along its bisector by the processed distance
         /// minus its own: with ver.Distance 1 and 3 processed, it moves 2 bisector lengths. Each
         /// segment's Data holds the source line of its starting vertex's edge. Vertices already
         /// past the distance are logged and skipped.
         /// </summary>
         private void GetLavOffsetLines(LAV lav, List<Line2dObj> lines)
        {
            if (lav.Count < 3 || !_distanceProcessed.HasValue)
                return;
            int cnt = lines.Count;
            double offLen = _distanceProcessed.Value;
            bool allProcessed = false;
            bool first = true;
            Vertex verFirst = lav.First;
            Vertex verLast = null;
            Point2d ptLast = new Point2d();
            for (Vertex ver = lav.First; (first || ver != verFirst) && !allProcessed; ver = ver.Next)
            {
                first = false;
                if (GeoMath.AreGeoGreater(ver.Distance, offLen))
                {
                    LogGeo.LogWarn("Skeleton.GetLavOffsetLines ver.Distance > offLen.");
                    continue;
                }
                // Where both edges of a vertex come from one valid arc, AddArcOffsetLine writes
                // the run as a true arc and may advance ver to the run's end. When it returns
                // false, the vertex is handled as a plain corner.
                Line2dObj prvLine = ver.PrevEdge.SourceLine;
                if (prvLine.IsValidArc && prvLine == ver.Edge.SourceLine && 
                  AddArcOffsetLine(ref ver,ref verLast,ref ptLast,ref verFirst,ref allProcessed, lines))
                     continue;
                Point2d to = ver.Point + ver.BisectorVector * (offLen - ver.Distance);
                if (verLast != null)
                {
                    Line2d line = new Line2d(ptLast, to);
                    line.Data = verLast.Edge.SourceLine;
                    lines.Add(line);
                }

                verLast = ver;
                ptLast = to;
            }
            // The outline is closed from the last segment's end to this LAV's first segment start,
            // unless a whole-circle arc already closed it.
            if (allProcessed == false && verLast != null)
            {
                if (lines.Count > cnt)
                {
                    Line2d line = new Line2d(lines[lines.Count - 1].To, lines[cnt].From);
                    line.Data = verLast.Edge.SourceLine;
                    lines.Add(line);
                }
            }
        }
        /// <summary>
        /// Replaces a run of vertices on one arc with an offset arc. The run extends forward to
        /// verMax and backward to verMin while both edges of each vertex come from the arc; if the
        /// forward walk goes all the way round, the LAV is a whole circle. A run of one vertex
        /// returns false.
        /// </summary>
        private bool AddArcOffsetLine(ref Vertex ver, ref Vertex verLast, ref Point2d ptLast, 
            ref Vertex verFirst,ref bool allProcessed, List<Line2dObj> lines)
        {
            Edge edge = ver.Edge;
            Line2dObj line = edge.SourceLine;
            bool allIn = false;
            Vertex verMax = null;
            for (Vertex v = ver.Next; v != ver; v = v.Next)
            {
                if (v.Edge.SourceLine != line || v.PrevEdge.SourceLine != line)
                    break;
                verMax = v;
            }
            if (verMax != null && verMax.Next == ver)
                allIn = true;
            Vertex verMin = null;
            if (!allIn)
            {
                for (Vertex v = ver.Prev; v != ver; v = v.Prev)
                {
                    if (v.Edge.SourceLine != line || v.PrevEdge.SourceLine != line)
                        break;
                    verMin = v;
                }
            }
            Vertex vf = verMin == null ? ver : verMin;
            Vertex vl = verMax == null ? ver : verMax;
            if (vf == vl)
                return false;
            Arc2dAbs arc = line as Arc2dAbs;
            if (arc == null || arc.IsValid == false)
            {
                LogGeo.LogWarn("Skeleton.AddArcOffsetLine abnormal arc.");
                return false;
            }
            // The radius grows or shrinks by the processed distance times the edge weight. With
            // radius 10, distance 2 and weight 1.5, it becomes 13 when the walk direction and the
            // arc's orientation differ, and 7 when they match.
            bool cw = (edge.IsReverse != arc.IsClockwise);
            //accurate substraction - float出现过精度问题，当arc.Radius - _distanceProcessed = 0.0006现象.
            double r = arc.Radius;
            bool addition = cw;
            double radius = addition ? r + _distanceProcessed.Value * edge.Weight :
                    r - _distanceProcessed.Value * edge.Weight;
            Point2d o = arc.Center;
            
            // A whole circle is written as four quarter arcs starting on the positive x axis, each
            // built from its start, its end and the point 45 degrees along it, turning in the
            // matching direction. allProcessed ends the caller's walk. If the radius has shrunk to
            // zero or below, nothing is written but true is still returned.
            if (allIn)
            {
                allProcessed = true;
                if (GeoMath.AreGeoGreater(radius, 0))
                {
                    Vector2d nvec = new Vector2d(radius, 0);
                    Vector2d bvec = nvec;
                    bvec.Rotate(cw ? -Math.PI / 4 : Math.PI / 4);
                    Point2d ppp = o + nvec;
                    Point2d pnp = o + bvec;
                    if (cw)
                        nvec.TurnRight();
                    else
                        nvec.TurnLeft();
                    Point2d pen = o + nvec;
                    Arc2d a2 = new Arc2d(ppp, pen, pnp);
                    a2.Data = line;
                    lines.Add(a2);
                    for (int ii = 0; ii < 3; ii++)
                    {
                        ppp = pen;
                        if (cw)
                            nvec.TurnRight();
                        else
                            nvec.TurnLeft();
                        pen = o + nvec;
                        if (cw)
                            bvec.TurnRight();
                        else
                            bvec.TurnLeft();
                        pnp = o + bvec;
                        a2 = new Arc2d(ppp, pen, pnp);
                        a2.Data = line;
                        lines.Add(a2);
                    }
                }
                return true;
            }
            // For a partial run, the run's end points are pushed out from the centre to the new
            // radius. The chord vector, scaled to the radius and turned a quarter turn, gives a
            // third point on the circle for the arc. A connecting line joins the previous offset
            // point to the arc start. verFirst moves back to verMin so the caller stops before
            // revisiting the run, and ver jumps to the run's end. If any vector cannot be scaled,
            // nothing is written but true is returned.
            Point2d sp = vf.Point;
            Point2d ep = vl.Point;
            Vector2d vfv = sp - o;
            Vector2d vlv = ep - o;
            Vector2d vfl = ep - sp;
            if (vfv.SetLength(radius) && vlv.SetLength(radius) && vfl.SetLength(radius))
            {
                Point2d pss = o + vfv;
                Point2d pls = o + vlv;
                if (cw)
                    vfl.TurnLeft();
                else
                    vfl.TurnRight();

                if (verLast != null)
                {
                    Line2d line1 = new Line2d(ptLast, pss);
                    line1.Data = verLast.Edge.SourceLine;
                    lines.Add(line1);
                }
                Arc2d arc2 = new Arc2d(pss, pls, o + vfl);
                arc2.Data = line;
                lines.Add(arc2);
                if (verMin != null)
                    verFirst = verMin;
                ver = vl;
                verLast = vl;
                ptLast = pls;
            }
            return true;
        }

        /// <summary>
        /// 获取偏移楼层外形多边形组.
        /// </summary>
        /// <param name="rets">结果多边形组.</param>
        public void GetOffset(List<Polygon2dObj> rets)
        {
            // Each LAV's offset polygon is collected. DetectHoleFrame then separates them into
            // frames and holes, and AddHolesToFrames assembles the results into rets.
            if (!this._distanceProcessed.HasValue)
                return;
            List<Polygon2d> polys = new List<Polygon2d>();
            for (int i = 0; i < _lavs.Count; i++)
            {
                LAV lav = _lavs[i];
                Polygon2d lavPoly = GetLavPolygon2d(lav);
                if (lavPoly != null)
                    polys.Add(lavPoly);
            }
            List<Polygon2d> rets1 = new List<Polygon2d>();
            List<Polygon2d> rets2 = new List<Polygon2d>();
            GeoApiPoly.DetectHoleFrame(polys, rets1, rets2, 0);
            GeoApiPoly.AddHolesToFrames(rets1, rets2, rets);
        }
        /// <summary>
        /// 获取直角转角处破开的compare轮廓和与source形同但偏移了distance的轮廓.
        /// </summary>
        /// <param name="rets">结果多边形组.</param>
        public void GetBrokenBorder(List<Polygon2dObj> rets)
        {
            // Builds, for each source line, the strip between it and its offset, closed at corners
            // by bisector lines. While this runs, the Data slots of the source lines and trim
            // lines hold each line's routes. Their stores are disposed in finally, even when an
            // exception escapes.
            if (!this._distanceProcessed.HasValue)
                return;
            List<ObjDataStore> stores = new List<ObjDataStore>();
            try
            {
                foreach (Polygon2dObj p in this._srcPolygonObjs)
                {
                    stores.Add( ObjDataStore.StoreAndClearLinesData(p,false));
                }
                stores.Add(ObjDataStore.StoreAndClearListData(this._trimLines,false));

                // Each vertex whose two edges come from different source lines adds a break line.
                // It runs from the vertex's point to its Top1, or without one, to its point moved
                // to the processed distance. It is added forward to the current line's routes and
                // reversed to the previous line's, so adjacent strips share it in opposite
                // directions.
                for (int i = 0; i < this._vertexes.Count; ++i)
                {
                    Vertex ver = this._vertexes[i];
                    Edge edgePrv = ver.PrevEdge;
                    Line2dObj linePrvCopy = edgePrv.SourceLine;
                    Edge edge = ver.Edge;
                    Line2dObj lineCopy = edge.SourceLine;
                    if (linePrvCopy == lineCopy)
                        continue;
                    Point2d fromP = ver.Point;
                    Point2d toP;
                    if(ver.Top1 == null)
                        toP = ver.Point + ver.BisectorVector * (_distanceProcessed.Value - ver.Distance);
                    else
                        toP = ver.Top1.Point;
                    if (fromP == toP)
                        continue;
                    Line2d breakLine = new Line2d(fromP, toP);
                    AddSourceBorderLine(lineCopy, breakLine);
                    Line2d breakLine2 = new Line2d(toP, fromP);
                    AddSourceBorderLine(linePrvCopy, breakLine2);
                }

                // Offset segments then go to the source line recorded in their Data, which is
                // cleared before the segment is added.
                List<Line2dObj> lines = new List<Line2dObj>();
                foreach (LAV lav in this._lavs)
                {
                    GetLavOffsetLines(lav, lines);
                }
                foreach (Line2dObj line in lines)
                {
                    Line2dObj sourceLine = line.Data as Line2dObj;
                    line.Data = null;
                    AddSourceBorderLine(sourceLine, line);
                }

                // Each source line reached through an initial vertex's edge is closed with its
                // base segment and turned into a polygon once. Clearing its Data afterwards makes
                // later vertices on the same line skip it.
                for (int i = 0; i < _iniVertexesCnt;++i)
                {
                    Vertex ver = _vertexes[i];
                    Edge edge = ver.Edge;
                    Line2dObj sourceLi = edge.SourceLine;
                    if (sourceLi.Data == null)
                        continue;
                    AddSourceBorderBaseLine(sourceLi, edge.IsReverse);
                    Polygon2dObj poly = GetSourceBorderPoly(sourceLi);
                    if (poly == null)
                        LogGeo.LogWarn("Skeleton.GetBrokenBorder null border.");
                    else
                        rets.Add(poly);
                    sourceLi.Data = null;
                }
            }
            finally
            {
                for (int i = 0; i < stores.Count; i++)
                {
                    stores[i].Dispose();
                }
            }
        }

        /// <summary>
        /// A single route becomes a polygon, reversed and tagged with the source line, and the same
        /// holds when only one of several routes converts. Otherwise every polygon is made positive
        /// in area, and Data briefly holds each area for PolyAreaCompareDescending.
        /// </summary>
        private Polygon2dObj GetSourceBorderPoly(Line2dObj srcLine)
        {
            List<List<Line2dObj>> routes = GetSourceBorderRoutes(srcLine);
            if (routes == null || routes.Count == 0)
            {
                LogGeo.LogWarn("Skeleton.GetSourceBorderPoly abnormal routes.");
                return null;
            }
            if (routes.Count == 1)
            {
                Polygon2d poly = GeoApiPoly.ConverRouteToPoly(routes[0]);
                if (poly != null)
                {
                    poly.ReverseDirection();
                    poly.Data = srcLine;
                }   
                return poly;
            }
            List<Polygon2d> polys = new List<Polygon2d>();
            for (int i = 0; i < routes.Count; ++i)
            {
                List<Line2dObj> route = routes[i];
                Polygon2d routePoly = GeoApiPoly.ConverRouteToPoly(route);
                if (routePoly != null)
                    polys.Add(routePoly);
            }
            if (polys.Count == 0)
                return null;
            else if (polys.Count == 1)
            {
                Polygon2d poly = polys[0];
                poly.ReverseDirection();
                poly.Data = srcLine;
                return poly;
            }
            if(polys.Count != 2)
                LogGeo.LogWarn("Skeleton.GetSourceBorderPoly polys.Count abnormal.");
            // The largest polygon becomes the outer frame and the second largest, reversed, its
            // hole; any further polygons are not used.
            for (int i = 0; i < polys.Count;++i)
            {
                Polygon2d p = polys[i];
                double sa = p.SignedArea;
                if (sa < 0)
                    p.ReverseDirection();
                p.Data = Math.Abs(p.SignedArea);
            }
            polys.Sort(GeoApiPoly.PolyAreaCompareDescending);
            Polygon2d polyOut = polys[0];
            polyOut.Data = null;
            Polygon2d polyIn = polys[1];
            polyIn.Data = null;
            polyIn.ReverseDirection();
            Region2d region = new Region2d(polyOut,true);
            region.AddHole(polyIn,false);
            region.Data = srcLine;
            return region;
        }

        /// <summary>
        /// The route list lives in the source line's Data and is created on first use; anything
        /// else found there is replaced.
        /// </summary>
        private List<List<Line2dObj>> GetSourceBorderRoutes(Line2dObj srcLine)
        {
            List<List<Line2dObj>> routes = srcLine.Data as List<List<Line2dObj>>;
            if (routes == null)
            {
                routes = new List<List<Line2dObj>>();
                srcLine.Data = routes;
            }
            return routes;
        }
        /// <summary>
        /// Adds each line in order through AddSourceBorderLine.
        /// </summary>
        private void AddSourceBorderLines(Line2dObj srcLine, List<Line2dObj> lines)
        {
            for (int i=0;i<lines.Count;++i)
            {
                AddSourceBorderLine(srcLine, lines[i]);
            }
        }
        private void AddSourceBorderBaseLine(Line2dObj srcLine,bool edgeReverse)
        {
            //边上任意两点之间的折线作为origin和target之间的图中截取.
            List<List<Line2dObj>> routes = GetSourceBorderRoutes(srcLine);
            // Only the first open route is closed, by appending a piece of the source line from
            // the route's end back to its start, taken in the direction that matches edgeReverse.
            // Closed routes are left alone.
            for(int i=0;i< routes.Count;++i)
            {
                List<Line2dObj> route = routes[i];
                if(route.Count < 0)
                    continue;
                if(GeoApiLineSet.DetectIsClosed(route) == false)
                {
                    Point2d startP = route[0].From;
                    Point2d endP = route[route.Count - 1].To;
                    Line2dObj seg;
                    if (edgeReverse)
                        seg = GeoApiLine.GetSubLine(srcLine, endP, startP);
                    else
                    {
                        seg = GeoApiLine.GetSubLine(srcLine, startP, endP);
                        seg.ReverseDirection();
                    }
                    route.Add(seg);
                    return;
                }
            }
        }
        /// <summary>
        /// Links a line into the source line's routes by endpoint equality. It is appended to a
        /// route ending at its start or prepended to one starting at its end. If A ends at P and B
        /// starts at Q, the line from P to Q is appended to A, B's lines follow it in A, and B is
        /// removed. A line touching no route starts a new one.
        /// </summary>
        private void AddSourceBorderLine(Line2dObj srcLine, Line2dObj line)
        {
            List<List<Line2dObj>> routes = GetSourceBorderRoutes(srcLine);
            int idx1 = -1;
            int idx2 = -1;
            bool added = false;
            Point2d from = line.From;
            Point2d to = line.To;
            // The scan stops once both neighbours are found. A route matched on its end is not
            // also checked on its start in the same pass.
            for (int i = 0; i < routes.Count && (idx1 < 0 || idx2 < 0); ++i)
            {
                List<Line2dObj> route = routes[i];
                Line2dObj last = route[route.Count - 1];
                if (from == last.To)
                {
                    if (idx1 >= 0)
                        LogGeo.LogWarn("Skeleton.AddSourceBorderLine prev abnormal.");
                    if (idx1 < 0)
                    {
                        idx1 = i; 
                        if (added == false)
                        {
                            route.Add(line);
                            added = true;
                        }
                    }
                }
                else
                {
                    Line2dObj first = route[0];
                    if (to == first.From)
                    {
                        if (idx2 >= 0)
                            LogGeo.LogWarn("Skeleton.AddSourceBorderLine next abnormal.");
                        if (idx2 < 0)
                        {
                            idx2 = i;
                            if (added == false)
                            {
                                route.Insert(0, line);
                                added = true;
                            }
                        }
                    }
                }
            }
           
            if (idx1 >= 0 && idx2 >= 0)
            {
                if (idx1 == idx2)
                    LogGeo.LogWarn("Skeleton.AddSourceBorderLine prev next abnormal.");

                List<Line2dObj> route1 = routes[idx1];
                List<Line2dObj> route2 = routes[idx2];
                for (int i = 0; i < route2.Count; ++i)
                {
                    route1.Add(route2[i]);
                }
                routes.RemoveAt(idx2);
            }
            else if (idx1 < 0 && idx2 < 0)
            {
                List<Line2dObj> route3 = new List<Line2dObj>();
                route3.Add(line);
                routes.Add(route3);
            }
        }

        /// <summary>
        /// 获取一个多边形内部最大的缩进距离.
        /// </summary>
        /// <param name="acuteAngle">向数值越大中轴收缩会越平滑，但增加degree差也会使收缩过度，作用只是改善收缩效果，但是增加耗时.</param>
        public static double GetMaxInnerOffsetDistance(Polygon2dObj poly, double? acuteAngle = 45)
        {
            // Runs the skeleton on an inward offset with no distance limit and returns the largest
            // event distance handled. It returns 0 for a null polygon or when nothing was handled;
            // the pace guard can stop the run early.
            if (poly == null)
                return 0.0;
            Skeleton skeleton = new Skeleton(poly, true, acuteAngle);
            skeleton.Process(null);
            double? distance = skeleton.DistanceProcessed;
            return distance.HasValue ? distance.Value : 0.0;
        }

        /// <summary>
        /// Holds the initial vertices first (_iniVertexesCnt of them), followed by the vertices
        /// made by events.
        /// </summary>
        private List<Vertex> _vertexes = new List<Vertex>();
        private int _iniVertexesCnt = 0;
        private List<Line2d> _trimLines = new List<Line2d>();
        private List<LAV> _lavs = new List<LAV>();
        private List<Vertex> _nonConvexVertexes = new List<Vertex>();

        /// <summary>
        /// Kept sorted by _pptCmper with the nearest event last, so Process can pop from the end.
        /// </summary>
        private List<PriorityPoint> _priorityPoints = new List<PriorityPoint>();
        
        /// <summary>
        /// Scratch buffer reused by each handler and cleared before each use.
        /// </summary>
        private List<PriorityPoint> _ppts = new List<PriorityPoint>();

        private List<Polygon2dObj> _srcPolygonObjs = new List<Polygon2dObj>();
        /// <summary>
        /// Null until Process handles an event or reaches a given target; GetOffset and
        /// GetBrokenBorder read it.
        /// </summary>
        private Double? _distanceProcessed;
        private bool _innerOffset = true;
        /// <summary>
        /// Consulted only when offsetting inward.
        /// </summary>
        private Rect2d _boundingRect;
        private System.Nullable<double> _acuteAngle = null;
        /// <summary>
        /// Unlimited until InitPriorityPoints sets it.
        /// </summary>
        private int _maxPace = int.MaxValue;
        private IGetOffsetWeight _getWeightObj = null;
        private GetOffsetWeightDelegate _getWeightFunc = null;
    }
}
