/*
 * Builds the editable list of measurement settings: a unit system and, for length, area and
 * volume, a unit and a precision. Every item reads and writes the default measure setting reached
 * through FepModel.FepShapeSettings, so changes apply to that shared object at once. Choosing a
 * unit system resets all six unit and precision values to that system's defaults and rebuilds
 * every item's option list. Choosing a length unit rebuilds only the length precision list. Both
 * changes push the length unit into Dimensions and ValvoLio settings before all items refresh.
 * Display formatters look at the current unit system, so they have to run after the setting has
 * changed.
 */
using System;
using System.Collections.Generic;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    internal class SystemMeasurementLayout : DetailItemsLayout<string>
    {
        /// <summary>
        /// Dependent items are kept in fields so that the unit system and length unit setters can
        /// replace their Data lists after the item is built.
        /// </summary>
        ListItem<string, LengthUnit> _lengthUnitItem;
        ListItem<string, LengthPrecision> _lengthPrecisionItem;
        ListItem<string, AreaUnit> _areaUnitItem;
        ListItem<string, AreaPrecision> _areaPrecisionItem;
        ListItem<string, VolumeUnit> _volumeUnitItem;
        ListItem<string, VolumePrecision> _volumePrecisionItem;

        /// <summary>
        /// Re-read on every access, so getters and formatters always see the values that
        /// SetMeasureSystem or the setters have just written.
        /// </summary>
        private MeasureSetting MeasureSetting => FepModel.FepShapeSettings.DefaultMeasureSetting;

        public SystemMeasurementLayout(Android.Content.Context context) : base(context)
        {
        }

        public SystemMeasurementLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Constructor used by the Android runtime when it wraps an existing Java object through
        /// its JNI handle.
        /// </summary>
        public SystemMeasurementLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SystemMeasurementLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public SystemMeasurementLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Returns a single section with seven items in this order: unit system, length unit,
        /// length precision, area unit, area precision, volume unit, volume precision. Each option
        /// list is built from the setting's unit system at the time this runs.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            var detailSectionList = new List<DetailSection>();

            var topDetailSection = new DetailSection(this);
            detailSectionList.Add(topDetailSection);

            // Only Metric and Imperial are offered, and picking one goes through SetMeasureSystem,
            // which resets all the dependent values.
            var unitSystemItem = new ListItem<string, MeasureSystem>(this)
            {
                Title = GetString(Resource.String.lbl_unit_system),
                Getter = s => MeasureSetting.MeasureSystemSetting,
                Setter = SetMeasureSystem,
                Data = new() { MeasureSystem.Metric, MeasureSystem.Imperial }
            };
            topDetailSection.AddItem(unitSystemItem);

            _lengthUnitItem = new ListItem<string, LengthUnit>(this)
            {
                Title = GetString(Resource.String.lbl_length_unit),
                Getter = s => MeasureSetting.LengthUnitSetting,
                Setter = (s, o) =>
                {
                    // The setting is written first, because GetLengthPrecisionList reads
                    // LengthUnitSetting; for example, Imperial with Feet chosen gives
                    // InchFraction, Inch and Feet.
                    MeasureSetting.LengthUnitSetting = o;
                    _lengthPrecisionItem.Data = GetLengthPrecisionList(MeasureSetting);
                    // The new unit is also mapped into the Dimensions and ValvoLio length settings
                    // before the items are redrawn.
                    SetUnits(o);
                    RefreshAllItems();
                },
                Data = GetLengthunitList(MeasureSetting),
                Formatter = LengthUnitFormatter
            };
            topDetailSection.AddItem(_lengthUnitItem);

            // The imperial options depend on the current length unit, so changing the length unit
            // or the system rebuilds this list.
            _lengthPrecisionItem = new ListItem<string, LengthPrecision>(this)
            {
                Title = GetString(Resource.String.lbl_length_precision),
                Getter = s => MeasureSetting.LengthPrecisionSetting,
                Setter = (s, o) => { MeasureSetting.LengthPrecisionSetting = o; },
                Data = GetLengthPrecisionList(MeasureSetting),
                Formatter = PrecisionFormatter
            };
            topDetailSection.AddItem(_lengthPrecisionItem);

            _areaUnitItem = new ListItem<string, AreaUnit>(this)
            {
                Title = GetString(Resource.String.label_AreaUnit),
                Getter = s => MeasureSetting.AreaUnitSetting,
                Setter = (s, o) => { MeasureSetting.AreaUnitSetting = o; },
                Data = GetAreaUnitsList(MeasureSetting),
            };
            topDetailSection.AddItem(_areaUnitItem);

            _areaPrecisionItem = new ListItem<string, AreaPrecision>(this)
            {
                Title = GetString(Resource.String.label_AreaPrecision),
                Getter = s => MeasureSetting.AreaPrecisionSetting,
                Setter = (s, o) => { MeasureSetting.AreaPrecisionSetting = o; },
                Data = GetAreaPrecisionList(MeasureSetting),
                Formatter = AreaPrecisionFormatter
            };
            topDetailSection.AddItem(_areaPrecisionItem);

            _volumeUnitItem = new ListItem<string, VolumeUnit>(this)
            {
                Title = GetString(Resource.String.volume_unit_label),
                Getter = s => MeasureSetting.VolumeUnitSetting,
                Setter = (s, o) => { MeasureSetting.VolumeUnitSetting = o; },
                Data = GetVolumeUnitList(MeasureSetting),
                Formatter = VolumeUnitFormatter
            };
            topDetailSection.AddItem(_volumeUnitItem);

            _volumePrecisionItem = new ListItem<string, VolumePrecision>(this)
            {
                Title = GetString(Resource.String.volume_precision_label),
                Getter = s => MeasureSetting.VolumePrecisionSetting,
                Setter = (s, o) => { MeasureSetting.VolumePrecisionSetting = o; },
                Data = GetVolumePrecisionList(MeasureSetting),
                Formatter = VolumePrecisionFormatter,
            };
            topDetailSection.AddItem(_volumePrecisionItem);

            return detailSectionList;
        }


        /// <summary>
        /// Every value is written before any list is rebuilt, because the list builders read the
        /// system, and the length precision list also reads the length unit. Example: Imperial sets
        /// Inch, Inch precision, SquareFeet, SquareFeetPercent, CubicFeet and USGalPercent, and the
        /// length precision list then holds InchFraction and Inch. Metric sets Millimeter with
        /// Centimeter precision, SquareMeter with SquareDecimeter, and CubicMeter with
        /// CubicDecimeter.
        /// </summary>
        void SetMeasureSystem(string ms, MeasureSystem measureSystem)
        {
            // This is the same object the MeasureSetting property returns.
            var measureSetting = FepModel.FepShapeSettings.DefaultMeasureSetting;
            measureSetting.MeasureSystemSetting = measureSystem;

            // Any system other than Metric takes the imperial defaults in each of these choices.
            measureSetting.LengthUnitSetting = measureSystem == MeasureSystem.Metric ? LengthUnit.Millimeter : LengthUnit.Inch;
            measureSetting.LengthPrecisionSetting = measureSystem == MeasureSystem.Metric ? LengthPrecision.Centimeter : LengthPrecision.Inch;
            measureSetting.AreaUnitSetting = measureSystem == MeasureSystem.Metric ? AreaUnit.SquareMeter : AreaUnit.SquareFeet;
            measureSetting.AreaPrecisionSetting = measureSystem == MeasureSystem.Metric ? AreaPrecision.SquareDecimeter : AreaPrecision.SquareFeetPercent;
            measureSetting.VolumeUnitSetting = measureSystem == MeasureSystem.Metric ? VolumeUnit.CubicMeter : VolumeUnit.CubicFeet;
            measureSetting.VolumePrecisionSetting = measureSystem == MeasureSystem.Metric ? VolumePrecision.CubicDecimeter : VolumePrecision.USGalPercent;

            _lengthUnitItem.Data = GetLengthunitList(measureSetting);
            _lengthPrecisionItem.Data = GetLengthPrecisionList(measureSetting);
            _areaUnitItem.Data = GetAreaUnitsList(measureSetting);
            _areaPrecisionItem.Data = GetAreaPrecisionList(measureSetting);
            _volumeUnitItem.Data = GetVolumeUnitList(measureSetting);
            _volumePrecisionItem.Data = GetVolumePrecisionList(measureSetting);

            // The length unit is set here by the reset above, not by the user, so the shared
            // length unit follows the system change.
            SetUnits(measureSetting.LengthUnitSetting);

            RefreshAllItems();
        }

        /// <summary>
        /// Only Millimeter, Centimeter and Meter map to metric units; Inch, Feet, Yard, FeetInch
        /// and any other value all become Inches. The result is written to both
        /// Dimensions.Length.Unit and ValvoLio.Setting.Setting.LengthUnit, so the two stay the
        /// same.
        /// </summary>
        void SetUnits(LengthUnit lengthUnit)
        {
            Dimensions.Units units;
            switch (lengthUnit)
            {
                case LengthUnit.Millimeter:
                    units = Dimensions.Units.Millimeters;
                    break;
                case LengthUnit.Centimeter:
                    units = Dimensions.Units.Centimeters;
                    break;
                case LengthUnit.Meter:
                    units = Dimensions.Units.Meters;
                    break;
                case LengthUnit.Inch:
                default:
                    units = Dimensions.Units.Inches;
                    break;
            }

            Dimensions.Length.Unit = units;
            ValvoLio.Setting.Setting.LengthUnit = units;

        }

        /// <summary>
        /// Metric offers three units; every other system gets the four imperial units, including
        /// the combined FeetInch.
        /// </summary>
        List<LengthUnit> GetLengthunitList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                return new List<LengthUnit>
                {
                    LengthUnit.Meter,
                    LengthUnit.Centimeter,
                    LengthUnit.Millimeter
                };
            }
            else
            {
                return new List<LengthUnit>
                {
                    LengthUnit.Inch,
                    LengthUnit.Feet,
                    LengthUnit.Yard,
                    LengthUnit.FeetInch
                };
            }
        }

        /// <summary>
        /// Metric offers four precisions whatever the unit. For imperial, the choices depend on the
        /// length unit: Inch gives InchFraction and Inch, Feet adds Feet, and any other unit, such
        /// as Yard or FeetInch, gives only InchFraction.
        /// </summary>
        List<LengthPrecision> GetLengthPrecisionList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                return new List<LengthPrecision>
            {
                LengthPrecision.Millimeter,
                LengthPrecision.Centimeter,
                LengthPrecision.Decimeter,
                LengthPrecision.Meter,
            };
            }
            else
            {
                if (measureSetting.LengthUnitSetting == LengthUnit.Inch)
                {
                    return new List<LengthPrecision>
                    {
                        LengthPrecision.InchFraction,
                        LengthPrecision.Inch
                    };
                }
                else if (measureSetting.LengthUnitSetting == LengthUnit.Feet)
                {
                    return new List<LengthPrecision>
                    {
                        LengthPrecision.InchFraction,
                        LengthPrecision.Inch,
                        LengthPrecision.Feet
                    };
                }
                else
                {
                    return new List<LengthPrecision>
                {
                    LengthPrecision.InchFraction
                };
                }
            }
        }

        /// <summary>
        /// Metric offers only SquareMeter; other systems offer SquareFeet and SquareInch.
        /// </summary>
        List<AreaUnit> GetAreaUnitsList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                return new List<AreaUnit>
            {
                AreaUnit.SquareMeter,
            };
            }
            else
            {
                return new List<AreaUnit>
            {
                AreaUnit.SquareFeet,
                AreaUnit.SquareInch
            };
            }
        }

        /// <summary>
        /// Metric precisions run from SquareMillimeter to SquareMeter; imperial has
        /// SquareFeetPercent and SquareFeet.
        /// </summary>
        List<AreaPrecision> GetAreaPrecisionList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                return new List<AreaPrecision>
            {
                AreaPrecision.SquareMillimeter,
                AreaPrecision.SquareCentimeter,
                AreaPrecision.SquareDecimeter,
                AreaPrecision.SquareMeter,
            };
            }
            else
            {
                return new List<AreaPrecision>
            {
                AreaPrecision.SquareFeetPercent,
                AreaPrecision.SquareFeet,
            };
            }
        }

        /// <summary>
        /// Metric offers CubicMeter and CubicCentimeter; other systems offer only CubicFeet.
        /// </summary>
        List<VolumeUnit> GetVolumeUnitList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                return new List<VolumeUnit>
            {
                VolumeUnit.CubicMeter,
                VolumeUnit.CubicCentimeter,
            };
            }
            else
            {
                return new List<VolumeUnit>
            {
                VolumeUnit.CubicFeet
            };
            }
        }

        /// <summary>
        /// Metric precisions run from CubicMillimeter to CubicMeter; imperial has USGalPercent and
        /// USGal.
        /// </summary>
        List<VolumePrecision> GetVolumePrecisionList(MeasureSetting measureSetting)
        {
            if (measureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                return new List<VolumePrecision>
            {
                VolumePrecision.CubicMillimeter,
                VolumePrecision.CubicCentimeter,
                VolumePrecision.CubicDecimeter,
                VolumePrecision.CubicMeter,
            };
            }
            else
            {
                return new List<VolumePrecision>
            {
                VolumePrecision.USGalPercent,
                VolumePrecision.USGal,
            };
            }
        }

        /// <summary>
        /// The branch follows the current unit system, not the value passed in, so a value from the
        /// other system's list formats as an empty string. Metric names are fixed English text;
        /// InchFraction uses the Label_FeetInch resource.
        /// </summary>
        string PrecisionFormatter(LengthPrecision precision)
        {
            string text;
            if(MeasureSetting.MeasureSystemSetting ==MeasureSystem.Metric)
            {
                switch (precision)
                {
                    case LengthPrecision.Meter:
                        text = "Meter";
                        break;
                    case LengthPrecision.Decimeter:
                        text = "Decimeter";
                        break;
                    case LengthPrecision.Centimeter:
                        text = "Centimeter";
                        break;
                    case LengthPrecision.Millimeter:
                        text = "Millimeter";
                        break;
                    default:
                        text = string.Empty;
                        break;
                }
                return text;

            }
            else
            {
                switch (precision)
                {
                    case LengthPrecision.Feet:
                        text = "Feet";
                        break;
                    case LengthPrecision.Inch:
                        text = "Inch";
                        break;
                    case LengthPrecision.InchFraction:
                        text = GetString(Resource.String.Label_FeetInch);
                        break;
                    default:
                        text = string.Empty;
                        break;

                }
                return text;
            }
        }

        /// <summary>
        /// FeetInch is shown with the Label_FeetInch resource; every other unit shows its enum
        /// name.
        /// </summary>
        string LengthUnitFormatter(LengthUnit unit)
        {
            if (unit == LengthUnit.FeetInch)
                return GetString(Resource.String.Label_FeetInch);
            else
                return unit.ToString();
        }

        /// <summary>
        /// Like the length formatter, it branches on the current system and returns empty text for
        /// values outside that system's list; SquareFeetPercent uses the Label_ShortSqFeetInch
        /// resource.
        /// </summary>
        string AreaPrecisionFormatter(AreaPrecision precision)
        {
            string text;
            if (MeasureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                switch (precision)
                {
                    case AreaPrecision.SquareMeter:
                        text = "SquareMeter";
                        break;
                    case AreaPrecision.SquareDecimeter:
                        text = "SquareDecimeter";
                        break;
                    case AreaPrecision.SquareCentimeter:
                        text = "SquareCentimeter";
                        break;
                    case AreaPrecision.SquareMillimeter:
                        text = "SquareMillimeter";
                        break;
                    default:
                        text = string.Empty;
                        break;
                }
                return text;
            }
            else
            {
                switch (precision)
                {
                    case AreaPrecision.SquareFeet:
                        text = "SquareFeet";
                        break;
                    case AreaPrecision.SquareFeetPercent:
                        text = GetString(Resource.String.Label_ShortSqFeetInch);
                        break;
                    default:
                        text = string.Empty;
                        break;
                }
                return text;
            }
        }

        /// <summary>
        /// CubicFeet is shown with the label_volume_cubicfeet resource; other units show their enum
        /// name.
        /// </summary>
        string VolumeUnitFormatter(VolumeUnit unit)
        {
            if (unit == VolumeUnit.CubicFeet)
                return GetString(Resource.String.label_volume_cubicfeet);
            else
                return unit.ToString();
        }

        /// <summary>
        /// Imperial values are shown with volume label resources: USGalPercent with
        /// label_volume_cubicfeetinch and USGal with label_volume_cubicfeet, the same text
        /// VolumeUnitFormatter uses for CubicFeet. Values that do not belong to the current system
        /// give an empty string.
        /// </summary>
        string VolumePrecisionFormatter(VolumePrecision precision)
        {
            string text;
            if (MeasureSetting.MeasureSystemSetting == MeasureSystem.Metric)
            {
                switch (precision)
                {
                    case VolumePrecision.CubicMeter:
                        text = "CubicMeter";
                        break;
                    case VolumePrecision.CubicDecimeter:
                        text = "CubicDecimeter";
                        break;
                    case VolumePrecision.CubicCentimeter:
                        text = "CubicCentimeter";
                        break;
                    case VolumePrecision.CubicMillimeter:
                        text = "CubicMillimeter";
                        break;
                    default:
                        text = string.Empty;
                        break;
                }
                return text;
            }
            else
            {
                switch (precision)
                {
                    case VolumePrecision.USGalPercent:
                        text = GetString(Resource.String.label_volume_cubicfeetinch);
                        break;
                    case VolumePrecision.USGal:
                        text = GetString(Resource.String.label_volume_cubicfeet);
                        break;
                    default:
                        text = string.Empty;
                        break;
                }
                return text;
            }


        }
    }

}
