using Android.Graphics;
using Gartatec.Droid.Utils;
using System;

namespace Gartatec.Droid.Converters
{
	/// <summary>
	/// Converts between a fraction and the text typed for it. For example, "50%" or "50" becomes
	/// 0.5.
	/// </summary>
	public class PercentConverter : ValueConverter<double, string>
    {
        public static readonly PercentConverter Instance = new PercentConverter();

        private PercentConverter()
		{
		}

        public override string Convert(double value)
        {
            // This shows the value multiplied by 100, so 0.5 displays as "50".
            return (value * 100).ToString();
        }

        public override Tuple<bool, double> ConvertBack(string value)
        {
			// Only one trailing percent sign is removed.
			if (value.Length > 0 && value.ToCharArray()[value.Length - 1].ToString() == "%")
				value = value.Remove(value.Length - 1);

            // Text that cannot be parsed makes the conversion report failure.
            if (!double.TryParse(value, out double result))
                return new Tuple<bool, double>(false, 0.0);

			return new Tuple<bool, double>(true, result / 100);
        }
    }
}
