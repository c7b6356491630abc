/*
 * A polygon measurer whose current point must pass the active locate state's check. When a floor
 * region is set, the point must also lie inside that region or within a tiny distance of its edge.
 * Clear also drops the region.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class DivideFloorMeasurer : PolygonMeasurer
    {
        public Polygon2dObj FloorRegion { get; set; }

        protected override bool ValidateCurrentPoint()
        {
            return CurrentLocateState.ValidateCurrentPoint() && ValidateCurrentPointInsideFloor();
        }

        private bool ValidateCurrentPointInsideFloor()
        {
            bool isValid = true;
            if (FloorRegion != null)
            {
                // A positive Contains result counts as inside. The squared-distance limit of 1e-8
                // equals a distance of 1e-4, so points on or very near the boundary also pass.
                isValid = FloorRegion.Contains(CurrentPoint.Value) > 0 || FloorRegion.DistanceSqr(CurrentPoint.Value) < 0.00000001;
            }
            return isValid;
        }

        public override void Clear()
        {
            base.Clear();
            FloorRegion = null;
        }
    }
}
