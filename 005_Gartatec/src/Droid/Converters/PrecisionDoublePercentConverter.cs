/*
 * Adapts a PrecisionDouble to and from text for a percent field through the shared Instance, since
 * the constructor is private. Convert uses the general precision formatter, and ConvertBack parses
 * with the percent parser and reports success in the tuple's first item.
 */
#nullable enable

using Gartatec.Droid.Utils;
using Gartatec.Measurement;
using System;

namespace Gartatec.Droid.Converters
{
    public class PrecisionDoublePercentConverter : ValueConverter<PrecisionDouble, string>
    {
        private PrecisionDoublePercentConverter() { }

        public static readonly PrecisionDoublePercentConverter Instance = new PrecisionDoublePercentConverter();

        public override string Convert(PrecisionDouble value)
        {
            return Measure.PrecisionDoubleToString(value);
        }

        public override Tuple<bool, PrecisionDouble> ConvertBack(string value)
        {
            var result = Measure.StringToPrecisionPercent(value);
            // An unparsable string yields (false, PrecisionDouble.Empty); otherwise the tuple
            // carries true and the parsed value.
            if (!result.HasValue)
            {
                return new Tuple<bool, PrecisionDouble>(false, PrecisionDouble.Empty);
            }
            return new Tuple<bool, PrecisionDouble>(result.HasValue, result.Value);
        }
    }

}
