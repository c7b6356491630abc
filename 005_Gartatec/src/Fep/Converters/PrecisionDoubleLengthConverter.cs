/*
 * Converts a PrecisionDouble length to and from text, formatting with Measure.LengthToString and
 * parsing with Measure.StringToPrecisionLength. Text that doesn't parse is reported as failure
 * with PrecisionDouble.Empty.
 */
using System;
using Android.Text;
using Android.Text.Method;
using Gartatec.Dimensions;
using Gartatec.Droid.Utils;
using Gartatec.Measurement;

namespace Gartatec.Fep.Converters
{
    public class PrecisionDoubleLengthConverter : ValueConverter<PrecisionDouble, string>
    {
        public static readonly PrecisionDoubleLengthConverter Instance = new PrecisionDoubleLengthConverter();

        private PrecisionDoubleLengthConverter()
        {
        }

        public override string Convert(PrecisionDouble value)
        {
            return Measure.LengthToString(value);
        }

        public override Tuple<bool, PrecisionDouble> ConvertBack(string value)
        {
            // A null result means the string could not be read as a length.
            var p = Measure.StringToPrecisionLength(value);

            if (p == null)
            {
                return new Tuple<bool, PrecisionDouble>(false, PrecisionDouble.Empty);
            }

            // p is non-null at this point, so the flag is always true and p.Value is the parsed
            // length.
            return new Tuple<bool, PrecisionDouble>(p != null, p.Value);
        }
    }
}
