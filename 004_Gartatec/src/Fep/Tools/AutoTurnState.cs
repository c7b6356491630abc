/*
 * A measuring state that places the next point at a right-angle turn from the last side, at a
 * given length. When only one point exists, it goes along angle 0 when turning clockwise and along
 * angle π otherwise. Resize and DoValidateLength both share the measurer's CurrentPoint. Resize
 * leaves a valid point there and locates it, and clears it if invalid. Validation sets it only
 * temporarily to read IsCurrentPointValid.
 */
using Gartatec.Commands;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class AutoTurnState : MeasureState
    {
        public AutoTurnState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        public bool Enabled
        {
            get;
            set;
        }

        public bool IsTurnClockwise
        {
            get;
            set;
        }

        public override bool CanEnter
        {
            get
            {
                // Needs at least one point, and the last side must not be an arc, because the turn
                // direction is derived from a straight side.
                return Measurer.Count > 0 && !Measurer.LastSideIsArc();
            }
        }

        public override bool CanLocate
        {
            get
            {
                return false;
            }
        }

        public override bool IsCurrent
        {
            get
            {
                return Enabled;
            }
        }

        public override void Clear()
        {
            this.Enabled = false;
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            var currentPoint = GetNextAutoTurnPoint(length);
            Measurer.CurrentPoint = currentPoint;
            if (Measurer.IsCurrentPointValid)
            {
                if (Measurer.CurrentPoint.HasValue)
                    Measurer.CurrentLocateState.Locate(commandManager);
            }
            else
            {
                // An invalid point is cleared so no crossing point stays as the current point.
                Measurer.CurrentPoint = null;
            }
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            var result = new ValidateResult();
            // Zero and negative lengths are rejected before any geometry is computed.
            if (length <= 0)
            {
                result.Message = "It should be greater than 0";
                result.IsValid = false;
                return result;
            }

            var currentPoint = GetNextAutoTurnPoint(length);
            // IsCurrentPointValid reads CurrentPoint, so the candidate must be assigned first. It
            // is then set to null, not restored to any earlier value.
            Measurer.CurrentPoint = currentPoint;
            result.IsValid = Measurer.IsCurrentPointValid;
            if (!Measurer.IsCurrentPointValid)
            {
                result.Message = "Current line cross other lines";
            }
            Measurer.CurrentPoint = null;

            return result;
        }
        
        public Point2d? GetNextAutoTurnPoint(double logicLength)
        {
            Point2d? lastPoint = Measurer.GetLastPoint();
            // With a single point there is no previous side to turn from, so a fixed angle is used
            // instead.
            if (1 == Measurer.Points.Count)
            {
                double turn = IsTurnClockwise ? 0 : System.Math.PI;
                return lastPoint.Value + new Vector2d(logicLength, new Angle(turn));
            }

            var lastButOnePoint = Measurer.GetLastButOnePoint();
            // With no points at all, the single-point branch is skipped and this returns null.
            if (lastPoint == null || lastButOnePoint == null) 
                return null;

            var lastSideAngle = new Angle(lastButOnePoint.Value, lastPoint.Value);
            // Clockwise subtracts π/2 from the last side's angle, and anticlockwise adds it. For
            // example, a side at angle 0 turned clockwise gives −π/2.
            var offsetturn = IsTurnClockwise ? -System.Math.PI / 2.00 : System.Math.PI / 2.00;
            var turnedAngle = new Angle(lastSideAngle.Radian + offsetturn);
            var offsetvec = new Vector2d(logicLength, turnedAngle);

            return lastPoint.Value + offsetvec;
        }
    }
}
