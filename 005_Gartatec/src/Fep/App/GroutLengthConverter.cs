/*
 * Two-way converter between grout widths and the text shown in the width combo. It uses fractional
 * inches under the imperial system and millimetres otherwise, and a single shared instance is
 * available through Instance.
 */
using System;
using Gartatec.Droid.Utils;
using Gartatec.Measurement;

namespace Gartatec.Fep.App {
	public class GroutLengthConverter : ValueConverter<double, string> {
		public static readonly GroutLengthConverter Instance = new GroutLengthConverter();

		private GroutLengthConverter() {
		}

		public override string Convert(double value) {
			if (Measure.CurrentSystem == MeasureSystem.Imperial) {
				return Measure.LengthToString(value, LengthUnit.InchFraction);
			}
			return Measure.LengthToString(value, LengthUnit.Millimeter);
		}

		public override Tuple<bool, double> ConvertBack(string value) {
			try {
				LengthUnit unit = Measure.CurrentSystem == MeasureSystem.Imperial ? LengthUnit.InchFraction : LengthUnit.Millimeter;
				double length = Measure.StringToPrecisionLength(value, unit).Value.Value;
				return new Tuple<bool, double>(true, length);
			} catch {
				return new Tuple<bool, double>(false, 0d);
			}
		}
	}
}
