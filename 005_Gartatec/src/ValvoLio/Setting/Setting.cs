/*
 * Exposes app preferences as static typed properties backed by Android SharedPreferences: each
 * getter reads a key with a fixed default, and each setter writes through a fresh editor and
 * commits at once. Which preferences file is read is decided once, at type initialization, from a
 * flag kept in the default file: false selects the default file and true selects a private
 * "test_dev" file. Enums and colors are stored as ints, the view option as a string and the
 * comment list as a string set. Door, window and wall defaults bypass preferences and live on the
 * shape-settings instance for the current measure system.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Preferences;
using Gartatec.Utilities;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Fep.Printing;
using Gartatec.Dimensions;
using Gartatec.Measurement;
using Gartatec.Fep.Converters;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Preferences;

namespace Gartatec.ValvoLio.Setting
{
    public static class Setting
    {
        public const string PLAN_IMAGE_KEY = "PlanImage";
        public const string ESTIMATE_BY_LAYER_KEY = "EstimateByLayer";
        public const string CAD_EXPORT_KEY = "CADExport";
        public const string ROOM_LABEL_KEY = "RoomLabel";
        private const string SELECTED_CATALOG_KEY = "selected_catalog_key";
        private const string IS_FIRST_OPEN_KEY = "is_first_open_key";

        private const string IS_FIRST_OPEN_REPORT_KEY = "is_first_open_report_key";
        private const string IS_DEV_ENVIRONMENT_KEY = "is_dev_environment";
        private const string IS_PAD__KEY = "is_pad";
        private const string LAST_LOGIN_ACCOUNT_KEY = "last_login_account_key";
        private const string DIAGRAM_LIST_STYLE_KEY = "diagram_list_style";
        private const string DEFAULT_USER_PROJECT_KEY = "default_user_project";

        private const string REPORT_DIRECTION_KEY = "report_direction_key";
        private const string CUT_SHEET_SIZE_KEY = "cut_sheet_size_key";
        private const string PUT_DIAGRAM_IN_ONE_PAGE_KEY = "put_diagram_in_one_page_key";
        private const string SHOW_LEGEND_KEY = "show_legend_key";
        private const string SHOW_CUSTOMER_KEY = "show_customer_key";
        private const string SHOW_JOB_SITE_KEY = "show_job_site_key";

        private const string SEPARATE_CUT_SHEET_PRODUCTS_KEY = "separate_cut_sheet_products_key";
        private const string IS_SHOW_CUT_LIST_KEY = "is_show_cut_list_key";
        private const string IS_PRINT_TEMPLATE_PORTRAIT = "is_print_template_portrait";
        private const string PRINT_TEMPLATE_ID = "print_template_id";

        private const string IS_FIRST_LAUNCH_KEY = "is_first_launch_key";
        private const string LENGTH_UNIT_KEY = "length_unit_key";

        private const string DEFAULT_DOOR_WIDTH_KEY = "default_door_width_key";
        private const string DEFAULT_DOOR_STYLE_KEY = "default_door_style_key";
        private const string DEFAULT_AUTO_TURN_CLOCKWISE = "default_auto_turn_clockwise";
        private const string DEFAULT_WALL_THICKNESS_KEY = "default_wall_thickness_key";

        private const string IS_SHOW_PARAMETER_ENTRY_KEY = "is_show_parameter_entry_key";
        private const string IS_SHOW_ROOM_LABEL_ENTRY_KEY = "is_show_room_label_entry_key";
        private const string IS_SHOW_STAIRWAY_DETAILS_ENTRY_KEY = "is_show_stairway_details_entry_key";
        private const string IS_SHOW_CUTOUT_DETAILS_ENTRY_KEY = "is_show_cutout_details_key";

        private const string IS_CUT_FLOOR_WITH_DOOR_KEY = "is_cut_floor_with_door_key";

        private const string IS_SAMPLE_DIAGRAM_IMPORTED_KEY = "is_sample_diagram_imported_key";

       
        private const string TAX_RATE_KEY = "tax_rate";

        public static readonly Length SampleLength = Length.FromFeetInchesRemainder(8, 11, LengthConverter.LogicUnitPerInchDiv4);

        /// <summary>
        /// Snapshot taken during type initialization. Setting IsDevEvnironment afterwards does not
        /// change which file this class reads for the rest of the process.
        /// </summary>
        private static readonly bool IsDev = IsDevEvnironment;

        private const string LABEL_FONT_NAME_KEY = "label_font_name_key";
        private const string LABEL_FONT_SIZE_KEY = "label_font_size_key";
        private const string LABEL_FONT_COLOR_KEY = "label_font_color_key";

        private const string DIMENSION_FONT_NAME_KEY = "dimension_font_name_key";
        private const string DIMENSION_FONT_SIZE_KEY = "dimension_font_size_key";
        private const string DIMENSION_FONT_COLOR_KEY = "dimension_font_color_key";

        private const string IS_SHOW_GRID = "is_show_grid";

        private const string DIAGRAM_SORT_OPTION_KEY = "diagram_sort_option_key";

        private const string VIEW_OPTION_KEY = "view_option";
        private const string COMMENT_ARRAY_KEY = "comment_array_key";

        private const string PRODUCT_SORT_OPTION_KEY = "product_sort_option_key";

        private const string IS_SAMPLE_CATALOGS_IMPORTED_IN_GUEST_KEY = "is_sample_catalogs_imported_in_guest_key";

        private const string SURVEY_KEY = "survey";


        public static string PrintTemplateID
        {
            // Falls back to the literal "default" when no template id has been written.
            get { return GetString(PRINT_TEMPLATE_ID, "default"); }
            set { PutString(PRINT_TEMPLATE_ID, value); }
        }



        /// <summary>
        /// A missing key reads as a rate of zero.
        /// </summary>
        public static float TaxRate { get { return GetFloat(TAX_RATE_KEY, 0f); } set { PutFloat(TAX_RATE_KEY, value); } }

        /// <summary>
        /// Stored as the enum's int value, defaulting to FeetAndInches. The setter also assigns
        /// Length.Unit so lengths switch unit immediately. Reading does not push the stored unit
        /// into Length.Unit.
        /// </summary>
        public static Units LengthUnit { get { return (Units)GetInt(LENGTH_UNIT_KEY, (int)Units.FeetAndInches); } set { PutInt(LENGTH_UNIT_KEY, (int)value); Length.Unit = value; } }

        /// <summary>
        /// DefaultDoorWidth, DefaultWindowWidth, DefaultDoorStyle and DefaultWallThickness are not
        /// persisted through SharedPreferences. They read and write the instance GetSettings picks,
        /// so the value seen depends on the measure system in effect at the call. Setters wrap the
        /// double in PrecisionDouble.
        /// </summary>
        public static double DefaultDoorWidth { get { return GetSettings().DefaultDoorWidth.Value; } set { GetSettings().DefaultDoorWidth = new PrecisionDouble(value); } }
        public static double DefaultWindowWidth { get { return GetSettings().DefaultWindowWidth.Value; } set { GetSettings().DefaultWindowWidth = new PrecisionDouble(value); } }
        public static DoorStyle DefaultDoorStyle { get { return GetSettings().DefaultDoorStyle; } set { GetSettings().DefaultDoorStyle = value; } }

        public static bool IsAutoTurnClockwise {
            // Defaults to true, so the option is on until false is written.
            get { return GetBoolean(DEFAULT_AUTO_TURN_CLOCKWISE, true); }
            set {
                PutBoolean(DEFAULT_AUTO_TURN_CLOCKWISE, value);
            }
        }

        public static double DefaultWallThickness { get { return GetSettings().DefaultWallThickness.Value; } set { GetSettings().DefaultWallThickness = new PrecisionDouble(value); } }

        /// <summary>
        /// The four entry toggles all default to true and read true until explicitly set to false.
        /// </summary>
        public static bool IsShowDoorParameterEntry { get { return GetBoolean(IS_SHOW_PARAMETER_ENTRY_KEY, true); } set { PutBoolean(IS_SHOW_PARAMETER_ENTRY_KEY, value); } }
        public static bool IsShowRoomLabelEntry { get { return GetBoolean(IS_SHOW_ROOM_LABEL_ENTRY_KEY, true); } set { PutBoolean(IS_SHOW_ROOM_LABEL_ENTRY_KEY, value); } }
        public static bool IsShowStairwayDetailsEntry { get { return GetBoolean(IS_SHOW_STAIRWAY_DETAILS_ENTRY_KEY, true); } set { PutBoolean(IS_SHOW_STAIRWAY_DETAILS_ENTRY_KEY, value); } }
        public static bool IsShowCutoutDetailsEntry { get { return GetBoolean(IS_SHOW_CUTOUT_DETAILS_ENTRY_KEY, true); } set { PutBoolean(IS_SHOW_CUTOUT_DETAILS_ENTRY_KEY, value); } }

        public static bool IsCutFloorWithDoor {
            // Defaults to true when the key has never been written.
            get { return GetBoolean(IS_CUT_FLOOR_WITH_DOOR_KEY, true); }
            set {
                PutBoolean(IS_CUT_FLOOR_WITH_DOOR_KEY, value);
            }
        }
        public static bool IsSampleDiagramsImported
        {
            // Defaults to false, so the sample diagrams count as not yet imported until this is
            // set.
            get { return GetBoolean(IS_SAMPLE_DIAGRAM_IMPORTED_KEY, false); }
            set { PutBoolean(IS_SAMPLE_DIAGRAM_IMPORTED_KEY, value); }
        }

        /// <summary>
        /// The default face name is derived from Typeface.Default through TypefaceUtil. That
        /// default is computed again on every read, even when the key exists.
        /// </summary>
        public static string LabelFontName { get { return GetString(LABEL_FONT_NAME_KEY, TypefaceUtil.GetTypefaceName(Typeface.Default)); } set { PutString(LABEL_FONT_NAME_KEY, value); } }
        public static int LabelFontSize { get { return GetInt(LABEL_FONT_SIZE_KEY, 16); } set { PutInt(LABEL_FONT_SIZE_KEY, value); } }
        /// <summary>
        /// Colors persist as packed ARGB ints from ToArgb and are rebuilt through the Color(int)
        /// constructor. A missing key gives opaque black; font sizes default to 16.
        /// </summary>
        public static Color LabelFontColor { get { return new Color(GetInt(LABEL_FONT_COLOR_KEY, Color.Black.ToArgb())); } set { PutInt(LABEL_FONT_COLOR_KEY, value.ToArgb()); } }

        public static string DimensionFontName { get { return GetString(DIMENSION_FONT_NAME_KEY, TypefaceUtil.GetTypefaceName(Typeface.Default)); } set { PutString(DIMENSION_FONT_NAME_KEY, value); } }
        public static int DimensionFontSize { get { return GetInt(DIMENSION_FONT_SIZE_KEY, 16); } set { PutInt(DIMENSION_FONT_SIZE_KEY, value); } }
        public static Color DimensionFontColor { get { return new Color(GetInt(DIMENSION_FONT_COLOR_KEY, Color.Black.ToArgb())); } set { PutInt(DIMENSION_FONT_COLOR_KEY, value.ToArgb()); } }

        /// <summary>
        /// Stored as the enum's int value under the "is_pad" key, defaulting to Unknown when never
        /// written.
        /// </summary>
        public static DeviceType DeviceType { get { return (DeviceType)GetInt(IS_PAD__KEY, (int)DeviceType.Unknown); } set { PutInt(IS_PAD__KEY, (int)value); } }
        public static bool IsPad()
        {
            // True only for AndroidTablet; Unknown or any other device type gives false.
            return DeviceType == DeviceType.AndroidTablet;
        }


        public static bool IsFirstOpen {
            // Default true means this reports a first open until something writes false.
            get { return GetBoolean(IS_FIRST_OPEN_KEY, true); }
            set { PutBoolean(IS_FIRST_OPEN_KEY, value); }
        }


        public static bool IsFirstOpenReport
        {
            get => GetBoolean(IS_FIRST_OPEN_REPORT_KEY, true);
            set => PutBoolean(IS_FIRST_OPEN_REPORT_KEY, value);
        }

        public static ProductListStyle ProductListStyle
        {
            // Persisted under the product sort option key; a missing key yields the enum member
            // whose value is 0.
            get => (ProductListStyle)GetInt(PRODUCT_SORT_OPTION_KEY, 0);
            set => PutInt(PRODUCT_SORT_OPTION_KEY, (int)value);
        }

        /// <summary>
        /// Missing key gives Alphabet.
        /// </summary>
        public static DiagramSortOption DiagramSortOption { get {return (DiagramSortOption)GetInt(DIAGRAM_SORT_OPTION_KEY,(int)DiagramSortOption.Alphabet); } set { PutInt(DIAGRAM_SORT_OPTION_KEY, (int)value); } }

        /// <summary>
        /// These two default to an empty string, not null.
        /// </summary>
        public static string SelectedCatalog { get => GetString(SELECTED_CATALOG_KEY, string.Empty); set => PutString(SELECTED_CATALOG_KEY, value); }
        public static string LastLoginAccount { get => GetString(LAST_LOGIN_ACCOUNT_KEY, string.Empty); set => PutString(LAST_LOGIN_ACCOUNT_KEY, value); }
        public static bool DiagramListStyle { get => GetBoolean(DIAGRAM_LIST_STYLE_KEY, false); set => PutBoolean(DIAGRAM_LIST_STYLE_KEY, value); }

        /// <summary>
        /// Report defaults when unset: Portrait direction, Medium cut sheet size, and false for the
        /// page and visibility flags below.
        /// </summary>
        public static ReportDirection ReportDirection { get { return (ReportDirection)GetInt(REPORT_DIRECTION_KEY, (int)ReportDirection.Portrait); } set { PutInt(REPORT_DIRECTION_KEY, (int)value); } }
        public static CutSheetSizeOption CutSheetSize { get { return (CutSheetSizeOption)GetInt(CUT_SHEET_SIZE_KEY, (int)CutSheetSizeOption.Medium); } set { PutInt(CUT_SHEET_SIZE_KEY, (int)value); } }
        public static bool IsPutDiagramInOnePage { get { return GetBoolean(PUT_DIAGRAM_IN_ONE_PAGE_KEY, false); } set { PutBoolean(PUT_DIAGRAM_IN_ONE_PAGE_KEY, value); } }
        public static bool IsShowLegend { get { return GetBoolean(SHOW_LEGEND_KEY, false); } set { PutBoolean(SHOW_LEGEND_KEY, value); } }
        public static bool IsShowCustomer { get { return GetBoolean(SHOW_CUSTOMER_KEY, false); } set { PutBoolean(SHOW_CUSTOMER_KEY, value); } }
        public static bool IsShowJobSite { get { return GetBoolean(SHOW_JOB_SITE_KEY, false); } set { PutBoolean(SHOW_JOB_SITE_KEY, value); } }

        public static bool IsSeparateCutSheetProducts {
            get { return GetBoolean(SEPARATE_CUT_SHEET_PRODUCTS_KEY, false); }
            set {
                PutBoolean(SEPARATE_CUT_SHEET_PRODUCTS_KEY, value);
            }
        }
        public static bool IsShowCutList { get { return GetBoolean(IS_SHOW_CUT_LIST_KEY, false); } set { PutBoolean(IS_SHOW_CUT_LIST_KEY, value); } }
        /// <summary>
        /// Unlike the other print flags, portrait defaults to true.
        /// </summary>
        public static bool IsPrintTemplatePortrait { get { return GetBoolean(IS_PRINT_TEMPLATE_PORTRAIT, true); } set { PutBoolean(IS_PRINT_TEMPLATE_PORTRAIT, value); } }


        public static bool IsFirstLaunch { get { return GetBoolean(IS_FIRST_LAUNCH_KEY, true); } set { PutBoolean(IS_FIRST_LAUNCH_KEY, value); } }

        /// <summary>
        /// Kept as an Android string set, so duplicate comments collapse to one and the order read
        /// back need not match the order written. Reading never yields null, because a missing key
        /// becomes an empty array.
        /// </summary>
        public static string[] CommentArray
        {
            get => GetStringArray(COMMENT_ARRAY_KEY);
            set => PutArray(COMMENT_ARRAY_KEY, value);
        }


        public static bool IsDevEvnironment
        {
            // Always goes to the default preferences file, never the one IsDev selects, so the
            // flag can be read before that choice exists.
            get { return ProductSharedPreferences.GetBoolean(IS_DEV_ENVIRONMENT_KEY, false); }
            set { ProductSharedPreferences.Edit().PutBoolean(IS_DEV_ENVIRONMENT_KEY, value).Commit(); }
        }

        /// <summary>
        /// Resolved anew on every access through Application.Context; no preferences object is
        /// cached here.
        /// </summary>
        private static Android.Content.ISharedPreferences SharedPreferences { get { if (!IsDev) return ProductSharedPreferences; else return DevSharedPreferences; } }

        private static Android.Content.ISharedPreferences ProductSharedPreferences { get { return Android.App.Application.Context.GetDefaultSharedPreferences(); } }
        /// <summary>
        /// A private-mode file named "test_dev", separate from the default preferences, so values
        /// written while the dev flag was set stay apart from the default file.
        /// </summary>
        private static Android.Content.ISharedPreferences DevSharedPreferences { get { return Android.App.Application.Context.GetSharedPreferences("test_dev", FileCreationMode.Private); } }


        public static Gartatec.Fep.FepModel.FepShapeSettings FepShapeSettings
        {
            get
            {
                // Imperial selects ImperialInstance; any other measure system falls to
                // MetricInstance. GetSettings below makes the same choice.
                if (Gartatec.Fep.FepModel.FepShapeSettings.DefaultMeasureSetting.MeasureSystemSetting == Gartatec.Measurement.MeasureSystem.Imperial)
                    return Gartatec.Fep.FepModel.FepShapeSettings.ImperialInstance;
                else
                    return Gartatec.Fep.FepModel.FepShapeSettings.MetricInstance;
            }
        }

        private static string GetString(string key, string defValue)
        {
            return SharedPreferences.GetString(key, defValue);
        }
        private static bool PutString(string key, string value)
        {
            // Each Put opens a new editor and calls Commit, which writes synchronously and returns
            // whether the write succeeded. The property setters discard that result.
            return SharedPreferences.Edit().PutString(key, value).Commit();
        }
        private static bool GetBoolean(string key, bool defValue)
        {
            return SharedPreferences.GetBoolean(key, defValue);
        }
        private static bool PutBoolean(string key, bool value)
        {
            return SharedPreferences.Edit().PutBoolean(key, value).Commit();
        }
        private static int GetInt(string key, int defValue)
        {
            return SharedPreferences.GetInt(key, defValue);
        }
        private static bool PutInt(string key, int value)
        {
            return SharedPreferences.Edit().PutInt(key, value).Commit();
        }
        private static float GetFloat(string key, float defValue)
        {
            return SharedPreferences.GetFloat(key, defValue);
        }
        private static bool PutFloat(string key, float value)
        {
            return SharedPreferences.Edit().PutFloat(key, value).Commit();
        }

        private static int[] GetIntArray(string key)
        {
            int[] result = null;
            try
            {
                // A missing key makes GetStringSet return null, so array.Count throws and the
                // empty catch leaves result null.
                var array = SharedPreferences.GetStringSet(key, null);
                var i = 0;
                result = new int[array.Count];
                foreach (var v in array) { result[i] = Java.Lang.Integer.ParseInt(v); i += 1; }
            }
            catch { }
            return result;
        }

        private static bool PutArray(string key, string[] values)
        {
            // Values are copied into a List to pass to PutStringSet; once stored as a set,
            // duplicates are dropped.
            var array = new List<string>();
            foreach (var v in values)
                array.Add(v);
            return SharedPreferences.Edit().PutStringSet(key, array).Commit();
        }

        private static string[] GetStringArray(string key)
        {
            string[] result = null;
            try
            {
                // For a missing key GetStringSet returns null, so array.Count throws and the catch
                // turns that into an empty array.
                var array = SharedPreferences.GetStringSet(key, null);
                var i = 0;
                result = new string[array.Count];
                foreach (var v in array) { result[i] = v; i += 1; }
            }
            catch
            {
                result = new string[0];
            }
            return result;
        }

        private static Gartatec.Fep.FepModel.FepShapeSettings GetSettings()
        {
            if (Gartatec.Fep.FepModel.FepShapeSettings.DefaultMeasureSetting.MeasureSystemSetting == Gartatec.Measurement.MeasureSystem.Imperial)
                return Gartatec.Fep.FepModel.FepShapeSettings.ImperialInstance;
            else
                return Gartatec.Fep.FepModel.FepShapeSettings.MetricInstance;
        }

        /// <summary>
        /// The grid is shown by default; a missing key reads true.
        /// </summary>
        public static bool IsShowGrid { get => GetBoolean(IS_SHOW_GRID, true); set => PutBoolean(IS_SHOW_GRID, value); }

        public static ViewOption ViewOption
        {
            get
            {
                // The setter always writes the decimal string of value.Data, so the getter first
                // parses that string as a long. For example, stored "42" gives new ViewOption(42).
                // An empty or unparseable string skips straight to ViewOption.Default.
                try
                {
                    var value = GetString(VIEW_OPTION_KEY, string.Empty);
                    if (!string.IsNullOrEmpty(value) && long.TryParse(value, out var longValue))
                    {
                        return new ViewOption(longValue);
                    }
                }
                catch
                {
                    // Reached only if GetString itself throws, as Android does when the key holds
                    // a non-string value. The key is then retried as an int, with int.MinValue
                    // marking it as absent.
                    try
                    {
                        var value = GetInt(VIEW_OPTION_KEY, int.MinValue);
                        if (value != int.MinValue)
                        {
                            return new ViewOption(value);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure here is only logged to the console, and the getter still
                        // returns ViewOption.Default.
                        Console.WriteLine(e);
                    }
                }
                return ViewOption.Default;
            }
            set => PutString(VIEW_OPTION_KEY, value.Data.ToString());
        }

        /// <summary>
        /// Defaults to null, unlike most string settings here, which default to an empty string.
        /// </summary>
        public static string DefaultUserProjectPath { get => GetString(DEFAULT_USER_PROJECT_KEY,null); set => PutString(DEFAULT_USER_PROJECT_KEY, value); }

        /// <summary>
        /// Defaults to false when the key has never been written.
        /// </summary>
        public static bool SampleCatalogImportedInGuest { get => GetBoolean(IS_SAMPLE_CATALOGS_IMPORTED_IN_GUEST_KEY, false); set => PutBoolean(IS_SAMPLE_CATALOGS_IMPORTED_IN_GUEST_KEY, value); }
        /// <summary>
        /// Defaults to null when no survey value has been saved.
        /// </summary>
        public static string Survey { get => GetString(SURVEY_KEY,null); set => PutString(SURVEY_KEY,value); }
    }
}
