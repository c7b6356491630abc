/*
 * A measuring state that lengthens the polygon's last side by a given amount, keeping the side's
 * direction, and replaces the last point through the command manager. It is current only while
 * Enabled is set, and it never locates points. It can be entered once a straight last side exists,
 * and for free-draw measuring only when the door state is not current. Length validation runs the
 * base check first, then tests the lengthened side for crossings.
 */
using Gartatec.Commands;
using Gartatec.GeometryLib;
using Gartatec.Geometries;

namespace Gartatec.Fep.Tools
{
    public class AddState : MeasureState
    {
        public FreeDrawMeasurer FreeDrawMeasurer
        {
            get
            {
                return this.Measurer as FreeDrawMeasurer;
            }
        }
        public bool Enabled
        {
            get;set;
        }

        public AddState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            var point = AddLastSide(length);
            ReplaceLastPoint(commandManager, point);
            commandManager.Push();
        }

        public override bool IsCurrent
        {
            get
            {
                return Enabled;
            }
        }

        public override bool CanLocate
        {
            get
            {
                return false;
            }
        }

        public override bool CanEnter
        {
            get
            {
                // FreeDrawMeasurer is null whenever the measurer is not a FreeDrawMeasurer,
                // because the property uses an "as" cast.
                if (this.FreeDrawMeasurer == null)
                    return Measurer.Points.Count > 1 && !Measurer.LastSideIsArc();
                else
                    return Measurer.Points.Count > 1 && !Measurer.LastSideIsArc() && !this.FreeDrawMeasurer.DoorState.IsCurrent;
            }
        }

        public override void Clear()
        {
            this.Enabled = false;
        }

        /// <summary>
        /// Adds the requested length to the current length of the last side and passes the total to
        /// Offset, with the side's direction vector taken from the last-but-one point. For example,
        /// a side of length 3 and an input of 2 give a total of 5 from the start point.
        /// </summary>
        private Point2d AddLastSide(double length)
        {
            var startPoint = Measurer.GetLastButOnePoint().Value;
            var endPoint = Measurer.GetLastPoint().Value;
            var lastLength = endPoint.Distance(startPoint);
            length += lastLength;
            return startPoint.Offset(length, endPoint - startPoint);
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            ValidateResult result = base.DoValidateLength(length);
            if (result.IsValid)
            {
                // The crossing check is done on the lengthened end point, so the whole extended
                // side is tested against the other sides.
                result = Measurer.ValidateLastLineCrosses(AddLastSide(length));
            }
            return result;
        }
    }
}
