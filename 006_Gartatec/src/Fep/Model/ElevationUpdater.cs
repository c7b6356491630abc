/*
 * Runs the base region-divider update for the elevations standing on one deck. The overrides
 * supply the deck outline as the area to divide, the elevations as dividers with their floors'
 * regions, and factories for new floor lines, and they apply each reshaped region back to its
 * floor. Lines made by the factories are remembered so UpdateDivider can give their walls the
 * elevation's maximum wall height. UpdateElevationLinesActived then sets each floor line active or
 * inactive from the routes between the deck and the floor.
 */
namespace Gartatec.Fep.Model
{
    using Gartatec.Fep.Model.Shapes;
    using Gartatec.GeometryLib;
    using System;
    using System.Collections.Generic;
    public class ElevationUpdater : RegionDividerUpdater
    {
        /// <summary>
        /// Passed on to Floor.Update for each rebuilt floor.
        /// </summary>
        protected bool _delayedUpdate;
        protected IList<IElevation> _elevations;
        /// <summary>
        /// Live view of _elevations typed as shapes, returned to the base class as its dividers.
        /// </summary>
        protected IList<IShape> _dividerShapes;
        protected IAreaShape _deck;
        protected List<Polygon2dObj> _decks = new List<Polygon2dObj>();
        /// <summary>
        /// Used as a set: keys are floor lines made by CreateFrameLine or CreateFrameArc, and every
        /// value is null.
        /// </summary>
        protected Dictionary<IFloorLine, object> _newFloorLines = new Dictionary<IFloorLine, object>();
        public ElevationUpdater(IAreaShape deck, IList<IElevation> eles, bool delayedUpdate)
        {
            this._deck = deck;
            Polygon2dObj largeOne = deck.GeoRegion;
            Polygon2dObj newRegion;
            // The clone of the deck region is taken inside the scope returned by
            // StoreAndClearLinesData, which is disposed once cloning ends.
            using (ObjDataStore.StoreAndClearLinesData(largeOne, true))
            {
                newRegion = GeoApiPoly.ClonePolygonOrRegion(largeOne, true);
            }
            this._decks.Add(newRegion);
            this._elevations = eles;
            this._dividerShapes = new ListConverter<IShape, IElevation>(this._elevations, false);
            this._delayedUpdate = delayedUpdate;
        }
        protected override IList<Polygon2dObj> Decks
        {
            get
            {
                return this._decks;
            }
        }
        protected override IList<IShape> Dividers
        {
            get
            {
                return this._dividerShapes;
            }
        }
        /// <summary>
        /// A ShapeChildrenList receives the new set through its own Update. Any other list is
        /// cleared and refilled in newDivs order.
        /// </summary>
        protected override void UpdateDividers(List<IShape> newDivs)
        {
            ShapeChildrenList<IElevation> ownedCollection = this._elevations as ShapeChildrenList<IElevation>;
            IList<IElevation> list = new ListConverter<IElevation, IShape>(newDivs, false);
            if (ownedCollection != null)
            {
                ownedCollection.Update(list);
                return;
            }
            this._elevations.Clear();
            foreach (IElevation elevation in list)
            {
                this._elevations.Add(elevation);
            }
        }
        protected override bool IsAffectedDivider(IShape divider)
        {
            // Only elevations standing on this updater's deck count; other shapes and null give
            // false.
            IElevation elevation = divider as IElevation;
            return elevation != null && this._deck == elevation.Deck;
        }
        protected override bool IsValidDivider(IShape divider)
        {
            IElevation elevation = divider as IElevation;
            return !(null == elevation || this._deck != elevation.Deck);
        }
        protected override Polygon2dObj GetDividerRegion(IShape divider)
        {
            IElevation eshape = divider as IElevation;
            return eshape.Floor.GeoRegion;
        }
        protected override bool IsNewRegionValid(Polygon2dObj retPoly, IShape divider)
        {
            return true;
        }
        protected override IFrameLine CreateFrameLine(Line2dAbs ln)
        {
            IFloorLine newFloorLine = Shape.Factory.CreateFloorLine(ln);
            this._newFloorLines[newFloorLine] = null;
            return newFloorLine;
        }
        protected override IFrameLine CreateFrameArc(Arc2dAbs arc)
        {
            IFloorLine newFloorLine = Shape.Factory.CreateFloorArc(arc);
            this._newFloorLines[newFloorLine] = null;
            return newFloorLine;
        }
        /// <summary>
        /// Intersects ln with every line of the elevation floor's region and returns the first
        /// colliding line that is a frame line. Returns null when the divider is not an elevation
        /// or no line qualifies.
        /// </summary>
        protected override IFrameLine GetDividerCollidedFrameLine(IShape divider, Line2dObj ln)
        {
            IElevation ele = divider as IElevation;
            if (ele == null)
            {
                return null;
            }
            List<Intersection2d> list = new List<Intersection2d>();
            Poly2dInfo region = ele.Floor.GeoRegion.PolyInfo;
            GeoApiLineSet.GetIntersectionsWithLine(region.PolyLines, ln, list, LinePart.PartOfSecond, LinePart.PartOfSecond);
            for (int i = 0; i < list.Count; i++)
            {
                Intersection2d isect = list[i];
                if (isect.cross.IsCollided)
                {
                    Polygon2dObj owner = null;
                    Line2dObj line = region.GetPolyLine(isect.indexLhs, ref owner);
                    IFrameLine fl = line as IFrameLine;
                    if (fl != null)
                    {
                        return fl;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// True only for a floor line whose parent is non-null and is this elevation's floor.
        /// </summary>
        protected override bool IsSourceLineFromDivider(IFrameLine srcLine, IShape divider)
        {
            if (srcLine == null || divider == null)
            {
                return false;
            }
            IFloorLine fl = srcLine as IFloorLine;
            IElevation ele = divider as IElevation;
            return null != fl && !(null == ele) && fl.Parent == ele.Floor && null != fl.Parent;
        }
        protected override bool IsNewLineActived(IFrameLine srcLine, IShape divider)
        {
            if (srcLine == null || divider == null)
            {
                return false;
            }
            IFloorLine fl = srcLine as IFloorLine;
            IElevation ele = divider as IElevation;
            return null != fl && !(null == ele) && fl.Parent == ele.Floor;
        }
        /// <summary>
        /// Sunken elevations never mark a line as missing its wall. For other elevations, a line
        /// misses its wall exactly when it is inactive.
        /// </summary>
        protected override void ActiveFrameLine(IShape divider, IFrameLine fl, bool active, object sourceLine)
        {
            IFloorLine floorLine = fl as IFloorLine;
            fl.IsActive = active;
            IElevation ele = divider as IElevation;
            if (ele != null && ele.IsSunken)
            {
                floorLine.MissingWall = false;
            }
            else
            {
                floorLine.MissingWall = !active;
            }
        }
        protected override void CopyDataFromSourceLine(IFrameLine newFl, IFrameLine srcLine)
        {
            IFloorLine newFloorLine = newFl as IFloorLine;
            IFloorLine srcFloorLine = srcLine as IFloorLine;
            if (newFloorLine == null || srcFloorLine == null)
            {
                return;
            }
            // Contents are copied only when neither line is missing its wall.
            if (!(newFloorLine.MissingWall || srcFloorLine.MissingWall))
            {
                newFloorLine.CopyContentsFromSource(srcFloorLine.Model, srcFloorLine);
            }
        }
        /// <summary>
        /// Rebuilds the floor from the target region: the frame takes the region's outer lines, old
        /// holes are cleared, and each region hole becomes a new FloorPolygon. Only lines this
        /// updater created get MaxWallHeight, so walls carried over keep their height. Activation
        /// is recalculated only when the region was not split.
        /// </summary>
        protected override void UpdateDivider(IShape divider, Region2d targetRgn, bool isSplitted)
        {
            IElevation ele = divider as IElevation;
            Floor floor = ele.Floor as Floor;
            double height = ele.MaxWallHeight;
            FloorPolygon fFrame = floor.Frame as FloorPolygon;
            ListConverter<IFloorLine, Line2dObj> lnListConverter = new ListConverter<IFloorLine, Line2dObj>(targetRgn.Frame.Lines, false);
            fFrame.UpdateLines(lnListConverter);
            floor.ClearHole();
            for (int i = 0; i < targetRgn.HoleCount; i++)
            {
                FloorPolygon holeFlrPoly = new FloorPolygon(floor);
                lnListConverter = new ListConverter<IFloorLine, Line2dObj>(targetRgn.GetHole(i).Lines, false);
                holeFlrPoly.UpdateLines(lnListConverter);
                floor.AddFloorHole(holeFlrPoly, false);
            }
            foreach (IFloorLine fl in floor.FloorLines)
            {
                if (this._newFloorLines.ContainsKey(fl))
                {
                    fl.Wall.Height = height;
                }
            }
            floor.Update(this._delayedUpdate);
            if (!isSplitted)
            {
                ElevationUpdater.UpdateElevationLinesActived(ele);
            }
        }
        protected override void ProcessRemainedRegions(List<IShape> newDivs)
        {
        }
        /// <summary>
        /// A floor line of ele ends up active exactly when it lies on one of the compound-area
        /// routes that GetRoutes finds between the deck region and the floor region. Only lines
        /// that are on the floor region or already active are counted. If the deck or its region is
        /// null, it logs an error and changes nothing.
        /// </summary>
        public static void UpdateElevationLinesActived(IElevation ele)
        {
            IAreaShape prtArea = ele.Deck;
            if (prtArea == null || prtArea.GeoRegion == null)
            {
                LogModel.LogError("UpdateElevationLinesActived ele abnormal.");
                return;
            }
            Polygon2dObj targetPolygon = prtArea.GeoRegion;
            Poly2dInfo targetInfo = targetPolygon.PolyInfo;
            Dictionary<IFloorLine, object> coveredLines = new Dictionary<IFloorLine, object>();
            Poly2dInfo eleInfo = ele.Floor.GeoRegion.PolyInfo;
            using (ObjDataStore.StoreAndClearLinesData(targetPolygon, false))
            {
                using (ObjDataStore.StoreAndClearObjsData(eleInfo.PolyLines, true))
                {
                    List<List<Line2dObj>> compoundPolyGons = new List<List<Line2dObj>>();
                    List<List<Line2dObj>> compoundAreas = new List<List<Line2dObj>>();
                    GeoApiPoly.GetRoutes(targetInfo, eleInfo, true, true, compoundPolyGons, compoundAreas, true, false);
                    foreach (var path in compoundAreas)
                    {
                        foreach (var l in path)
                        {
                            // Route lines carry their floor line in Data, and lines without one
                            // are skipped.
                            IFloorLine fl = l.Data as IFloorLine;
                            if (null == fl)
                            {
                                continue;
                            }
                            if (!ele.Floor.GeoRegion.Lines.Contains(fl.GeoLine) && !fl.IsActive)
                            {
                                continue;
                            }
                            coveredLines[fl] = null;
                        }
                    }
                }
            }
            // Applied after both scopes close, to every floor line of the elevation, so lines on
            // no route become inactive.
            foreach (var item in ele.Floor.FloorLines)
            {
                item.IsActive = coveredLines.ContainsKey(item);
            }
        }
    }
}
