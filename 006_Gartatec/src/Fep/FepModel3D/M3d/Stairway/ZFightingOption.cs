/*
 * Carries one setting, StairwayStepRiseOffsetZ, which starts at zero; TriangulationOnRoom only
 * passes the object on to its helpers.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Stairway
{
    public class ZFightingOption
    {
        private double stairwayStepRiseOffsetZ;

        public ZFightingOption()
        {
            stairwayStepRiseOffsetZ = 0.0;
        }

        public double StairwayStepRiseOffsetZ
        {
            get { return stairwayStepRiseOffsetZ; }
            set { stairwayStepRiseOffsetZ = value; }
        }
    }
}
