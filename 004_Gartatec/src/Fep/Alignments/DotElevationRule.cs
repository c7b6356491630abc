/*
 * Snaps a point to the first line endpoint, across the floor polylines of all Elevations, that
 * lies strictly within NearLength, and stores it in SnapPoint.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
    public class DotElevationRule : AlignRule
    {
        public DotElevationRule()
        {
        }
        public IEnumerable<IElevation> Elevations { get; set; }

        public Point2d? SnapPoint { get; set; }

        #region Public

        public override void Reset()
        {
            base.Reset();
            this.SnapPoint = null;
        }

        #endregion

        #region AlignRule

        protected override Point2d DoAlign(Point2d point)
        {
            // Elevations must be non-null, and iteration order decides which endpoint wins when
            // several are near.
            foreach (IElevation elevation in this.Elevations)
            {
                foreach (Line2dObj line in elevation.Floor.GeoRegion.PolyInfo.PolyLines)
                {
                    Point2d anotherFrom = line.To;

                    // Only each line's To end is tested, with a strict less-than comparison.
                    if (point.Distance(anotherFrom) < AlignRule.NearLength)
                    {
                        this.IsAligned = true;
                        this.SnapPoint = anotherFrom;
                        return anotherFrom;
                    }
                }
            }
            return point;
        }

        #endregion
    }
}
