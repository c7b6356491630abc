/*
 * Converts a PrecisionDouble to and from plain numeric text through Measure, reporting text that
 * does not parse as failure with PrecisionDouble.Empty.
 */
using System;
using Gartatec.Droid.Utils;
using Gartatec.Measurement;

namespace Gartatec.Fep.Converters
{
    public class PrecisionDoubleConverter : ValueConverter<PrecisionDouble, string>
    {
        private PrecisionDoubleConverter()
        {
        }

        public static readonly PrecisionDoubleConverter Instance = new PrecisionDoubleConverter();

        public override string Convert(PrecisionDouble value)
        {
            return Measure.PrecisionDoubleToString(value);
        }

        public override Tuple<bool, PrecisionDouble> ConvertBack(string value)
        {
            // A null result marks text that Measure could not read as a precision number.
            var v = Measure.StringToPrecisionDouble(value);

            if (v == null)
            {
                return new Tuple<bool, PrecisionDouble>(false, PrecisionDouble.Empty);
            }

            // v is non-null here, so the success flag is always true on this path.
            return new Tuple<bool, PrecisionDouble>(v != null, v.Value);
        }
    }
}
