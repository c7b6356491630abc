/*
 * Converts between an int and its decimal string for edit fields; text that won't parse is
 * reported as a failed conversion instead of throwing.
 */
using System;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Converters
{
    public class IntergerConverter : ValueConverter<int, string>
    {
        public static readonly IntergerConverter Instance = new IntergerConverter();

        private IntergerConverter()
        {
        }

        public override string Convert(int value)
        {
            return value.ToString();
        }

        public override Tuple<bool, int> ConvertBack(string value)
        {
            try
            {
                // int.Parse throws on null, empty, non-numeric or out-of-range text, for example
                // "abc" or "99999999999", and each of these lands in the catch and yields (false,
                // 0).
                return new Tuple<bool, int>(true, int.Parse(value));
            }
            catch (Exception)
            {
                return new Tuple<bool, int>(false, 0);
            }
        }
    }
}
