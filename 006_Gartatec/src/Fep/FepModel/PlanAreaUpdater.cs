using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Updater for PlanArea.
    /// </summary>
    public class PlanAreaUpdater : RegionDividerUpdater
    {
        #region Fields

        /// <summary>
        /// Place for casting original area to target class
        /// </summary>
        protected IPlanArea _planArea;

        /// <summary>
        /// Place for casting original children list to target type.
        /// </summary>
        protected IList<IShape> _dividerShapes;

        /// <summary>
        /// Decks
        /// </summary>
        protected IList<Polygon2dObj> _decks;

        /// <summary>
        /// Old plan regions.
        /// </summary>
        protected List<IPlanRegion> _oldPlanRegions = new List<IPlanRegion>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for plan area updater.
        /// </summary>
        /// <param name="planArea">plan area.</param>
        public PlanAreaUpdater(IPlanArea planArea)
        {
            _planArea = planArea;

            // The region list is exposed as IShape for the base class.
            _dividerShapes = new ListConverter<IShape, IPlanRegion>(_planArea.PlanRegions, false);
            _decks = planArea.GetPlanDecks();
            // The snapshot is taken at construction, so regions added during the update are never
            // reuse candidates.
            _oldPlanRegions.AddRange(_planArea.PlanRegions);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Divider shapes.
        /// </summary>
        protected override IList<IShape> Dividers
        {
            get { return _dividerShapes; }
        }

        /// <summary>
        /// Decks.
        /// </summary>
        protected override IList<Polygon2dObj> Decks
        {
            get { return _decks; }
        }

        /// <summary>
        /// Get new region.
        /// </summary>
        /// <param name="deck">deck.</param>
        /// <param name="divider">divider.</param>
        /// <param name="splitLines">splitted lines.</param>
        /// <param name="lhs">left hand region.</param>
        /// <param name="rhs">right hand region.</param>
        /// <returns>true if outside.</returns>
        protected override bool GetNewRegion(Polygon2dObj deck, IShape divider,
            List<IList<Line2dObj>> splitLines, out Polygon2dObj lhs, out Poly2dInfo rhs)
        {
            return GeoApiPoly.GetDivideRegion(deck, splitLines, true, out lhs, out rhs, true);
        }

        /// <summary>
        /// Update dividers.
        /// </summary>
        /// <param name="newDivs">new dividers.</param>
        protected override void UpdateDividers(List<IShape> newDivs)
        {
            ShapeChildrenList<IPlanRegion> planRegions = _planArea.PlanRegions as ShapeChildrenList<IPlanRegion>;
            IList<IPlanRegion> newDivList = new ListConverter<IPlanRegion, IShape>(newDivs, false);
            // A ShapeChildrenList updates in a single call; any other collection is cleared and
            // refilled in newDivs order.
            if (planRegions != null)
                planRegions.Update(newDivList);
            else
            {
                _planArea.PlanRegions.Clear();
                foreach (IPlanRegion pr in newDivList)
                    _planArea.PlanRegions.Add(pr);
            }
        }

        /// <summary>
        /// Is the divider used for update?
        /// </summary>
        /// <param name="divider">divider.</param>
        /// <returns>true if the divider is valid.</returns>
        protected override bool IsAffectedDivider(IShape divider)
        {
            // Every region of the area takes part in the update.
            return true;
        }

        /// <summary>
        /// Is the divider valid?
        /// </summary>
        /// <param name="divider">divider.</param>
        /// <returns>true if the divider is valid.</returns>
        protected override bool IsValidDivider(IShape divider)
        {
            IPlanRegion pr = divider as IPlanRegion;
            // Regions whose parent is another shape are not part of this area's update.
            if (pr == null || pr.Parent != _planArea)
                return false;
            return true;
        }

        /// <summary>
        /// Get divider region.
        /// </summary>
        /// <param name="divider">divider.</param>
        protected override Polygon2dObj GetDividerRegion(IShape divider)
        {
            // Precondition: divider is an IPlanRegion.
            IPlanRegion pr = divider as IPlanRegion;
            return pr.GeoRegion;
        }

        /// <summary>
        /// Is the new region valid?
        /// </summary>
        /// <param name="retPoly">new region.</param>
        /// <param name="divider">divider.</param>
        /// <returns>true if it's valid.</returns>
        protected override bool IsNewRegionValid(Polygon2dObj retPoly, IShape divider)
        {
            return true; // plan region is always valid.
        }

        /// <summary>
        /// Create frame line.
        /// </summary>
        /// <param name="ln">geo line.</param>
        /// <returns>frame line.</returns>
        protected override Model.IFrameLine CreateFrameLine(Line2dAbs ln)
        {
            return FepShapeFactory.Instance.CreatePlanLine(ln);
        }

        /// <summary>
        /// Create arc.
        /// </summary>
        /// <param name="arc">geo arc.</param>
        /// <returns>arc frameline.</returns>
        protected override Model.IFrameLine CreateFrameArc(Arc2dAbs arc)
        {
            return FepShapeFactory.Instance.CreatePlanArc(arc);
        }

        /// <summary>
        /// Is source line from divider?
        /// </summary>
        /// <param name="srcLine">source line.</param>
        /// <param name="divider">divider.</param>
        /// <returns>true if so.</returns>
        protected override bool IsSourceLineFromDivider(Model.IFrameLine srcLine, IShape divider)
        {
            IPlanLine pln = srcLine as IPlanLine;
            IPlanRegion pr = divider as IPlanRegion;
            if (pln == null || pr == null)
                return false;
            // A line counts as from the divider only when it is a plan line whose parent is that
            // very region.
            return srcLine.Parent == divider;
        }

        /// <summary>
        /// Active frameline.
        /// </summary>
        /// <param name="divider">divider.</param>
        /// <param name="fl">frameline.</param>
        /// <param name="active">flag for active.</param>
        protected override void ActiveFrameLine(IShape divider, Model.IFrameLine fl, bool active, object sourceLine)
        {
            IPlanLine pln = fl as IPlanLine;
            // Assignability always follows the active state. A source that is not an IFepFloorLine
            // leaves SourceLine null.
            pln.IsActive = active;
            pln.IsAssignable = active;
            pln.SourceLine = sourceLine as IFepFloorLine;
        }

        /// <summary>
        /// Copy plan products assignment data from source line.
        /// </summary>
        /// <param name="newFl">new frameline.</param>
        /// <param name="srcLine">source line.</param>
        protected override void CopyDataFromSourceLine(Model.IFrameLine newFl, Model.IFrameLine srcLine)
        {
            IPlanLine newPlanLine = newFl as IPlanLine;
            IPlanLine srcPlanLine = srcLine as IPlanLine;
            // Products move only between two assignable plan lines, so inactive lines neither
            // receive nor pass on assignments.
            if ((newPlanLine != null && newPlanLine.IsAssignable) && (srcPlanLine != null && srcPlanLine.IsAssignable))
            {
                newPlanLine.CountAssignment.CopyProductsFrom(srcPlanLine.CountAssignment);
                newPlanLine.LinearAssignment.CopyProductsFrom(srcPlanLine.LinearAssignment);
            }
        }

        /// <summary>
        /// Update divider.
        /// </summary>
        /// <param name="divider">divider.</param>
        /// <param name="targetRgn">region for smart input.</param>
        /// <param name="isSplitted">is it splitted or new?</param>
        protected override void UpdateDivider(IShape divider, Region2d targetRgn, bool isSplitted)
        {
            // The region must already sit in its parent collection; for this reason
            // ProcessRemainedRegions adds a new region before calling here.
            if (divider.Parent == null)
                throw new ShapeException("Add divider before update. For revertible.");
            IPlanRegion planRgn = divider as IPlanRegion;
            PlanRegion prRgn = planRgn.GeoRegion as PlanRegion;
            // make plan lines in abstract region to plan polygon
            PlanPolygon newFrame = prRgn.Frame as PlanPolygon;
            ListConverter<IPlanLine, Line2dObj> newlines = new ListConverter<IPlanLine,Line2dObj>(targetRgn.Frame.Lines, false);
            newFrame.UpdateLines(newlines);
            // holes are updated.
            prRgn.ClearHole();
            for(int i = 0; i < targetRgn.HoleCount; i++)
            {
                PlanPolygon planHole = new PlanPolygon(planRgn);
                newlines = new ListConverter<IPlanLine, Line2dObj>(targetRgn.GetHole(i).Lines, false);
                planHole.UpdateLines(newlines);

                prRgn.AddPlanHole(planHole, false);
            }
            // Regions with AutoOptimizeSeam have their cuts reset; the others are only refreshed.
            if(planRgn.AutoOptimizeSeam)
                planRgn.ResetCutAndUpdate(null, true);
            else
                ((IDelayUpdate)planRgn).Update(true);
            // Geometry changed, so the linear and area usages of this region must be recomputed.
            NotifyUsageDirty(planRgn);
            // A rebuilt region leaves the old list, so leftover space can never claim a region
            // that already received a deck piece.
            _oldPlanRegions.Remove(planRgn);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Update whole regions of plan area with plan deck regions.
        /// </summary>
        public override void Update()
        {
            // Counts come last because they depend on the final set of regions.
            base.Update();

            // last, update count shapes.
            FepShape.UpdatePlanCounts(_planArea);
        }

        /// <summary>
        /// Update active plan lines in a plan region.
        /// </summary>
        /// <param name="planRgn">plan region to be updated.</param>
        public static void UpdateActivePlanLines(IPlanRegion planRgn)
        {
            IPlanArea planArea = planRgn.Parent as IPlanArea;
            // A region outside a plan area, or an area without geometry, only logs a warning; its
            // lines are left as they were.
            if (planArea == null || planArea.GeoRegion == null)
            {
                LogFepModel.LogWarn("PlanAreaUpdater.UpdateActivePlanLines abnormal argument.");
                return;
            }

            IList<Polygon2dObj> decks = planArea.GetPlanDecks();
            Poly2dInfo deckArea = Poly2dInfo.GetPolyInfo(decks);

            List<Poly2dInfo> lesserPlanRegions = new List<Poly2dInfo>();
            // Collects the regions that come before planRgn in the area's order. If planRgn is not
            // in the list, every region is collected.
            foreach (IPlanRegion item in planArea.PlanRegions)
            {
                if (item == planRgn)
                    break;
                lesserPlanRegions.Add(item.GeoRegion.PolyInfo);
            }
            // With no earlier regions, the whole deck area is the reference.
            Poly2dInfo lesserUnion = deckArea;
            if (lesserPlanRegions.Count != 0)
            {
                Poly2dInfo mergedPoly2dInfo = GeoApiPoly.MergePoly2dInfos(lesserPlanRegions, true, false, true);
                List<Polygon2dObj> bsPositives = new List<Polygon2dObj>();
                List<Polygon2dObj> bsNegatives = new List<Polygon2dObj>();
                using (ObjDataStore.StoreAndClearObjsData(mergedPoly2dInfo.PolyLines, false))
                {
                    GeoApiPoly.GetBoolean(deckArea, mergedPoly2dInfo, bsPositives, bsNegatives,
                                                  false, true /*ignore positives*/, false, false, true);
                }
                List<Poly2dInfo> bsAreas = new List<Poly2dInfo>();
                foreach (Polygon2dObj item in bsPositives)
                    bsAreas.Add(item.PolyInfo);
                foreach (Polygon2dObj item in bsNegatives)
                    bsAreas.Add(item.PolyInfo);
                lesserUnion = GeoApiPoly.MergePoly2dInfos(bsAreas, true, false, true);
            }
            
            // Used as a set of plan lines to activate; the values are unused.
            Dictionary<IPlanLine, Object> acts = new Dictionary<IPlanLine, Object>();
            if (lesserUnion != null)
            {
                Poly2dInfo curRgnPoly = planRgn.GeoRegion.PolyInfo;
                using (ObjDataStore.StoreAndClearListData(lesserUnion.PolyLines, false))
                {
                    using (ObjDataStore.StoreAndClearObjsData(curRgnPoly.PolyLines, true))
                    {
                        List<List<Line2dObj>> lesserOuters = new List<List<Line2dObj>>();
                        List<List<Line2dObj>> lesserInners = new List<List<Line2dObj>>();
                        GeoApiPoly.GetRoutes(lesserUnion, curRgnPoly, true, true, lesserOuters, lesserInners, true, false);

                        foreach (List<Line2dObj> lines in lesserInners)
                        {
                            foreach (Line2dObj ln in lines)
                            {
                                IPlanLine pln = ln.Data as IPlanLine;
                                // A route line is kept only if it carries a plan line that lies on
                                // this region's geometry or is already active.
                                if (pln == null
                                    || (!planRgn.GeoRegion.Lines.Contains(pln.GeoLine) && !pln.IsActive))
                                    continue;

                                // add.
                                acts[pln] = null;
                            }
                        }
                    }
                }
            }

            // processing1 done. make active properties
            foreach (IPlanLine pln in planRgn.PlanLines)
            {
                // Every line's state is rewritten: unmarked lines become inactive and unassignable
                // even if they were active before.
                if (acts.ContainsKey(pln))
                {
                    pln.IsActive = true;
                    pln.IsAssignable = true;
                }
                else
                {
                    pln.IsActive = false;
                    pln.IsAssignable = false;
                }
            }
        }

        #endregion

        #region Special Methods

        /// <summary>
        /// Process remained regions.
        /// </summary>
        /// <param name="newDivs">new divs.</param>
        protected override void ProcessRemainedRegions(List<IShape> newDivs)
        {
            Poly2dInfo mergePoly = null;
            List<Polygon2dObj> remainedPlanRgnsTemp;
            // Leftover pieces are cut against the union of regions already produced in this pass.
            // Both boolean result lists are kept as candidates.
            if (newDivs.Count > 0)
            {
                List<Poly2dInfo> polys = new List<Poly2dInfo>();
                foreach (IAreaShape item in newDivs)
                {
                    if (item != null)
                        polys.Add(item.GeoRegion.PolyInfo);
                }
                mergePoly = GeoApiPoly.MergePoly2dInfos(polys, false, false, true);
            }
            // With no new regions, or an empty merge, the leftovers are taken as they are.
            if (mergePoly != null && mergePoly.PolyLineCount > 0)
            {
                remainedPlanRgnsTemp = new List<Polygon2dObj>();
                List<Polygon2dObj> positives = new List<Polygon2dObj>();
                List<Polygon2dObj> negatives = new List<Polygon2dObj>();
                foreach (Polygon2dObj item in _remainedRgns)
                {
                    positives.Clear();
                    negatives.Clear();
                    GeoApiPoly.GetBoolean(item.PolyInfo, mergePoly,
                                          positives, negatives, false, true, true, false, true);
                    remainedPlanRgnsTemp.AddRange(positives);
                    remainedPlanRgnsTemp.AddRange(negatives);
                }
            }
            else
                remainedPlanRgnsTemp = _remainedRgns;
            // process remained plan regions as new plan regions.
            foreach (Polygon2dObj item in remainedPlanRgnsTemp)
            {
                // Leftover pieces with a signed area under 9.0 are skipped and never become
                // regions; a zero or negative signed area is skipped too.
                if (item.SignedArea < 9.0)
                    continue;
                Region2d targetRegion = GetTargetRegion(null /*no original ref for remained*/, item);
                // An old region not yet rebuilt is reused before a fresh one is created, so it
                // keeps its identity and settings on the new shape.
                IPlanRegion newPlanRegion = GetMostOverlappedOldRemainedPlanRegion(targetRegion);
                if (newPlanRegion == null)
                {
                    // make new plan region
                    newPlanRegion = FepShapeFactory.Instance.CreatePlanRegion();
                    // Only new regions get a pattern position: wall layers anchor it at the
                    // bounding box's bottom-left, others at its center. Reused regions keep
                    // theirs.
                    if (_planArea is IFepWallLayerRegion)
                        newPlanRegion.SetPatternPos(targetRegion.BoundingRect.BottomLeft, true);
                    else
                        newPlanRegion.SetPatternPos(targetRegion.BoundingRect.Center, true);
                }
                // new plan?
                if (newPlanRegion.Parent == null)
                    _planArea.PlanRegions.Add(newPlanRegion);

                UpdateDivider(newPlanRegion, targetRegion, true);
                // add to new plan region list!
                newDivs.Add(newPlanRegion);
            }
        }

        /// <summary>
        /// Get most overlapped old remained plan region.
        /// </summary>
        /// <param name="targetRgn">newly created region.</param>
        /// <returns>selected plan region or null.</returns>
        private IPlanRegion GetMostOverlappedOldRemainedPlanRegion(Region2d targetRgn)
        {
            // no old plan region.
            if (_oldPlanRegions.Count == 0)
                return null;
            // With only one old region left, it is reused whatever its overlap with the target,
            // even none.
            if (_oldPlanRegions.Count == 1)
            {
                // select first and only one.
                IPlanRegion pr = _oldPlanRegions[0];
                _oldPlanRegions.Clear();
                return pr;
            }
            // there are two or more old plan regions.
            // select most overlapped region.
            double maxArea = 0;
            int maxIndex = -1;
            // A candidate's overlap is the summed signed area of its intersection with the target.
            // The comparison is strict, so on equal overlap the earlier region is kept.
            for (int i = 0; i < _oldPlanRegions.Count; i++)
            {
                IPlanRegion pr = _oldPlanRegions[i];
                // intersection between old plan region and newly created region.
                List<Polygon2dObj> positives = new List<Polygon2dObj>();
                List<Polygon2dObj> negatives = new List<Polygon2dObj>();
                // find intersection only.
                GeoApiPoly.GetBoolean(pr.GeoRegion.PolyInfo, targetRgn.PolyInfo,
                    positives, negatives, true, true, false, false, true);
                double area = 0;
                foreach (Polygon2dObj item in positives)
                    area += item.SignedArea;
                foreach (Polygon2dObj item in negatives)
                    area += item.SignedArea;
                // maximum selection
                if (area > maxArea)
                {
                    maxArea = area;
                    maxIndex = i;
                } 
            }
            // if found.
            if (maxIndex > 0)
            {
                IPlanRegion pr = _oldPlanRegions[maxIndex];
                _oldPlanRegions.RemoveAt(maxIndex);
                return pr;
            }
            else
            {
                // select first one.
                IPlanRegion pr = _oldPlanRegions[0];
                _oldPlanRegions.RemoveAt(0);
                return pr;
            }
        }

        #endregion

        #region Notification

        /// <summary>
        /// notify usage dirty of regions and counts.
        /// </summary>
        private static void NotifyUsageDirty(IPlanRegion pr)
        {
            if (pr == null)
                return;
            foreach (IPlanLine line in pr.PlanLines)
            {
                // Lines without a linear assignment are skipped; the area assignment is always
                // notified.
                if(line.LinearAssignment != null)
                    line.LinearAssignment.NotifyUsageDirty(false);
            }
            pr.AreaAssignment.NotifyUsageDirty(false);
        }

        #endregion
    }
}
