/*
 * Builds the editing form for a grout coverage item: four length fields, an area-per-box field and
 * a read-only label showing grout amount per box. Every editable field lists the label in
 * AffectedItems, so changing any of them refreshes it. Areas are converted between stored values
 * and square feet or square metres through LogicAreaPerUnit. Volume is divided by the
 * LogicVolumePerUnit that the caller supplies.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.App.Pattern;
using Gartatec.Fep.DetailItems;
using Gartatec.Measurement;
using Gartatec.Production;


namespace Gartatec.Fep.App
{
    public class EditGroutCoverageLayout : DetailItemsLayout<GroutCoverageItem>
    {
        /// <summary>
        /// Stored volume per one product unit. The label divides by it, so leaving it at 0 yields
        /// Infinity or NaN.
        /// </summary>
        public Double LogicVolumePerUnit { set; get; }


        public IProduct Product { set; get; }
        
        /// <summary>
        /// Converts grout widths to and from text using TilePatternHelper's grout width format.
        /// </summary>
        public class GroutLengthConverter : ValueConverter<PrecisionDouble, string>
        {
            public static readonly GroutLengthConverter Instance = new GroutLengthConverter();

            private GroutLengthConverter()
            {
            }

            public override string Convert(PrecisionDouble value)
            {
                return TilePatternHelper.GroutWidthFormatter(value.Value);
            }

            public override Tuple<bool, PrecisionDouble> ConvertBack(string value)
            {
                PrecisionDouble? result = Gartatec.Measurement.Measure.StringToPrecisionLength(value);
                if (result != null)
                {
                    PrecisionDouble resultValue = result.Value;
                    // Formatting and re-parsing rounds the width to what the formatter shows, so
                    // the stored and displayed values agree.
                    result = Gartatec.Measurement.Measure.StringToPrecisionLength(TilePatternHelper.GroutWidthFormatter(resultValue.Value));
                    PrecisionDouble precise = result.Value;
                    return new Tuple<bool, PrecisionDouble>(true, precise);
                }
                else
                {
                    // Text that cannot be parsed gives false with PrecisionDouble.Empty.
                    return new Tuple<bool, PrecisionDouble>(false, PrecisionDouble.Empty);
                }
            }
        }
        
        public EditGroutCoverageLayout(Context context):base(context)
        {

        }

        protected override List<DetailSection> InitDetailSections()
        {
            List<DetailSection> sections = new List<DetailSection>();
            DetailSection section = new DetailSection(this);
            sections.Add(section);

            // Volume per box is divided by LogicVolumePerUnit and shown with three decimals. For
            // example, 3,785,410 with a US gallon unit shows 1.000.
            LabelItem<GroutCoverageItem> labelItem = new LabelItem<GroutCoverageItem>(this)
            {
                Title = GetGalTitle(),
                Getter = gc => (gc.VolumePerBox.Value / LogicVolumePerUnit).ToString("F3")
            };


            var tileWidthItem = new PrecisionLengthItem<GroutCoverageItem>(this)
            {
                Title = GetString(Resource.String.FIELD_NAME_TilePatternEdit_TileWidth),
                Getter = gc => gc.TileWidth,
                Setter = (g, s) => g.TileWidth = s,
                AffectedItems = new List<BaseDetailItem>() {labelItem}
            };
            section.AddItem(tileWidthItem);

            var tileLengthItem = new PrecisionLengthItem<GroutCoverageItem>(this)
            {
                Title = GetString(Resource.String.FIELD_NAME_TilePatternEdit_TileLength),
                Getter = gc => gc.TileLength,
                Setter = (g, s) => g.TileLength = s,
                AffectedItems = new List<BaseDetailItem>() {labelItem}
            };
            section.AddItem(tileLengthItem);

            var tileThicknessItem = new PrecisionLengthItem<GroutCoverageItem>(this)
            {
                Title = GetString(Resource.String.FIELD_NAME_TilePatternEdit_TileThickness),
                Getter = gc => gc.TileThickness,
                Setter = (g, s) => g.TileThickness = s,
                AffectedItems = new List<BaseDetailItem>() {labelItem}
            };
            section.AddItem(tileThicknessItem);

            var groutWidthItem = new PrecisionLengthItem<GroutCoverageItem>(this)
            {
                Title = GetString(Resource.String.FIELD_NAME_TilePatternEdit_GroutWidth),
                Getter = gc => gc.GroutWidth,
                Setter = (g, s) => g.GroutWidth = s,
                AffectedItems = new List<BaseDetailItem>() {labelItem}
            };
            section.AddItem(groutWidthItem);

            // The entered area is multiplied into stored units. In imperial, 50 SF becomes 50 ×
            // 92903.04 = 4,645,152, and the formatter divides by the same factor to show 50 again.
            var spreadRateItem = new PrecisionDoubleItem<GroutCoverageItem>(this)
            {
                Title = GetUnitTitle(),
                Getter = gc => gc.AreaPreBox,
                Setter = (g, s) => g.AreaPreBox = new PrecisionDouble(s.Value * LogicAreaPerUnit, s.Precision),
                Formatter = g => Gartatec.Measurement.Measure.PrecisionDoubleToString(new PrecisionDouble(g.Value / LogicAreaPerUnit,g.Precision)),
                AffectedItems = new List<BaseDetailItem>() {labelItem}
                
            };
            section.AddItem(spreadRateItem);

            section.AddItem(labelItem);
           
            return sections;
        }

        private String GetGalTitle()
        {
            // Product is read here while the sections are built, so it must be set before
            // InitDetailSections runs.
            string unitStr = ProductHelper.UnitToString(Product.Unit);
            return unitStr +"/" + Product.BoxName;
        }

        private String GetUnitTitle()
        {
            // The unit label follows the current measure system, matching the factor that
            // LogicAreaPerUnit picks.
            string unitStr = (Gartatec.Measurement.Measure.CurrentSystem == MeasureSystem.Imperial) ? "SF" : "M²";

            return unitStr + "/" + Product.BoxName;
        }

        /// <summary>
        /// Stored area in one displayed unit: 92903.04 is 304.8², the square millimetres in a
        /// square foot, and 1,000,000 is the square millimetres in a square metre.
        /// </summary>
        static double LogicAreaPerUnit
        {
            get
            {
                if (Gartatec.Measurement.Measure.CurrentSystem == MeasureSystem.Imperial)
                {
                    return 92903.04;
                }
                else
                {
                    return 1000000.0;
                }
            }
        }


    }
}
