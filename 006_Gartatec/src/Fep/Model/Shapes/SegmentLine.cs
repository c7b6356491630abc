/*
 * Straight-line segment and walk line shapes built on FrameLine. Each constructor hands its two
 * endpoints, start point plus vector, or source line unchanged to the base, so the two types
 * differ only in the ShapeType they report and the marker interface they implement.
 */
using System.Linq;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
namespace Gartatec.Fep.Model.Shapes
{
    public abstract class SegmentLine : FrameLine, ISegmentLine
    {
        public SegmentLine() { }
        public SegmentLine(Point2d from, Point2d to) : base(from, to) { }
        public SegmentLine(Point2d from, Vector2d vt) : base(from, vt) { }
        public SegmentLine(Line2dAbs rhs) : base(rhs) { }

        public override ShapeType ShapeType { get { return Gartatec.Fep.Model.ShapeType.SegmentLine; } }
    }

    /// <summary>
    /// Of the two line types, only Walk3DLine is tagged for XML under its own name, with IsUnique
    /// set. SegmentLine is abstract, so only its subclasses are instantiated.
    /// </summary>
    [Xmlable("Walk3DLine", IsUnique = true)]
    public class Walk3DLine : FrameLine, IWalk3DLine
    {
        public Walk3DLine() { }
        public Walk3DLine(Point2d from, Point2d to) : base(from, to) { }
        public Walk3DLine(Point2d from, Vector2d vt) : base(from, vt) { }
        public Walk3DLine(Line2dAbs rhs) : base(rhs) { }

        public override ShapeType ShapeType { get { return Gartatec.Fep.Model.ShapeType.Walk3DLine; } }
    }
}
