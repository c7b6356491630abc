/*
 * Default state for straight sides: it is current once any point exists, and once a side exists
 * its length can be typed. Resize keeps the last side's direction and moves its end point to match
 * the length. The last point is replaced through the base helper, so doors and missing walls
 * follow it.
 */
using Gartatec.Commands;
using Gartatec.Dimensions;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class LineState : MeasureState
    {
        /// <summary>
        /// Shortest side accepted when placing the current point.
        /// </summary>
        readonly Length minLength = Length.FromInches(1);

        public override bool IsCurrent
        {
            get
            {
                return Measurer.Points.Count > 0;
            }
        }

        public override bool CanResize
        {
            get
            {
                return Measurer.Points.Count > 1;
            }
        }

        public LineState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            var point = ResizeLastSide(length);
            ReplaceLastPoint(commandManager, point);
            commandManager.Push();
        }

        public override bool ValidateCurrentPoint()
        {
            var lastPoint = Measurer.GetLastPoint();
            var p1 = lastPoint.Value;
            // The current point must be at least one inch from the last point, and the new side
            // must not cross the polygon.
            if (p1.Distance(Measurer.CurrentPoint.Value) >= minLength.Value)
            {
                return !Measurer.LineCrossesPolygon(Measurer.GetLastPoint().Value, Measurer.CurrentPoint.Value);
            }
            return false;
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            // Runs the base positive-length check first, and only then tests whether the resized
            // side would cross the polygon.
            var result = base.DoValidateLength(length);
            if (result.IsValid)
            {
                result = Measurer.ValidateLastLineCrosses(ResizeLastSide(length));
            }
            return result;
        }

        protected Point2d ResizeLastSide(double length)
        {
            // Offsets from the last-but-one point toward the last point by the given length,
            // keeping the side's direction.
            var point1 = Measurer.GetLastButOnePoint().Value;
            var point2 = Measurer.GetLastPoint().Value;
            return point1.Offset(point2, length);
        }
    }
}
