/*
 * Converts a nullable stringer length to and from text. A missing value is shown as zero length,
 * and text that fails to parse converts back to null with a false flag.
 */
using System;
using Gartatec.Dimensions;
using Gartatec.Droid.Utils;
using Gartatec.Measurement;

namespace Gartatec.Fep.Converters
{
    public class StringerLengthConverter : ValueConverter<double?, string>
    {
        private StringerLengthConverter()
        {
        }

        public static readonly StringerLengthConverter Instance = new StringerLengthConverter();

        public override string Convert(double? value)
        {
            // Null is formatted the same as an explicit 0, so the two cannot be told apart from
            // the text.
            if (value != null)
            {
                return Measure.LengthToString(value.Value);
            }

            return Measure.LengthToString(0);
        }

        public override Tuple<bool, double?> ConvertBack(string value)
        {
            try
            {
                var v = new Length(Measure.StringToDoubleLength(value)).Value;
                return new Tuple<bool, double?>(true, v);
            }
            catch
            {
                // Failure yields null rather than 0, keeping "no value" distinct from a zero
                // length.
                return new Tuple<bool, double?>(false, null);
            }
        }
    }
}
