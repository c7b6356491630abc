/*
 * Models a straight segment from P1 to P2 that can carry arrowheads, with bounds and hit testing
 * worked out on the untransformed points. Setting LineStyle creates or drops the internal
 * Arrowhead objects: Line keeps none, SingleArrow keeps one at P2, and DoubleArrow adds a second
 * at P1. The arrowhead size properties read from the first arrowhead and give zero when there is
 * none.
 */
using Newtonsoft.Json;
using System.Numerics;

namespace Gartatec.Sketchs
{
    public class Arrow : Shape, IArrow, IStroke
    {
        public override string ShapeType => nameof(Arrow);
        public Vector2 P1 { get; set; }
        public Vector2 P2 { get; set; }

        public uint StrokeColor { get; set; }
        public float StrokeWidth { get; set; } = 4;

        LineStyle _lineStyle;
        public LineStyle LineStyle
        {
            get => _lineStyle;
            set
            {
                _lineStyle = value;
                // Existing arrowheads are reused, not rebuilt. Switching from SingleArrow to
                // DoubleArrow keeps the head at P2 and only adds the one at P1. Going back to
                // SingleArrow drops only the P1 head.
                switch (value)
                {
                    case LineStyle.Line:
                        ArrowHead2 = ArrowHead1 = null;
                        break;
                    case LineStyle.SingleArrow:
                        ArrowHead2 = null;
                        if (ArrowHead1 == null)
                        {
                            ArrowHead1 = new Arrowhead(this, l => l.P2);
                        }
                        break;
                    case LineStyle.DoubleArrow:
                        if (ArrowHead1 == null)
                        {
                            ArrowHead1 = new Arrowhead(this, l => l.P2);
                        }
                        if (ArrowHead2 == null)
                        {
                            ArrowHead2 = new Arrowhead(this, l => l.P1);
                        }
                        break;
                }
            }
        }

        public ArrowStyle ArrowStyle { get; set; }
        [JsonIgnore]
        public float ArrowHeadHeight => ArrowHead1?.ArrowHeight ?? 0;
        [JsonIgnore]
        public float ArrowHeadLength => ArrowHead1?.ArrowLength ?? 0;

        internal Arrowhead? ArrowHead1 { get; set; }
        internal Arrowhead? ArrowHead2 { get; set; }
        public override Vector2 Center => Transform.TransformPoint((P1 + P2) / 2f);

        public Arrow()
        {

        }
        public Arrow(Vector2 p1, Vector2 p2)
            : this(null, p1, p2)
        {

        }
        public Arrow(IShape parent, Vector2 p1, Vector2 p2)
            : base(parent)
        {
            P1 = p1;
            P2 = p2;
            ArrowStyle = ArrowStyle.EquilateralTriangle;
        }

        protected override bool DoContains(Vector2 point)
        {
            // The tolerance grows with the stroke: at the default width of 4 it is 10 units. The
            // inflated bounds check is a cheap filter before the squared distance test against P1
            // and P2, which is compared with the squared tolerance (100 here).
            var tolerance = this.StrokeWidth + 6;
            var frame = Bounds.Inflate(tolerance, tolerance);
            return frame.Contains(point)
                && point.DistanceSquared(P1, P2) <= tolerance * tolerance;
        }

        protected override Rect DoGetBounds()
        {
            return Rect.FromPoints(P1, P2);
        }
    }
}
