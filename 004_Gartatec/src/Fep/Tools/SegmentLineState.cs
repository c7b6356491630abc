/*
 * A measuring state that sets the last side to a given length by moving the last point along the
 * side from the last-but-one point, through the command manager. It is current whenever any point
 * exists and can resize once two points exist. It accepts any current point. For a
 * SegmentMeasurer, length validation also asks the measurer's ValidatePoint callback about the
 * first point and the resized end point.
 */
using Gartatec.Commands;
using Gartatec.GeometryLib;
using Gartatec.Geometries;

namespace Gartatec.Fep.Tools
{
    public class SegmentLineState : MeasureState
    {
        public SegmentLineState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            var point = ResizeLastSide(length);
            ReplaceLastPoint(commandManager, point);
            commandManager.Push();
        }

        public override bool CanResize
        {
            get
            {
                return Measurer.Points.Count > 1;
            }
        }

        public override bool IsCurrent
        {
            get
            {
                return Measurer.Points.Count > 0;
            }
        }

        public override bool ValidateCurrentPoint()
        {
            return true;
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            var result = base.DoValidateLength(length);
            if (result.IsValid)
            {
                // Measurers of other types keep the base validation result unchanged.
                var segmentMeasurer = Measurer as SegmentMeasurer;
                if (segmentMeasurer != null)
                {
                    var point = ResizeLastSide(length);
                    // A missing callback counts as valid.
                    var isValid = segmentMeasurer.ValidatePoint == null || segmentMeasurer.ValidatePoint(Measurer.GetFirstPoint().Value, point);
                    result = new ValidateResult() { IsValid = isValid };
                    if (!isValid)
                        result.Message = "The length is too long.";
                }
            }
            return result;
        }

        private Point2d ResizeLastSide(double length)
        {
            var startPoint = Measurer.GetLastButOnePoint().Value;
            var endPoint = Measurer.GetLastPoint().Value;
            // Unlike AddState, the requested length is passed to Offset as it is, without adding
            // the current side length.
            return startPoint.Offset(endPoint, length);
        }
    }
}
