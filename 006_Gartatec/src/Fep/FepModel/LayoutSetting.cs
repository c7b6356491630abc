/*
 * Holds the options that steer roll layout and cut-sheet estimation, exposes them as
 * change-notifying properties, and persists them as XML attributes plus an allocationInfo child
 * element. Most lengths are stored as PrecisionDouble pairs: a Pre-prefixed property gets or sets
 * the whole pair, a plain one returns only its Value, and each such setter raises events for both
 * names. The roll allocation only takes effect while the length option is RollAllocation;
 * AllocationInfo and DetectChange both substitute an empty RollAllocationInfo otherwise. CopyFrom
 * and the copy constructor duplicate every field, and DetectChange grades the difference between
 * two settings to say how much of the layout must be rebuilt.
 */
using System;
using System.Linq;
using Gartatec;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using Gartatec.Measurement;
using System.Xml;
using System.ComponentModel;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("LayoutSetting", IsUnique = false)]
    public sealed class LayoutSetting : IXmlable,
        INotifyPropertyChanged
    {
        /// <summary>
        /// A max roll cut length of zero is the stored form of AvoidOverlappedCuts; this default of
        /// 20000 at centimeter precision is also the fallback FromXml uses when neither attribute
        /// says otherwise.
        /// </summary>
        private PrecisionDouble _maxRollCutLength = new PrecisionDouble(
            20000d, LengthPrecision.Centimeter);
        /// <summary>
        /// Starts at double.MaxValue, the same value FromXml falls back to; the setter refuses
        /// anything at or below zero, so this field never becomes zero or negative through the
        /// property.
        /// </summary>
        private PrecisionDouble _maxRollCutDistance = new PrecisionDouble(
            double.MaxValue, 0);
        private PrecisionDouble _minReuseLength = new PrecisionDouble(
            0d, LengthPrecision.Centimeter);
        /// <summary>
        /// A difference here is graded Model by DetectChange, the strongest level it reports; the
        /// setter clamps negative counts to 0.
        /// </summary>
        private int _maxTSeamCount = 2;

        /// <summary>
        /// Used as bit flags: WidthMargin and LengthMargin decide which of CutWidthMargin and
        /// CutLengthMargin report _cutMargin, while the other reports 0.
        /// </summary>
        private RollEstMargin _marginOption = RollEstMargin.LengthMargin;
        private PrecisionDouble _cutMargin = new PrecisionDouble(
            80d, LengthPrecision.Millimeter);

        private RollLengthOption _lengthOption = RollLengthOption.None;
        /// <summary>
        /// Keeps its contents even while _lengthOption is not RollAllocation: it is still copied
        /// and written to XML, and only the AllocationInfo getter and DetectChange ignore it in
        /// that case.
        /// </summary>
        private RollAllocationInfo _allocationInfo = 
            new RollAllocationInfo();
        /// <summary>
        /// Stored unclamped; PreAtticStock limits the value to the range 0 to 1 only when it is
        /// read.
        /// </summary>
        private PrecisionDouble _atticStock = new PrecisionDouble();
        private RollEstRollCutOption _rollCutOption = RollEstRollCutOption.None;
        private PrecisionDouble _rollCutRoundUp = new PrecisionDouble(
            0d, LengthPrecision.Centimeter);
        private PrecisionDouble _linearLenRoundUp = new PrecisionDouble(
            0d, LengthPrecision.Centimeter);
        private RollEstSpeedOption _speedOption = RollEstSpeedOption.Fastest;
        private RollPatternRoundUp _patternMatchRoundup = RollPatternRoundUp.Both;
        private PrecisionDouble _patternMatchWidth = new PrecisionDouble(
            0.5, 1);
        private PrecisionDouble _patternMatchLength = new PrecisionDouble(
            0.5, 1);
        private FirstCutOption _firstCutOption = FirstCutOption.Single;

        public static readonly double CutOverlapSize = 0.00001;
        public static readonly double CutXYTorlerance = 1;

        public LayoutSetting() { }
        /// <summary>
        /// Starts from the field defaults and then overwrites them through CopyFrom; a null rhs
        /// leaves the defaults in place because CopyFrom returns early.
        /// </summary>
        public LayoutSetting(LayoutSetting rhs)
        {
            CopyFrom(rhs);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when there is a subscriber; CopyFrom passes null as the name
        /// to report that every property may have changed.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Derived rather than stored: true when the max roll cut length equals zero within GeoMath
        /// tolerance, so setting PreMaxRollCutLength to 0 turns it on and any positive length turns
        /// it off.
        /// </summary>
        public bool AvoidOverlappedCuts
        {
            get 
            {
                return GeoMath.AreGeoEqual(_maxRollCutLength.Value, 0);
            }
        }
        public double MaxRollCutLength
        {
            get { return _maxRollCutLength.Value; }
        }
        public PrecisionDouble PreMaxRollCutLength
        {
            get { return _maxRollCutLength; }
            // Negative input is clamped to 0 with its precision kept, so a negative value also
            // switches on AvoidOverlappedCuts. The equality check runs after clamping, so no
            // events fire when the clamped value matches; all three names are raised because two
            // properties derive from this field.
            set
            {
                value = new PrecisionDouble(Math.Max(0, value.Value), value.Precision);
                if (_maxRollCutLength == value) { return; }
                _maxRollCutLength = value;
                OnPropertyChanged("PreMaxRollCutLength");
                OnPropertyChanged("MaxRollCutLength");
                OnPropertyChanged("AvoidOverlappedCuts");
            }
        }
        public double MaxRollCutDistance
        {
            get { return _maxRollCutDistance.Value; }
        }
        public PrecisionDouble PreMaxRollCutDistance
        {
            get { return _maxRollCutDistance; }
            // Unlike the other length setters this one does not clamp: a value at or below zero by
            // GeoMath comparison is ignored and the old distance kept, so setting 0 or -5 changes
            // nothing and raises no event.
            set
            {
                if (GeoMath.AreGeoLessOrEqual(value.Value, 0) || 
                    _maxRollCutDistance == value)
                {
                    return;
                }
                _maxRollCutDistance = value;
                OnPropertyChanged("PreMaxRollCutDistance");
                OnPropertyChanged("MaxRollCutDistance");
            }
        }
        public double MinReuseLength
        {
            get { return _minReuseLength.Value; }
        }
        public PrecisionDouble PreMinReuseLength
        {
            get { return _minReuseLength; }
            set
            {
                // Negative reuse lengths become 0 before the comparison, so -3 and 0 are treated
                // alike.
                value = new PrecisionDouble(Math.Max(0, value.Value), value.Precision);
                if (_minReuseLength == value) { return; }
                _minReuseLength = value;
                OnPropertyChanged("PreMinReuseLength");
                OnPropertyChanged("MinReuseLength");
            }
        }

        /// <summary>
        /// Returns _cutMargin only when MarginOption carries the WidthMargin flag, else 0. With the
        /// defaults, LengthMargin and a margin value of 80, CutWidthMargin is 0 and CutLengthMargin
        /// is 80.
        /// </summary>
        public double CutWidthMargin
        {
            get
            {
                return ((_marginOption & RollEstMargin.WidthMargin) != 0) ?
                    _cutMargin.Value : 0;
            }
        }
        public double CutLengthMargin
        {
            get
            {
                return ((_marginOption & RollEstMargin.LengthMargin) != 0) ? 
                    _cutMargin.Value : 0;
            }
        }
        public double CutMargin
        {
            get { return _cutMargin.Value; }
        }
        public PrecisionDouble PreCutMargin
        {
            get { return _cutMargin; }
            // Clamps negatives to 0 first; CutWidthMargin and CutLengthMargin are computed from
            // this field but are not raised here, and neither is either of them when MarginOption
            // changes.
            set
            {
                value = new PrecisionDouble(Math.Max(0, value.Value), value.Precision);
                if (_cutMargin == value) { return; }
                _cutMargin = value;
                OnPropertyChanged("PreCutMargin");
                OnPropertyChanged("CutMargin");
            }
        }
        public int MaxTSeamCount
        {
            get { return _maxTSeamCount; }
            set
            {
                value = Math.Max(0, value);
                if (_maxTSeamCount == value) { return; }
                _maxTSeamCount = value;
                OnPropertyChanged("MaxTSeamCount");
            }
        }
        public RollEstMargin MarginOption
        {
            get { return _marginOption; }
            set 
            {
                if (_marginOption == value) { return; }
                _marginOption = value;
                OnPropertyChanged("MarginOption");
            }
        }

        public RollLengthOption RollLengthOption
        {
            get { return _lengthOption; }
            set
            {
                if (_lengthOption == value) { return; }
                _lengthOption = value;
                OnPropertyChanged("RollLengthOption");
            }
        }
        /// <summary>
        /// For any length option other than RollAllocation this returns a new empty object on every
        /// call, so edits made to it are not kept; only under RollAllocation is the stored instance
        /// returned, and changes to it persist.
        /// </summary>
        public RollAllocationInfo AllocationInfo
        {
            get
            {
                if (_lengthOption != RollLengthOption.RollAllocation)
                {
                    return new RollAllocationInfo();
                }
                return _allocationInfo;
            }
        }
        /// <summary>
        /// Reads through the clamped PreAtticStock getter, so it shares the 0 to 1 range.
        /// </summary>
        public double AtticStock
        {
            get { return PreAtticStock.Value; }
        }
        public PrecisionDouble PreAtticStock
        {
            // Clamps on read and keeps the stored precision: a stored 1.5 reads back as 1 and -0.2
            // as 0. The setter below stores the raw value, so the field and the XML can still hold
            // out-of-range numbers.
            get
            {
                double val = Math.Max(0, _atticStock.Value);
                val = Math.Min(val, 1);
                return new PrecisionDouble(val, _atticStock.Precision);
            }
            set
            {
                if (_atticStock == value) { return; }
                _atticStock = value;
                OnPropertyChanged("PreAtticStock");
                OnPropertyChanged("AtticStock");
            }
        }
        public RollEstRollCutOption RollCutOption
        {
            get { return _rollCutOption; }
            set
            {
                if (_rollCutOption == value) { return; }
                _rollCutOption = value;
                OnPropertyChanged("RollCutOption");
            }
        }
        public double RollCutRoundUp
        {
            get { return _rollCutRoundUp.Value; }
        }
        public PrecisionDouble PreRollCutRoundUp
        {
            get { return _rollCutRoundUp; }
            // No clamp here, unlike the max-length setters; any value, negative included, is
            // stored.
            set
            {
                if (_rollCutRoundUp == value) { return; }
                _rollCutRoundUp = value;
                OnPropertyChanged("PreRollCutRoundUp");
                OnPropertyChanged("RollCutRoundUp");
            }
        }
        public double LinearLenRoundUp
        {
            get { return _linearLenRoundUp.Value; }
        }
        public PrecisionDouble PreLinearLenRoundUp
        {
            get { return _linearLenRoundUp; }
            set
            {
                if (_linearLenRoundUp == value) { return; }
                _linearLenRoundUp = value;
                OnPropertyChanged("PreLinearLenRoundUp");
                OnPropertyChanged("LinearLenRoundUp");
            }
        }
        public RollEstSpeedOption SpeedOption
        {
            get { return _speedOption; }
            set
            {
                if (_speedOption == value) { return; }
                _speedOption = value;
                OnPropertyChanged("SpeedOption");
            }
        }
        public RollPatternRoundUp PatternMatchRoundup
        {
            get { return _patternMatchRoundup; }
            set
            {
                if (_patternMatchRoundup == value) { return; }
                _patternMatchRoundup = value;
                OnPropertyChanged("PatternMatchRoundup");
            }
        }
        /// <summary>
        /// DetectChange compares this width only when the pattern roundup mode is LengthOnly or
        /// None.
        /// </summary>
        public PrecisionDouble PatternMatchWidth
        {
            get { return _patternMatchWidth; }
            set
            {
                if (_patternMatchWidth == value) { return; }
                _patternMatchWidth = value;
                OnPropertyChanged("PatternMatchWidth");
            }
        }
        /// <summary>
        /// DetectChange compares this length only when the pattern roundup mode is None.
        /// </summary>
        public PrecisionDouble PatternMatchLength
        {
            get { return _patternMatchLength; }
            set
            {
                if (_patternMatchLength == value) { return; }
                _patternMatchLength = value;
                OnPropertyChanged("PatternMatchLength");
            }
        }
        public FirstCutOption FirstCutOption
        {
            get { return _firstCutOption; }
            set
            {
                if (_firstCutOption == value) { return; }
                _firstCutOption = value;
                OnPropertyChanged("FirstCutOption");
            }
        }

        #region IXmlable Members

        /// <summary>
        /// Overwrites every field without raising PropertyChanged. A missing attribute falls back
        /// to the current field value for minReuseLength, cutMargin, maxTSeamCount, the margin,
        /// roll-cut and speed options and both round-ups, and to a fixed default for the rest;
        /// pattern match width and length then become a default-constructed PrecisionDouble, not
        /// the 0.5 of the field initializers.
        /// </summary>
        public void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            // A true avoidOverlappedCuts flag wins over any maxRollCutLength attribute and stores
            // a zero length.
            if (XmlToolkit.GetBoolAttribute(xmlEle, "avoidOverlappedCuts", false))
            {
                _maxRollCutLength = new PrecisionDouble(0, 0);
            }
            else
            {
                _maxRollCutLength = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle,
                    "maxRollCutLength", new PrecisionDouble(
                    20000d, LengthPrecision.Centimeter));
            }
            _maxRollCutDistance = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle,
                    "maxRollCutDistance", new PrecisionDouble(double.MaxValue, 0));
            _minReuseLength = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle,
                "minReuseLength", _minReuseLength);
            _cutMargin = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle,
                "cutMargin", _cutMargin);
            _maxTSeamCount = XmlToolkit.GetInt32Attribute(xmlEle, "maxTSeamCount", _maxTSeamCount);
            _marginOption = (RollEstMargin)XmlToolkit.GetInt32Attribute(xmlEle, "marginOption", (int)_marginOption);
            _lengthOption = XmlToolkit.GetEnumAttribute<RollLengthOption>(xmlEle, "lengthOption", RollLengthOption.None);
            // If the child element yields nothing that is a RollAllocationInfo, CopyFrom receives
            // null and returns early, so the current allocation data stays as it was.
            _allocationInfo.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt,
                "allocationInfo") as RollAllocationInfo);
            _atticStock = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "atticStock", new PrecisionDouble());
            _rollCutOption = (RollEstRollCutOption)XmlToolkit.GetInt32Attribute(xmlEle, "rollCutOption", (int)_rollCutOption);
            _rollCutRoundUp = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "rollCutRoundup", _rollCutRoundUp);
            _linearLenRoundUp = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "linearLenRoundUp", _linearLenRoundUp);
            _speedOption = (RollEstSpeedOption)XmlToolkit.GetInt32Attribute(xmlEle, "speedOption", (int)_speedOption);
            // The boolean patternMatchRoundup attribute takes priority, true mapping to Both and
            // false to None; only when it is absent is the enum attribute patternMatchRoundupV1
            // read, defaulting to Both.
            bool? patternMatchRoundup = XmlToolkit.GetAttributeAsBool(xmlEle, "patternMatchRoundup");
            if (patternMatchRoundup.HasValue)
            {
                _patternMatchRoundup = patternMatchRoundup.Value ? RollPatternRoundUp.Both :
                    RollPatternRoundUp.None;
            }
            else
            {
                _patternMatchRoundup = XmlToolkit.GetEnumAttribute<RollPatternRoundUp>(xmlEle, 
                    "patternMatchRoundupV1", RollPatternRoundUp.Both);
            }
            _patternMatchWidth = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle,
                "patternMatchWidth", new PrecisionDouble());
            _patternMatchLength = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle,
                "patternMatchLength", new PrecisionDouble());
            _firstCutOption = XmlToolkit.GetEnumAttribute<FirstCutOption>(xmlEle,
                "firstCutOption", FirstCutOption.Single);
        }

        /// <summary>
        /// When the max roll cut length is zero the avoidOverlappedCuts flag is written as well as
        /// the length, and FromXml restores zero from the flag alone. Pattern roundup is written
        /// only as patternMatchRoundupV1, the form FromXml reads when no boolean attribute is
        /// present.
        /// </summary>
        public void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            if (GeoMath.AreGeoEqual(_maxRollCutLength.Value, 0))
            {
                XmlToolkit.SetAttribute(xmlEle, "avoidOverlappedCuts", true);
            }
            XmlProdToolkit.SetAttribute(xmlEle, "maxRollCutLength", _maxRollCutLength);
            XmlProdToolkit.SetAttribute(xmlEle, "maxRollCutDistance", _maxRollCutDistance);
            XmlProdToolkit.SetAttribute(xmlEle, "minReuseLength", _minReuseLength);
            XmlProdToolkit.SetAttribute(xmlEle, "cutMargin", _cutMargin);
            XmlToolkit.SetAttribute(xmlEle, "maxTSeamCount", _maxTSeamCount);
            XmlToolkit.SetAttribute(xmlEle, "marginOption", (int)_marginOption);
            XmlToolkit.SetEnumAttribute<RollLengthOption>(xmlEle, "lengthOption", _lengthOption);
            // Written whatever the length option is, so allocation entries survive a round trip
            // even while RollAllocation is not selected.
            XmlToolkit.ToChildElement(xmlEle, cnt, "allocationInfo", _allocationInfo, null);
            XmlProdToolkit.SetAttribute(xmlEle, "atticStock", _atticStock);
            XmlToolkit.SetAttribute(xmlEle, "rollCutOption", (int)_rollCutOption);
            XmlProdToolkit.SetAttribute(xmlEle, "rollCutRoundup", _rollCutRoundUp);
            XmlProdToolkit.SetAttribute(xmlEle, "linearLenRoundUp", _linearLenRoundUp);
            XmlToolkit.SetAttribute(xmlEle, "speedOption", (int)_speedOption);
            XmlToolkit.SetEnumAttribute<RollPatternRoundUp>(xmlEle, "patternMatchRoundupV1", 
                _patternMatchRoundup, RollPatternRoundUp.Both);
            XmlProdToolkit.SetAttribute(xmlEle, "patternMatchWidth", _patternMatchWidth);
            XmlProdToolkit.SetAttribute(xmlEle, "patternMatchLength", _patternMatchLength);
            XmlToolkit.SetEnumAttribute<FirstCutOption>(xmlEle, "firstCutOption",
                _firstCutOption, FirstCutOption.Single);
        }

        #endregion

        /// <summary>
        /// Assigns every field from rhs and copies the allocation entries one by one through
        /// RollAllocationInfo.CopyFrom, so the two settings never share an allocation list. Null or
        /// self is ignored. One event with a null name is raised at the end instead of one per
        /// property, and it fires even when nothing differed.
        /// </summary>
        public void CopyFrom(LayoutSetting rhs)
        {
            if (rhs == null || this == rhs) { return; }
            _maxRollCutLength = rhs._maxRollCutLength;
            _maxRollCutDistance = rhs._maxRollCutDistance;
            _minReuseLength = rhs._minReuseLength;
            _cutMargin = rhs._cutMargin;
            _maxTSeamCount = rhs._maxTSeamCount;
            _marginOption = rhs._marginOption;
            _lengthOption = rhs._lengthOption;
            _allocationInfo.CopyFrom(rhs._allocationInfo);
            _atticStock = rhs._atticStock;
            _rollCutOption = rhs._rollCutOption;
            _rollCutRoundUp = rhs._rollCutRoundUp;
            _linearLenRoundUp = rhs._linearLenRoundUp;
            _speedOption = rhs._speedOption;
            _patternMatchRoundup = rhs._patternMatchRoundup;
            _patternMatchWidth = rhs._patternMatchWidth;
            _patternMatchLength = rhs._patternMatchLength;
            _firstCutOption = rhs._firstCutOption;
            OnPropertyChanged(null);
        }
        /// <summary>
        /// Checks from the most severe level down and returns at the first difference: Model for
        /// T-seam count or first-cut option, then CutSheet or Nest for allocation, pattern-match or
        /// margin differences, then CutSheet for the remaining roll settings, else None.
        /// hasStaggerFunc is invoked only when one of the middle three checks finds a difference;
        /// true selects CutSheet and false Nest. A null or identical rhs yields None.
        /// </summary>
        public LayoutChange DetectChange(LayoutSetting rhs, GetHasStagger hasStaggerFunc)
        {
            if (rhs == null || this == rhs) { return LayoutChange.None; }
            if (_maxTSeamCount != rhs._maxTSeamCount) { return LayoutChange.Model; }
            if (_firstCutOption != rhs._firstCutOption) { return LayoutChange.Model; }

            bool? hasStagger = null;
            // Only the allocation in effect is compared: a side whose length option is not
            // RollAllocation counts as empty, so two settings holding different stored lists but
            // both outside RollAllocation compare equal here.
            RollAllocationInfo thisAI = (_lengthOption == RollLengthOption.RollAllocation) ?
                _allocationInfo : new RollAllocationInfo();
            RollAllocationInfo rhsAI = (rhs._lengthOption == RollLengthOption.RollAllocation) ?
                rhs._allocationInfo : new RollAllocationInfo();
            if (!thisAI.IsSameWith(rhsAI))
            {
                bool hs = hasStagger ?? (hasStagger = hasStaggerFunc()).Value;
                return hs ? LayoutChange.CutSheet : LayoutChange.Nest;
            }
            // With roundup Both neither value is compared; with LengthOnly only the width; with
            // None both width and length. For example two LengthOnly settings with widths 0.5 and
            // 1 give the stagger-dependent result, while two Both settings with those widths pass
            // on.
            if (_patternMatchRoundup != rhs._patternMatchRoundup ||
                (_patternMatchRoundup == RollPatternRoundUp.LengthOnly &&
                !_patternMatchWidth.IsValueEqual(rhs._patternMatchWidth)) ||
                (_patternMatchRoundup == RollPatternRoundUp.None &&
                    (!_patternMatchLength.IsValueEqual(rhs._patternMatchLength) ||
                    !_patternMatchWidth.IsValueEqual(rhs._patternMatchWidth))))
            {
                bool hs = hasStagger ?? (hasStagger = hasStaggerFunc()).Value;
                return hs ? LayoutChange.CutSheet : LayoutChange.Nest;
            }

            // Compares the effective margins, not _cutMargin itself: if both sides set neither
            // margin flag, any cut margin change passes as no difference since both derived
            // margins are 0. Switching MarginOption from LengthMargin to WidthMargin with margin
            // 80 gives CutLengthMargin 80 against 0, so it counts.
            if (!GeoMath.AreGeoEqual(CutWidthMargin, rhs.CutWidthMargin) ||
                !GeoMath.AreGeoEqual(CutLengthMargin, rhs.CutLengthMargin))
            {
                bool hs = hasStagger ?? (hasStagger = hasStaggerFunc()).Value;
                return hs ? LayoutChange.CutSheet : LayoutChange.Nest;
            }

            // A changed length option reaches this check only when the effective allocations
            // matched, for example when switching between two options other than RollAllocation.
            if (_lengthOption != rhs._lengthOption) { return LayoutChange.CutSheet; }
            if (!_maxRollCutLength.IsValueEqual(rhs._maxRollCutLength) ||
                !_maxRollCutDistance.IsValueEqual(rhs._maxRollCutDistance) ||
                !_minReuseLength.IsValueEqual(rhs._minReuseLength) ||
                !_atticStock.IsValueEqual(rhs._atticStock))
            {
                return LayoutChange.CutSheet;
            }
            // The roll-cut option and its round-up are compared as a pair and the linear length
            // round-up separately; a difference in any of them is graded CutSheet.
            if (!(_rollCutOption == rhs._rollCutOption && _rollCutRoundUp == rhs._rollCutRoundUp) ||
                !_linearLenRoundUp.IsValueEqual(rhs._linearLenRoundUp))
            {
                return LayoutChange.CutSheet;
            }
            return LayoutChange.None;
        }
    }
}
