/*
 * A floor shape that owns plan regions and plan counts and keeps them in step with its own outline
 * and geometry transforms. An optional self-coving size, stored in a ShapeValueSt and persisted to
 * XML, makes each update widen every plan region outward over the lines of self-covable walls. The
 * private FloorAreaUpdater does that widening after the base updater rebuilds the regions.
 * GetFloorAreaWithDoor adds floor-level wall-unit sections to the outline, and GetPlanDecks uses
 * that result.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.Xml;



namespace Gartatec.Fep.FepModel
{
    //******************************************************
    //* 地台
    //******************************************************
    [Xmlable("FepFloor", IsUnique=true)]
    class FepFloor : Floor, IFepFloor
    {        
        /// <summary>
        /// Child lists owned by this floor; every constructor calls Init, so they exist before any
        /// traversal, XML load or transform touches them.
        /// </summary>
        protected ShapeChildrenList<IPlanRegion> _planRgns;
        protected ShapeChildrenList<IPlanCount> _planCounts;
        /// <summary>
        /// Overload that always asks for the owner warning to be logged.
        /// </summary>
        protected void SetPreSelfCovingSize(PrecisionDouble? value)
        {
            SetPreSelfCovingSize(value, true);
        }
        protected void SetPreSelfCovingSize(PrecisionDouble? value, bool logOwnerWarning)
        {
            // Passes the owner and SetPreSelfCovingSize_ValueInner as the callback that writes the
            // raw value; the property setter reaches the store through this path.
            _preSelfCovingSize.SetValue(this, SetPreSelfCovingSize_ValueInner, value, logOwnerWarning);        
        }
        /// <summary>
        /// Same as the eager setter but goes through ShapeValueSt.SetLazyValue.
        /// </summary>
        protected void SetPreSelfCovingSizeLazy(PrecisionDouble? value, bool logOwnerWarning)
        {
            _preSelfCovingSize.SetLazyValue(this, SetPreSelfCovingSize_ValueInner, value, logOwnerWarning);
        }
        /// <summary>
        /// Callback given to the ShapeValueSt setters; it writes the value straight into the store.
        /// </summary>
        void SetPreSelfCovingSize_ValueInner(PrecisionDouble? value)
        {
            _preSelfCovingSize.SetValueInner(value);
        }        
        protected ShapeValueSt<PrecisionDouble?> _preSelfCovingSize = new ShapeValueSt<PrecisionDouble?>();

        protected FepFloor()
        {
            Init();
        }

        public FepFloor(IPrism prism)
            : base(prism)
        {
            Init();
        }

        public FepFloor(IPrism prism, Polygon2dObj rhs, bool copyLineData)
            : base(prism, rhs, copyLineData)
        {
            Init();
        }

        public PrecisionDouble? PreSelfCovingSize
        {
            get { return _preSelfCovingSize.Value; }
            set
            {
                // Zero or negative sizes, judged with geometric tolerance, become null, so a size
                // of 0 or -5 means no self-coving.
                if (value.HasValue && GeoMath.AreGeoLessOrEqual(value.Value.Value, 0))
                    value = null;
                // Skipping an unchanged value also skips the delayed plan-area update below.
                if (value == _preSelfCovingSize.Value)
                    return;
                SetPreSelfCovingSize(value);
                // Queues a plan-area recalculation so the regions are rebuilt with the new coving
                // size.
                PlanAreaDelayUpdater.DelayUpdate(this);
            }
        } 

        /// <summary>
        /// Raw double form of the coving size, read by FloorAreaUpdater; null means regions are
        /// left as the base updater builds them.
        /// </summary>
        public double? SelfCovingSize
        {
            get
            {
                if (_preSelfCovingSize.Value == null)
                    return null;
                return _preSelfCovingSize.Value.Value.Value;
            }
        }
    
        void Init()
        {
            _planRgns = new ShapeChildrenList<IPlanRegion>(this);
            _planCounts = new ShapeChildrenList<IPlanCount>(this);
        }

        /// <summary>
        /// Called from UpdateInner after every base update, so plan regions follow any change to
        /// the outline.
        /// </summary>
        public void UpdatePlanRegions()
        {
            FloorAreaUpdater updater = new FloorAreaUpdater(this);
            updater.Update();
        }

        /// <summary>
        /// Runs the base plan-area rebuild, then replaces each region with a copy widened by the
        /// self-coving size.
        /// </summary>
        private class FloorAreaUpdater : PlanAreaUpdater
        {
            IFepFloor _fepFloor;

            public FloorAreaUpdater(IPlanArea planArea)
                : base(planArea)
            {
                _fepFloor = planArea as IFepFloor;
            }
            public override void Update()
            {
                // The base rebuild must come first: the widening works on the freshly built
                // regions.
                base.Update();
                if (_fepFloor.SelfCovingSize == null)
                    return;
                double size = _fepFloor.SelfCovingSize.Value;
                int planRgnCnt = _planArea.PlanRegions.Count;
                // The count is taken before the loop and the head item is always removed, so each
                // original region is handled once in order. For regions A, B, C the list ends as
                // A', B', C', and appended results are never processed again.
                for (int i = 0; i < planRgnCnt; i++)
                {
                    IPlanRegion src = _planArea.PlanRegions[0];
                    _planArea.PlanRegions.RemoveAt(0);
                    IPlanRegion des = ExpandPlanRegion(src, size);
                    _planArea.PlanRegions.Add(des);
                    // ExpandPlanRegion can return src itself, in which case the profile is copied
                    // onto the same region.
                    des.CopyAssignProfile(src);
                }
            }

            /// <summary>
            /// Returns pr unchanged when it is null, when coveSize is under 10 units, when no line
            /// qualifies, or when no strip could be merged. Otherwise it returns a new region built
            /// from the grown polygon.
            /// </summary>
            static IPlanRegion ExpandPlanRegion(IPlanRegion pr, double coveSize)
            {
                if (pr == null || GeoMath.AreGeoLess(coveSize, 10d))
                    return pr;
                // Counts every active line, qualifying or not; IsExpandNewPolyValid later demands
                // that the same number of active lines survive each merge.
                int activeLnCnt = 0;
                List<IPlanLine> validLines = new List<IPlanLine>();
                foreach (IPlanLine prLn in pr.PlanLines)
                {
                    if (prLn.IsActive)
                        activeLnCnt++;
                    IFepFloorLine fLn = prLn.SourceLine as IFepFloorLine;
                    // A line qualifies only if it comes from a floor line that has a wall, the
                    // wall is an IFepWall marked SelfCovable, and the line is longer than 10
                    // units.
                    if (fLn == null || fLn.MissingWall || !(fLn.Wall is IFepWall) || !(fLn.Wall as IFepWall).SelfCovable
                        || prLn.GeoLine.Length <= 10d)
                        continue;
                    validLines.Add(prLn);
                }
                if (validLines.Count == 0)
                    return pr;
                Polygon2dObj cumPoly = pr.GeoRegion;
                using (ObjDataStore.StoreAndClearLinesData(cumPoly, true))
                {
                    List<Polygon2dObj> rgn1 = new List<Polygon2dObj>();
                    List<Polygon2dObj> rgn2 = new List<Polygon2dObj>();
                    for (int i = 0; i < validLines.Count; i++)
                    {
                        IPlanLine prLn = validLines[i];
                        // A strip of width coveSize on the right-hand side of this line.
                        Polygon2d polyOffset = GetOffsetPolygon(prLn, coveSize);
                        rgn1.Clear();
                        rgn2.Clear();
                        // Booleans the accumulated polygon with the strip; a result is used only
                        // when rgn2 holds exactly one polygon.
                        GeoApiPoly.GetBoolean(cumPoly.PolyInfo, polyOffset.PolyInfo, rgn1, rgn2, false, false, true, false, true);
                        if (rgn2.Count != 1)
                            continue;
                        Polygon2dObj newPoly = rgn2[0];
                        // Rejects a merge that would drop or move any active plan line, then moves
                        // on to the next line.
                        if (!IsExpandNewPolyValid(newPoly, activeLnCnt))
                            continue;
                        // Strips accumulate, so each later line is combined with the already
                        // widened polygon.
                        cumPoly = newPoly;
                    }
                }
                // Reference comparison: true only when every strip was rejected.
                if (cumPoly == pr.GeoRegion)
                    return pr;
                int matchCnt = 0;
                // Each edge's Data shows its origin: IFloorLine for outer strip edges set in
                // GetOffsetPolygon, IPlanLine for edges kept from the old region, and nothing for
                // strip connectors.
                IPlanRegion newPr = new PlanRegion(cumPoly, true);
                foreach (IPlanLine newPrLn in newPr.PlanLines)
                {
                    IFloorLine fLn = newPrLn.GeoLine.Data as IFloorLine;
                    if (fLn != null)
                    {
                        // New outer coving edges are not active or assignable and point back to
                        // their floor line; matchCnt counts them.
                        newPrLn.IsActive = false;
                        newPrLn.IsAssignable = false;
                        newPrLn.SourceLine = fLn;
                        matchCnt++;
                    }
                    else
                    {
                        IPlanLine srcPrLn = newPrLn.GeoLine.Data as IPlanLine;
                        if (srcPrLn == null)
                        {
                            // Connector edges with no origin become inactive and unassignable.
                            newPrLn.IsActive = false;
                            newPrLn.IsAssignable = false;
                        }
                        else
                        {
                            // Kept edges take over activity and source; assignability follows
                            // activity, and products are copied only for active edges.
                            newPrLn.IsActive = srcPrLn.IsActive;
                            newPrLn.IsAssignable = srcPrLn.IsActive;
                            newPrLn.SourceLine = srcPrLn.SourceLine;
                            if (srcPrLn.IsActive)
                            {
                                if (newPrLn.LinearAssignment != null && srcPrLn.LinearAssignment != null)
                                    newPrLn.LinearAssignment.CopyProductsFrom(srcPrLn.LinearAssignment);
                                if (newPrLn.CountAssignment != null && srcPrLn.CountAssignment != null)
                                    newPrLn.CountAssignment.CopyProductsFrom(srcPrLn.CountAssignment);
                            }
                        }
                    }
                }
                // Marked degenerated when the number of floor-line edges differs from the number
                // of qualifying lines. For example, 3 qualifying lines with one strip rejected
                // give matchCnt 2, so the flag is true.
                newPr.IsDegeneratedSelfCoving = !(matchCnt == validLines.Count);
                return newPr;
            }

            /// <summary>
            /// A merge is valid only if every active plan line in the result keeps its exact
            /// endpoints and the count of active plan lines equals activeLnCnt. Floor-line edges
            /// and edges without a plan line are ignored.
            /// </summary>
            static bool IsExpandNewPolyValid(Polygon2dObj newPoly, int activeLnCnt)
            {
                if (newPoly == null)
                    return false;
                Poly2dInfo pi = newPoly.PolyInfo;
                int newCnt = 0;
                foreach (Line2dObj l in pi.PolyLines)
                {
                    if (l.Data is IFloorLine)
                        continue;
                    IPlanLine prLn = l.Data as IPlanLine;
                    if (prLn == null)
                        continue;
                    if (!prLn.IsActive)
                        continue;
                    newCnt++;
                    if (l.From != prLn.GeoLine.From || l.To != prLn.GeoLine.To)
                        return false;
                }
                // A region with 4 active lines whose merge leaves only 3 gives false here.
                return newCnt == activeLnCnt;
            }

            /// <summary>
            /// Builds a closed strip from the reversed source line, a connector, the offset line
            /// and a closing connector.
            /// </summary>
            static Polygon2d GetOffsetPolygon(IPlanLine src, double coveSize)
            {
                List<Line2dObj> contours = new List<Line2dObj>();
                Line2dObj srcln = src.GeoLine.CloneAsLine2dArc2d();
                // Tagging the offset edge with the floor line lets ExpandPlanRegion and
                // IsExpandNewPolyValid recognise it after the boolean operation.
                Line2dObj offsetLn = srcln.GetOffsetOnRight(coveSize);
                if (offsetLn != null)
                    offsetLn.Data = src.SourceLine;
                // After reversing, srcln.To is the original start. The loop then runs: original
                // start to offset start, along the offset, offset end back to the original end.
                srcln.ReverseDirection();
                contours.Add(srcln);
                // When the offset fails on a valid arc, a pie-shaped sector through the arc centre
                // replaces the strip.
                if (offsetLn == null && srcln.IsValidArc)
                {
                    Arc2dAbs srcArc = srcln as Arc2dAbs;
                    contours.Add(new Line2d(srcln.To, srcArc.Center));
                    contours.Add(new Line2d(srcArc.Center, srcln.From));
                }
                else
                {
                    contours.Add(new Line2d(srcln.To, offsetLn.From));
                    contours.Add(offsetLn);
                    contours.Add(new Line2d(offsetLn.To, srcln.From));
                }
                Polygon2d polyOffset = new Polygon2d();
                polyOffset.CreateDirect(contours);
                // Makes the strip anticlockwise before it reaches the boolean operation.
                polyOffset.MakeAntiClockwise();
                return polyOffset;
            }
        }

  
        #region 面域查找重载

        /// <summary>
        /// Floor elevations come from a parent prism; with any other parent, null elevations are
        /// passed.
        /// </summary>
        public IList<Polygon2dObj> GetPlanDecks()
        {
            IList<IElevation> elevs = null;
            IPrism prism = this.Parent as IPrism;
            if (prism != null)
                elevs = prism.FloorElevations;
            return FepShape.GetPlanDecks(GetFloorAreaWithDoor(), elevs);
        }

        /// <summary>
        /// Starts from a copy of the floor outline and merges in the section of each wall unit at
        /// floor level; windows with altitude above 0 are skipped.
        /// </summary>
        public Polygon2dObj GetFloorAreaWithDoor()
        {
            Polygon2dObj ret = null;
            using (ObjDataStore.StoreAndClearLinesData(this, true))
            {
                ret = GeoApiPoly.ClonePolygonOrRegion(this, true);
            }
            IRoom room = this.Parent as IRoom;
            if (room == null)
                return ret;
            List<IWallUnit> triggerWus = null;
            // Dock units are added first, so the first intiveCnt entries are dock units and the
            // rest are the room's own units.
            int intiveCnt = 0;
            foreach (IWallUnit wu in room.DockWallUnits)
            {
                IWindow w = wu as IWindow;
                if (w != null && GeoMath.AreGeoGreater(w.Altitude, 0))
                    continue;
                if (triggerWus == null)
                    triggerWus = new List<IWallUnit>();
                triggerWus.Add(wu);
            }
            intiveCnt = triggerWus == null ? 0 : triggerWus.Count;
            foreach (IWallUnit wu in room.OwnWallUnits)
            {
                IWindow w = wu as IWindow;
                if (w != null && GeoMath.AreGeoGreater(w.Altitude, 0))
                    continue;
                if (triggerWus == null)
                    triggerWus = new List<IWallUnit>();
                triggerWus.Add(wu);
            }
            if (triggerWus == null || triggerWus.Count == 0)
                return ret;
            for (int i = 0; i < triggerWus.Count; i++)
            {
                // Each unit is guarded on its own; an exception skips that unit and keeps the area
                // merged so far.
                try
                {
                    IWallUnit wu = triggerWus[i];
                    bool usingDock = i < intiveCnt;
                    double middleLinePos = wu.MiddleLinePos;
                    // Dock units measure the middle line from the other face. With thickness 240
                    // and position 60 the value becomes 180.
                    if (usingDock)
                        middleLinePos = wu.FloorLine.WallSection.Thickness - middleLinePos;
                    Line2dObj ln = usingDock ? wu.DockLine.GeoLine : wu.FloorLine.GeoLine;
                    // Straight lines use width 1. Arcs use radius/1000, clamped between 1 and
                    // Measure.LogicUnitPerInch, so radius 5000 gives 5.
                    double frameLineWidth = 1;
                    if (ln.IsValidArc)
                    {
                        Arc2dAbs arc = ln as Arc2dAbs;
                        frameLineWidth = Math.Max(1, arc.Radius / 1000);
                        frameLineWidth = Math.Min(frameLineWidth, Measure.LogicUnitPerInch);
                    }
                    // Shifts the line to the left by frameLineWidth; the section depth below grows
                    // by the same amount.
                    ln = ln.GetOffsetOnRight(-frameLineWidth);
                    if (ln == null)
                        continue;
                    Interval wuIntv = usingDock ? wu.IntervalOnDockLine : wu.IntervalOnFloorLine;
                    Polygon2d wuPolyGon = WallUnit.GetWallUnitSection(ln, middleLinePos + frameLineWidth,
                         wuIntv);
                    if (wuPolyGon == null)
                        continue;
                    List<Polygon2dObj> rgn1 = new List<Polygon2dObj>();
                    List<Polygon2dObj> rgn2 = new List<Polygon2dObj>();
                    // Passes the unit's IgnoreFloorArea as one of the boolean flags; the result
                    // replaces ret only when rgn1 is empty and rgn2 holds one polygon, otherwise
                    // an info line is logged.
                    GeoApiPoly.GetBoolean(ret.PolyInfo, wuPolyGon.PolyInfo, rgn1, rgn2, false, wu.IgnoreFloorArea, true, false, true);
                    if (rgn1.Count == 0 && rgn2.Count == 1)
                        ret = rgn2[0];
                    else
                        LogFepModel.LogInfo("FepDoor.GetFloorAreaWithDoor error get area.");
                }
                catch (Exception)
                {
                }
            }
            return ret;
        }
        #endregion

        #region IPlanArea Memebers

        /// <summary>
        /// Returns the live child list, so callers edit the floor's own regions.
        /// </summary>
        public IList<IPlanRegion> PlanRegions
        {
            get { return _planRgns; }
        }
        public void AddPlanRegion(IPlanRegion pr)
        {
            FepShape.AddPlanRegion(this, pr);
        }
        public IList<IPlanCount> PlanCounts
        {
            get { return _planCounts; }
        }

        #endregion

        #region Shape Methods

        /// <summary>
        /// Visits the base shape, then plan regions, then plan counts; true from any of them stops
        /// the walk. OnLeave runs in finally, so it pairs with OnEnter even on early return.
        /// </summary>
        public override bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this))
                return false;
            se.OnEnter(this, typeof(IFepFloor));
            try
            {
                if (base.Traverse(se))
                    return true;
                if (Shape.TraverseShapes<IPlanRegion>(_planRgns, se))
                    return true;
                if (Shape.TraverseShapes<IPlanCount>(_planCounts, se))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IFepFloor));
            }
            return false;
        }

        #endregion

        #region Xmlable Members

        /// <summary>
        /// A legacy "selfCovingSize" attribute wins and is wrapped with decimeter precision;
        /// otherwise "preSelfCovingSize" is read. This goes through the setter method, not the
        /// property, so no size check is made and no delayed update is queued.
        /// </summary>
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            XmlToolkit.FromChildElement<IPlanRegion>(xmlEle, cnt, "planRegions", _planRgns);
            XmlToolkit.FromChildElement<IPlanCount>(xmlEle, cnt, "planCounts", _planCounts);

            double? selfCovingSize = xmlEle.GetAttributeAsDouble("selfCovingSize");
            if (selfCovingSize != null)
                SetPreSelfCovingSize(new PrecisionDouble(selfCovingSize.Value, LengthPrecision.Decimeter));
            else
                SetPreSelfCovingSize(XmlGeoToolkit.GetAttributeAsPrecisionDouble(xmlEle, "preSelfCovingSize"));
            // With no stored mirror flag, it is inferred from the floor lines. If every line has
            // the same CountAssignmentOnFrom, mirrored becomes its negation, so all true gives
            // SetMirrored(false). Mixed values or no lines leave it unset.
            if (Mirrored == null)
            {
                bool? firstCntFrom = null;
                foreach (IFepFloorLine l in FloorLines)
                {
                    if (firstCntFrom == null)
                    {
                        firstCntFrom = l.CountAssignmentOnFrom;
                        continue;
                    }
                    if (firstCntFrom.Value != l.CountAssignmentOnFrom)
                    {
                        firstCntFrom = null;
                        break;
                    }
                }
                if (firstCntFrom != null)
                    SetMirrored(!firstCntFrom.Value);
            }
        }

        /// <summary>
        /// Only "preSelfCovingSize" is written, and only when a size is set; the legacy attribute
        /// is read but never written.
        /// </summary>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.ToChildElement<IPlanRegion>(xmlEle, cnt, "planRegions", _planRgns, null);
            XmlToolkit.ToChildElement<IPlanCount>(xmlEle, cnt, "planCounts", _planCounts, null);


            if (_preSelfCovingSize.Value != null)
                XmlGeoToolkit.SetAttribute(xmlEle, "preSelfCovingSize", _preSelfCovingSize.Value.Value);
        }

        #endregion

        #region Update

        /// <summary>
        /// Plan regions are rebuilt after the base update, so they see the updated floor.
        /// </summary>
        protected override void UpdateInner(bool delayedUpdate)
        {
            base.UpdateInner(delayedUpdate);
            UpdatePlanRegions();
        }

        #endregion

        #region Geometry Operations

        /// <summary>
        /// Regions and counts move with the floor. Counts that become invalid are removed, and the
        /// loop runs backward so RemoveAt does not skip items.
        /// </summary>
        public override void Offset(Vector2d vt)
        {
            base.Offset(vt);
            foreach (IPlanRegion pr in _planRgns)
                pr.GeoRegion.Offset(vt);
            for (int i = _planCounts.Count - 1; i >= 0; i--)
            {
                IPlanCount pc = _planCounts[i];
                pc.Position += vt;
                if (!pc.IsValid)
                    _planCounts.RemoveAt(i);
            }
        }

        protected override void TransformChildren(Matrix2d matrix)
        {
            base.TransformChildren(matrix);

            TransformPlanArea(this, matrix);
        }

        /// <summary>
        /// Shared transform for any plan area. A reflecting matrix also flips each remaining
        /// count's SymbolReflected, and invalid counts are removed.
        /// </summary>
        internal static void TransformPlanArea(IPlanArea pa, Matrix2d matrix)
        {
            if (pa == null)
                return;
            foreach (IPlanRegion pr in pa.PlanRegions)
                pr.GeoRegion.Transform(matrix);
            bool isReflected = matrix.IsReflected;
            for (int i = pa.PlanCounts.Count - 1; i >= 0; i--)
            {
                IPlanCount pc = pa.PlanCounts[i];
                Point2d pt = pc.Position;
                matrix.Transform(ref pt);
                pc.Position = pt;
                if (!pc.IsValid)
                    pa.PlanCounts.RemoveAt(i);
                else if (isReflected)
                    pc.SymbolReflected = !pc.SymbolReflected;
            }
        }

        /// <summary>
        /// Does nothing for an invalid angle or one equal to Angle.Right; otherwise rotates the
        /// floor, its regions and counts about the origin.
        /// </summary>
        public override void Rotate(Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            base.Rotate(angle);
            foreach (IPlanRegion pr in _planRgns)
                pr.GeoRegion.Rotate(angle);
            for (int i = _planCounts.Count - 1; i >= 0; i--)
            {
                IPlanCount pc = _planCounts[i];
                Point2d pt = pc.Position;
                Point2d.Rotate(ref pt, angle);
                pc.Position = pt;
                if (!pc.IsValid)
                    _planCounts.RemoveAt(i);
            }
        }

        /// <summary>
        /// Same rules as Rotate, but the rotation is about center.
        /// </summary>
        public override void RotateAt(Point2d center, Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            base.RotateAt(center, angle);
            foreach (IPlanRegion pr in _planRgns)
                pr.GeoRegion.RotateAt(center, angle);
            for (int i = _planCounts.Count - 1; i >= 0; i--)
            {
                IPlanCount pc = _planCounts[i];
                Point2d pt = pc.Position;
                Point2d.RotateAt(ref pt, center, angle);
                pc.Position = pt;
                if (!pc.IsValid)
                    _planCounts.RemoveAt(i);
            }
        }

        /// <summary>
        /// Besides reversing the outline, each floor line flips its from-side assignment.
        /// </summary>
        public override Polygon2dObj ReverseDirection()
        {
            base.ReverseDirection();
            foreach (IFepFloorLine fLn in FloorLines)
                fLn.ReverseAssignmentOnFrom();
            return this;
        }

        #endregion
    }
}
