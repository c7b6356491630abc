/*
 * Converts a double length to and from text in the length unit of
 * FepShapeSettings.DefaultMeasureSetting. The unit is read on each call, so a change to that
 * setting affects the next conversion.
 */
using System;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;

namespace Gartatec.Fep.Converters
{
    public class SystemLengthConverter : ValueConverter<double, string>
    {
        private SystemLengthConverter()
        {
        }

        public static readonly SystemLengthConverter Instance = new SystemLengthConverter();

        public override string Convert(double value)
        {
            // Reading the unit here, not caching it, lets formatting follow the current setting.
            var lengthUnit = FepShapeSettings.DefaultMeasureSetting.LengthUnitSetting;
            return Measure.LengthToString(value, lengthUnit);
        }

        public override Tuple<bool, double> ConvertBack(string value)
        {
            try
            {
                var lengthUnit = FepShapeSettings.DefaultMeasureSetting.LengthUnitSetting;
                // The first .Value unwraps the parse result and the second takes its double; a
                // missing result throws and is caught below.
                var v = Measure.StringToPrecisionLength(value, lengthUnit).Value.Value;
                return new Tuple<bool, double>(true, v);
            }
            catch
            {
                // Both parse errors and a missing result come back as (false, 0).
                return new Tuple<bool, double>(false, 0);
            }
        }
    }
}
