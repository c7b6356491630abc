/*
 * Converts between PrecisionDouble values held in logic units and text in a length, area or volume
 * unit. Each unit is a UnitObj held in a static field. GetLengthObj, GetAreaObj and GetVolumeObj
 * map an enum to that object, which writes a value with PreDoubleToString and reads text with
 * StringToPreDouble. Decimal units divide by a factor and shift the precision, while feet-inch
 * units split a value into feet, inches and sixteenths. The StringToPrecision methods try a fixed
 * list of units in order and return the first one that reads the text. The static constructor runs
 * after the field initializers and adds alternate symbols to two of them.
 */
using System;
using System.Globalization;

namespace Gartatec.Measurement
{
    /// <summary>
    /// The unit objects behind Measure: each one formats a PrecisionDouble held in logic units in
    /// its unit and parses text written in it. A unit's first symbol is written, every symbol is
    /// read; text without a symbol is read in the unit it is given to.
    /// </summary>
    public static class MeasureObj
    {
        public abstract class UnitObj
        {
            /// <summary>
            /// Index 0 is the symbol that gets written. On read, every non-empty entry is tried as
            /// a suffix.
            /// </summary>
            string[] _symbols;

            protected UnitObj(string symbol)
            {
                SetUnitString(symbol);
            }

            /// <summary>
            /// FeetInchObj passes string.Empty, so its Symbol is empty and StripSymbol strips
            /// nothing from its text.
            /// </summary>
            public string Symbol { get { return _symbols[0]; } }

            public void SetUnitString(string symbol)
            {
                SetUnitString(new string[] { symbol });
            }

            public void SetUnitString(string[] symbols)
            {
                // Stores the caller's array reference as it is; a later change to that array
                // changes what this unit writes and reads.
                _symbols = symbols;
            }

            public abstract string PreDoubleToString(PrecisionDouble value);

            /// <summary>Null when the text is not a number in this unit.</summary>
            public abstract PrecisionDouble? StringToPreDouble(string str);

            /// <summary>The text without a trailing symbol of this unit, or null if it ends with another letter.</summary>
            protected string StripSymbol(string str)
            {
                // Trimming first lets text with trailing spaces after the symbol still match.
                str = str.Trim();
                foreach (string symbol in _symbols)
                {
                    // Empty symbols are skipped because every string ends with "". The comparison
                    // ignores case, and the first matching symbol in array order is stripped.
                    if (!string.IsNullOrEmpty(symbol) && str.EndsWith(symbol, StringComparison.CurrentCultureIgnoreCase))
                        return str.Substring(0, str.Length - symbol.Length).Trim();
                }
                // When no symbol matches, the trimmed text comes back unchanged and not null.
                // Another unit's suffix then makes ParseNumber's TryParse fail, which is how text
                // in other units is rejected.
                return str;
            }
        }

        /// <summary>
        /// A unit that is a fixed number of logic units. shift is the digits the unit moves the
        /// decimal point by, so a value at precision p is written with p + shift decimals.
        /// </summary>
        public class DecimalUnitObj : UnitObj
        {
            /// <summary>
            /// Logic units in one of this unit: writing divides by it and reading multiplies by it.
            /// </summary>
            readonly double _factor;
            readonly int _shift;

            public DecimalUnitObj(string symbol, double factor, int shift) : base(symbol)
            {
                _factor = factor;
                _shift = shift;
            }

            public override string PreDoubleToString(PrecisionDouble value)
            {
                // Example with factor 1000 and shift 3: value 2500 at precision -2 becomes 2.5,
                // written with -2 + 3 = 1 decimal and followed by Symbol.
                return DoubleCompatible.ToStringN(value.Value / _factor, value.Precision + _shift) + Symbol;
            }

            public override PrecisionDouble? StringToPreDouble(string str)
            {
                if (string.IsNullOrEmpty(str))
                    return null;
                int digits;
                // digits is the count of decimals typed, which sets the precision of the result.
                double? d = ParseNumber(StripSymbol(str), out digits);
                if (null == d)
                    return null;
                // This is the reverse of PreDoubleToString. With factor 1000 and shift 3, "2.5"
                // becomes 2500 at precision 1 - 3 = -2, so it round-trips.
                return new PrecisionDouble(d.Value * _factor, digits - _shift);
            }
        }

        /// <summary>
        /// Feet and inches: 10'6", 10'6-1/2" (a fraction of an inch after the fraction
        /// separator), 6", 10'. Precision -2 is whole feet, -1 whole inches, 0 and up adds inch
        /// decimals (or, with fractions, sixteenths).
        /// </summary>
        public class FeetInchObj : UnitObj
        {
            /// <summary>
            /// Chooses the style: plain feet-inch, feet-inch with fractions, decimal feet, or
            /// inches with fractions only.
            /// </summary>
            readonly LengthUnit _unit;
            /// <summary>
            /// Fractions are rounded to sixteenths of an inch and then reduced.
            /// </summary>
            const int FractionDenominator = 16;

            /// <summary>
            /// There is no unit symbol; the foot and inch marks are handled by the parsing and
            /// formatting in this class.
            /// </summary>
            public FeetInchObj(LengthUnit unit) : base(string.Empty)
            {
                _unit = unit;
            }

            public override string PreDoubleToString(PrecisionDouble value)
            {
                double inches = value.Value / Measure.LogicUnitPerInch;
                // The sign is taken off so rounding and flooring work on the magnitude. The sign
                // character is then put in front of the text.
                string sign = inches < 0 ? Measure.CharNegativeSign.ToString() : string.Empty;
                inches = Math.Abs(inches);

                // Decimal feet always use two decimals whatever the precision; 30 inches becomes
                // 2.5 feet with two decimals and the foot mark.
                if (LengthUnit.FeetInchPercent == _unit)
                    return sign + DoubleCompatible.ToStringN(inches / 12, 2) + Measure.CharFoot;

                bool fraction = LengthUnit.FeetInchFraction == _unit || LengthUnit.InchFraction == _unit;
                // Without fractions, precision -1 gives whole inches, 0 gives one inch decimal,
                // and so on.
                int decimals = fraction ? 0 : Math.Max(0, value.Precision + 1);
                // step is the rounding increment in inches: 1/16 for fractions, 10^-decimals
                // otherwise, and 12 (whole feet) at precision -2 or lower.
                double step = fraction ? 1.0 / FractionDenominator : Math.Pow(10, -decimals);
                if (!fraction && -2 >= value.Precision)
                    step = 12;
                // Rounding happens before the split into feet so a carry reaches the feet: 11.97
                // inches at precision -1 rounds to 12 and is written as 1 foot, 0 inches.
                inches = Math.Round(inches / step, MidpointRounding.AwayFromZero) * step;

                // The 1e-9 keeps a quotient such as 2.9999999 from flooring to one foot too few.
                // The inch-only unit keeps feet at 0.
                long feet = LengthUnit.InchFraction == _unit ? 0 : (long)Math.Floor(inches / 12 + 1e-9);
                // Clamps a tiny negative remainder left by floating-point subtraction.
                inches = Math.Max(0, inches - feet * 12);
                string inchText;
                if (fraction)
                {
                    long whole = (long)Math.Floor(inches + 1e-9);
                    long num = (long)Math.Round((inches - whole) * FractionDenominator);
                    long den = FractionDenominator;
                    // Reduces the fraction by halving. For 6.5 inches, whole is 6 and num is 8, so
                    // 8/16 becomes 4/8, then 2/4, then 1/2.
                    while (num != 0 && num % 2 == 0) { num /= 2; den /= 2; }
                    inchText = whole.ToString(CultureInfo.CurrentCulture);
                    // When the fraction part is zero, only the whole inches are written.
                    if (0 != num)
                        inchText += Measure.CharFractionSeparator.ToString() + num + Measure.CharFractionDivideLine + den;
                }
                else
                    inchText = DoubleCompatible.ToStringN(inches, decimals);

                if (LengthUnit.InchFraction == _unit)
                    return sign + inchText + Measure.CharInch;
                // At whole-feet precision the inch part is left off.
                if (!fraction && -2 >= value.Precision)
                    return sign + feet + Measure.CharFoot;
                // Example: FeetInch, 126 inches at precision -1. step is 1, feet is 10 and inches
                // is 6, giving 10, the foot mark, 6, the inch mark.
                return sign + feet + Measure.CharFoot + inchText + Measure.CharInch;
            }

            public override PrecisionDouble? StringToPreDouble(string str)
            {
                if (string.IsNullOrEmpty(str))
                    return null;
                str = str.Trim();
                // The leading sign is removed here and applied to the total at the end, so the
                // feet and the inches are both negated.
                bool negative = str.StartsWith(Measure.CharNegativeSign.ToString());
                if (negative)
                    str = str.Substring(1);

                // Splits at the first foot mark: feet come before it and inches after it. With no
                // mark, feetText stays null and all the text is taken as inches.
                int footMark = str.IndexOf(Measure.CharFoot);
                string feetText = -1 == footMark ? null : str.Substring(0, footMark);
                string inchText = -1 == footMark ? str : str.Substring(footMark + 1);
                bool inchMark = inchText.EndsWith(Measure.CharInch.ToString());
                if (inchMark)
                    inchText = inchText.Substring(0, inchText.Length - 1);
                // A bare number is in feet, except for the inch-only unit.
                if (-1 == footMark && !inchMark && LengthUnit.InchFraction != _unit && -1 == inchText.IndexOf(Measure.CharFractionDivideLine))
                {
                    // A bare number such as 10.5 is read as 10.5 feet. Text holding the fraction
                    // divide line stays inches.
                    feetText = inchText;
                    inchText = string.Empty;
                }

                double feet = 0;
                int digits;
                // Whole-feet precision is used until a number that was read raises it.
                int precision = -2;
                if (!string.IsNullOrEmpty(feetText))
                {
                    double? f = ParseNumber(feetText, out digits);
                    if (null == f)
                        return null;
                    feet = f.Value;
                    // Each feet decimal typed adds one to the precision: "10" gives -2, "10.5"
                    // gives -1 and "10.25" gives 0.
                    precision = digits - 2;
                }
                else if (null != feetText || string.IsNullOrEmpty(inchText))
                    return null;

                double inches = 0;
                if (!string.IsNullOrEmpty(inchText))
                {
                    int divide = inchText.IndexOf(Measure.CharFractionDivideLine);
                    if (-1 == divide)
                    {
                        double? i = ParseNumber(inchText, out digits);
                        if (null == i)
                            return null;
                        inches = i.Value;
                        // "6" gives -1 and "6.5" gives 0. Max keeps the finer of the feet and inch
                        // precisions.
                        precision = Math.Max(precision, digits - 1);
                    }
                    else
                    {
                        // whole-num/den or num/den
                        int sep = inchText.LastIndexOf(Measure.CharFractionSeparator, divide);
                        // The separator is searched backward from the divide line. With no
                        // separator, sep is -1, so the numerator starts at index 0 and the whole
                        // part is 0. "3/4" gives 0.75, and 6-1/2 in the summary's form gives 6.5.
                        string wholeText = -1 == sep ? string.Empty : inchText.Substring(0, sep);
                        double? whole = wholeText.Length == 0 ? 0 : ParseNumber(wholeText, out digits);
                        double? num = ParseNumber(inchText.Substring(sep + 1, divide - sep - 1), out digits);
                        double? den = ParseNumber(inchText.Substring(divide + 1), out digits);
                        // A zero denominator is rejected before the division.
                        if (null == whole || null == num || null == den || 0 == den.Value)
                            return null;
                        inches = whole.Value + num.Value / den.Value;
                        // Any fraction makes the precision at least 0.
                        precision = Math.Max(precision, 0);
                    }
                }

                // 10 feet 6 inches becomes 126 inches, then logic units.
                double value = (feet * 12 + inches) * Measure.LogicUnitPerInch;
                return new PrecisionDouble(negative ? -value : value, precision);
            }
        }

        /// <summary>
        /// A number in the current culture, group separators allowed; digits is the count after
        /// the decimal separator.
        /// </summary>
        static double? ParseNumber(string str, out int digits)
        {
            // digits has to be set on every path because it is an out parameter, including the
            // early returns.
            digits = 0;
            if (string.IsNullOrEmpty(str))
                return null;
            double d;
            // AllowThousands accepts group separators, so in a culture using commas for groups,
            // "1,234.5" reads as 1234.5.
            if (!double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d))
                return null;
            int sep = str.IndexOf(Measure.CharDecimalSeparator);
            // Counts every character after the first Measure.CharDecimalSeparator in the raw text:
            // "1,234.50" gives 2.
            digits = -1 == sep ? 0 : str.Length - sep - 1;
            return d;
        }

        /// <summary>
        /// Singletons that every caller shares. The shift is how many decimals the written number
        /// gains over the logic-unit precision, for example 3 for meters.
        /// </summary>
        internal static readonly DecimalUnitObj _measureMM = new DecimalUnitObj(Measure.SymbolMillimeter, Measure.LogicUnitPerMM, 0);
        internal static readonly DecimalUnitObj _measureCM = new DecimalUnitObj(Measure.SymbolCentimeter, Measure.LogicUnitPerCM, 1);
        internal static readonly DecimalUnitObj _measureMR = new DecimalUnitObj(Measure.SymbolMeter, Measure.LogicUnitPerMR, 3);
        internal static readonly DecimalUnitObj _measureLF = new DecimalUnitObj(Measure.SymbolLinearFeet, Measure.LogicUnitPerFoot, 2);
        internal static readonly DecimalUnitObj _measureYD = new DecimalUnitObj(Measure.SymbolYard, Measure.LogicUnitPerYard, 2);
        internal static readonly DecimalUnitObj _measureDM = new DecimalUnitObj(Measure.SymbolDecimeter, Measure.LogicUnitPerDM, 2);
        internal static readonly FeetInchObj _measureFI = new FeetInchObj(LengthUnit.FeetInch);
        internal static readonly FeetInchObj _measureFIF = new FeetInchObj(LengthUnit.FeetInchFraction);
        internal static readonly FeetInchObj _measureFIP = new FeetInchObj(LengthUnit.FeetInchPercent);
        internal static readonly FeetInchObj _measureIF = new FeetInchObj(LengthUnit.InchFraction);

        internal static readonly DecimalUnitObj _measureSM = new DecimalUnitObj(Measure.SymbolSquareMeter, Measure.LogicUnitPerSM, 6);
        internal static readonly DecimalUnitObj _measureSF = new DecimalUnitObj(Measure.SymbolSquareFeet, Measure.LogicUnitPerSF, 4);
        internal static readonly DecimalUnitObj _measureSY = new DecimalUnitObj(Measure.SymbolSquareYard, Measure.LogicUnitPerSY, 4);
        internal static readonly DecimalUnitObj _measureSI = new DecimalUnitObj(Measure.SymbolSquareInch, Measure.LogicUnitPerSI, 4);

        internal static readonly DecimalUnitObj _measureLiter = new DecimalUnitObj(Measure.SymbolLiter, Measure.LogicUnitPerLiter, 6);
        internal static readonly DecimalUnitObj _measureCubicMR = new DecimalUnitObj(Measure.SymbolCubicMeter, Measure.LogicUnitPerCubicMR, 9);
        internal static readonly DecimalUnitObj _measureUSGal = new DecimalUnitObj(Measure.SymbolUSGal, Measure.LogicUnitPerUSGal, 6);
        internal static readonly DecimalUnitObj _measureCubicFoot = new DecimalUnitObj(Measure.SymbolCubicFeet, Measure.LogicUnitPerCubicFoot, 6);
        internal static readonly DecimalUnitObj _measureCubicCM = new DecimalUnitObj(Measure.SymbolCubicCentimeter, Measure.LogicUnitPerCubicCM, 3);

        /// <summary>
        /// The written symbol stays first in each array; the added entries are only accepted when
        /// reading.
        /// </summary>
        static MeasureObj()
        {
            _measureMR.SetUnitString(new string[] { Measure.SymbolMeter, Measure.SymbolMeterMR });
            _measureSM.SetUnitString(new string[] { Measure.SymbolSquareMeter, Measure.SymbolSquareMeter2 });
        }

        /// <summary>
        /// A unit with no case here throws NotImplementedException.
        /// </summary>
        public static UnitObj GetLengthObj(LengthUnit unit)
        {
            switch (unit)
            {
                case LengthUnit.Millimeter: return _measureMM;
                case LengthUnit.Centimeter: return _measureCM;
                case LengthUnit.Meter: return _measureMR;
                case LengthUnit.LinearFeet: return _measureLF;
                case LengthUnit.FeetInch: return _measureFI;
                case LengthUnit.FeetInchFraction: return _measureFIF;
                case LengthUnit.FeetInchPercent: return _measureFIP;
                case LengthUnit.InchFraction: return _measureIF;
                case LengthUnit.Yard: return _measureYD;
                case LengthUnit.Decimeter: return _measureDM;
            }
            throw new NotImplementedException();
        }

        public static UnitObj GetAreaObj(AreaUnit unit)
        {
            switch (unit)
            {
                case AreaUnit.SquareMeter: return _measureSM;
                case AreaUnit.SquareFeet: return _measureSF;
                case AreaUnit.SquareYard: return _measureSY;
                case AreaUnit.SquareInch: return _measureSI;
            }
            throw new NotImplementedException();
        }

        public static UnitObj GetVolumeObj(VolumeUnit unit)
        {
            switch (unit)
            {
                case VolumeUnit.Liter: return _measureLiter;
                case VolumeUnit.CubicMeter: return _measureCubicMR;
                case VolumeUnit.USGal: return _measureUSGal;
                case VolumeUnit.CubicFeet: return _measureCubicFoot;
                case VolumeUnit.CubicCentimeter: return _measureCubicCM;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Order of trial. Millimeter is first, so a number without a symbol, such as "10", is read
        /// as 10 mm. Feet-inch text reaches FeetInchFraction only after the decimal units reject
        /// it. FeetInch, FeetInchPercent and InchFraction are not tried.
        /// </summary>
        static readonly LengthUnit[] _lengthUnits = { LengthUnit.Millimeter, LengthUnit.Centimeter, LengthUnit.Meter, LengthUnit.LinearFeet, LengthUnit.FeetInchFraction, LengthUnit.Yard, LengthUnit.Decimeter };

        /// <summary>Tries each length unit; the first that reads the text wins.</summary>
        public static PrecisionDouble? StringToPrecisionLength(string length)
        {
            LengthUnit? unit;
            return StringToPrecisionLength(length, out unit);
        }

        public static PrecisionDouble? StringToPrecisionLength(string length, out LengthUnit? unit)
        {
            // unit reports which unit read the text, or null when none did.
            foreach (LengthUnit lu in _lengthUnits)
            {
                PrecisionDouble? ret = GetLengthObj(lu).StringToPreDouble(length);
                if (null != ret)
                {
                    unit = lu;
                    return ret;
                }
            }
            unit = null;
            return null;
        }

        public static PrecisionDouble? StringToPrecisionArea(string area)
        {
            // Same rule, first unit wins: text without a symbol always reads as square meters.
            foreach (AreaUnit au in new[] { AreaUnit.SquareMeter, AreaUnit.SquareFeet, AreaUnit.SquareYard, AreaUnit.SquareInch })
            {
                PrecisionDouble? ret = GetAreaObj(au).StringToPreDouble(area);
                if (null != ret)
                    return ret;
            }
            return null;
        }

        public static PrecisionDouble? StringToPrecisionVolume(string volume)
        {
            // Text without a symbol always reads as liters, the first unit here.
            foreach (VolumeUnit vu in new[] { VolumeUnit.Liter, VolumeUnit.CubicMeter, VolumeUnit.USGal, VolumeUnit.CubicFeet, VolumeUnit.CubicCentimeter })
            {
                PrecisionDouble? ret = GetVolumeObj(vu).StringToPreDouble(volume);
                if (null != ret)
                    return ret;
            }
            return null;
        }
    }
}
