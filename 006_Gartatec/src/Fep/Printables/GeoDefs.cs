using Gartatec.Measurement;

namespace Gartatec.Fep.Printables
{
    /// <summary>
    /// Imperial lengths in drawing units (millimetres).
    /// </summary>
    public static class GeoDefs
    {
        public const double c1Inch = Measure.LogicUnitPerInch;
        public const double c1Ft = 12 * c1Inch;
    }
}
