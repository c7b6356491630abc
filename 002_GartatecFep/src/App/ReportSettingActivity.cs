/*
 * Lets the user pick which report options, tabs and forms a print run includes. The caller's work
 * sheet, print engine and print profile are put in ParameterPool under fresh GUID keys, and only
 * those keys travel in the Intent; the activity reads the objects back before building its views.
 * ReportSettingLayout groups the profile's print options into tappable items and raises callbacks.
 * The activity answers each callback by pushing a lazily created fragment onto the back stack.
 * TabsAndFormsOptionsFragment writes checkbox changes straight into the engine's selected layer
 * and worksheet lists.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepPrint;
using Gartatec.ValvoLio.Setting;
using Gartatec.Print;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
    [Android.App.Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ReportSettingActivity : StackFragmentActivity
    {
        /// <summary>
        /// Intent extra names; the three object extras hold only ParameterPool keys, not the
        /// objects themselves.
        /// </summary>
        const string PURPOSE_KEY = "puepose";
        const string WORK_SHEET_KEY = "work_sheet";
        const string FEP_PRINT_ENGINE_KEY = "fep_print_engine";
        const string PROFILE_KEY = "profile";

        string _purpose;
        IFepWorkSheet _workSheet;
        FepPrintEngine _fepPrintEngine;
        FepPrintProfile _profile;

        public override int ContainerId => Resource.Id.content;
        /// <summary>
        /// Each object gets its own new GUID key, so two launches never read each other's
        /// parameters; InitParameters must look them up with these same extra names.
        /// </summary>
        public static Android.Content.Intent CreateIntent(Android.Content.Context context, string purpose, IFepWorkSheet workSheet, FepPrintEngine printEngine, FepPrintProfile fepPrintProfile)
        {
            var wordSheetKey = Guid.NewGuid().ToString();
            var fepPrintKey = Guid.NewGuid().ToString();
            var fepPrintProfileKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(wordSheetKey, workSheet);
            ParameterPool.Instance.PutParameter(fepPrintKey, printEngine);
            ParameterPool.Instance.PutParameter(fepPrintProfileKey, fepPrintProfile);

            var intent = new Android.Content.Intent(context, typeof(ReportSettingActivity));
            intent.PutExtra(PURPOSE_KEY, purpose);
            intent.PutExtra(WORK_SHEET_KEY, wordSheetKey);
            intent.PutExtra(FEP_PRINT_ENGINE_KEY, fepPrintKey);
            intent.PutExtra(PROFILE_KEY, fepPrintProfileKey);
            return intent;
        }

        /// <summary>
        /// Fills the four fields from the Intent and ParameterPool; InitViews hands _workSheet and
        /// _profile to the layout, so this must have run before OnCreate calls InitViews.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();
            var wordSheetKey = Intent.GetStringExtra(WORK_SHEET_KEY);
            var fepPrintKey = Intent.GetStringExtra(FEP_PRINT_ENGINE_KEY);
            var fepPrintProfileKey = Intent.GetStringExtra(PROFILE_KEY);
            _purpose = Intent.GetStringExtra(PURPOSE_KEY);
            _workSheet = ParameterPool.Instance.GetParameter<IFepWorkSheet>(wordSheetKey);
            _fepPrintEngine = ParameterPool.Instance.GetParameter<FepPrintEngine>(fepPrintKey);
            _profile = ParameterPool.Instance.GetParameter<FepPrintProfile>(fepPrintProfileKey);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.content);

            InitViews();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.print_setting_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Save only calls Finish, which reports Ok; the event is still passed on to the base
        /// handler for every item.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_save:
                    Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Any close that goes through Finish reports Ok, not only the save action, so callers
        /// cannot tell save from another Finish call.
        /// </summary>
        public override void Finish()
        {
            SetResult(Android.App.Result.Ok);
            base.Finish();
        }

        /// <summary>
        /// Worksheet and DataContext are set before InitItems, because section building reads
        /// DataContext.Setting and uses Worksheet to choose the forms or non-forms grouping.
        /// </summary>
        private void InitViews()
        {
            var layout = FindViewById<ReportSettingLayout>(Resource.Id.layout_options);
            layout.Worksheet = _workSheet;
            layout.DataContext = _profile;
            layout.InitItems();

            // Each fragment is created on first click and then reused; this one gets fresh data
            // through SetData every time, since each group item passes a different option list.
            layout.OptionItemClickAction += (i, options) =>
            {
                if (_reportOptionsFragment == null)
                {
                    _reportOptionsFragment = ReportOptionsFragment.NewInstance();
                }
                _reportOptionsFragment.SetData(options, _purpose);
                AddFragmentToBackStack(_reportOptionsFragment);
            };

            // The engine is captured only when the fragment is first created; later clicks reuse
            // that fragment with the same engine.
            layout.SelectTabAndFormsItemClickAction += (i) =>
            {
                if (_tabsAndFormsOptionsFragment == null)
                {
                    _tabsAndFormsOptionsFragment = TabsAndFormsOptionsFragment.NewInstance(_fepPrintEngine);
                }
                AddFragmentToBackStack(_tabsAndFormsOptionsFragment);
            };


            // Built once with the profile loaded in InitParameters, so later clicks show the same
            // profile object.
            layout.PrintSettingsItemClickAction += (i) =>
            {
                if (_printOptionsFragment == null)
                {
                    _printOptionsFragment = PrintOptionsFragment.NewInstance(_profile);
                }
                AddFragmentToBackStack(_printOptionsFragment);
            };
        }


        /// <summary>
        /// Lazily created on first use by the click handlers in InitViews and kept for reuse while
        /// the activity lives.
        /// </summary>
        private ReportOptionsFragment _reportOptionsFragment;
        private TabsAndFormsOptionsFragment _tabsAndFormsOptionsFragment;
        private PrintOptionsFragment _printOptionsFragment;
    }

    /// <summary>
    /// Builds the report settings list from a FepPrintProfile; the three public actions are how a
    /// tap on an item reaches the host activity.
    /// </summary>
    public class ReportSettingLayout : DetailItemsLayout<FepPrintProfile>
    {
        public Action<BaseDetailItem, IEnumerable<PrintOption>> OptionItemClickAction;
        public Action<BaseDetailItem> SelectTabAndFormsItemClickAction;
        public Action<BaseDetailItem> PrintSettingsItemClickAction;

        public IFepWorkSheet Worksheet { get; set; }

        /// <summary>
        /// Switches between two groupings: forms mode when a work sheet was supplied, the full
        /// report grouping when it is null.
        /// </summary>
        bool IsForms => Worksheet != null;

        public ReportSettingLayout(Android.Content.Context context) : base(context)
        {
            
        }
        public ReportSettingLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }
        public ReportSettingLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
        public ReportSettingLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Skips a null or empty group so no empty item is shown; otherwise records the group in
        /// partialOptions, which the non-forms branch later subtracts from all options to find
        /// unclaimed ones.
        /// </summary>
        void AddOptions(List<PrintOption> partialOptions, DetailSection section, int title, IEnumerable<PrintOption> options)
        {
            if (partialOptions == null || options == null || options.Count() == 0)
            {
                return;
            }
            partialOptions.AddRange(options);
            section.AddItem(CreateActionItem(title, options));
        }

        /// <summary>
        /// Splits the profile's options into groups by PurposesString, IsMiscItem, IsSignatureItem
        /// and Title, adds one action item per non-empty group, then adds a second section for
        /// tabs/forms and printer settings.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            // DataContext must be set; every group below is a lazy query over this one sequence.
            var options = DataContext.Setting.Options.Items;
            var selectedItems = new List<PrintOption>();

            var sections = new List<DetailSection>();
            var selectedSection = new DetailSection(this);

            // System Reports
            var systemReportOptions = options.Where(i => string.IsNullOrEmpty(i.PurposesString) && !i.IsMiscItem && !i.IsSignatureItem);
            // System reports are options with no purpose that are neither misc nor signature
            // items.
            AddOptions(selectedItems, selectedSection, Resource.String.reports, systemReportOptions);

            if (IsForms)
            {
                // PurposesString is compared with the worksheet type's enum name by ordinal,
                // case-sensitive string equality.
                var worksheetType = Worksheet.Type.ToString();

                var worksheetOptions = options.Where(i => worksheetType.Equals(i.PurposesString) && !i.IsSignatureItem);
                AddOptions(selectedItems, selectedSection, Resource.String.forms_report, worksheetOptions);

                // For the "Priririo" profile every signature item is listed, whatever its purpose.
                // Other profiles only list signatures tied to this worksheet type.
                var signatureItems = options.Where(i => (DataContext.ProfileName == "Priririo" || worksheetType.Equals(i.PurposesString)) && i.IsSignatureItem);
                AddOptions(selectedItems, selectedSection, Resource.String.signatures, signatureItems);
            }
            else
            {
                // Non-forms mode groups by fixed purpose strings; the item titled "Diagram 3D
                // View" is kept out of the diagram group and given its own.
                var estimationItems = options.Where(i => (i.PurposesString == "Estimation") && !i.IsSignatureItem);
                AddOptions(selectedItems, selectedSection, Resource.String.estimation, estimationItems);

                var diagramItems = options.Where(i => i.PurposesString == "Diagram" && !i.IsSignatureItem && i.Title != "Diagram 3D View");
                AddOptions(selectedItems, selectedSection, Resource.String.tab_diagram, diagramItems);

                var diagram3DVItems = options.Where(i => i.Title == "Diagram 3D View");
                AddOptions(selectedItems, selectedSection, Resource.String.diagram_3d, diagram3DVItems);

                // An option counts as a form when its purpose equals any FepWorkSheetType name or
                // its title is "Forms"; signature items are left to the signatures group.
                var types = System.Enum.GetNames(typeof(FepWorkSheetType));
                var formsItems = options.Where(i => (types.Contains(i.PurposesString) || i.Title == "Forms") && !i.IsSignatureItem);
                AddOptions(selectedItems, selectedSection, Resource.String.forms_report, formsItems);

                // In non-forms mode every signature item is listed, whatever its purpose.
                var signatureItems = options.Where(i => i.IsSignatureItem);
                AddOptions(selectedItems, selectedSection, Resource.String.signatures, signatureItems);
            }

            // Misc Items
            var miscOptions = options.Where(i => string.IsNullOrEmpty(i.PurposesString) && i.IsMiscItem && !i.IsSignatureItem);
            AddOptions(selectedItems, selectedSection, Resource.String.others, miscOptions);

            // The grouped section is listed only when at least one group produced an item.
            if (selectedSection.DetailItems.Count > 0)
            {
                sections.Add(selectedSection);
            }

            // Only in non-forms mode, options claimed by no group are offered under one extra
            // item; Except compares with PrintOption's default equality and also drops duplicates.
            if (!IsForms)
            {
                var others = options.Except(selectedItems);
                if(others != null && others.Count() > 0)
                {
                    selectedSection.AddItem(CreateActionItem(Resource.String.unselected_items, others));
                }
            }

            // This section is always listed: the tabs-and-forms item only outside forms mode, the
            // printer settings item in both modes.
            var otherSettingSection = new DetailSection(this);
            sections.Add(otherSettingSection);
            if (!IsForms)
            {
                otherSettingSection.AddItem(new ActionItem<FepPrintProfile, string>(this) { Title = GetString(Resource.String.tabs_and_forms_settings),
                    Action = (i) => SelectTabAndFormsItemClickAction?.Invoke(i)
                });
            }
            otherSettingSection.AddItem(new ActionItem<FepPrintProfile, string>(this) { Title = GetString(Resource.String.helptext_printer_settings),
                    Action = (i) => PrintSettingsItemClickAction?.Invoke(i)});
            return sections;
        }

        /// <summary>
        /// The closure keeps this exact option group, so a tap passes that group to
        /// OptionItemClickAction; with no subscriber the tap does nothing.
        /// </summary>
        private ActionItem<FepPrintProfile, string> CreateActionItem(int title, IEnumerable<PrintOption> options)
        {
            return new ActionItem<FepPrintProfile, string>(this)
            {
                Title = GetString(title),
                Action = (i) => OptionItemClickAction?.Invoke(i, options)
            };
        }
    }

    /// <summary>
    /// Shows the engine's source layers and worksheets as checkboxes and edits its SelectedLayers
    /// and SelectedWorksheets lists in place.
    /// </summary>
    public class TabsAndFormsOptionsFragment : DetailItemsFragment<FepPrintEngine>
    {
        public static TabsAndFormsOptionsFragment NewInstance(FepPrintEngine engine)
        {
            return new TabsAndFormsOptionsFragment(engine);
        }

        public TabsAndFormsOptionsFragment(FepPrintEngine engine) : base()
        {
            _fepPrintEngine = engine;
        }

        /// <summary>
        /// Hides this fragment's menu, and hides earlier menus only when the device is not a pad.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MenuVisible = false;
            HidePreviousMenus = !Setting.IsPad();
        }

        /// <summary>
        /// The layout is bound to the engine given at construction, so checkbox changes reach the
        /// same engine the activity holds.
        /// </summary>
        protected override DetailItemsLayout<FepPrintEngine> CreateEditLayout()
        {
            return new TabsAndFormsSettingsLayout(Activity)
            {
                DataContext = _fepPrintEngine
            };
        }

        FepPrintEngine _fepPrintEngine;

        class TabsAndFormsSettingsLayout : DetailItemsLayout<FepPrintEngine>
        {
            public TabsAndFormsSettingsLayout(Android.Content.Context context) : base(context)
            {
            }

            protected override List<DetailSection> InitDetailSections()
            {
                var sections = new List<DetailSection>();
                var layerSection = new DetailSection(this)
                {
                    Title = GetString(Resource.String.tabs)
                };
                sections.Add(layerSection);
                // One checkbox per source layer; its checked state is read live from
                // SelectedLayers, so it always matches the list.
                foreach (var layer in DataContext.SourceLayers)
                {
                    var layerItem = new CheckBoxItem<FepPrintEngine>(this)
                    {
                        Title = layer.Name,
                        Getter = (d) => DataContext.SelectedLayers.Contains(layer),
                        Setter = (d, v) => 
                        {
                            if (v)
                            {
                                // Keeps SelectedLayers in SourceLayers order: the new layer goes
                                // right after its predecessor in SourceLayers. If that predecessor
                                // is not selected, the nearest earlier selected source layer is
                                // used; with none, the layer goes to the front. Example: source A,B,C with selected
                                // [A,C]; checking B finds A at 0 and inserts at 1, giving [A,B,C].
                                var index = DataContext.SourceLayers.IndexOf(layer);
                                // Index 0 has no predecessor, so the first source layer always
                                // goes to the front of SelectedLayers.
                                if (index < 1)
                                {
                                    DataContext.SelectedLayers.Insert(0, layer);
                                    return;
                                }

                                var preIndex = -1;
                                // Walks back through earlier source layers and stops at the first
                                // one already selected; example: source A,B,C,D with selected
                                // [A,D], checking C misses B, finds A at 0, and inserts at 1,
                                // giving [A,C,D].
                                for (var k = index - 1; k >= 0 && preIndex < 0; k--)
                                {
                                    preIndex = DataContext.SelectedLayers.IndexOf(DataContext.SourceLayers[k]);
                                }
                                var pos = preIndex + 1;
                                DataContext.SelectedLayers.Insert(pos, layer);
                            }
                            else
                            {
                                // Unchecking removes the first matching entry; nothing changes if
                                // the layer was not selected.
                                DataContext.SelectedLayers.Remove(layer);
                            }
                        }
                    };
                    layerSection.AddItem(layerItem);
                }

                var formSection = new DetailSection(this)
                {
                    Title = GetString(Resource.String.forms_and_others)
                };
                sections.Add(formSection);
                // One checkbox per source worksheet, checked when SelectedWorksheets contains it.
                foreach (var workSheet in DataContext.SourceWorksheets)
                {
                    var formItem = new CheckBoxItem<FepPrintEngine>(this)
                    {
                        Title = workSheet.Name,
                        Getter = (d) => DataContext.SelectedWorksheets.Contains(workSheet),
                        Setter = (d, v) =>
                        {
                            if (v)
                            {
                                // Unlike layers, worksheets are appended, so SelectedWorksheets
                                // keeps the order in which they were checked, not source order.
                                DataContext.SelectedWorksheets.Add(workSheet);
                            }
                            else
                            {
                                DataContext.SelectedWorksheets.Remove(workSheet);
                            }
                        }
                    };
                    formSection.AddItem(formItem);
                }

                return sections;
            }
        }
    }
}
