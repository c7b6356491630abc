/*
 * Extension method that formats a double in the N (grouped) format, with a negative digit count
 * treated as zero.
 */
using System;

namespace Gartatec.Measurement
{
    public static class DoubleCompatible
    {
        public static string ToStringN(this double value, int number)
        {
            number = Math.Max(number, 0);
            string fmt = string.Format("N{0}", number);
            try
            {
                // Formats via decimal, which throws for infinity, NaN or values beyond decimal
                // range such as 1e30; the catch handles those.
                return Convert.ToDecimal(value).ToString(fmt);
            }
            catch
            {
                if (Double.IsPositiveInfinity(value)) return "∞";
                if (Double.IsNegativeInfinity(value)) return "-∞";
                if (Double.IsNaN(value)) return "NaN";
                return value.ToString(fmt);
            }
        }
    }
}
