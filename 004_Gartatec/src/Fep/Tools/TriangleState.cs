/*
 * Runs triangulation through the measurer's shared MeasureTriangulator. IsCurrent and Enable both
 * read and write Triangulator.Enabled, so enabling this state also resets the triangulator's
 * reference to the third-from-last point. Validation computes the circle crossing and checks it
 * against the polygon, and Resize moves the last point onto that crossing.
 */
using Gartatec.Commands;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class TriangleState : MeasureState
    {
        public FreeDrawMeasurer FreeDrawMeasurer
        {
            get
            {
                return Measurer as FreeDrawMeasurer;
            }
        }

        public override bool IsCurrent
        {
            get
            {
                return Measurer.Triangulator.Enabled;
            }
        }

        public override bool CanLocate
        {
            get { return false; }
        }

        public bool CanSwitchReferencePoint
        {
            // With exactly three points only index 0 can be the reference, and navigating from 0
            // resets to Count - 3, which is 0 again; so switching needs at least four points.
            get { return Enable && Measurer.Points.Count > 3; }
        }

        public override bool CanEnter
        {
            get
            {
                if (FreeDrawMeasurer == null)
                    return Measurer.Points.Count > 2 && !Measurer.LastSideIsArc();
                return Measurer.Points.Count > 2 && !Measurer.LastSideIsArc() && !FreeDrawMeasurer.DoorState.IsCurrent;
            }
        }

        public bool Enable
        {
            get { return Measurer.Triangulator.Enabled; }
            set
            {
                Measurer.Triangulator.Enabled = value;
            }
        }

        public TriangleState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        public override void Clear()
        {
            Measurer.Triangulator.Enabled = false;
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            ValidateResult r = base.DoValidateLength(length);
            if (!r.IsValid)
                return r;
            // A missing crossing rejects the length; an existing one still has to pass
            // ValidateLastLineCrosses.
            Point2d? p = Measurer.Triangulator.Triangulate(length);
            if (p.HasValue)
                return Measurer.ValidateLastLineCrosses(p.Value);
            return new ValidateResult { IsValid = false, Message = "Invalid length" };
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            // Expects a length that DoValidateLength accepted; otherwise to is null and to.Value
            // throws.
            Point2d? to = Measurer.Triangulator.Triangulate(length);

            ReplaceLastPoint(commandManager, to.Value);
            commandManager.Push();
        }
    }
}
