/*
 * Represents a span on the segment from P1 to P4. P2 and P3 are not stored: each read computes
 * them from P1, P4, Position and Width through Offset, so they follow any change to those four
 * values.
 */
using Gartatec.GeometryLib;
using Gartatec.Geometries;

namespace Gartatec.Fep.Tools
{
    public class DoorInfo
    {
        public Point2d P1 { get; set; }
        public Point2d P2 {
            get {
                return P1.Offset(P4, Position);
            }
        }
        public Point2d P3 {
            get {
                return P1.Offset(P4, Position + Width);
            }
        }
        public Point2d P4 { get; set; }
        public double Position { get; set; }
        public double Width { get; set; }
        public bool IsOnLine(Point2d p1, Point2d p2) {
            return (p1 == P1 && p2 == P4) || (p1 == P4 && p2 == P1);
        }
        /// <summary>
        /// Any point other than P1 counts as the P4 end, which swaps left and right; GetRight
        /// mirrors this.
        /// </summary>
        public Point2d GetLeft(Point2d point) {
            if(P1 == point) {
                return P2;
            }
            return P3;
        }
        public Point2d GetRight(Point2d point) {
            if(P1 == point) {
                return P3;
            }
            return P2;
        }

    }
}
