using System;
using System.Globalization;

namespace Gartatec.Print
{
	/// <summary>
	/// 计算内核，1.0.07.1030，这个类从WPF的MathUtilities类修改而来
	/// （1.0.08.1204）改名为PrtMath
	/// </summary>
	public static class PrtMath
	{
		// There are many functions which aim to restrict length values to values that can be
		// safely used in layout, since floating-point error can quickly accumulate and result in
		// errors being rendered to the screen. These constants allow code throughout the framework
		// to use lengths as close as possible to the actual maximum values before rounding issues
		// occur.

        private static double _len_torlerance = 1E-1; // 0.1;
		/// <summary>
		/// Every tolerant test below uses this 0.1 band, so 0.05 counts as zero and 1.0 equals
		/// 1.08.
		/// </summary>
		public static double LENGTH_TOLERANCE
		{
			get { return _len_torlerance; }
		}

		public static bool IsNan(double v) { return Double.IsNaN(v); }
		public static bool IsInfinite(double v) { return Double.IsInfinity(v); }
		public static bool IsFinite(double v) { return !Double.IsInfinity(v) && !Double.IsNaN(v); }
		public static bool IsZero(double v) { return Math.Abs(v) < PrtMath.LENGTH_TOLERANCE; }
		public static bool IsNegative(double value)
		{
            // Values inside the tolerance are neither negative nor positive. For example, -0.05
            // gives false here and in IsPositive.
            if (IsZero(value))
                return false;
            return (value < 0d);
		}
        public static bool IsPositive(double value)
        {
            if (IsZero(value))
                return false;
            return !IsNegative(value);
        }
		public static bool AreEqual(double v1, double v2) { return IsZero(v1 - v2); }
		/// <summary>
		/// v1 must exceed v2 by at least the tolerance, so 1.2 is greater than 1.0 but 1.05 is not.
		/// </summary>
		public static bool AreGreater(this double v1, double v2) { return v1 > v2 && !AreEqual(v1, v2); }
		public static bool AreGreaterOrEqual(double v1, double v2) { if (v1 > v2)return true; else return AreEqual(v1, v2); }
		public static bool AreLess(double v1, double v2) { return v1 < v2 && !AreEqual(v1, v2); }
		public static bool AreLessOrEqual(this double v1, double v2) { if (v1 < v2)return true; else return AreEqual(v1, v2); }

		//
		// Summary:
		//     Converts the value to a string, paying special attention to the G17 round-trippable
		//     format and the three non-numeric values.
		//
		// Parameters:
		//   value:
		//     value
		public static string ToString(double value)
		{
			if (double.IsNegativeInfinity(value)) {
				return "-INF";
			}
			if (double.IsPositiveInfinity(value)) {
				return "INF";
			}
			// Compared by bit pattern because -0.0 == 0.0 is true, so a value comparison cannot
			// tell them apart.
			if (BitConverter.DoubleToInt64Bits(value) == NegativeZeroBits) {
				return "-0";
			}
			// "R" with the invariant culture always uses '.' as the separator and gives enough
			// digits to parse back to the same double.
			return value.ToString("R", NumberFormatInfo.InvariantInfo);
		}

		//
		// Summary:
		//     Converts the string representation of a number to its double-precision floating
		//     point number equivalent, paying special attention to the G17 round-trippable
		//     format and the three non-numeric values.
		//
		// Parameters:
		//   s:
		//     s
		public static double ToDouble(string s)
		{
			// s must not be null. Only space, tab, LF and CR are trimmed.
			s = s.Trim(WhitespaceChars);
			if (s == "-INF") {
				return double.NegativeInfinity;
			}
			if (s == "INF") {
				return double.PositiveInfinity;
			}
			double parsed;
			// The TryParse result is ignored, so text it rejects yields 0 instead of throwing.
			double.TryParse(s, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out parsed);
			double result = parsed;
			// A zero parsed from text that starts with '-' is returned as -0.0, matching the "-0"
			// written by ToString.
			if (result == 0.0 && s.Length > 0 && s[0] == '-') {
				return -0.0;
			}
			return result;
		}

		private static readonly long NegativeZeroBits = BitConverter.DoubleToInt64Bits(-0.0);
		private static readonly char[] WhitespaceChars = new char[4] { ' ', '\t', '\n', '\r' };
	}
}
