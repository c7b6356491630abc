/*
 * Builds an Android options screen that edits a FepPrintProfile's cut-sheet print settings. The
 * fragment keeps the profile it was given and, when asked for its edit layout, hands that same
 * object to a nested layout as its DataContext. The layout builds one section: an orientation
 * list, a merge-pages switch, a scale-type list, a zoom seek bar and a blueprint-scale list. Each
 * item reads and writes a setting through its Getter and Setter delegates. Changing the scale type
 * shows either the zoom bar or the blueprint list, never both.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepPrint;
using Gartatec.Print;
using Gartatec.ValvoLio.Setting;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    public class PrintOptionsFragment : DetailItemsFragment<FepPrintProfile>
    {
        /// <summary>
        /// Profile edited by this screen; it is passed to the layout rather than copied, so item
        /// setters change this object directly.
        /// </summary>
        private FepPrintProfile _fepPrintProfile;

        public static PrintOptionsFragment NewInstance(FepPrintProfile profile)
        {
            return new PrintOptionsFragment(profile);
        }

        public PrintOptionsFragment(FepPrintProfile profile) : base()
        {
            _fepPrintProfile = profile;
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The menu is hidden on every device, while earlier menus are hidden only when
            // Setting.IsPad() is false.
            MenuVisible = false;
            HidePreviousMenus = !Setting.IsPad();
        }

        protected override DetailItemsLayout<FepPrintProfile> CreateEditLayout()
        {
            // DataContext is set in the object initializer, so it is assigned only after the
            // layout's constructor has finished.
            return new PrintSettingsLayout(Activity) { DataContext = _fepPrintProfile };
        }

        private class PrintSettingsLayout : DetailItemsLayout<FepPrintProfile>
        {
            #region Cut Sheet Zoom Multiple Converter

            /// <summary>
            /// Maps a zoom stored as a fraction to a whole-number percent for the seek bar, and
            /// back again.
            /// </summary>
            private class CutSheetZoomConverter : ValueConverter<double, int>
            {
                public static readonly CutSheetZoomConverter Instance = new CutSheetZoomConverter();

                public override int Convert(double value)
                {
                    // Rounds to the nearest whole percent, so a value such as 1.15 whose product
                    // falls just below 115 still shows as 115.
                    return (int)System.Math.Round(value * 100);
                }

                /// <summary>
                /// Always returns true together with the value divided by 100, so a bar position of
                /// 150 is stored as 1.5.
                /// </summary>
                public override System.Tuple<bool, double> ConvertBack(int value)
                {
                    return new System.Tuple<bool, double>(true, value / 100.0);
                }
            }

            #endregion

            public PrintSettingsLayout(Android.Content.Context context) : base(context)
            {
            }

            protected override List<DetailSection> InitDetailSections()
            {
                var sections = new List<DetailSection>();

                var section1 = new DetailSection(this);
                sections.Add(section1);
                section1.AddItem(CreateOrientationSection());
                section1.AddItem(CreateFitOnePageSection());

                var scaleTypeItem = CreateScaleTypeItem();
                var zoomItem = CreateCutSheetZoomItem();
                var bluePrintScaleItem = CreateBluePrintScaleItem();
                // The handler uses the zoom and blueprint items created just above. Each
                // scale-type change passes the profile's new type on, so the matching item becomes
                // visible.
                scaleTypeItem.DidChangeAction += (BaseDetailItem i, FepPrintProfile v) =>
                {
                    RefreshScaleItems(v.Setting.CutSheetZoomScaleType, zoomItem, bluePrintScaleItem);
                };
                section1.AddItem(scaleTypeItem);
                section1.AddItem(zoomItem);
                section1.AddItem(bluePrintScaleItem);
                // Sets the starting visibility from the current type, because the handler only
                // runs on later changes. This line reads DataContext, so the profile must already
                // be assigned when the sections are built.
                RefreshScaleItems(DataContext.Setting.CutSheetZoomScaleType, zoomItem, bluePrintScaleItem);
                return sections;
            }

            private ListItem<FepPrintProfile, bool> CreateOrientationSection()
            {
                var radData = new ListItem<FepPrintProfile, bool>(this);
                radData.Title = GetString(Resource.String.pp_stl_Orientation);
                radData.Data = new [] {true,false}.ToList();
                radData.Getter = (FepPrintProfile o) => { return Setting.IsPrintTemplatePortrait; };
                radData.Setter = (FepPrintProfile o, bool v) => { Setting.IsPrintTemplatePortrait = v; };
                radData.Formatter = FormatOrientation;
                return radData;
            }

            private SwitchItem<FepPrintProfile> CreateFitOnePageSection()
            {
                var radData = new SwitchItem<FepPrintProfile>(this);
                radData.Title = GetString(Resource.String.pp_stl_MergePagesIfPossible);
                radData.Getter = (FepPrintProfile o) => { return o.Setting.MergePagesIfPossible; };
                radData.Setter = (FepPrintProfile o, bool v) => { o.Setting.MergePagesIfPossible = v; };
                return radData;
            }

            /// <summary>
            /// Any type other than ByZoom shows the blueprint scale list.
            /// </summary>
            private void RefreshScaleItems(CutSheetZoomScaleType type, BaseDetailItem zoomItem, BaseDetailItem bluePrintScaleItem)
            {
                // Any type other than ByZoom shows the blueprint scale list.
                if (type == CutSheetZoomScaleType.ByZoom)
                {
                    zoomItem.Visible = true;
                    bluePrintScaleItem.Visible = false;
                }
                else
                {
                    zoomItem.Visible = false;
                    bluePrintScaleItem.Visible = true;
                }
            }

            private ListItem<FepPrintProfile, CutSheetZoomScaleType> CreateScaleTypeItem()
            {
                // Offers every value of the enum in the list, in the order EnumToList returns
                // them.
                var scaleTypes = CommonUtil.EnumToList<CutSheetZoomScaleType>();
                var radData = new ListItem<FepPrintProfile, CutSheetZoomScaleType> (this) 
                { 
                    Title = GetString(Resource.String.ps_stl_CutSheetZoomType), 
                    Data = scaleTypes 
                };

                radData.Getter = (FepPrintProfile d) => { return d.Setting.CutSheetZoomScaleType; };
                radData.Setter = (FepPrintProfile d, CutSheetZoomScaleType v) => { d.Setting.CutSheetZoomScaleType = v; };
                radData.Formatter = FormatScaleType;
                return radData;
            }

            private BaseDetailItem CreateCutSheetZoomItem()
            {
                // Through the converter, the 20 to 300 range matches stored zooms of 0.2 to 3.0.
                var scb = new SeekBarItem<FepPrintProfile, double>(this)
                {
                    Title = GetString(Resource.String.ps_stl_CutSheetZoom),
                    MaxValue = 300,
                    MinValue = 20
                };
                scb.Getter = (FepPrintProfile d) => { return d.Setting.CutSheetZoom; };
                scb.Setter = (FepPrintProfile d, double v) => { d.Setting.CutSheetZoom = v; };
                scb.Converter = CutSheetZoomConverter.Instance;
                // Formats the stored fraction, not the bar position, and "0%" multiplies by 100,
                // so 1.5 is shown as "150%".
                scb.Formatter = (double v) => { return v.ToString("0%"); };

                return scb;
            }

            private BaseDetailItem CreateBluePrintScaleItem()
            {
                var usScales = new string [] { "1/80", "1/60", "1/40", "1/32", "1/16", "3/32", "1/8", "3/16", "1/4", "3/8", "1/2", "5/8", "3/4", "7/8"};
                var jpScales = new string [] { "1/20", "1/30", "1/50", "1/100", "1/200", "1/300", "1/500", "1/1000", "1/2000", "1/3000"};
                // The imperial list uses a multiplier of 12 and the other list uses 1. The chosen
                // labels and their computed values keep the same order, so one index finds both.
                int rate = 1;
                string[] scales = null;
                if (Gartatec.Measurement.Measure.CurrentSystem == MeasureSystem.Imperial)
                { 
                    scales = usScales;
                    rate = 12;
                }
                else
                {
                    scales = jpScales;
                    rate = 1;
                }

                // The numeric values are built once per layout, and the formatter's lambda keeps
                // both this list and the labels.
                var scaleValues = ConvertBlueScales(scales, rate);
                var listData = new ListItem<FepPrintProfile, double>(this) 
                    { 
                        Title = GetString(Resource.String.ps_stl_CutSheetBlueScaleType),
                        Data = scaleValues
                    
                    };
                listData.Getter = (FepPrintProfile d) => { return d.Setting.CutSheetBlueScale; };
                listData.Setter = (FepPrintProfile d, double v) => { d.Setting.CutSheetBlueScale = v; };
                // Shows the label for a stored scale by finding its position in the list of
                // values.
                listData.Formatter = (double v) => { return FormatBlueScale(v, scales, scaleValues); };
                return listData;
            }  

            /// <summary>
            /// Any scale type other than the two handled cases formats as an empty string.
            /// </summary>
            private string FormatScaleType(CutSheetZoomScaleType type)
            {
                string v = string.Empty;
                switch (type)
                {
                    case CutSheetZoomScaleType.ByZoom:
                        v = GetString(Resource.String.BP_DistMulti); 
                        break;
                    case CutSheetZoomScaleType.ByPrintScale:
                        v = GetString(Resource.String.BP_CutSheetBlueScale);
                        break;
                }
                return v;
            }



            /// <summary>
            /// Turns each label "a/b" into b * rate / a. With a rate of 12, "1/80" gives 960 and
            /// "3/32" gives 128. With a rate of 1, "1/100" gives 100. A label without a '/' or with
            /// a part that is not a number makes int.Parse throw.
            /// </summary>
            private List<double> ConvertBlueScales(string[] scales, int rate)
            {
                return scales.Select(s =>
                    {
                        var parts = s.Split('/');
                        var a = int.Parse(parts[0]);
                        var b = int.Parse(parts[1]);
                        return 1.0 * b * rate / a;
                    })
                    .ToList();
            }

            private string FormatBlueScale(double scale, string[] scales, List<double> scaleValues)
            {
                // IndexOf compares doubles exactly and returns the first match. A stored value
                // that is not in the current list formats as empty. For example, 100 while
                // imperial is active matches nothing, because that list holds 960, 720, 480 and so
                // on.
                var index = scaleValues.IndexOf(scale);
                if (index >= 0)
                {
                    return scales[index];
                }
                return string.Empty;
            }

            /// <summary>
            /// True is shown as portrait and false as landscape, which matches the {true,false}
            /// data of the orientation list.
            /// </summary>
            private string FormatOrientation(bool v)
            {
                return GetString(v ? Resource.String.pp_stl_Portrait : Resource.String.pp_stl_Landscape);
            }

        }

    }

}
