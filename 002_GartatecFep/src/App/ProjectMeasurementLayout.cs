/*
 * Builds a one-section settings screen of list pickers that read and write the project's
 * measurement settings, found through DataContext.PrjMeasureSetting. Each picker reads its value
 * through a Getter lambda. It writes through a setter method that updates both the project setting
 * and the matching static default on Measurement.Measure. The choices each picker offers depend on
 * the current measure system, and for length precision also on the length unit. Because of this,
 * the setters rebuild the Data of the dependent pickers, which they reach through fields. Those
 * fields are assigned only in InitDetailSections, so that method must run before any setter is
 * called.
 */
using System.Collections.Generic;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    class ProjectMeasurementLayout : DetailItemsLayout<IFepModel>
    {
        /// <summary>
        /// Kept as a field, like the five pickers below it, so that SetMeasureSystem can replace
        /// its option list after the screen is built.
        /// </summary>
        ListItem<IFepModel, LengthUnit> _lengthUnitItem;

        /// <summary>
        /// Also rebuilt by SetLengthUnit, because in the imperial system the precisions offered
        /// depend on the chosen length unit.
        /// </summary>
        ListItem<IFepModel, LengthPrecision> _lengthPrecisionItem;

        ListItem<IFepModel, AreaUnit> _areaUnitItem;

        ListItem<IFepModel, AreaPrecision> _areaPrecisionItem;

        ListItem<IFepModel, VolumeUnit> _volumeUnitItem;

        ListItem<IFepModel, VolumePrecision> _volumePrecisionItem;

        public ProjectMeasurementLayout(Android.Content.Context context) : base(context)
        {
        }

        /// <summary>
        /// Creates one section holding seven pickers, in order: system, length unit and precision,
        /// area unit and precision, volume unit and precision. Every option list is computed from
        /// the setting as it stands now. Later changes reach the screen only through the setters
        /// replacing Data.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            List<DetailSection> sectionList = new List<DetailSection>();

            DetailSection section = new DetailSection(this);
            sectionList.Add(section);

            // The setting is read once here and shared by every Get*List call below, so all the
            // initial lists agree on one measure system.
            MeasureSetting measureSetting = DataContext.PrjMeasureSetting;

            // The system picker stays a local because its two choices never change.
            // SetMeasureSystem refreshes the other items but never touches this one.
            ListItem<IFepModel, MeasureSystem> item1 = new ListItem<IFepModel, MeasureSystem>(this)
            {
                Title = GetString(Resource.String.measure_system),
                Getter = s => s.PrjMeasureSetting.MeasureSystemSetting,
                Setter = SetMeasureSystem,
                Data = new List<MeasureSystem> { MeasureSystem.Metric, MeasureSystem.Imperial },
            };

            section.AddItem(item1);

            _lengthUnitItem = new ListItem<IFepModel, LengthUnit>(this)
            {
                Title = GetString(Resource.String.length_unit_),
                Getter = s => s.PrjMeasureSetting.LengthUnitSetting,
                Setter = SetLengthUnit,
                Data = GetLengthunitList(measureSetting),
                Formatter = LengthUnitFormatter,
            };

            section.AddItem(_lengthUnitItem);

            _lengthPrecisionItem = new ListItem<IFepModel, LengthPrecision>(this)
            {
                Title = GetString(Resource.String.length_precision),
                Getter = s => s.PrjMeasureSetting.LengthPrecisionSetting,
                Setter = SetLengthPrecision,
                Data = GetLengthPrecisionList(measureSetting),
                Formatter = PrecisionFormatter,
            };

            section.AddItem(_lengthPrecisionItem);

            // This is the only picker built without a Formatter, unlike the other six.
            _areaUnitItem = new ListItem<IFepModel, AreaUnit>(this)
            {
                Title = GetString(Resource.String.area_unit_),
                Getter = s => s.PrjMeasureSetting.AreaUnitSetting,
                Setter = SetAreaUnit,
                Data = GetAreaUnitsList(measureSetting)
            };

            section.AddItem(_areaUnitItem);

            _areaPrecisionItem = new ListItem<IFepModel, AreaPrecision>(this)
            {
                Title = GetString(Resource.String.area_precision),
                Getter = s => s.PrjMeasureSetting.AreaPrecisionSetting,
                Setter = SetAreaPrecision,
                Data = GetAreaPrecisionList(measureSetting),
                Formatter = AreaPrecisionFormatter,
            };

            section.AddItem(_areaPrecisionItem);

            _volumeUnitItem = new ListItem<IFepModel, VolumeUnit>(this)
            {
                Title = GetString(Resource.String.volume_unit_),
                Getter = s => s.PrjMeasureSetting.VolumeUnitSetting,
                Setter = SetVolumeUnit,
                Data = GetVolumeUnitList(measureSetting),
                Formatter = VolumeUnitFormatter,
            };

            section.AddItem(_volumeUnitItem);

            _volumePrecisionItem = new ListItem<IFepModel, VolumePrecision>(this)
            {
                Title = GetString(Resource.String.volume_precision),
                Getter = s => s.PrjMeasureSetting.VolumePrecisionSetting,
                Setter = SetVolumePrecision,
                Data = GetVolumePrecisionList(measureSetting),
                Formatter =VolumePrecisionFormatter,
            };

            section.AddItem(_volumePrecisionItem);

            return sectionList;
        }

        /// <summary>
        /// Switches the whole project to one system. It first overwrites every unit and precision
        /// with that system's default, and only then rebuilds the lists. The order matters because
        /// GetLengthPrecisionList reads LengthUnitSetting. For example, switching to Imperial sets
        /// the length unit to Feet at the next assignments, so the rebuilt precision list is
        /// {Millifoot, Inch}, and the default Inch is in it. Each default assigned here is a member
        /// of the list rebuilt for it.
        /// </summary>
        private void SetMeasureSystem(IFepModel ms, MeasureSystem measureSystem)
        {
            MeasureSetting measureSetting = DataContext.PrjMeasureSetting;
            measureSetting.MeasureSystemSetting = measureSystem;

            measureSetting.LengthUnitSetting = measureSystem == MeasureSystem.Metric ? LengthUnit.Centimeter : LengthUnit.Feet;
            measureSetting.LengthPrecisionSetting = measureSystem == MeasureSystem.Metric ? LengthPrecision.Centimeter : LengthPrecision.Inch;

            measureSetting.AreaUnitSetting = measureSystem == MeasureSystem.Metric ? AreaUnit.SquareMeter : AreaUnit.SquareFeet;
            measureSetting.AreaPrecisionSetting = measureSystem == MeasureSystem.Metric ? AreaPrecision.SquareDecimeter : AreaPrecision.SquareFeet;

            measureSetting.VolumeUnitSetting = measureSystem == MeasureSystem.Metric ? VolumeUnit.CubicMeter : VolumeUnit.CubicFeet;
            measureSetting.VolumePrecisionSetting = measureSystem == MeasureSystem.Metric ? VolumePrecision.CubicDecimeter : VolumePrecision.USGal;

            _lengthUnitItem.Data = GetLengthunitList(measureSetting);
            _lengthPrecisionItem.Data = GetLengthPrecisionList(measureSetting);
            _areaUnitItem.Data = GetAreaUnitsList(measureSetting);
            _areaPrecisionItem.Data = GetAreaPrecisionList(measureSetting);
            _volumeUnitItem.Data = GetVolumeUnitList(measureSetting);
            _volumePrecisionItem.Data = GetVolumePrecisionList(measureSetting);

            // Only the system, length unit, length precision and area unit defaults on
            // Measurement.Measure are set here; the other settings are written only to the
            // project.
            Measurement.Measure.CurrentSystem = measureSystem;

            if (measureSystem == MeasureSystem.Metric)
            {
                Measurement.Measure.DefaultLengthUnit = LengthUnit.Centimeter;
                Measurement.Measure.DefaultLengthPrecision = LengthPrecision.Centimeter;
                Measurement.Measure.DefaultAreaUnit = AreaUnit.SquareMeter;
            }
            else
            {
                Measurement.Measure.DefaultLengthUnit = LengthUnit.Feet;
                Measurement.Measure.DefaultLengthPrecision = LengthPrecision.Inch;
                Measurement.Measure.DefaultAreaUnit = AreaUnit.SquareFeet;
            }

            // Runs after all Data replacements so that every item redraws against the new lists
            // and values in one pass.
            RefreshAllItems();
        }

        /// <summary>
        /// Sets the unit, then picks a matching precision through SetLengthPrecision, so the
        /// project setting and the static default both change. Finally it rebuilds the precision
        /// list, which in the imperial system depends on the unit. For example, choosing Inch sets
        /// the precision to Inch and offers {Millifoot, Inch, Feet}; choosing FeetInchPercent sets
        /// Millifoot and offers only {Millifoot}. For every unit GetLengthunitList offers, the
        /// precision chosen here appears in the rebuilt list.
        /// </summary>
        private void SetLengthUnit(IFepModel ms, LengthUnit lengthUnit)
        {
            MeasureSetting measureSetting = DataContext.PrjMeasureSetting;
            measureSetting.LengthUnitSetting = lengthUnit;
            Measurement.Measure.DefaultLengthUnit = lengthUnit;

            // A unit with no case here leaves the previous precision unchanged.
            switch(lengthUnit)
            {
                case LengthUnit.Meter:
                    SetLengthPrecision(ms, LengthPrecision.Millimeter);
                    break;
                case LengthUnit.Decimeter:
                    SetLengthPrecision(ms, LengthPrecision.Centimeter);
                    break;
                case LengthUnit.Centimeter:
                    SetLengthPrecision(ms, LengthPrecision.Centimeter);
                    break;
                case LengthUnit.Feet:
                case LengthUnit.Inch:
                    SetLengthPrecision(ms, LengthPrecision.Inch);
                    break;
                case LengthUnit.Millimeter:
                case LengthUnit.FeetInchPercent:
                    SetLengthPrecision(ms, LengthPrecision.Millifoot);
                    break;
            }

            // Only the precision item is refreshed. The unit item's own display is left to the
            // caller of the setter.
            _lengthPrecisionItem.Data = GetLengthPrecisionList(measureSetting);
            _lengthPrecisionItem.RefreshItem();
        }

        /// <summary>
        /// Keeps the project setting and Measurement.Measure.DefaultLengthPrecision in step.
        /// SetLengthUnit also calls it to apply its automatic choice.
        /// </summary>
        private void SetLengthPrecision(IFepModel ms, LengthPrecision lengthPrecision)
        {
            DataContext.PrjMeasureSetting.LengthPrecisionSetting = lengthPrecision;
            Measurement.Measure.DefaultLengthPrecision = lengthPrecision;
        }

        /// <summary>
        /// Metric offers three units. Any other system value falls into the four-unit imperial
        /// list.
        /// </summary>
        private List<LengthUnit> GetLengthunitList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
                return new List<LengthUnit>() { LengthUnit.Meter, LengthUnit.Decimeter, LengthUnit.Centimeter };
            else
                return new List<LengthUnit>() { LengthUnit.Feet, LengthUnit.Inch, LengthUnit.Millimeter, LengthUnit.FeetInchPercent };
        }

        /// <summary>
        /// The metric list ignores the length unit. In the imperial branch only Feet and Inch get
        /// multi-entry lists; every other unit, including Millimeter and FeetInchPercent, gets
        /// {Millifoot} alone.
        /// </summary>
        private List<LengthPrecision> GetLengthPrecisionList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
                return new List<LengthPrecision>() { LengthPrecision.Millimeter, LengthPrecision.Centimeter, LengthPrecision.Decimeter, LengthPrecision.Meter };
            else
            {
                if (measureSetting.LengthUnitSetting == LengthUnit.Feet)
                    return new List<LengthPrecision>() { LengthPrecision.Millifoot, LengthPrecision.Inch };
                else if (measureSetting.LengthUnitSetting == LengthUnit.Inch)
                    return new List<LengthPrecision>() { LengthPrecision.Millifoot, LengthPrecision.Inch, LengthPrecision.Feet };
                else
                    return new List<LengthPrecision>() { LengthPrecision.Millifoot };
            }
        }

        /// <summary>
        /// Unlike length precision, this list and the other area and volume lists depend only on
        /// the measure system.
        /// </summary>
        private List<AreaUnit> GetAreaUnitsList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
                return new List<AreaUnit>() { AreaUnit.SquareMeter };
            else
                return new List<AreaUnit>() { AreaUnit.SquareFeet, AreaUnit.SquareInch };
        }

        /// <summary>
        /// Writes the same choice to the project setting and to the static default area unit.
        /// </summary>
        private void SetAreaUnit(IFepModel ms, AreaUnit areaUnit)
        {
            DataContext.PrjMeasureSetting.AreaUnitSetting = areaUnit;
            Measurement.Measure.DefaultAreaUnit = areaUnit;
        }

        /// <summary>
        /// Stores the choice in both places; nothing else depends on it, so no list is rebuilt.
        /// </summary>
        private void SetAreaPrecision(IFepModel ms, AreaPrecision areaPrecision)
        {
            DataContext.PrjMeasureSetting.AreaPrecisionSetting = areaPrecision;
            Measurement.Measure.DefaultAreaPrecision = areaPrecision;
        }

        /// <summary>
        /// The metric order runs from finest to coarsest; the imperial list has two entries.
        /// </summary>
        private List<AreaPrecision> GetAreaPrecisionList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
                return new List<AreaPrecision>() { AreaPrecision.SquareMillimeter, AreaPrecision.SquareCentimeter, AreaPrecision.SquareDecimeter, AreaPrecision.SquareMeter };
            else
                return new List<AreaPrecision>() { AreaPrecision.SquareFeetPercent, AreaPrecision.SquareFeet };
        }

        /// <summary>
        /// The Metric branch returns two entries and the other branch one.
        /// </summary>
        private List<VolumeUnit> GetVolumeUnitList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
                return new List<VolumeUnit>() { VolumeUnit.CubicMeter, VolumeUnit.CubicFeet };
            else
                return new List<VolumeUnit>() { VolumeUnit.CubicFeet };
        }

        /// <summary>
        /// Writes the choice both to the project and to Measurement.Measure.DefaultVolumeUnit.
        /// </summary>
        private void SetVolumeUnit(IFepModel ms, VolumeUnit volumeUnit)
        {
            DataContext.PrjMeasureSetting.VolumeUnitSetting = volumeUnit;
            Measurement.Measure.DefaultVolumeUnit = volumeUnit;
        }

        /// <summary>
        /// Writes the chosen volume precision to the project setting and to the static default.
        /// </summary>
        private void SetVolumePrecision(IFepModel ms, VolumePrecision volumePrecision)
        {
            DataContext.PrjMeasureSetting.VolumePrecisionSetting = volumePrecision;
            Measurement.Measure.DefaultVolumePrecision = volumePrecision;
        }

        /// <summary>
        /// The metric list holds four precisions; the other branch offers USGal and USGalPercent.
        /// </summary>
        private List<VolumePrecision> GetVolumePrecisionList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
                return new List<VolumePrecision>() { VolumePrecision.CubicMillimeter, VolumePrecision.CubicCentimeter, VolumePrecision.CubicDecimeter, VolumePrecision.CubicMeter };
            else
                return new List<VolumePrecision>() { VolumePrecision.USGal, VolumePrecision.USGalPercent };
        }

        /// <summary>
        /// Labels a length precision for the picker. The branch is chosen by the system in the
        /// project setting at call time, not by the value itself. A precision from the other
        /// system, such as Millifoot while Metric is set, yields an empty string.
        /// </summary>
        string PrecisionFormatter(LengthPrecision precision)
        {
            if (DataContext.PrjMeasureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                switch (precision)
                {
                    case LengthPrecision.Meter:
                        return "Meter";
                    case LengthPrecision.Decimeter:
                        return "Decimeter";
                    case LengthPrecision.Centimeter:
                        return "Centimeter";
                    case LengthPrecision.Millimeter:
                        return "Millimeter";
                    default:
                        return string.Empty;
                }
            }
            else
            {
                // Millifoot takes its label from a string resource, while Feet and Inch use fixed
                // text.
                switch (precision)
                {
                    case LengthPrecision.Feet:
                        return "Feet";
                    case LengthPrecision.Inch:
                        return "Inch";
                    case LengthPrecision.Millifoot:
                        return GetString(Resource.String.millifoot);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Every unit except FeetInchPercent is labelled by its enum name via ToString.
        /// FeetInchPercent shares the millifoot resource string with PrecisionFormatter.
        /// </summary>
        string LengthUnitFormatter(LengthUnit unit)
        {
            if (unit == LengthUnit.FeetInchPercent)
                return GetString(Resource.String.millifoot);
            else
                return unit.ToString();
        }

        /// <summary>
        /// Follows the same pattern as PrecisionFormatter: the current system picks the switch, and
        /// any value outside that system's cases returns an empty string.
        /// </summary>
        string AreaPrecisionFormatter(AreaPrecision precision)
        {
            if (DataContext.PrjMeasureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                switch (precision)
                {
                    case AreaPrecision.SquareMeter:
                        return "SquareMeter";
                    case AreaPrecision.SquareDecimeter:
                        return "SquareDecimeter";
                    case AreaPrecision.SquareCentimeter:
                        return "SquareCentimeter";
                    case AreaPrecision.SquareMillimeter:
                        return "SquareMillimeter";
                    default:
                        return string.Empty;
                }
            }
            else
            {
                switch (precision)
                {
                    case AreaPrecision.SquareFeet:
                        return "SquareFeet";
                    // SquareFeetPercent is labelled with the square_inch resource, not its own
                    // name.
                    case AreaPrecision.SquareFeetPercent:
                        return GetString(Resource.String.square_inch);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Only CubicFeet takes a resource label. Other units, here only CubicMeter, show their
        /// enum name.
        /// </summary>
        string VolumeUnitFormatter(VolumeUnit unit)
        {
            if (unit == VolumeUnit.CubicFeet)
                return GetString(Resource.String.cu_ft);
            else
                return unit.ToString();
        }

        /// <summary>
        /// Uses the same system-dependent switch as the other precision formatters, with an empty
        /// string for values outside the current system's cases.
        /// </summary>
        string VolumePrecisionFormatter(VolumePrecision precision)
        {
            if (DataContext.PrjMeasureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                switch (precision)
                {
                    case VolumePrecision.CubicMeter:
                        return "CubicMeter";
                    case VolumePrecision.CubicCentimeter:
                        return "CubicCentimeter";
                    case VolumePrecision.CubicDecimeter:
                        return "CubicDecimeter";
                    case VolumePrecision.CubicMillimeter:
                        return "CubicMillimeter";
                    default:
                        return string.Empty;
                }
            }
            else
            {
                // Both imperial values are labelled from resources: USGalPercent with cu_ft and
                // USGal with cubic_feet.
                switch (precision)
                {
                    case VolumePrecision.USGalPercent:
                        return GetString(Resource.String.cu_ft);
                    case VolumePrecision.USGal:
                        return GetString(Resource.String.cubic_feet);
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
