/*
 * Snaps a dragged Prism so an end vertex of one of its floor lines lands on a vertex of another
 * prism in Shapes. The drag is held as an offset from StartPoint. ScanCorner walks Prism's floor
 * lines, GetSnapCorner walks the other prisms, and GetCorner compares end vertices. On a match the
 * offset is replaced by GetDotOffset's result, which may adjust it further using parallel walled
 * lines on both sides. The returned point is StartPoint plus the final offset, with the matched
 * vertex in SnapPoint.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Geometries;

namespace Gartatec.Fep.Alignments
{
    public class SnapPrismCornerRule : AlignRule
    {
        public SnapPrismCornerRule() { }

        #region Public

        public IPrism Prism { get; set; }

        public Point2d StartPoint { get; set; }

        public IPrism[] Shapes { get; set; }

        public Point2d? SnapPoint { get; private set; }

        #endregion

        #region AlignRule

        protected override Point2d DoAlign(Point2d point)
        {
            return this.ScanCorner(point);
        }

        public override void Reset()
        {
            base.Reset();
            this.SnapPoint = null;
        }

        #endregion

        #region Private

        private Point2d ScanCorner(Point2d point)
        {
            // offset is the displacement of the whole prism, and the helpers below rewrite it by
            // ref when a corner matches.
            Vector2d offset = point - this.StartPoint;

            foreach (IFloorLine floorline in this.Prism.Floor.FloorLines)
            {
                if (this.GetSnapCorner(floorline, ref offset).HasValue)
                {
                    // Only the first matching floor line counts; the remaining lines are not
                    // examined.
                    return this.StartPoint + offset;
                }
            }

            return point;
        }

        protected Point2d? GetSnapCorner(IFloorLine floorline, ref Vector2d offset)
        {
            foreach (IPrism otherPrism in this.Shapes)
            {
                // Prism is skipped by reference so it never snaps to itself.
                if (otherPrism != this.Prism)
                {
                    Point2d? corner = this.GetCorner(otherPrism, floorline, ref offset);

                    if (corner != null)
                    {
                        return corner;
                    }

                }
            }
            return null;
        }

        private Point2d? GetCorner(IPrism prism, IFloorLine floorline, ref Vector2d offset)
        {
            // Only the To end of each line is compared, shifted by the current drag offset.
            Point2d dot1 = ((ILineShape)floorline).GeoLine.To + offset;

            foreach (IFloorLine otherfloorline in prism.Floor.FloorLines)
            {
                Point2d dot2 = ((ILineShape)otherfloorline).GeoLine.To;

                if (dot1.Distance(dot2) < AlignRule.NearLength)
                {

                    // The match replaces offset entirely: GetDotOffset measures from the unshifted
                    // vertex, so its result is a full displacement, not a correction.
                    offset = GetDotOffset(floorline, LineHelper.GetNextFloorLine(this.Prism, floorline),
                        otherfloorline, LineHelper.GetNextFloorLine(prism, otherfloorline));

                    this.IsAligned = true;
                    this.SnapPoint = dot2;

                    return dot2;
                }
            }
            return null;
        }

        protected Vector2d GetDotOffset(IFloorLine connfloorLine, IFloorLine nextConnfloorLine, IFloorLine snapfloorline, IFloorLine nextSnapfloorline)
        {
            // The base displacement puts the moving vertex exactly on the matched one: a To of
            // (2,3) snapping to (12,3) gives (10,0).
            Vector2d vector = ((ILineShape)snapfloorline).GeoLine.To - ((ILineShape)connfloorLine).GeoLine.To;

            if (connfloorLine == null || snapfloorline == null)
            {
                return vector;
            }

            // Each block pairs the moving line or its next line (from LineHelper.GetNextFloorLine)
            // with the matched line or its next line. When a pair is parallel and both lines have
            // walls, CalculateVector adjusts vector by ref, so later blocks work on earlier
            // adjustments.
            if (LineHelper.IsTwoLineParallel(((ILineShape)connfloorLine).GeoLine, ((ILineShape)snapfloorline).GeoLine) &&
                !connfloorLine.MissingWall && !snapfloorline.MissingWall)
            {
                // When the ITopElevation test passes, the geometric lines are passed instead of
                // the floor lines.
                if (snapfloorline.Parent.Parent is ITopElevation && connfloorLine.Parent.Parent is ITopElevation)
                {
                    LineHelper.CalculateVector(((ILineShape)connfloorLine).GeoLine, ((ILineShape)snapfloorline).GeoLine, ref vector);
                }
                else
                {
                    LineHelper.CalculateVector(connfloorLine, snapfloorline, ref vector);
                }
            }

            if (LineHelper.IsTwoLineParallel(((ILineShape)connfloorLine).GeoLine, ((ILineShape)nextSnapfloorline).GeoLine) &&
                !connfloorLine.MissingWall && !nextSnapfloorline.MissingWall)
            {
                if (nextSnapfloorline.Parent.Parent is ITopElevation && connfloorLine.Parent.Parent is ITopElevation)
                {
                    LineHelper.CalculateVector(((ILineShape)connfloorLine).GeoLine, ((ILineShape)nextSnapfloorline).GeoLine, ref vector);
                }
                else
                {
                    LineHelper.CalculateVector(connfloorLine, nextSnapfloorline, ref vector);
                }
            }

            if (LineHelper.IsTwoLineParallel(((ILineShape)nextConnfloorLine).GeoLine, ((ILineShape)snapfloorline).GeoLine) &&
                !nextConnfloorLine.MissingWall && !snapfloorline.MissingWall)
            {
                if (snapfloorline.Parent.Parent is ITopElevation && connfloorLine.Parent.Parent is ITopElevation)
                {
                    LineHelper.CalculateVector(((ILineShape)connfloorLine).GeoLine, ((ILineShape)snapfloorline).GeoLine, ref vector);
                }
                else
                {
                    LineHelper.CalculateVector(nextConnfloorLine, snapfloorline, ref vector);
                }
            }

            if (LineHelper.IsTwoLineParallel(((ILineShape)nextConnfloorLine).GeoLine, ((ILineShape)nextSnapfloorline).GeoLine) &&
                !nextConnfloorLine.MissingWall && !nextSnapfloorline.MissingWall)
            {
                if (nextSnapfloorline.Parent.Parent is ITopElevation && connfloorLine.Parent.Parent is ITopElevation)
                {
                    LineHelper.CalculateVector(((ILineShape)connfloorLine).GeoLine, ((ILineShape)nextSnapfloorline).GeoLine, ref vector);
                }
                else
                {
                    LineHelper.CalculateVector(nextConnfloorLine, nextSnapfloorline, ref vector);
                }
            }

            // Without any parallel walled pair, this is just the vertex-to-vertex displacement.
            return vector;

        }

        #endregion
    }
}
