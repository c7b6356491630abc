/*
 * Arc-shaped versions of the segment and walk line shapes. Both derive from FrameArc and pass each
 * constructor straight to it, so they differ only in the ShapeType they report and the marker
 * interface they implement.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
namespace Gartatec.Fep.Model.Shapes
{
    public abstract class SegmentArc : FrameArc, ISegmentLine
    {
        /// <summary>
        /// Reports SegmentLine, the same type the straight SegmentLine class reports, so arc and
        /// straight segments are classified alike.
        /// </summary>
        public override ShapeType ShapeType { get { return Gartatec.Fep.Model.ShapeType.SegmentLine; } }

        public SegmentArc() { }
        public SegmentArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn) : base(ptFrom, ptTo, ptOn) { }
        public SegmentArc(Arc2dAbs rhs) : base(rhs) { }
    }

    /// <summary>
    /// Of the two arc types, only Walk3DArc carries an Xmlable name. SegmentArc is abstract and can
    /// only be created through a subclass.
    /// </summary>
    [Xmlable("Walk3DArc", IsUnique = true)]
    public class Walk3DArc : FrameArc, IWalk3DLine
    {
        public override ShapeType ShapeType { get { return Gartatec.Fep.Model.ShapeType.Walk3DLine; } }

        public Walk3DArc() { }
        public Walk3DArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn) : base(ptFrom, ptTo, ptOn) { }
        public Walk3DArc(Arc2dAbs rhs) : base(rhs) { }
    }
}
