/*
 * Expresses each length, area and volume unit as a multiple of a logic unit equal to one
 * millimeter (squared for area, cubed for volume), and converts values to and from display text.
 * Formatting and parsing resolve a unit and hand the work to the matching MeasureObj unit object;
 * parsing first tries the default unit's parser and then falls back to MeasureObj's general
 * parsers. The measure system, default units and default precisions are thread-static and set up
 * lazily on each thread, while unit symbols and the cached allowed-character strings are shared by
 * all threads. Changing a symbol pushes it to its MeasureObj unit object and clears the
 * allowed-character cache built from it. Setting CurrentSystem resets the default units, and each
 * default-unit setter ignores units from the other system.
 */
using System;
using System.Text;
using System.Globalization;
using System.ComponentModel;
using System.Collections.Generic;

namespace Gartatec.Measurement
{
    public static class Measure
    {

        /// <summary>
        /// Length constants below are in millimeters, area constants in square millimeters and
        /// volume constants in cubic millimeters, e.g. LogicUnitPerMR = 10 * 10 * 10 = 1000.
        /// </summary>
        public const double LogicUnitPerMM = 1.0;
        public const double LogicUnitPerCM = 10;
        public const double LogicUnitPerDM = LogicUnitPerCM * 10;
        public const double LogicUnitPerMR = LogicUnitPerDM * 10;
        /// <summary>
        /// 1000 * 1000 = 1,000,000 square millimeters per square meter.
        /// </summary>
        public const double LogicUnitPerSM = LogicUnitPerMR * LogicUnitPerMR;
        /// <summary>
        /// A liter is 1000 cm³ of 1000 mm³ each, so 1,000,000 cubic millimeters; this is a volume
        /// factor even though it equals LogicUnitPerSM.
        /// </summary>
        public const double LogicUnitPerLiter = 1000 * 1000;
        /// <summary>
        /// 1000³ = 1,000,000,000 cubic millimeters per cubic meter.
        /// </summary>
        public const double LogicUnitPerCubicMR = LogicUnitPerMR * LogicUnitPerMR * LogicUnitPerMR;

        /// <summary>
        /// The imperial factors below derive from 25.4 mm per inch, e.g. foot = 25.4 * 12 = 304.8
        /// and square foot = 304.8² = 92,903.04.
        /// </summary>
        public const double LogicUnitPerInch = 25.4;
        public const double INCH_MM = LogicUnitPerInch;
        public const double LogicUnitPerFoot = LogicUnitPerInch * 12;
        public const double LogicUnitPerSF = LogicUnitPerFoot * LogicUnitPerFoot;
        /// <summary>
        /// 3.78541 liters per US gallon times the liter factor, about 3,785,410 cubic millimeters.
        /// </summary>
        public const double LogicUnitPerUSGal = 3.78541 * LogicUnitPerLiter;

        /// <summary>
        /// 304.8 * 3 = 914.4 mm per yard, so a square yard is 836,127.36 and a square inch 645.16
        /// square millimeters.
        /// </summary>
        public const double LogicUnitPerYard = LogicUnitPerFoot * 3;

        public const double LogicUnitPerSY = LogicUnitPerYard * LogicUnitPerYard;

        public const double LogicUnitPerSI = LogicUnitPerInch * LogicUnitPerInch;
        /// <summary>
        /// 304.8³ ≈ 28,316,846.6 cubic millimeters; the cubic centimeter below is 10³ = 1000.
        /// </summary>
        public const double LogicUnitPerCubicFoot = LogicUnitPerFoot * LogicUnitPerFoot * LogicUnitPerFoot;
        public const double LogicUnitPerCubicCM = LogicUnitPerCM * LogicUnitPerCM * LogicUnitPerCM;

         //STORING Defaults
        #region STORING
        [ThreadStatic]
        static MeasureSystem _curSystem;
        /// <summary>
        /// Like _curSystem above, each ThreadStatic field has a separate copy per thread that
        /// starts at the type's default value, so a setting made on one thread is invisible on
        /// others.
        /// </summary>
        [ThreadStatic]
        static LengthUnit _defLengthUnit;
        [ThreadStatic]
        static AreaUnit _defAreaUnit;
        [ThreadStatic]
        static VolumeUnit _defVolumeUnit;

        /// <summary>
        /// False on every new thread until InitDefaultUnits runs there; a field initializer on a
        /// ThreadStatic field would only take effect on the thread that ran the static constructor,
        /// so defaults are set through this flag instead.
        /// </summary>
        [ThreadStatic]
        static bool _defUnitsInited;

        [ThreadStatic]
        static LengthPrecision _defLengthPrecision;
        [ThreadStatic]
        static AreaPrecision _defAreaPrecision;
        [ThreadStatic]
        static VolumePrecision _defCubicPrecision;

        /// <summary>
        /// Same per-thread first-use flag for the three precision fields, set by
        /// InitDefaultPrecisions.
        /// </summary>
        [ThreadStatic]
        static bool _defPrecisionsInited;

        /// <summary>
        /// Foot and inch marks are among the characters PossibleLengthChars lets through filtering.
        /// </summary>
        public readonly static char CharFoot = '\'';
        public readonly static char CharInch = '"';
        public readonly static char CharNegativeSign = '-';

        /// <summary>
        /// The fraction separator is the same character as CharNegativeSign, so adding it to
        /// PossibleLengthChars also keeps minus signs in length text.
        /// </summary>
        public readonly static char CharFractionSeparator = '-';
        public readonly static char CharFractionDivideLine = '/';

        //Shortcuts
        public static char CharDecimalSeparator
        {
            // Read from the current culture on every call: the first character of the trimmed
            // separator, or '.' if trimming leaves nothing, so a multi-character separator is cut
            // to its first character.
            get
            {
                string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Trim();
                if (0 < sep.Length)
                    return sep[0];
                return '.';
            }
        }

        //UNIT SYMBOL
        static string _symbolMM = "MM";
        /// <summary>
        /// Each length symbol setter stores the text, clears the cached PossibleLengthChars so it
        /// is rebuilt from the new symbols on its next read, and updates the MeasureObj unit object
        /// that formats and parses that unit.
        /// </summary>
        public static string SymbolMillimeter { get { return _symbolMM; } set { _symbolMM = value; _possibleLengthChars = null; MeasureObj._measureMM.SetUnitString(_symbolMM); } }

        static string _symbolCM = "CM";
        public static string SymbolCentimeter { get { return _symbolCM; } set { _symbolCM = value; _possibleLengthChars = null; MeasureObj._measureCM.SetUnitString(_symbolCM); } }

        static string _symbolMR = "M";
        /// <summary>
        /// The meter unit object receives both SymbolMeter and SymbolMeterMR, so either spelling
        /// parses as meters; changing either property re-sends the pair.
        /// </summary>
        public static string SymbolMeter { get { return _symbolMR; } set { _symbolMR = value; _possibleLengthChars = null; MeasureObj._measureMR.SetUnitString(new string[] { _symbolMR, _symbolMRMR }); } }
        //返回米 有时候是 MR 有时候是 M， 3*3米等等显示的时候可能被切块算成9M 但是 不想改变设置， 就让Parse的时候能够识别不同的M的写法就可以了

        static string _symbolMRMR = "MR";
        public static string SymbolMeterMR { get { return _symbolMRMR; } set { _symbolMRMR = value; _possibleLengthChars = null; MeasureObj._measureMR.SetUnitString(new string[] { _symbolMR, _symbolMRMR }); } }

        static string _symbolLF = "LF";
        public static string SymbolLinearFeet { get { return _symbolLF; } set { _symbolLF = value; _possibleLengthChars = null; MeasureObj._measureLF.SetUnitString(_symbolLF); } }

        static string _symbolYD = "YD";
        public static string SymbolYard { get { return _symbolYD; } set { _symbolYD = value; _possibleLengthChars = null; MeasureObj._measureYD.SetUnitString(_symbolYD); } }

        static string _symbolDM = "DM";
        public static string SymbolDecimeter { get { return _symbolDM; } set { _symbolDM = value; _possibleLengthChars = null; MeasureObj._measureDM.SetUnitString(_symbolDM); } }

        static string _symbolSM = "M²";
        /// <summary>
        /// Square meters likewise accept both SymbolSquareMeter and SymbolSquareMeter2; these
        /// setters clear the area cache rather than the length one.
        /// </summary>
        public static string SymbolSquareMeter { get { return _symbolSM; } set { _symbolSM = value; _possibleAreaChars = null; MeasureObj._measureSM.SetUnitString(new string[] { _symbolSM, _symbolSM2 }); } }
        public static string SymbolSquareMeter2 { get { return _symbolSM2; } set { _symbolSM2 = value; _possibleAreaChars = null; MeasureObj._measureSM.SetUnitString(new string[] { _symbolSM, _symbolSM2 }); } }

        static string _symbolSM2 = "M2";

        static string _symbolSF = "SF";
        public static string SymbolSquareFeet { get { return _symbolSF; } set { _symbolSF = value; _possibleAreaChars = null; MeasureObj._measureSF.SetUnitString(_symbolSF); } }

        static string _symbolSY = "SY";
        public static string SymbolSquareYard { get { return _symbolSY; } set { _symbolSY = value; _possibleAreaChars = null; MeasureObj._measureSY.SetUnitString(_symbolSY); } }

        static string _symbolSI = "SI";
        public static string SymbolSquareInch { get { return _symbolSI; } set { _symbolSI = value; _possibleAreaChars = null; MeasureObj._measureSI.SetUnitString(_symbolSI); } }


        static string _symbolLiter = "Liter";
        /// <summary>
        /// Volume symbol setters clear PossibleVolumeChars instead.
        /// </summary>
        public static string SymbolLiter { get { return _symbolLiter; } set { _symbolLiter = value; _possibleVolumeChars = null; MeasureObj._measureLiter.SetUnitString(_symbolLiter); } }

        static string _symbolCubicMR = "M³";
        public static string SymbolCubicMeter { get { return _symbolCubicMR; } set { _symbolCubicMR = value; _possibleVolumeChars = null; MeasureObj._measureCubicMR.SetUnitString(_symbolCubicMR); } }

        static string _symbolUSGal = "Gal";
        public static string SymbolUSGal { get { return _symbolUSGal; } set { _symbolUSGal = value; _possibleVolumeChars = null; MeasureObj._measureUSGal.SetUnitString(_symbolUSGal); } }

        static string _symbolCubicFoot = "CF";
        public static string SymbolCubicFeet { get { return _symbolCubicFoot; } set { _symbolCubicFoot = value; _possibleVolumeChars = null; MeasureObj._measureCubicFoot.SetUnitString(_symbolCubicFoot); } }

        static string _symbolCubicCM = "CM³";
        public static string SymbolCubicCentimeter { get { return _symbolCubicCM; } set { _symbolCubicCM = value; _possibleVolumeChars = null; MeasureObj._measureCubicCM.SetUnitString(_symbolCubicCM); } }

        static string _symbolEA = "EA";
        /// <summary>
        /// The each and percent symbols have no unit object or cache to update; their parsers read
        /// the current value directly.
        /// </summary>
        public static string SymbolEach { get { return _symbolEA; } set { _symbolEA = value; } }

        static string _symbolPercent = "%";
        public static string SymbolPercent { get { return _symbolPercent; } set { _symbolPercent = value; } }
        #endregion

        //CurrentSystem
        #region CurrentSystem

        public static MeasureSystem CurrentSystem
        {
            get
            {
                // A thread that has not set a system yet, or holds None, reads Metric and stores
                // it.
                if (MeasureSystem.None == _curSystem)
                    _curSystem = MeasureSystem.Metric;
                return _curSystem;
            }
            set
            {
                // None is rejected; setting the value already held returns without resetting units
                // or raising the event.
                if (MeasureSystem.None == value)
                    throw new ArgumentException();
                if (value == _curSystem)
                    return;
                // _curSystem must change before the default-unit setters run, because each setter
                // ignores a unit whose system differs from CurrentSystem; in this order the new
                // system's defaults (FeetInch, SquareFeet and USGal for Imperial) are accepted.
                // Default precisions are left unchanged.
                _curSystem = value;
                DefaultLengthUnit = GetDefaultLengthUnit(_curSystem);
                DefaultAreaUnit = GetDefaultAreaUnit(_curSystem);
                DefaultVolumeUnit = GetDefaultVolumeUnit(_curSystem);
                // Raised with a null sender, since the property is static.
                NotifyStaticPropertyChanged("CurrentSystem");
            }
        }

        /// <summary>
        /// Static and shared by all threads, whereas the system it reports is per thread.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        private static void NotifyStaticPropertyChanged(string propertyName)
        {
            if (null != StaticPropertyChanged)
                StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        //Unit default setting
        #region DefaultUnit
        private static void InitDefaultUnits()
        {
            // Runs once per thread. The first-use volume default is Liter, whereas
            // GetDefaultVolumeUnit(Metric) returns CubicMeter, so a thread switching back to
            // Metric gets a different volume default than it started with.
            if (_defUnitsInited)
                return;
            _defUnitsInited = true;
            _defLengthUnit = LengthUnit.Meter;
            _defAreaUnit = AreaUnit.SquareMeter;
            _defVolumeUnit = VolumeUnit.Liter;
        }

        public static LengthUnit DefaultLengthUnit
        {
            get
            {
                InitDefaultUnits();
                return _defLengthUnit;
            }
            set
            {
                // Initializing first matters: without it, a later getter on this thread would
                // overwrite the value just set with Meter.
                InitDefaultUnits();
                // A unit from the other system is silently dropped, e.g. while Metric, setting
                // FeetInch keeps the old unit; a unit not listed in GetMeasureSystem throws
                // NotImplementedException.
                if (CurrentSystem != GetMeasureSystem(value))
                    return;
                _defLengthUnit = value;
            }
        }

        /// <summary>
        /// Any unit not listed here throws NotImplementedException rather than returning None.
        /// </summary>
        public static MeasureSystem GetMeasureSystem(LengthUnit lu)
        {
            switch (lu)
            {
                case LengthUnit.Meter:
                case LengthUnit.Decimeter:
                case LengthUnit.Centimeter:
                case LengthUnit.Millimeter:
                    return MeasureSystem.Metric;

                case LengthUnit.FeetInch:
                case LengthUnit.FeetInchPercent:
                case LengthUnit.FeetInchFraction:
                case LengthUnit.InchFraction:
                case LengthUnit.LinearFeet:
                case LengthUnit.Yard:
                    return MeasureSystem.Imperial;
            }
            throw new NotImplementedException();
        }

        public static LengthUnit GetDefaultLengthUnit(MeasureSystem ms)
        {
            // None throws ArgumentException; any other unlisted system throws
            // NotImplementedException.
            if (MeasureSystem.None == ms)
                throw new ArgumentException();
            switch (ms)
            {
                case MeasureSystem.Metric:
                    return LengthUnit.Meter;
                case MeasureSystem.Imperial:
                    return LengthUnit.FeetInch;
            }
            throw new NotImplementedException();

        }

        public static AreaUnit DefaultAreaUnit
        {
            get
            {
                InitDefaultUnits();
                return _defAreaUnit;
            }
            set
            {
                // Same rules as the length setter: initialize first, then ignore units outside
                // CurrentSystem.
                InitDefaultUnits();
                if (CurrentSystem != GetMeasureSystem(value))
                    return;
                _defAreaUnit = value;
            }
        }

        public static MeasureSystem GetMeasureSystem(AreaUnit au)
        {
            switch (au)
            {
                // SquareMeter is the only area unit classed as metric.
                case AreaUnit.SquareMeter:
                    return MeasureSystem.Metric;
                case AreaUnit.SquareFeet:
                case AreaUnit.SquareYard:
                case AreaUnit.SquareInch:
                    return MeasureSystem.Imperial;
            }
            throw new NotImplementedException();
        }


        public static AreaUnit GetDefaultAreaUnit(MeasureSystem ms)
        {
            if (MeasureSystem.None == ms)
                throw new ArgumentException();
            switch (ms)
            {
                case MeasureSystem.Metric:
                    return AreaUnit.SquareMeter;
                case MeasureSystem.Imperial:
                    return AreaUnit.SquareFeet;
            }
            throw new NotImplementedException();
        }

        public static VolumeUnit DefaultVolumeUnit
        {
            get
            {
                InitDefaultUnits();
                return _defVolumeUnit;
            }
            set
            {
                InitDefaultUnits();
                // Same rules as the length setter: initialize first, then ignore units outside
                // CurrentSystem.
                if (CurrentSystem != GetMeasureSystem(value))
                    return;
                _defVolumeUnit = value;
            }
        }

        public static MeasureSystem GetMeasureSystem(VolumeUnit cu)
        {
            switch (cu)
            {
                case VolumeUnit.Liter:
                case VolumeUnit.CubicMeter:
                case VolumeUnit.CubicCentimeter:
                    return MeasureSystem.Metric;
                case VolumeUnit.USGal:
                case VolumeUnit.CubicFeet:
                    return MeasureSystem.Imperial;
            }
            throw new NotImplementedException();

        }

        public static VolumeUnit GetDefaultVolumeUnit(MeasureSystem ms)
        {
            if (MeasureSystem.None == ms)
                throw new ArgumentException();
            switch (ms)
            {
                case MeasureSystem.Metric:
                    return VolumeUnit.CubicMeter;
                case MeasureSystem.Imperial:
                    return VolumeUnit.USGal;
            }
            throw new NotImplementedException();
        }
        #endregion

        //Precisions setting
        #region Defaut Precision
        private static void InitDefaultPrecisions()
        {
            // Precisions have no per-system check, unlike units; each setter calls this first so
            // the lazy initialization cannot later overwrite a value set on this thread.
            if (_defPrecisionsInited)
                return;
            _defPrecisionsInited = true;
            _defLengthPrecision = LengthPrecision.Centimeter;
            _defAreaPrecision = AreaPrecision.SquareDecimeter;
            _defCubicPrecision = VolumePrecision.CubicDecimeter;
        }

        public static LengthPrecision DefaultLengthPrecision
        {
            get
            {
                InitDefaultPrecisions();
                return _defLengthPrecision;
            }
            set
            {
                InitDefaultPrecisions();
                _defLengthPrecision = value;
            }
        }

        public static AreaPrecision DefaultAreaPrecision
        {
            get
            {
                InitDefaultPrecisions();
                return _defAreaPrecision;
            }
            set
            {
                InitDefaultPrecisions();
                _defAreaPrecision = value;
            }
        }

        public static VolumePrecision DefaultVolumePrecision
        {
            get
            {
                InitDefaultPrecisions();
                return _defCubicPrecision;
            }
            set
            {
                InitDefaultPrecisions();
                _defCubicPrecision = value;
            }
        }
        #endregion

        #region Precision


        /// <summary>
        /// Collects the distinct characters of all strings as dictionary keys, then uppercases the
        /// result; e.g. {"MM", "CM", "M"} gives the characters M and C. Order is irrelevant because
        /// callers only test membership with IndexOf. Each entry must be non-null, since its Length
        /// is read.
        /// </summary>
        private static string GeneratePossibleChars(string[] strs)
        {
            Dictionary<char, object> hash = new Dictionary<char, object>();
            for (int i = 0; i < strs.Length; ++i)
            {
                string str = strs[i];
                for (int j = 0; j < str.Length; ++j)
                {
                    char ch = str[j];
                    hash[ch] = null;
                }
            }

            StringBuilder sb = new StringBuilder(hash.Count);
            foreach (char ch in hash.Keys)
                sb.Append(ch);

            // Uppercasing after deduplication can leave a letter twice (e.g. from 'm' and 'M'),
            // which does not affect the IndexOf lookups.
            return sb.ToString().ToUpper();
        }

        static string _possibleDoubleChars;

        public static string PossibleDoubleChars
        {
            get
            {
                // Built once from the culture current at first read (decimal separator plus
                // negative sign, ".-" for en-US) and reused afterwards; it is shared by all
                // threads and nothing here clears it.
                if (null != _possibleDoubleChars)
                    return _possibleDoubleChars;
                NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
                _possibleDoubleChars = nfi.NumberDecimalSeparator.Trim() + nfi.NegativeSign.Trim();
                return _possibleDoubleChars;
            }
        }

        /// <summary>
        /// Keeps digits and the allowed characters, matching case-insensitively but keeping each
        /// character's original case; everything else, including spaces and group separators, is
        /// dropped. Null or empty input gives an empty string, and a null possibleChars keeps
        /// digits only. With PossibleLengthChars, "12.5 m" becomes "12.5m". char.IsDigit also
        /// accepts non-ASCII decimal digits.
        /// </summary>
        public static string ProcessDigitString(string value, string possibleChars)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            StringBuilder sb = new StringBuilder(value.Length);
            if (null != possibleChars)
                possibleChars = possibleChars.ToUpper();
            for (int i = 0; i < value.Length; ++i)
            {
                char ch = value[i];
                if (char.IsDigit(ch) ||
                        (null != possibleChars && -1 != possibleChars.IndexOf(char.ToUpper(ch))))
                {
                    sb.Append(ch);
                }
                else
                {
                    //don't include
                }
            }

            return sb.ToString();
        }
        #endregion

        #region Length
        /// <summary>
        /// StringToPrecisionLength applies this same filter itself; the area and volume parsers do
        /// not call theirs.
        /// </summary>
        public static string ProcessLengthString(string value)
        {
            return ProcessDigitString(value, PossibleLengthChars);
        }

        public static string ProcessAreaString(string value)
        {
            return ProcessDigitString(value, PossibleAreaChars);
        }

        public static string ProcessVolumeString(string value)
        {
            return ProcessDigitString(value, PossibleVolumeChars);
        }

        static string _possibleLengthChars;
        public static string PossibleLengthChars
        {
            get
            {

                // Rebuilt whenever a length symbol setter has cleared it. Besides the unit
                // symbols, it admits foot and inch marks, the decimal separator of the culture
                // current at rebuild time, '-' and '/', so feet-inch-fraction text such as
                // 5'3-1/2" passes filtering intact.
                if (string.IsNullOrEmpty(_possibleLengthChars))
                {
                    _possibleLengthChars = GeneratePossibleChars(
                        new string[]{
                            _symbolMM, //0
                            _symbolCM, //1
                            _symbolMR, //2                           
                            _symbolMRMR, //2      这里算是错误的，parse成M或是MR都算正确         
                            _symbolLF, //3
                            _symbolYD,
                            _symbolDM,
                        new string(  // list chars
                            new char[]{CharFoot, CharInch, 
                                    CharDecimalSeparator,CharFractionSeparator,CharFractionDivideLine,
                                }
                            ),
                         });
                }
                return _possibleLengthChars;
            }
        }

        /// <summary>
        /// The overloads chain down to the (PrecisionDouble, LengthUnit) form: a missing precision
        /// comes from DefaultLengthPrecision and a missing unit from DefaultLengthUnit, both read
        /// on the calling thread.
        /// </summary>
        public static string LengthToString(this double length)
        {
            return LengthToString(length, DefaultLengthPrecision);
        }

        public static string LengthToString(double length, LengthPrecision precision)
        {
            return LengthToString(new PrecisionDouble(length, (int)precision));
        }

        public static string LengthToString(this PrecisionDouble length)
        {
            return LengthToString(length, DefaultLengthUnit);
        }

        public static string LengthToString(double length, LengthUnit unit)
        {
            return LengthToString(new PrecisionDouble(length, DefaultLengthPrecision), unit);
        }

        public static string LengthToString(PrecisionDouble length, LengthUnit unit)
        {
            // The MeasureObj object for the unit produces the text.
            return MeasureObj.GetLengthObj(unit).PreDoubleToString(length);
        }


        public static string LengthToString(double length, LengthUnit unit, LengthPrecision precision)
        {
            return LengthToString(new PrecisionDouble(length, precision), unit);
        }

        /// <summary>
        /// Picks a display unit from the precision under CurrentSystem, then formats; any system
        /// other than Imperial uses the metric rule.
        /// </summary>
        public static string LengthToStringUnitByPrecision(PrecisionDouble length)
        {
            LengthUnit unit;
            switch (CurrentSystem)
            {
                case MeasureSystem.Imperial:
                    unit = GetImperialUnitByPrecision(length.Precision);
                    break;

                default:
                    unit = GetMetricUnitByPrecision(length.Precision);
                    break;
            }

            return LengthToString(length, unit);
        }

        /// <summary>
        /// Keeps the default unit, except that a precision below -1 turns FeetInch into
        /// FeetInchFraction; e.g. -2 with FeetInch gives FeetInchFraction, -1 keeps FeetInch, and
        /// other default units never change.
        /// </summary>
        private static LengthUnit GetImperialUnitByPrecision(int precision)
        {
            LengthUnit unit = DefaultLengthUnit;
            if (-1 > precision)
            {
                if (LengthUnit.FeetInch == unit)
                    unit = LengthUnit.FeetInchFraction;
            }

            return unit;
        }

        /// <summary>
        /// Thresholds are checked from the lowest: -3 or less gives Meter, -2 gives Centimeter, -1
        /// and 0 give Millimeter, and any positive precision keeps DefaultLengthUnit.
        /// </summary>
        private static LengthUnit GetMetricUnitByPrecision(int precision)
        {
            LengthUnit unit = DefaultLengthUnit;
            if (-3 >= precision)
                unit = LengthUnit.Meter;
            else
            if (-2 >= precision)
                unit = LengthUnit.Centimeter;
            else
            if (0 >= precision)
                unit = LengthUnit.Millimeter;

            return unit;
        }

        public static string LengthToStringUnitByPrecision(double length, LengthPrecision precision)
        {
            return LengthToStringUnitByPrecision(new PrecisionDouble(length, (int)precision));
        }


        /// <summary>
        /// Optional rewrite applied before filtering in every length parser; shared across threads
        /// and skipped when null.
        /// </summary>
        public static PreprocessString LengthPreprocessor { get; set; }

        /// <summary>
        /// Runs the optional preprocessor, filters to PossibleLengthChars, then tries the
        /// DefaultLengthUnit parser and falls back to MeasureObj.StringToPrecisionLength when that
        /// returns null. Text that filters to nothing, e.g. "kg", returns null without reaching a
        /// parser.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionLength(string length)
        {
            if (null != LengthPreprocessor)
                length = LengthPreprocessor(length);
            length = ProcessDigitString(length, PossibleLengthChars);
            if (string.IsNullOrEmpty(length))
                return null;
            // DefaultLengthUnit is per thread, so the same text can parse differently on threads
            // with different defaults.
            PrecisionDouble? ret = MeasureObj.GetLengthObj(DefaultLengthUnit).StringToPreDouble(length);
            if (null != ret)
                return ret;
            return MeasureObj.StringToPrecisionLength(length);
        }

        /// <summary>
        /// Same steps, also reporting the unit: DefaultLengthUnit when its parser succeeds,
        /// otherwise whatever the fallback sets; unit stays null when filtering leaves nothing.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionLength(string length, out LengthUnit? unit)
        {
            unit = null;
            if (null != LengthPreprocessor)
                length = LengthPreprocessor(length);
            length = ProcessDigitString(length, PossibleLengthChars);
            if (string.IsNullOrEmpty(length))
                return null;
            PrecisionDouble? ret = MeasureObj.GetLengthObj(DefaultLengthUnit).StringToPreDouble(length);
            if (null != ret)
            {
                unit = DefaultLengthUnit;
                return ret;
            }
            return MeasureObj.StringToPrecisionLength(length, out unit);
        }

        /// <summary>
        /// Tries the given unit's parser first instead of the default; the fallback is the same as
        /// in the plain overload.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionLength(string length, LengthUnit lengthUnit)
        {
            if (null != LengthPreprocessor)
                length = LengthPreprocessor(length);
            length = ProcessDigitString(length, PossibleLengthChars);
            if (string.IsNullOrEmpty(length))
                return null;
            PrecisionDouble? ret = MeasureObj.GetLengthObj(lengthUnit).StringToPreDouble(length);
            if (null != ret)
                return ret;
            return MeasureObj.StringToPrecisionLength(length);
        }

        /// <summary>
        /// Failure returns 0, so it cannot be told apart from a real zero length.
        /// </summary>
        public static double StringToDoubleLength(string length)
        {
            PrecisionDouble? len = StringToPrecisionLength(length);
            return null != len ? len.Value.Value : 0;
        }
        #endregion

        #region Area

        /// <summary>
        /// Same chaining as the length formatters, filling gaps from DefaultAreaPrecision and
        /// DefaultAreaUnit.
        /// </summary>
        public static string AreaToString(this double area)
        {
            return AreaToString(area, DefaultAreaPrecision);
        }

        public static string AreaToString(double area, AreaPrecision precision)
        {
            return AreaToString(new PrecisionDouble(area, (int)precision));
        }

        public static string AreaToString(this PrecisionDouble area)
        {
            return AreaToString(area, DefaultAreaUnit);
        }

        public static string AreaToString(double area, AreaUnit unit)
        {
            return AreaToString(new PrecisionDouble(area, DefaultAreaPrecision), unit);
        }

        public static string AreaToString(PrecisionDouble area, AreaUnit unit)
        {
            return MeasureObj.GetAreaObj(unit).PreDoubleToString(area);
        }

        public static PreprocessString AreaPreprocessor { get; set; }

        /// <summary>
        /// Unlike the length parsers, the text is neither filtered nor checked for emptiness here,
        /// so what counts as valid input is left to the default-unit parser and then
        /// MeasureObj.StringToPrecisionArea.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionArea(string area)
        {
            if (null != AreaPreprocessor)
                area = AreaPreprocessor(area);
            PrecisionDouble? ret = MeasureObj.GetAreaObj(DefaultAreaUnit).StringToPreDouble(area);
            if (null != ret)
                return ret;
            return MeasureObj.StringToPrecisionArea(area);
        }

        /// <summary>
        /// Failure returns 0, as with the length helper.
        /// </summary>
        public static double StringToDoubleArea(string area)
        {
            PrecisionDouble? value = StringToPrecisionArea(area);
            return null != value ? value.Value.Value : 0;
        }

        static string _possibleAreaChars;
        static string PossibleAreaChars
        {
            get
            {
                // Used by ProcessAreaString and rebuilt after an area symbol setter clears the
                // cache.
                if (string.IsNullOrEmpty(_possibleAreaChars))
                {
                    _possibleAreaChars = GeneratePossibleChars(
                        new string[]{
                            _symbolSM,    //0+M
                            _symbolSF,  //1
                            _symbolSY, //2
                            _symbolSI,
                        }
                        );
                }

                return _possibleAreaChars;
            }
        }
        #endregion

        #region Volume

        /// <summary>
        /// Same chain as the length and area formatters, but this first overload is not an
        /// extension method.
        /// </summary>
        public static string VolumeToString(double volume)
        {
            return VolumeToString(volume, DefaultVolumePrecision);
        }

        public static string VolumeToString(double volume, VolumePrecision precision)
        {
            return VolumeToString(new PrecisionDouble(volume, (int)precision));
        }

        public static string VolumeToString(PrecisionDouble volume)
        {
            return VolumeToString(volume, DefaultVolumeUnit);
        }

        public static string VolumeToString(double volume, VolumeUnit unit)
        {
            return VolumeToString(new PrecisionDouble(volume, DefaultVolumePrecision), unit);
        }

        public static string VolumeToString(PrecisionDouble volume, VolumeUnit unit)
        {
            return MeasureObj.GetVolumeObj(unit).PreDoubleToString(volume);
        }

        public static PreprocessString VolumePreprocessor { get; set; }

        /// <summary>
        /// Same shape as StringToPrecisionArea: no filtering or empty check before the default-unit
        /// parser and the MeasureObj fallback.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionVolume(string volume)
        {
            if (null != VolumePreprocessor)
                volume = VolumePreprocessor(volume);
            PrecisionDouble? ret = MeasureObj.GetVolumeObj(DefaultVolumeUnit).StringToPreDouble(volume);
            if (null != ret)
                return ret;
            return MeasureObj.StringToPrecisionVolume(volume);
        }


        public static double StringToDoubleVolume(string cubic)
        {
            PrecisionDouble? value = StringToPrecisionVolume(cubic);
            return null != value ? value.Value.Value : 0;
        }

        static string _possibleVolumeChars;
        static string PossibleVolumeChars
        {
            get
            {
                // Used by ProcessVolumeString and rebuilt after a volume symbol setter clears the
                // cache.
                if (string.IsNullOrEmpty(_possibleVolumeChars))
                {
                    _possibleVolumeChars = GeneratePossibleChars(
                        new string[]{
                            _symbolLiter, //0
                        _symbolCubicMR,    //1+M
                        _symbolUSGal,  //2
                        _symbolCubicFoot,
                        _symbolCubicCM,
                        }
                        );
                }

                return _possibleVolumeChars;
            }
        }
        #endregion

        #region Each

        /// <summary>
        /// Counts default to precision 1 and are formatted by DoubleCompatible.ToStringN with no
        /// unit object.
        /// </summary>
        public static string EachToString(double each)
        {
            return EachToString(each, 1);
        }

        public static string EachToString(double each, int precision)
        {
            return EachToString(new PrecisionDouble(each, precision));
        }

        public static string EachToString(PrecisionDouble each)
        {
            return DoubleCompatible.ToStringN(each.Value, each.Precision);
        }

        public static PreprocessString EachPreprocessor { get; set; }

        /// <summary>
        /// Cuts the text at the first SymbolEach if present, filters the part before it to digits,
        /// decimal separator and negative sign, and parses it with the current culture. Null input
        /// without a preprocessor throws at IndexOf; empty input returns null.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionEach(string each)
        {
            if (null != EachPreprocessor)
                each = EachPreprocessor(each);
            int symbol = each.IndexOf(_symbolEA);

            string number = -1 == symbol ? each : each.Substring(0, symbol);
            double d;
            if (!double.TryParse(ProcessDigitString(number, PossibleDoubleChars), out d))
                return null;

            // Precision counts the characters after the decimal separator in the unfiltered part:
            // "3.25EA" gives 3.25 with precision 2, and "7 EA" gives 7 with precision 0.
            symbol = number.IndexOf(CharDecimalSeparator);
            int digit = (-1 == symbol) ? 0 : number.Length - symbol - 1;

            return new PrecisionDouble(d, digit);
        }

        public static double StringToDoubleEach(string each)
        {
            PrecisionDouble? value = StringToPrecisionEach(each);
            return null != value ? value.Value.Value : 0;
        }

        #endregion

        #region Percent

        public static string PercentToString(double perc)
        {
            return PercentToString(perc, 1 + 2 + 1);        //1 for number digit, 2 for unit digit
        }

        public static string PercentToString(double perc, int precision)
        {
            return PercentToString(new PrecisionDouble(perc, precision));
        }

        /// <summary>
        /// The value is a fraction: it is scaled by LogicUnitPerDM, which is 100, and shown with
        /// two fewer digits than its precision. E.g. 0.125 with precision 4 formats 12.5 with
        /// precision 2 and appends SymbolPercent.
        /// </summary>
        public static string PercentToString(PrecisionDouble perc)
        {
            int valuePrecision = perc.Precision - 2;
            return DoubleCompatible.ToStringN(perc.Value * LogicUnitPerDM, valuePrecision) + _symbolPercent;
        }

        public static PreprocessString PercentPreprocessor { get; set; }

        public static PrecisionDouble? StringToPrecisionPercent(string percent)
        {
            return StringToPrecisionPercent(percent, false);
        }

        /// <summary>
        /// With dependOnSymbol true, text without the percent symbol is taken as an already-divided
        /// fraction; otherwise the number is always divided by 100.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionPercent(string percent, bool dependOnSymbol)
        {
            if (null != PercentPreprocessor)
                percent = PercentPreprocessor(percent);
            if (string.IsNullOrEmpty(percent))
                return null;

            int symbol = percent.IndexOf(_symbolPercent);

            string number = -1 == symbol ? percent : percent.Substring(0, symbol);
            double d;
            if (!double.TryParse(ProcessDigitString(number, PossibleDoubleChars), out d))
                return null;

            int separator = number.IndexOf(CharDecimalSeparator);
            // Precision is the number of fractional digits typed plus 2, the inverse of
            // PercentToString: "12.5%" has separator index 2 and length 4, giving 4 - 2 + 1 = 3
            // and value 0.125; a whole number like "15" gets 2.
            int unitPrecision = (-1 == separator) ? 2 : (number.Length - separator + 1);

            // E.g. with dependOnSymbol, "0.5" returns 0.5 unchanged while "0.5%" returns 0.005.
            if (dependOnSymbol && -1 == symbol)
                return new PrecisionDouble(d, unitPrecision);
            return new PrecisionDouble(d / LogicUnitPerDM, unitPrecision);
        }

        /// <summary>
        /// Failure returns 0, as with the other StringToDouble helpers.
        /// </summary>
        public static double StringToDoublePrecent(string percent)
        {
            PrecisionDouble? value = StringToPrecisionPercent(percent);
            return null != value ? value.Value.Value : 0;
        }

        #endregion

        #region Double
        /// <summary>
        /// Plain numbers default to precision 1.
        /// </summary>
        public static string DoubleToString(double dbl)
        {
            return DoubleToString(dbl, 1);
        }

        public static string DoubleToString(double dbl, int precision)
        {
            return PrecisionDoubleToString(new PrecisionDouble(dbl, precision));
        }

        public static string PrecisionDoubleToString(PrecisionDouble pd)
        {
            return DoubleCompatible.ToStringN(pd.Value, pd.Precision);
        }

        public static PreprocessString DoublePreprocessor { get; set; }

        /// <summary>
        /// Filtering to digits, decimal separator and negative sign before parsing drops group
        /// separators and units: in en-US "1,234.5 kg" becomes "1234.5". Precision is the digit
        /// count after the separator in the filtered text, here 6 - 4 - 1 = 1; no separator gives
        /// 0.
        /// </summary>
        public static PrecisionDouble? StringToPrecisionDouble(string str)
        {
            if (null != DoublePreprocessor)
                str = DoublePreprocessor(str);
            str = ProcessDigitString(str, PossibleDoubleChars);
            if (string.IsNullOrEmpty(str))
                return null;

            double d;
            if (!double.TryParse(str, out d))
                return null;

            int symbol = str.IndexOf(CharDecimalSeparator);
            int precision = (-1 == symbol) ? 0 : str.Length - symbol - 1;

            return new PrecisionDouble(d, precision);
        }

        /// <summary>
        /// Failure returns 0, indistinguishable from a parsed zero.
        /// </summary>
        public static double StringToSimpleDouble(string str)
        {
            PrecisionDouble? value = StringToPrecisionDouble(str);
            return null != value ? value.Value.Value : 0;
        }
        #endregion
    }
}
