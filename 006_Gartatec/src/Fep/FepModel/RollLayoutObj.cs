/*
 * Places layout cuts onto rolls by sliding each cut's outline to the bottom-left of a roll's free
 * areas and keeping the leftmost spot found. The single-roll PlaceCut can force a cut onto the
 * roll when it fits nowhere, while the list overload scores rolls by how far the cut would extend
 * past the last roll cut. Both call MeetsDistanceRule, then GetPlaceCut, then FinalPlaceCut, which
 * moves the outline, adds the cut to the roll and rebuilds the roll's FreeAreas.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.G3d;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    internal static class RollLayoutObj
    {
        public static bool PlaceCut(IRoll roll, ILayoutCut lc, bool forceOnNewRoll, double? maxDistance)
        {
            if (!MeetsDistanceRule(roll, lc, maxDistance))
                return false;
            Point2d ptPlace;
            Poly2dInfo area;
            // When nothing fits and forcing is allowed, the cut goes at the default point into the
            // first free area, if there is one, and is marked failed.
            if (!GetPlaceCut(roll, lc, out ptPlace, out area))
            {
                if (!forceOnNewRoll)
                    return false;
                ptPlace = new Point2d();
                if (roll.FreeAreas.Count > 0) area = roll.FreeAreas[0];
                lc.Failed = true;
            }
            else
            {
                lc.Failed = lc.Cut.Failed;
            }
            FinalPlaceCut(roll, lc, ptPlace, area);
            return true;
        }

        /// <summary>
        /// PlaceBottomLeft is called on lc.GeoInfo for each area, and the result is read back from
        /// its bounding rectangle, so the outline is left wherever the last attempt put it.
        /// </summary>
        private static bool GetPlaceCut(IRoll roll, ILayoutCut lc, out Point2d ptPlace, out Poly2dInfo area)
        {
            ptPlace = new Point2d();
            area = null;
            Point2d? ptPlaceMin = null;
            Poly2dInfo pi_Result = null;
            int freeCount = roll.FreeAreas.Count;
            for (int i = 0; i < freeCount; ++i)
            {
                var pi = roll.FreeAreas[i];
                // The early exit is only correct if FreeAreas are in left-edge order, as
                // UpdateResultAreas sorts them with PolyInfoCompareLeft: no later area can then
                // give a smaller X.
                if (ptPlaceMin != null && GeoMath.AreGeoLess(ptPlaceMin.Value.X, pi.BoundingRect.Left))
                {
                    break;
                }
                if (!PlaceCut(lc.GeoInfo, pi))
                    continue;
                // The comparison is strict, so on equal X the earlier area wins.
                if (ptPlaceMin == null || GeoMath.AreGeoLess(lc.GeoInfo.BoundingRect.Left, ptPlaceMin.Value.X))
                {
                    ptPlaceMin = lc.GeoInfo.BoundingRect.BottomLeft;
                    pi_Result = pi;
                }
            }
            if (!ptPlaceMin.HasValue) return false;
            ptPlace = ptPlaceMin.Value;
            area = pi_Result;
            return true;
        }
        private static void FinalPlaceCut(IRoll roll, ILayoutCut lc, Point2d ptPlace, Poly2dInfo area)
        {
            // The offset is relative to where GetPlaceCut last left the outline, which moves it
            // exactly to ptPlace.
            lc.GeoInfo.Offset(ptPlace - lc.GeoInfo.BoundingRect.BottomLeft);
            roll.AddLayoutCut(lc);
            if (area != null) UpdateResultAreas(roll, lc, area);
        }


        public static IRoll PlaceCut(IList<IRoll> rolls, ILayoutCut lc, double? maxDistance)
        {
            if (rolls.Count == 0)
                return null;
            if (rolls.Count == 1)
            {
                if (PlaceCut(rolls[0], lc, false, maxDistance))
                    return rolls[0];
                else
                    return null;
            }
            // With more than one roll, the cut is never forced, and null means no roll took it.
            double distanceMin = double.MaxValue;
            IRoll rollMin = null;
            Point2d ptPlace = new Point2d();
            Poly2dInfo polyInfoRes = null;
            for (int iteRollI = 0; iteRollI < rolls.Count; ++iteRollI)
            {
                var iteRoll = rolls[iteRollI];
                if (!MeetsDistanceRule(iteRoll, lc, maxDistance))
                    continue;
                Point2d ptPlaceIte;
                Poly2dInfo polyInfoResIte;
                if (!GetPlaceCut(iteRoll, lc, out ptPlaceIte, out polyInfoResIte))
                    continue;
                double lastRight = iteRoll.RollCuts.Count == 0 ? 0 : iteRoll.RollCuts[iteRoll.RollCuts.Count - 1].BoundingRect.Right;
                // This is how far the cut's right edge would reach past the last roll cut:
                // lastRight 100, X 80 and width 15 give -5.
                var iteDistance = ptPlaceIte.X + lc.GeoInfo.BoundingRect.Width - lastRight;

                if (iteDistance < distanceMin)
                {
                    distanceMin = iteDistance;
                    rollMin = iteRoll;
                    ptPlace = ptPlaceIte;
                    polyInfoRes = polyInfoResIte;
                    // A distance of zero or less adds no length to that roll, so no later roll can
                    // do better and the search stops. Ties keep the earlier roll.
                    if (GeoMath.AreGeoLessOrEqual(iteDistance, 0))
                    {
                        break;
                    }
                }
            }
            if (rollMin == null)
                return null;
            lc.Failed = lc.Cut.Failed;
            FinalPlaceCut(rollMin, lc, ptPlace, polyInfoRes);
            return rollMin;
        }
        private static bool PlaceCut(Poly2dInfo placeInfo, Poly2dInfo containerInfo)
        {
            return GeoApiPoly.PlaceBottomLeft(
                placeInfo, containerInfo
                , LayoutSetting.CutOverlapSize
                , LayoutSetting.CutXYTorlerance);
        }
        /// <summary>
        /// An empty roll or a null maxDistance always passes, and in that case the layer check is
        /// skipped too.
        /// </summary>
        private static bool MeetsDistanceRule(IRoll roll, ILayoutCut lc, double? maxDistance)
        {
            if (maxDistance != null && roll.LayoutCuts.GetEnumerator().MoveNext())
            {
                double maxDistanceSqr = maxDistance.Value * maxDistance.Value;
                var layer = lc.Cut.GetParentShape<ILayer>();
                var ptCMGrp = Shape3d.GetPoint3d(lc.Cut, ((IAreaShape)lc.Cut).GeoRegion.PolyInfo.Centroid);
                foreach (var iteLC in roll.LayoutCuts)
                {
                    var layerofIte = iteLC.Cut.GetParentShape<ILayer>();
                    // Every cut already on the roll must have the same parent layer and
                    // DuplicationIndex, and none may be the same cut.
                    if (!(layer == layerofIte && lc.DuplicationIndex == iteLC.DuplicationIndex)
                        || lc.Cut == iteLC.Cut)
                        return false;
                    var ptCMGrpIte= Shape3d.GetPoint3d(iteLC.Cut, ((IAreaShape)iteLC.Cut).GeoRegion.PolyInfo.Centroid);
                    // Squared distances between 3D centroids are compared, so a maxDistance of 50
                    // allows up to 2500.
                    if (ptCMGrp.DistanceSqr(ptCMGrpIte) > maxDistanceSqr)
                        return false;

                }
            }
            return true;
        }
        private static void UpdateResultAreas(IRoll roll, ILayoutCut lc, Poly2dInfo placedArea)
        {
            var listInter=new List<Polygon2dObj>();
            var listDiffer= new List<Polygon2dObj>();
            // Only the difference pieces in listDiffer are used. They make up what is left of the
            // used area after the cut is placed.
            GeoApiPoly.GetBoolean(placedArea,
                lc.GeoInfo, listInter, listDiffer, false, true, false, false, true);
            List<Poly2dInfo> listPis=new List<Poly2dInfo>();
            foreach (var freeArea in roll.FreeAreas)
            {
                if (freeArea != placedArea)
                    listPis.Add(freeArea);
            }
            foreach (var polygon2D in listDiffer)
            {
                var listDevided = new List<Polygon2dObj>();
                var geoInfo = polygon2D.PolyInfo;
                // A self-intersecting piece is stored as its divided parts when division succeeds,
                // and as-is otherwise.
                if (GeoApiPoly.DivideSelfIntersection(geoInfo, listDevided, true, true, true, false))
                {
                    foreach (var devidedPoly in listDevided)
                    {
                        var diveidedGeoInfo = devidedPoly.PolyInfo;
                        listPis.Add(diveidedGeoInfo);
                    }
                }
                else
                {
                    listPis.Add(geoInfo);
                }
            }
            // Sorting by left edge keeps the order that the early exit in GetPlaceCut depends on.
            listPis.Sort(Poly2dInfo.PolyInfoCompareLeft);
            roll.FreeAreas.Clear();
            foreach (var freeArea in listPis)
                roll.FreeAreas.Add(freeArea);
        }
    }
}
