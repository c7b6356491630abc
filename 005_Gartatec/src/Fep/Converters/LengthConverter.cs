/*
 * Converts a double length to and from display text using the default Measure formatting and
 * parsing. Parse failures return (false, 0) instead of throwing.
 */
using System;
using Gartatec.Dimensions;
using Gartatec.Droid.Utils;
using Gartatec.Measurement;

namespace Gartatec.Fep.Converters
{
    public class LengthConverter : ValueConverter<double, string>
    {
        private LengthConverter()
        {
        }

        public static readonly LengthConverter Instance = new LengthConverter();

        /// <summary>
        /// Conversion factors re-exposed from Measure; LogicUnitPerInchDiv4 is the number of logic
        /// units in a quarter inch.
        /// </summary>
        public const double LogicUnitPerMM = Measure.LogicUnitPerMM;
        public const double LogicUnitPerInch = Measure.LogicUnitPerInch;
        public const double LogicUnitPerInchDiv4 = Measure.LogicUnitPerInch / 4;

        public override string Convert(double value)
        {
            return Measure.LengthToString(value);
        }

        public override Tuple<bool, double> ConvertBack(string value)
        {
            try
            {
                // The parsed double is wrapped in a Length and read back through Value, so the
                // result goes through Length's handling before it is stored.
                var v = new Length(Measure.StringToDoubleLength(value)).Value;
                return new Tuple<bool, double>(true, v);
            }
            catch
            {
                // Any exception from parsing or from building the Length is reported as a failed
                // conversion with zero.
                return new Tuple<bool, double>(false, 0);
            }
        }
    }
}
