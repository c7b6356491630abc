/*
 * Builds the system settings screen as five sections of items, each bound through getter and
 * setter lambdas to shared settings objects, so editing an item writes straight into those
 * settings. Items that open another screen log a named click event, then start that screen through
 * the item with StartActivityForResult. When a result comes back, OnActivityResult passes it to
 * the base layout and refreshes the product catalog item if the request code belongs to it. The
 * private formatter methods turn enum, bool and catalog id values into the text each list or
 * action item shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Gartatec.Dimensions;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    public class SystemSettingsLayout : DetailItemsLayout<string>
    {
        /// <summary>
        /// Kept so OnActivityResult can match and refresh the catalog item. It is assigned only
        /// inside InitDetailSections, so OnActivityResult relies on that method having run first.
        /// </summary>
        private ActionItem<string, string> _productDatabaseActionItem;
        /// <summary>
        /// The door width item receives this maximum and MinDefaultDoorWidth as its minimum, in
        /// that order, so the door width is bounded between 1 inch and 6 feet.
        /// </summary>
        private Length MaxDefaultDoorWidth = Length.FromFeet(6);
        private Length MinDefaultDoorWidth = Length.FromInches(1);
        private Length MaxDefaultWindowWidth = Length.FromFeet(20);
        private Length MinDefaultWindowWidth = Length.FromInches(1);
        /// <summary>
        /// The wall thickness minimum is zero feet, while the door and window minimums are one
        /// inch.
        /// </summary>
        private Length MaxDefaultWallThickness = Length.FromFeet(11);
        private Length MinDefaultWallThickness = Length.FromFeet(0);

        public SystemSettingsLayout(Context context) : base(context)
        {
        }

        public SystemSettingsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SystemSettingsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        public SystemSettingsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public SystemSettingsLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        /// <summary>
        /// Returns the sections in display order, with the items inside each section in the order
        /// AddItem is called. Most items are built inline here; a few are built first as local
        /// variables and added later.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var section = new DetailSection(this);
            sections.Add(section);

            // Every getter and setter ignores its string argument s and reads or writes
            // ValvoLio.Setting.Setting directly. This item and the next two differ only in title,
            // bounds and the property they bind.
            var defaultDoorWidthEntry = new SystemLengthItem<string>(this, MaxDefaultDoorWidth, MinDefaultDoorWidth)
            {
                Title = GetString(Resource.String.default_door_width),
                Getter = s => ValvoLio.Setting.Setting.DefaultDoorWidth,
                Setter = (s, d) => ValvoLio.Setting.Setting.DefaultDoorWidth = d,
            };

            var defaultWindowWidthEntry = new SystemLengthItem<string>(this, MaxDefaultWindowWidth, MinDefaultWindowWidth)
            {
                Title = GetString(Resource.String.default_window_width),
                Getter = s => ValvoLio.Setting.Setting.DefaultWindowWidth,
                Setter = (s, d) => ValvoLio.Setting.Setting.DefaultWindowWidth = d,
            };

            var defaultWallThicknessEntry = new SystemLengthItem<string>(this, MaxDefaultWallThickness, MinDefaultWallThickness)
            {
                Title = GetString(Resource.String.default_wall_thickness),
                Getter = s => ValvoLio.Setting.Setting.DefaultWallThickness,
                Setter = (s, d) => ValvoLio.Setting.Setting.DefaultWallThickness = d,
            };

            // The choices come from every value of DoorStyle, as returned by
            // CommonUtil.EnumToList. Each choice is shown through DoorStyleToString, so a style
            // with no case there appears as an empty label.
            var defaultDoorStyle = new ListItem<string, DoorStyle>(this)
            {
                Title = GetString(Resource.String.default_door_style),
                Data = CommonUtil.EnumToList<DoorStyle>(),
                Getter = s => ValvoLio.Setting.Setting.DefaultDoorStyle,
                Setter = (s, d) => ValvoLio.Setting.Setting.DefaultDoorStyle = d,
                Formatter = DoorStyleToString,
            };

            // Offers exactly two choices, with true listed first. Each is shown as the on or off
            // text returned by AutoTurnToString.
            var autoTurnClockwiseEntry = new ListItem<string, bool>(this)
            {
                Title = GetString(Resource.String.auto_turn_clockwise),
                Data = new List<bool>
                {
                    true,
                    false,
                },
                Getter = s => ValvoLio.Setting.Setting.IsAutoTurnClockwise,
                Setter = (s, b) => ValvoLio.Setting.Setting.IsAutoTurnClockwise = b,
                Formatter = AutoTurnToString
            };
            var imperalDataSource = new List<LengthPrecision>
            {
                LengthPrecision.InchFraction,
                LengthPrecision.Feet,
                LengthPrecision.Inch,
            };

            var metricDataSource = new List<LengthPrecision>
            {
                LengthPrecision.Millimeter,
                LengthPrecision.Centimeter,
                LengthPrecision.Decimeter,
                LengthPrecision.Meter,
            };

            var precisionSetting = new ListItem<string, LengthPrecision>(this)
            {
                Title = GetString(Resource.String.precision),
                Data = FepShapeSettings.DefaultMeasureSetting.MeasureSystemSetting == MeasureSystem.Metric
                   ? metricDataSource
                   : imperalDataSource,
                Getter = s => FepShapeSettings.DefaultMeasureSetting.LengthPrecisionSetting,
                Setter = (s, l) => FepShapeSettings.DefaultMeasureSetting.LengthPrecisionSetting = l,
                Formatter = PrecisionFormatter,
            };

            // This is the first item of the first section, placed above the three length entries
            // and the door style and auto-turn lists that are added after it.
            section.AddItem(new ActionItem<string, string>(this)
            {
                Title = GetString(Resource.String.measurement_settings_title),
                Action = ai =>
                {
                    FirebaseAnalyticsExtension.LogClickEvent(Context, "measurement_settings_button");
                    var intent = Gartatec.Fep.App.SystemMeasurementActivity.CreateIntent(Context);
                    // Starting the screen through the item, not the Context, is what lets a
                    // returning result be matched to the item by request code, as OnActivityResult
                    // does for the catalog item.
                    ai.StartActivityForResult(intent);
                }
            });

            section.AddItem(defaultDoorWidthEntry);
            section.AddItem(defaultWindowWidthEntry);
            section.AddItem(defaultWallThicknessEntry);
            section.AddItem(defaultDoorStyle);
            section.AddItem(autoTurnClockwiseEntry);

            // The title is read once into a local because it is used twice: as the item's title
            // and as the title argument passed to the option screen.
            var carpetLayoutTitle = GetString(Resource.String.carpet_layout_title);
            section.AddItem(new ActionItem<string, string>(this)
            {
                Title = carpetLayoutTitle,
                Action = ai =>
                {
                    FirebaseAnalyticsExtension.LogClickEvent(Context, "carpet_layout_settings_button");
                    // Wraps the current carpet layout setting, taken from FepShapeSettings on the
                    // shared setting, in a new RollEstimateOption that is handed to the option
                    // screen.
                    var option = new RollEstimateOption
                    {
                        LayoutOptions = ValvoLio.Setting.Setting.FepShapeSettings.CarpetLayoutSetting
                    };


                    // Both buttons open the option screen as a system setting, with no project; the
                    // vinyl button below hands it the vinyl layout setting instead.
                    var intent = RollEstimateOptionActivity.CreateIntent(Context, option, null, null, carpetLayoutTitle, isSystemSetting: true);
                    ai.StartActivityForResult(intent);
                }
            });

            var vinylLayoutTitle = GetString(Resource.String.vinyl_layout_title);
            section.AddItem(new ActionItem<string, string>(this)
            {
                Title = vinylLayoutTitle,
                Action = ai =>
                {
                    FirebaseAnalyticsExtension.LogClickEvent(Context, "vinyl_layout_settings_button");
                    // Same steps as the carpet button, but it reads VinylLayoutSetting and passes
                    // the vinyl title.
                    var option = new RollEstimateOption
                    {
                        LayoutOptions = ValvoLio.Setting.Setting.FepShapeSettings.VinylLayoutSetting
                    };
                    var intent = RollEstimateOptionActivity.CreateIntent(Context, option, null, null, vinylLayoutTitle, isSystemSetting: true);
                    ai.StartActivityForResult(intent);
                }
            });

            // The second section holds on/off switches. The first four bind the IsShow... flags on
            // the shared setting; the fifth binds IsCutFloorWithDoor.
            section = new DetailSection(this);
            sections.Add(section);

            section.AddItem(new SwitchItem<string>(this)
            {
                Title = GetString(Resource.String.toggle_door),
                Getter = s => ValvoLio.Setting.Setting.IsShowDoorParameterEntry,
                Setter = (s, b) => ValvoLio.Setting.Setting.IsShowDoorParameterEntry = b
            });
            section.AddItem(new SwitchItem<string>(this)
            {
                Title = GetString(Resource.String.toggle_room),
                Getter = s => ValvoLio.Setting.Setting.IsShowRoomLabelEntry,
                Setter = (s, b) => ValvoLio.Setting.Setting.IsShowRoomLabelEntry = b
            });
            section.AddItem(new SwitchItem<string>(this)
            {
                Title = GetString(Resource.String.toggle_stairway),
                Getter = s => ValvoLio.Setting.Setting.IsShowStairwayDetailsEntry,
                Setter = (s, b) => ValvoLio.Setting.Setting.IsShowStairwayDetailsEntry = b
            });
            section.AddItem(new SwitchItem<string>(this)
            {
                Title = GetString(Resource.String.toggle_cutout),
                Getter = s => ValvoLio.Setting.Setting.IsShowCutoutDetailsEntry,
                Setter = (s, b) => ValvoLio.Setting.Setting.IsShowCutoutDetailsEntry = b
            });
            // This is the only switch given a Description as well as a Title.
            section.AddItem(new SwitchItem<string>(this)
            {
                Title = GetString(Resource.String.is_cut_floor_with_door_title),
                Description = GetString(Resource.String.is_cut_floor_with_door_description),
                Getter = s => ValvoLio.Setting.Setting.IsCutFloorWithDoor,
                Setter = (s, b) => ValvoLio.Setting.Setting.IsCutFloorWithDoor = b
            });

            // Each section after this holds a single action item.
            section = new DetailSection(this);
            sections.Add(section);
            section.AddItem(new ActionItem<string, string>(this)
            {
                Title = GetString(Resource.String.label_fonts),
                Action = ai =>
                {
                    FirebaseAnalyticsExtension.LogClickEvent(Context, "carpet_layout_settings_button");
                    var intent = Gartatec.Fep.App.FontSettingsActivity.CreateIntent(Context);
                    ai.StartActivityForResult(intent);
                }
            });

            section = new DetailSection(this);
            sections.Add(section);

            // The assignment inside the AddItem call both adds the item and keeps a reference to
            // it in _productDatabaseActionItem. The getter yields the selected catalog id, and
            // FormatCatalog turns that id into the name shown.
            section.AddItem(_productDatabaseActionItem = new ActionItem<string, string>(this)
            {
                Title = GetString(Resource.String.product_catalogs),
                Getter = s => AppContext.Default.ProductDatabaseManager.SelectedCatalog,
                Action = ai =>
                {
                    FirebaseAnalyticsExtension.LogClickEvent(Context, "product_catalogs_button");
                    var intent = Gartatec.Fep.App.ProductCatalogsActivity.CreateIntent(Context);
                    ai.StartActivityForResult(intent);
                },
                Formatter = FormatCatalog
            });

            section = new DetailSection(this);
            sections.Add(section);

            // Visible is set explicitly to true here; no other item in this method sets Visible.
            section.AddItem(new ActionItem<string, string>(this)
            {
                Visible = true,
                Title = GetString(Resource.String.sync_settings),
                Action = ai =>
                {
                    FirebaseAnalyticsExtension.LogClickEvent(Context, "sync_settings_button");

                    // The save call runs before the intent is built. Settings changed on this
                    // screen therefore reach the profile manager before the sync screen starts.
                    M2Client.Instance.ProfileMgr.SaveSettings();

                    var intent = Gartatec.Fep.App.SyncSettingsActivity.CreateIntent(Context);
                    ai.StartActivityForResult(intent);
                }
            });

            return sections;
        }

        /// <summary>
        /// Chooses the label set from the current measure system, not from the value passed in. For
        /// example, Feet while the system is Metric falls to the inner default and gives an empty
        /// string. The labels are fixed English text, while the door style labels come from string
        /// resources.
        /// </summary>
        String PrecisionFormatter(LengthPrecision precision)
        {
            switch (FepShapeSettings.DefaultMeasureSetting.MeasureSystemSetting)
            {
                case MeasureSystem.Metric:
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
                default:
                    switch (precision)
                    {
                        case LengthPrecision.Feet:
                            return "Feet";
                        case LengthPrecision.Inch:
                            return "Inch";
                        case LengthPrecision.InchFraction:
                            return "Fraction Inch";
                        default:
                            return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Maps each known door style to a string resource. Any value without a case returns an
        /// empty string.
        /// </summary>
        String DoorStyleToString(DoorStyle style)
        {
            switch (style)
            {
                case DoorStyle.Common:
                    return GetString(Resource.String.single_door_style);
                case DoorStyle.French:
                    return GetString(Resource.String.double_image1);
                case DoorStyle.Sliding:
                    return GetString(Resource.String.slider_img1);
                case DoorStyle.Folding:
                    return GetString(Resource.String.folded2);
                case DoorStyle.DoubleFolding:
                    return GetString(Resource.String.folded4);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the on resource text for true and the off resource text for false.
        /// </summary>
        String AutoTurnToString(bool clockwise)
        {
            return GetString(clockwise
                ? Resource.String.auto_turn_clockwise_on
                : Resource.String.auto_turn_clockwise_off);
        }

        /// <summary>
        /// The base layout handles the result first. Afterwards, only a request started by the
        /// catalog item causes that item to refresh, which re-runs its getter and formatter so the
        /// newly selected catalog name is shown.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (_productDatabaseActionItem.MatchRequestCode(requestCode))
            {
                _productDatabaseActionItem.RefreshItem();
            }
        }

        /// <summary>
        /// Searches the list from GetAll for the first catalog whose Id equals catalogId. If no
        /// catalog matches, or the match has a null Name, the method returns an empty string.
        /// </summary>
        private string FormatCatalog(string catalogId)
        {
            return AppContext.Default.ProductDatabaseManager.GetAll().FirstOrDefault(p => p.Id == catalogId)?.Name ??
                   string.Empty;
        }
    }
}
