/*
 * Trims each polyline of an annotation area to the area's region and drops the polylines that
 * cannot be trimmed. UpdatePolyLines walks the area's PolyLines list and calls UpdatePolyLine for
 * each one, removing any for which it returns false. UpdatePolyLine collects the segment
 * geometries and has the geometry library split them into routes against the region polygon. It
 * then picks the longest route from the outside list and keeps, updates or deletes each segment in
 * place to match that route.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
    public class PolyLineAreaUpdater
    {
        protected IAnnotationArea _polyLineArea;

        /// <summary>
        /// The area is held by reference, so its PolyLines list and the segments of its polylines
        /// are changed in place.
        /// </summary>
        public PolyLineAreaUpdater(IAnnotationArea polyLinArea)
        {
            _polyLineArea = polyLinArea;
        }

        public void UpdatePolyLines()
        {
            List<IPolyLine> errorLst = new List<IPolyLine>();
            for (int i = 0; i < _polyLineArea.PolyLines.Count; i++)
            {
                if (UpdatePolyLine(_polyLineArea.GeoRegion, _polyLineArea.PolyLines[i]))
                {
                    continue;
                }
                else
                {
                    // Removal shifts later items down, so the index steps back to avoid skipping
                    // the next polyline.
                    _polyLineArea.PolyLines.RemoveAt(i);
                    i--;
                }
            }
        }

        private bool UpdatePolyLine(Polygon2dObj rgn, IPolyLine oldLine)
        {
            // A missing region or polyline counts as a failure, so the caller removes the
            // polyline.
            if (rgn == null || oldLine == null) return false;

            List<Line2dObj> oldLinesLst = new List<Line2dObj>();
            for (int i = 0; i < oldLine.Segments.Count; i++)
            {
                oldLinesLst.Add(oldLine.Segments[i].GeoLine);
            }

            if (!GeoApiLineSet.DetectIsContinuous(oldLinesLst))
                return false;

            ConnectedLinesPoly2dInfo connectedLines = 
                new ConnectedLinesPoly2dInfo(oldLinesLst);
            List<List<Line2dObj>> inside = new List<List<Line2dObj>>();
            List<List<Line2dObj>> outside = new List<List<Line2dObj>>();
            using (ObjDataStore.StoreAndClearListData(
              connectedLines.PolyLines, true ))
            {
                GeoApiPoly.GetRoutes(rgn.PolyInfo, 
                connectedLines, true, true, inside, outside, true, true);
                connectedLines.RemoveCloseLineFromRoute(outside);
            }

            double length1 = 0;
            List<Line2dObj> maxRouteInside = null;
            // Keeps the route with the greatest summed segment length; on a tie the earlier route
            // wins because the test is strictly greater.
            foreach (List<Line2dObj> outLns in outside)
            {
                double dist = 0;
                foreach (Line2dObj line in outLns) dist += line.Length;
                if (dist > length1)
                {
                    length1 = dist;
                    maxRouteInside = outLns;
                }
            }

            // If the longest route sums to 0.6, for example, it is under 1 and the polyline is
            // dropped.
            if (maxRouteInside == null || length1 < 1) return false; 

            for (int i = 0; i < oldLine.Segments.Count; i++)
            {
                Line2dObj geoLine = oldLine.Segments[i].GeoLine;
                if (maxRouteInside.IndexOf(geoLine) != -1)
                    continue;

                bool findInCopy = false;
                foreach (Line2dObj outerLine in maxRouteInside)
                {
                    // A route line whose Data is this segment's geometry is taken as its trimmed
                    // copy. Its endpoints, and its OnArc value when both are arcs, are written
                    // back into the segment's own geometry object.
                    if (outerLine.Data == geoLine)
                    {
                        findInCopy = true;
                        geoLine.From = outerLine.From;
                        geoLine.To = outerLine.To;
                        if (geoLine is Arc2dAbs && outerLine is Arc2dAbs)
                        {
                            (geoLine as Arc2dAbs).OnArc =
                                (outerLine as Arc2dAbs).OnArc;
                        }
                    }
                }
                if (findInCopy) continue;

                // Segments with neither the same object nor a copy in the route are deleted, and
                // the index steps back so none is skipped.
                oldLine.Segments.RemoveAt(i);
                i--;
            }
            return (oldLine.Segments.Count != 0);
        }
    }
}
