/*
 * Holds one set of measurement preferences (system, plus units and precisions for length, area and
 * volume) as an instance that can be compared, copied and edited, starting from Imperial values.
 * Property setters and CopyFrom raise MeasureSettingChanged through a handler manager, and only
 * when a value actually changes. ApplyOnApplication pushes the stored values into Measure's static
 * defaults, which are per thread, so it affects only the calling thread.
 */
using System;

namespace Gartatec.Measurement
{
    public sealed class MeasureSetting
    {
        #region Member
        /// <summary>
        /// These initial values match the Imperial branch of InitBySystem.
        /// </summary>
        MeasureSystem _measureSystem = MeasureSystem.Imperial;
        LengthUnit _lengthUnit = LengthUnit.FeetInch;
        LengthPrecision _lengthPrecision = LengthPrecision.Centimeter;
        AreaUnit _areaUnit = AreaUnit.SquareFeet;
        AreaPrecision _areaPrecision = AreaPrecision.SquareCentimeter;
        VolumeUnit _volumeUnit = VolumeUnit.USGal;
        VolumePrecision _volumePrecision = VolumePrecision.USGalPercent;
        #endregion

        /// <summary>
        /// Handlers are held by the IEventHandlerMgr from EventHandlerMgr.Create rather than by a
        /// delegate field; OnMeasureSettingChanged delivers with this instance as sender and empty
        /// arguments.
        /// </summary>
        public event EventHandler MeasureSettingChanged
        {
            add { _MeasureSettingChangedMgr.AddHandler(value); }
            remove { _MeasureSettingChangedMgr.RemoveHandler(value); }
        }

        private void OnMeasureSettingChanged()
        {
            _MeasureSettingChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }
        IEventHandlerMgr _MeasureSettingChangedMgr = EventHandlerMgr.Create();

        #region Constructor

        public MeasureSetting()
        {

        }

        /// <summary>
        /// Copies every field from rhs; a null rhs leaves the Imperial defaults. The handler
        /// manager's field initializer has already run, so CopyFrom can raise its event here,
        /// though no handler is attached yet.
        /// </summary>
        public MeasureSetting(MeasureSetting rhs)
        {
            CopyFrom(rhs);
        }
        #endregion

        #region Method

        /// <summary>
        /// Resets units and precisions to the current system's defaults by assigning fields
        /// directly, so MeasureSettingChanged is not raised; None or any unlisted system leaves
        /// everything unchanged.
        /// </summary>
        public void InitBySystem()
        {
            switch (_measureSystem)
            {
                case MeasureSystem.Imperial:
                    _lengthUnit = LengthUnit.FeetInch;
                    _lengthPrecision = LengthPrecision.Centimeter;
                    _areaUnit = AreaUnit.SquareFeet;
                    _areaPrecision = AreaPrecision.SquareCentimeter;
                    _volumeUnit = VolumeUnit.USGal;
                    _volumePrecision = VolumePrecision.USGalPercent;
                    return;

                // Metric falls through to the assignments after the switch.
                case MeasureSystem.Metric:
                    break;

                default:
                    return;
            }

            _lengthUnit = LengthUnit.Meter;
            _lengthPrecision = LengthPrecision.Centimeter;
            _areaUnit = AreaUnit.SquareMeter;
            _areaPrecision = AreaPrecision.SquareDecimeter;
            _volumeUnit = VolumeUnit.Liter;
            _volumePrecision = VolumePrecision.CubicDecimeter;
        }

        public void CopyFrom(MeasureSetting rhs)
        {
            // Skipping when all values already match avoids an event for a no-op copy; otherwise
            // all seven fields are copied and exactly one event is raised.
            if (null == rhs || IsSameWith(rhs))
                return;
            _measureSystem = rhs._measureSystem;
            _lengthUnit = rhs._lengthUnit;
            _lengthPrecision = rhs._lengthPrecision;
            _areaUnit = rhs._areaUnit;
            _areaPrecision = rhs._areaPrecision;
            _volumeUnit = rhs._volumeUnit;
            _volumePrecision = rhs._volumePrecision;
            OnMeasureSettingChanged();
        }

        public bool IsSameWith(MeasureSetting rhs)
        {
            if (null == rhs)
                return false;
            // Reference identity short-circuits the field-by-field comparison.
            if (this == rhs)
                return true;
            if (_measureSystem != rhs._measureSystem)
                return false;
            if (_lengthUnit != rhs._lengthUnit)
                return false;
            if (_lengthPrecision != rhs._lengthPrecision)
                return false;
            if (_areaUnit != rhs._areaUnit)
                return false;
            if (_areaPrecision != rhs._areaPrecision)
                return false;
            if (_volumeUnit != rhs._volumeUnit)
                return false;
            if (_volumePrecision != rhs._volumePrecision)
                return false;

            return true;
        }
        #endregion

        #region Public

        /// <summary>
        /// The system is set first because Measure's default-unit setters ignore units outside
        /// CurrentSystem. A system different from the thread's current one also resets Measure's
        /// default units, which the following lines then overwrite. A None system makes
        /// Measure.CurrentSystem throw ArgumentException, and a unit from the other system is
        /// skipped without error.
        /// </summary>
        public void ApplyOnApplication()
        {
            Measure.CurrentSystem = _measureSystem;

            Measure.DefaultLengthUnit = _lengthUnit;
            Measure.DefaultLengthPrecision = _lengthPrecision;

            Measure.DefaultAreaUnit = _areaUnit;
            Measure.DefaultAreaPrecision = _areaPrecision;

            Measure.DefaultVolumeUnit = _volumeUnit;
            Measure.DefaultVolumePrecision = _volumePrecision;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Changing the system here does not adjust the stored units or precisions; InitBySystem
        /// does that.
        /// </summary>
        public MeasureSystem MeasureSystemSetting
        {
            get { return _measureSystem; }
            set
            {
                if (_measureSystem == value) return;
                _measureSystem = value;
                OnMeasureSettingChanged();
            }
        }

        public LengthUnit LengthUnitSetting
        {
            get { return _lengthUnit; }
            set
            {
                if (_lengthUnit == value) return;
                _lengthUnit = value;
                OnMeasureSettingChanged();
            }
        }

        public LengthPrecision LengthPrecisionSetting
        {
            get { return _lengthPrecision; }
            set
            {
                if (_lengthPrecision == value) return;
                _lengthPrecision = value;
                OnMeasureSettingChanged();
            }
        }

        public AreaUnit AreaUnitSetting
        {
            get { return _areaUnit; }
            set
            {
                if (_areaUnit == value) return;
                _areaUnit = value;
                OnMeasureSettingChanged();
            }
        }

        public AreaPrecision AreaPrecisionSetting
        {
            get { return _areaPrecision; }
            set
            {
                if (_areaPrecision == value) return;
                _areaPrecision = value;
                OnMeasureSettingChanged();
            }
        }

        public VolumeUnit VolumeUnitSetting
        {
            get { return _volumeUnit; }
            set
            {
                if (_volumeUnit == value) return;
                _volumeUnit = value;
                OnMeasureSettingChanged();
            }
        }

        public VolumePrecision VolumePrecisionSetting
        {
            get { return _volumePrecision; }
            set
            {
                if (_volumePrecision == value) return;
                _volumePrecision = value;
                OnMeasureSettingChanged();
            }
        }

        #endregion
    }
}
