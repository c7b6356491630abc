/*
 * Snaps a dragged Prism so one of its floor lines comes to lie along a parallel floor line of
 * another prism in Shapes. The drag is held as an offset from StartPoint. ScanLine tries Prism's
 * floor lines in order, GetSnapSide tries the other prisms, and GetLine tests each parallel pair
 * four ways, rewriting offset by ref on the first hit. The result is StartPoint plus that offset,
 * with the matched other line in SnapFloorLine.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Geometries;

namespace Gartatec.Fep.Alignments
{
    public class SnapPrismWallRule : AlignRule
    {
        public SnapPrismWallRule() { }

        #region Public

        public IPrism Prism { get; set; }

        public Point2d StartPoint { get; set; }

        public IPrism[] Shapes { get; set; }

        public IFloorLine SnapFloorLine { get; private set; }

        #endregion

        #region AlignRule

        protected override Point2d DoAlign(Point2d point)
        {
            return this.ScanLine(point);
        }

        public override void Reset()
        {
            base.Reset();
            this.SnapFloorLine = null;
        }

        #endregion

        #region Private

        private Point2d ScanLine(Point2d point)
        {
            Vector2d offset = point - this.StartPoint;

            foreach (IFloorLine floorline in this.Prism.Floor.FloorLines)
            {
                if (this.GetSnapSide(floorline, ref offset) != null)
                {
                    return this.StartPoint + offset;
                }
            }

            return point;
        }

        protected IFloorLine GetSnapSide(IFloorLine floorline, ref Vector2d offset)
        {
            foreach (IPrism otherPrism in this.Shapes)
            {
                if (otherPrism != this.Prism)
                {
                    IFloorLine line = this.GetLine(otherPrism, floorline, ref offset);

                    if (line != null)
                    {
                        // Returns the moving prism's own line, not the matched one; the matched
                        // line is kept in SnapFloorLine.
                        return floorline;
                    }
                }
            }
            return null;
        }

        private IFloorLine GetLine(IPrism prism, IFloorLine floorline, ref Vector2d offset)
        {
            Line2dObj line1 = ((ILineShape)floorline).GeoLine;

            foreach (IFloorLine otherfloorline in prism.Floor.FloorLines)
            {
                // Only parallel lines are candidates, and the order of the four tests decides
                // which snap wins.
                if (LineHelper.IsTwoLineParallel(line1, ((ILineShape)otherfloorline).GeoLine))
                {
                    Line2dObj line2 = ((ILineShape)otherfloorline).GeoLine;

                    // The first two tests check whether an end of the shifted line projects onto
                    // the other segment within NearLength; if so, offset becomes the move that
                    // puts that end on it. With line1.From (0,0), offset (10,0.3) and line2 from
                    // (5,0) to (20,0), cross is (10,0), 0.3 away, so offset becomes (10,0) when
                    // NearLength is at least 0.3.
                    Point2d from1 = line1.From + offset;

                    Point2d cross;
                    cross = new Point2d();

                    if (this.GetProjectionDot(from1, line2, out cross) &&
                        cross.Distance(from1) <= AlignRule.NearLength)
                    {
                        offset = cross - line1.From;

                        // After the point snap, CalculateVector adjusts offset for the two floor
                        // lines by ref.
                        LineHelper.CalculateVector(floorline, otherfloorline, ref offset);

                        this.SnapFloorLine = otherfloorline;
                        this.IsAligned = true;

                        return otherfloorline;
                    }

                    Point2d from2 = line1.To + offset;

                    if (this.GetProjectionDot(from2, line2, out cross) &&
                        cross.Distance(from2) <= AlignRule.NearLength)
                    {
                        offset = cross - line1.To;

                        LineHelper.CalculateVector(floorline, otherfloorline, ref offset);

                        this.SnapFloorLine = otherfloorline;
                        this.IsAligned = true;

                        return otherfloorline;
                    }

                    // The last two tests swap roles and project an end of the other line onto the
                    // shifted segment, which covers a shifted segment reaching past both ends of
                    // the other.
                    Line2d line = new Line2d(from1, from2);

                    if (this.GetProjectionDot(line2.From, line, out cross) &&
                        cross.Distance(line2.From) <= AlignRule.NearLength)
                    {
                        // Here offset is corrected rather than replaced, by the gap from the
                        // projected point to the other line's end.
                        offset = offset + (line2.From - cross);

                        LineHelper.CalculateVector(floorline, otherfloorline, ref offset);

                        this.SnapFloorLine = otherfloorline;
                        this.IsAligned = true;

                        return otherfloorline;
                    }

                    if (this.GetProjectionDot(line2.To, line, out cross) &&
                        cross.Distance(line2.To) <= AlignRule.NearLength)
                    {
                        offset = offset + (line2.To - cross);

                        LineHelper.CalculateVector(floorline, otherfloorline, ref offset);

                        this.SnapFloorLine = otherfloorline;
                        this.IsAligned = true;

                        return otherfloorline;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Projects onto the infinite line through the line's ends, then accepts only a foot that
        /// lies on the segment; on rejection projPoint stays a default Point2d.
        /// </summary>
        protected bool GetProjectionDot(Point2d point, Line2dObj line, out Point2d projPoint)
        {
            projPoint = new Point2d();

            GeoApiLine.Line_Infinite_Point_DistanceSqr(line.From, line.To, ref point);

            if (LineHelper.IsPointOnSegment(point, line.From, line.To))
            {
                projPoint = point;
                return true;
            }
            return false;
        }

        #endregion

    }
}
