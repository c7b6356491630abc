/*
 * A polygon measurer with an optional callback that judges a point against the first point. The
 * current point must pass both the active locate state's check and that callback. Its state list
 * adds a SegmentLineState and a PointState after the inherited states. Clear also drops the
 * callback.
 */
using Gartatec.GeometryLib;
using System;
namespace Gartatec.Fep.Tools
{
    public class SegmentMeasurer : PolygonMeasurer
    {
        public Func<Point2d, Point2d, bool> ValidatePoint { get; set; }

        protected override bool ValidateCurrentPoint()
        {
            return CurrentLocateState.ValidateCurrentPoint() && ValidateCurrentPointInsideShape();
        }

        protected override MeasureState[] SetupStates()
        {
            return new MeasureState[]{MinusState, TriangleState, NewTriangleState, AlignLineState, new SegmentLineState(this), new PointState(this)};
        }

        public override void Clear()
        {
            base.Clear();
            ValidatePoint = null;
        }

        private bool ValidateCurrentPointInsideShape()
        {
            var isValid = true;
            // The point is valid when there is no first point, no current point or no callback.
            if (this.GetFirstPoint().HasValue)
            {
                if (this.CurrentPoint.HasValue && this.ValidatePoint != null)
                    isValid = this.ValidatePoint(GetFirstPoint().Value, this.CurrentPoint.Value);
            }
            return isValid;
        }
    }
}
