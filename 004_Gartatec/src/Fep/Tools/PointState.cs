/*
 * Acts as the state for placing the first vertex: it is current only while the measurer has no
 * points, and it never resizes.
 */
namespace Gartatec.Fep.Tools
{
    public class PointState : MeasureState
    {

        public override bool CanResize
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
                return Measurer.Count == 0;
            }
        }

        public PointState(PolygonMeasurer measurer) : base(measurer)
        {
        }

    }
}
