/*
 * Shortens the polygon's last side by a typed amount. DoValidateLength rejects amounts that are
 * not smaller than the side, and Resize moves the last point back towards the last-but-one point
 * through the command manager. When the measurer is a FreeDrawMeasurer in door-corner mode, the
 * limit is measured from a door's right point instead of the last-but-one point.
 */
using System.Linq;
using Gartatec.Commands;
using Gartatec.Dimensions;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Measurement;

namespace Gartatec.Fep.Tools
{
    public class MinusState:MeasureState
    {
        public FreeDrawMeasurer FreeDrawMeasurer
        {
            get { return Measurer as FreeDrawMeasurer; }
        }

        public bool Enabled { get; set; }

        public override bool IsCurrent
        {
            get { return Enabled; }
        }

        public override bool CanLocate
        {
            get { return false; }
        }

        public override bool CanEnter
        {
            get
            {
                // Needs at least two points and a straight last side; a free-draw measurer must
                // also not be placing a door.
                if (FreeDrawMeasurer == null)
                    return Measurer.Points.Count > 1 && !Measurer.LastSideIsArc();
                return Measurer.Points.Count > 1 && !Measurer.LastSideIsArc() && !FreeDrawMeasurer.DoorState.IsCurrent;
            }
        }

        public MinusState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            var r = base.DoValidateLength(length);
            if (!r.IsValid)
                return r;

            // GetLastButOnePoint and GetLastPoint follow IsReversed, so the side being shortened
            // is always the most recently drawn one.
            Point2d p1 = Measurer.GetLastButOnePoint().Value;
            Point2d p2 = Measurer.GetLastPoint().Value;


            if (FreeDrawMeasurer != null && FreeDrawMeasurer.DoorCornerState.IsCurrent)
            {
                // Picks the door whose GetRight(p1) is farthest from p1; with no doors it falls
                // back to the plain side.
                var info = FreeDrawMeasurer.GetDoors().OrderByDescending(d => d.GetRight(p1).Distance(p1)).FirstOrDefault();
                if (info == null)
                {
                    return ValidateLine(p1, p2, length);
                }
                Point2d p = info.GetRight(p1);

                return ValidateLine(p, p2, length);
            }
            return ValidateLine(p1, p2, length);
        }

        private ValidateResult ValidateLine(Point2d p1, Point2d p2, double length)
        {
            double d1 = p1.Distance(p2);
            Length l = new Length(length);
            Length l1 = new Length(d1);
            // An amount equal to the side is rejected too, because it would shrink the side to
            // zero length.
            if (l >= l1)
            {
                return new ValidateResult
                           {
                               IsValid = false,
                               Message = "It should be less than " + Measure.LengthToString(d1)
                           };
            }
            return new ValidateResult { IsValid = true };
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            // Expects a length that DoValidateLength accepted; with fewer than two points the
            // .Value calls in MinusLastSide throw.
            Point2d to = MinusLastSide(length);
            ReplaceLastPoint(commandManager, to);
            commandManager.Push();
        }

        public override void Clear()
        {
            Enabled = false;
        }

        private Point2d MinusLastSide(double length)
        {
            Point2d p1 = Measurer.GetLastButOnePoint().Value;
            Point2d p2 = Measurer.GetLastPoint().Value;
            // The amount becomes the remaining length: for a side of 100 minus 30, p1.Offset is
            // called with 70.
            length = p2.Distance(p1) - length;
            return p1.Offset(p2, length);
        }
    }
}
