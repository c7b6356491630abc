using System;
using System.Globalization;

namespace Gartatec.Measurement
{
    /// <summary>
    /// A value with the number of decimal digits it is known to. The precision counts digits after
    /// the decimal point of the value in logic units, so a length at LengthPrecision.Centimeter
    /// (-1) is known to 10 logic units and a price at precision 2 to the cent.
    /// </summary>
    public struct PrecisionDouble : IEquatable<PrecisionDouble>
    {
        /// <summary>The most digits a precision taken from a bare value gets.</summary>
        const int MaxAutoPrecision = 6;

        public static readonly PrecisionDouble Empty = new PrecisionDouble(0, 0);

        double _value;
        int _precision;

        public PrecisionDouble(double value, int precision)
        {
            _value = value;
            _precision = precision;
        }

        /// <summary>The precision is the fewest digits, up to six, that hold the value.</summary>
        public PrecisionDouble(double value)
            : this(value, DigitsOf(value, 0))
        {
        }

        public PrecisionDouble(PrecisionDouble rhs) : this(rhs._value, rhs._precision) { }

        public PrecisionDouble(double value, LengthPrecision precision) : this(value, (int)precision) { }
        public PrecisionDouble(double value, AreaPrecision precision) : this(value, (int)precision) { }
        public PrecisionDouble(double value, VolumePrecision precision) : this(value, (int)precision) { }

        public double Value { get { return _value; } }
        public int Precision { get { return _precision; } }

        /// <summary>The value rounded to its precision; a negative precision rounds to tens, hundreds...</summary>
        public double PreciseValue { get { return RoundTo(_value, _precision); } }

        public PrecisionDouble Abs { get { return new PrecisionDouble(Math.Abs(_value), _precision); } }

        /// <summary>
        /// Sets the precision to the fewest digits that still hold the value at its current
        /// precision, but not below minPrecision.
        /// </summary>
        public void AdjustPrecise(int minPrecision)
        {
            if (minPrecision >= _precision)
                _precision = minPrecision;
            else
                _precision = DigitsOf(PreciseValue, minPrecision, _precision);
        }

        /// <summary>The same value with at least the given precision.</summary>
        public PrecisionDouble EnsurePrecise(int minPrecision)
        {
            return new PrecisionDouble(_value, Math.Max(_precision, minPrecision));
        }

        /// <summary>The same value at the given precision.</summary>
        public PrecisionDouble GetValue(int precision)
        {
            return new PrecisionDouble(_value, precision);
        }

        /// <summary>The value held within min and max, precision kept.</summary>
        public PrecisionDouble GetValue(double min, double max)
        {
            return new PrecisionDouble(Math.Min(Math.Max(_value, min), max), _precision);
        }

        public PrecisionDouble GetMax(PrecisionDouble rhs)
        {
            return _value >= rhs._value ? this : rhs;
        }

        public int Compare(PrecisionDouble rhs)
        {
            return _value.CompareTo(rhs._value);
        }

        public bool IsValueEqual(PrecisionDouble rhs)
        {
            return _value == rhs._value;
        }

        public bool IsExactlyEqual(PrecisionDouble rhs)
        {
            return _value == rhs._value && _precision == rhs._precision;
        }

        /// <summary>Sum of the precise values, at the finer of the two precisions.</summary>
        public static PrecisionDouble PreciseAdd(PrecisionDouble lhs, PrecisionDouble rhs)
        {
            int precision = Math.Max(lhs._precision, rhs._precision);
            return new PrecisionDouble(RoundTo(lhs.PreciseValue + rhs.PreciseValue, precision), precision);
        }

        public static PrecisionDouble PreciseSub(PrecisionDouble lhs, PrecisionDouble rhs)
        {
            int precision = Math.Max(lhs._precision, rhs._precision);
            return new PrecisionDouble(RoundTo(lhs.PreciseValue - rhs.PreciseValue, precision), precision);
        }

        /// <summary>A product has as many digits as its two factors together.</summary>
        public static PrecisionDouble Multiply(PrecisionDouble lhs, PrecisionDouble rhs)
        {
            return new PrecisionDouble(lhs._value * rhs._value, lhs._precision + rhs._precision);
        }

        /// <summary>
        /// Invariant text that FromString reads back: the value with as many decimals as its
        /// precision ("12.50"), or "value:precision" where that would lose either.
        /// </summary>
        public override string ToString()
        {
            if (0 <= _precision && _precision <= 15 && Math.Round(_value, _precision) == _value)
                return _value.ToString("F" + _precision, CultureInfo.InvariantCulture);
            return _value.ToString("R", CultureInfo.InvariantCulture) + ":" + _precision.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Reads the text ToString writes; null when it is empty or no number.</summary>
        public static PrecisionDouble? FromString(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return null;
            str = str.Trim();
            int colon = str.IndexOf(':');
            double value;
            if (-1 != colon)
            {
                int precision;
                if (!double.TryParse(str.Substring(0, colon), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ||
                    !int.TryParse(str.Substring(colon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out precision))
                    return null;
                return new PrecisionDouble(value, precision);
            }
            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return null;
            int dot = str.IndexOf('.');
            return new PrecisionDouble(value, -1 == dot ? 0 : str.Length - dot - 1);
        }

        public static explicit operator double(PrecisionDouble pd)
        {
            return pd._value;
        }

        public static bool operator ==(PrecisionDouble lhs, PrecisionDouble rhs)
        {
            return lhs.IsExactlyEqual(rhs);
        }

        public static bool operator !=(PrecisionDouble lhs, PrecisionDouble rhs)
        {
            return !lhs.IsExactlyEqual(rhs);
        }

        public bool Equals(PrecisionDouble other)
        {
            return IsExactlyEqual(other);
        }

        public override bool Equals(object obj)
        {
            return obj is PrecisionDouble && IsExactlyEqual((PrecisionDouble)obj);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode() ^ _precision;
        }

        static double RoundTo(double value, int precision)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
                return value;
            if (0 <= precision)
                return Math.Round(value, Math.Min(precision, 15), MidpointRounding.AwayFromZero);
            double step = Math.Pow(10, -precision);
            return Math.Round(value / step, MidpointRounding.AwayFromZero) * step;
        }

        /// <summary>The fewest digits from min up to max at which rounding leaves the value as it is.</summary>
        static int DigitsOf(double value, int min, int max = MaxAutoPrecision)
        {
            int digits = min;
            while (digits < max && Math.Abs(RoundTo(value, digits) - value) > 1e-9 * Math.Max(1, Math.Abs(value)))
                ++digits;
            return digits;
        }
    }
}
