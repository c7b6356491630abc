/*
 * Shows a generated PDF report for one project and lets the user change report options, tabs and
 * forms, print settings, signatures and the print template before the report is rebuilt. Launch
 * arguments come from Intent extras, plus a print profile held in ParameterPool, and
 * InitParameters turns them into a ReportViewModel that serves as the shared state for the whole
 * activity. LoadReport builds the PDF on a background task through CreateReport and then shows it
 * in a PdfView; the share button sends the file from the last successful build. On pads the
 * settings live in a locked right-hand drawer whose fragments set _settingChanged, and closing the
 * drawer rebuilds the report once if anything changed. Otherwise a separate settings activity is
 * opened, and its Ok result triggers a profile save and a rebuild.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.DrawerLayout.Widget;
using AndroidX.ViewPager.Widget;
using Microsoft.AppCenter.Crashes;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Fep.App.Phone.Reports;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepPrint;
using Gartatec.Fep.Reports;
using Gartatec.Fep.Utils;
using Gartatec.Fep.Views;
using Gartatec.Fep.Widget;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Setting;
using Gartatec.Measurement;
using Gartatec.Print;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/report", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ReportActivity : StackFragmentActivity
    {
        private const string PROJECT_ID_KEY = "project_id";
        private const string NAME_KEY = "name_key";
        private const string PURPOSE_KEY = "purpose_key";
        private const string WORK_SHEET_INDEX_KEY = "work_sheet_index_key";
        /// <summary>
        /// This key is used with ParameterPool, not as an Intent extra, so the print profile object
        /// is handed over in memory under one fixed key shared by every launch.
        /// </summary>
        private const string PROFILE_KEY = "ReportActivityprofile_key";
        /// <summary>
        /// The two request codes pick the branch in OnActivityResult: settings screen versus
        /// template chooser.
        /// </summary>
        private const int PRINT_OPTIONS_REQUEST_CODE = 0;
        private const int PRINT_CHOOSE_DIFFERENT_TEMPLATE = 1;

        /// <summary>
        /// Created in InitParameters and read throughout: project, worksheet, purpose, print engine
        /// and the current profile all come from here.
        /// </summary>
        private ReportViewModel _viewModel;
        private DrawerLayout _drawerLayout;
        private TextView _backTextView;
        private TextView _doneTextView;
        private ReportSettingLayout _reportSettingLayout;
        private ReportOptionsFragment _reportOptionsFragment;
        private TabsAndFormsOptionsFragment _tabsAndFormsOptionsFragment;
        private PrintOptionsFragment _printOptionsFragment;
        /// <summary>
        /// Path of the last successfully built PDF; it stays null until the first build finishes
        /// and is what ShareReport sends.
        /// </summary>
        private string _reportPath;
        /// <summary>
        /// Set while a build runs so that LoadReport does not start a second, overlapping build.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Set by the settings fragments' ValueChanged events and consumed when the drawer closes,
        /// so several edits lead to just one rebuild.
        /// </summary>
        private bool _settingChanged;
        private PdfView _pdfView;

        /// <param name="workSheetIndex">-1 represent all worksheet</param>
        public static Intent CreateIntent(Context context, string projectId, string name = null, string purpose = null, int workSheetIndex = -1, FepPrintProfiles profiles = null)
        {
            // The worksheet index always goes into the extras, so InitParameters reads the
            // caller's value or -1; name and purpose are added only when non-empty and otherwise
            // read back as null.
            var intent = new Intent(context, typeof(ReportActivity)).PutExtra(PROJECT_ID_KEY, projectId)
                .PutExtra(WORK_SHEET_INDEX_KEY, workSheetIndex);
            if (!string.IsNullOrEmpty(name))
            {
                intent.PutExtra(NAME_KEY, name);
            }

            if (!string.IsNullOrEmpty(purpose))
            {
                intent.PutExtra(PURPOSE_KEY, purpose);
            }

            if (profiles != null)
            {
                // The profile is stored only when given; InitParameters reads the same fixed key
                // regardless.
                ParameterPool.Instance.PutParameter(PROFILE_KEY, profiles);
            }
            return intent;
        }

        public override int ContainerId => Resource.Id.content_frame;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The check below reads _viewModel, so InitParameters must already have run by this
            // point.
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_report);
            // When the profile is not usable, only a dialog is shown and closing it finishes the
            // activity; views are never initialised in that case, which is why the PDF view calls
            // later use null checks.
            if (!_viewModel.IsProfileEnable())
            {
                var title = GetString(Resource.String.unit_change);
                var tip = GetString(Resource.String.need_change_unit_first);
                var fragment = MessageDialogFragment.Create(this, title, tip, dialog =>
                {
                    dialog.Dismiss();
                    Finish();
                });
                fragment.Show(SupportFragmentManager, string.Empty);
                return;
            }
            InitViews();
            LoadReport();
            // The caller gets Result.Ok as soon as the unit check passes; LoadReport is async void
            // and returns before the build completes, so this says nothing about whether the
            // report was built.
            SetResult(Result.Ok);
        }

        protected override string GetCurrentTitle()
        {
            return _viewModel.ReportName;
        }


        protected override void InitParameters()
        {
            var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            var name = Intent.GetStringExtra(NAME_KEY);
            // The -1 default matches CreateIntent's default of all worksheets.
            var workSheetIndex = Intent.GetIntExtra(WORK_SHEET_INDEX_KEY, -1);
            var purpose = Intent.GetStringExtra(PURPOSE_KEY);
            var profile = ParameterPool.Instance.GetParameter<FepPrintProfiles>(PROFILE_KEY);
            _viewModel = ReportViewModel.CreateViewModel(this, projectId, name, workSheetIndex, purpose,profile);
        }

        protected override void OnDestroy()
        {
            // The profile is saved before base teardown, and the PDF view is released only after
            // it.
            SaveProfile();
            base.OnDestroy();
            ClearData();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.report, menu);
            var setting = menu.FindItem(Resource.Id.action_setting);
            // The menu items use custom action views, so clicks are handled on the inner image
            // views instead of through the options-item callback.
            setting.ActionView.FindViewById(Resource.Id.ivSetting).Click += (s, e) =>
            {
                this.LogClickEvent("setting_menu");
                SettingMenuClicked(s as View);
            };
            var share = menu.FindItem(Resource.Id.action_share);
            share.ActionView.FindViewById(Resource.Id.ivShare).Click += (s, e) =>
            {
                this.LogClickEvent("share_menu");
                ShareReport();
            };
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Cancelled screens leave the current report as it is.
            if (resultCode != Result.Ok)
            {
                return;
            }

            switch (requestCode)
            {
                case PRINT_OPTIONS_REQUEST_CODE:
                    // An Ok from the settings activity means the profile was edited there, so it
                    // is saved before the report is rebuilt from it.
                    SaveProfile();
                    LoadReport();
                    break;
                case PRINT_CHOOSE_DIFFERENT_TEMPLATE:
                    // The view model switches to the profile of Setting.PrintTemplateID; the
                    // cached print options fragment is dropped because it was created with the old
                    // profile, and the setting layout is rebound to the new one.
                    _viewModel.SetProfile(Setting.PrintTemplateID);
                    _printOptionsFragment = null;
                    _reportSettingLayout.DataContext = _viewModel.Profile;
                    _reportSettingLayout.InitItems();
                    LoadReport();
                    break;
            }
        }

        private void InitViews()
        {
            InitPdfView();
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayoutSettings);
            // Locked closed, the drawer cannot be swiped open; it opens only from the settings menu.
            _drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            // Closing the drawer pops settings fragments off the back stack, then rebuilds the
            // report only if some fragment reported a change, and clears the flag for the next
            // session.
            _drawerLayout.DrawerClosed += (sender, e) =>
            {
                for (var i = 0; i < SupportFragmentManager.BackStackEntryCount; i++)
                {
                    PopFragmentBackStack();
                }

                if (_settingChanged)
                {
                    LoadReport();
                    _settingChanged = false;
                }
            };
            _backTextView = FindViewById<TextView>(Resource.Id.tvBack);
            _doneTextView = FindViewById<TextView>(Resource.Id.tvDone);
            // Back pops one level of settings fragments; Done closes the drawer, which leads to
            // the rebuild check above.
            _backTextView.Click += (s, e) => { PopFragmentBackStack(); };
            _doneTextView.Click += (s, e) => { _drawerLayout.CloseDrawer((int)GravityFlags.End); };
            // Called once now for the initial state and then again on every back-stack change.
            RefreshFragmentNaviButtons();
            SupportFragmentManager.BackStackChanged += (s, e) => { RefreshFragmentNaviButtons(); };

            InitReportSettingLayout();
        }

        private void InitReportSettingLayout()
        {
            _reportSettingLayout = FindViewById<ReportSettingLayout>(Resource.Id.llRightLayout);
            _reportSettingLayout.FragmentManager = SupportFragmentManager;
            // The setting layout lists items for the view model's worksheet; each click action
            // below opens a detail fragment inside the drawer.
            _reportSettingLayout.Worksheet = _viewModel.FepWorkSheet;
            _reportSettingLayout.OptionItemClickAction += (i, options) =>
            {
               
                // One options fragment is created and reused for every option group; each click
                // only hands it the group's options and the purpose through SetData.
                if (_reportOptionsFragment == null)
                {
                    _reportOptionsFragment = ReportOptionsFragment.NewInstance();
                    _reportOptionsFragment.ValueChanged += s => { _settingChanged = true; };
                }

                _reportOptionsFragment.SetData(options, _viewModel.Purpose);
                AddFragmentToBackStack(_reportOptionsFragment);
            };
            _reportSettingLayout.SelectTabAndFormsItemClickAction += i =>
            {
                if (_tabsAndFormsOptionsFragment == null)
                {
                    // The tabs fragment keeps the engine it was first given; a template change
                    // does not hand it a new one.
                    _tabsAndFormsOptionsFragment = TabsAndFormsOptionsFragment.NewInstance(_viewModel.FepPrintEngine);
                    _tabsAndFormsOptionsFragment.ValueChanged += o => { _settingChanged = true; };
                }
                AddFragmentToBackStack(_tabsAndFormsOptionsFragment);
            };

            _reportSettingLayout.PrintSettingsItemClickAction += i =>
            {
                if (_printOptionsFragment == null)
                {
                    // This fragment is bound to the profile it was created with; OnActivityResult
                    // clears it after a template change so the next click builds one for the new
                    // profile.
                    _printOptionsFragment = PrintOptionsFragment.NewInstance(_viewModel.Profile);
                    _printOptionsFragment.ValueChanged += o => { _settingChanged = true; };
                }
                AddFragmentToBackStack(_printOptionsFragment);
            };
        }

        private void RefreshFragmentNaviButtons()
        {
            // Exactly one of the two buttons is visible: Back while a settings fragment is
            // stacked, Done at the top level.
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                _backTextView.Visibility = ViewStates.Visible;
                _doneTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                _backTextView.Visibility = ViewStates.Gone;
                _doneTextView.Visibility = ViewStates.Visible;
            }
        }

        private void SettingMenuClicked(View view)
        {
            // With a worksheet the gear goes straight to the settings; without one a popup menu
            // also offers choosing a template.
            if (_viewModel.FepWorkSheet != null)
            {
                ToggleSignatureAndSettingsDrawerLayout();
            }
            else
            {
                ShowSettingMenu(view);
            }
        }

        private void ShowSettingMenu(View view)
        {
            var menu = new PopupMenu(this, view);
            menu.MenuItemClick += (s, e) => { OnReportSettingMenuItemClicked(s, e); };
            menu.Inflate(Resource.Menu.report_setting);
            if (_viewModel.FepWorkSheet != null)
            {
                menu.Menu.RemoveItem(Resource.Id.action_choose_report_template);
            }

            menu.Show();
        }

        private void SaveProfile()
        {
            _viewModel.SaveProfile();
        }

        private async void LoadReport()
        {
            // A call made during a running build returns without queuing anything, so it does not
            // trigger a second build.
            if(_isLoading)
            {
                return;
            }
            _isLoading = true;
            AndHUD.Shared.Show(this, GetString(Resource.String.being_created));
            try
            {
                var unit = Measurement.Measure.DefaultLengthUnit;
                // The PDF currently shown is released before a new file is built.
                ClearData();
                _reportPath = await CreateReport();
                // CreateReport throws on failure, so the failure dialog below is shown.
                LoadPDF(_reportPath);
                // The first-open flag is cleared only after the report was built and loaded.
                Setting.IsFirstOpenReport = false;
            }
            catch(Exception e)
            {
                // On any failure a dialog is shown, and dismissing it finishes the activity.
                var title = GetString(Resource.String.tip);
                var tip = GetString(Resource.String.report_create_failed_warning);
                var fragment = MessageDialogFragment.Create(this, title, tip, dialog =>
                {
                    dialog.Dismiss();
                    Finish();
                });
                fragment.Show(SupportFragmentManager, string.Empty);
            }
            finally
            {
                // The HUD is dismissed whether or not the build succeeded; _isLoading is reset
                // right after, on both paths.
                AndHUD.Shared.Dismiss();
            }
            _isLoading = false;
        }

        private Task<string> CreateReport()
        {
            // The build runs on a thread-pool thread, so the view model and Setting are read and
            // written off the UI thread here.
            return Task.Run(() =>
            {
                try
                {
                    // Shapes are initialised and the project's measures saved before the PDF path
                    // is taken and the provider writes the report with the current profile,
                    // purpose and print engine.
                    FepShape.Initialize();
                    DiagramHelper.SaveProjectMeasure(_viewModel.FepModel);
                    var reportPath = _viewModel.Project.GetPdfReportFilePath(this);
                    var provider = new PdfReportProvider(this);
                    provider.CreateReport(reportPath, _viewModel.Profile, _viewModel.Purpose, _viewModel.FepPrintEngine);
                    return reportPath;
                }
                catch (Exception e)
                {
                    // The template ID is cleared so that the next build does not use the same
                    // template again; the exception is then passed on to the caller.
                    Setting.PrintTemplateID = string.Empty;
                    // The tracked error carries only the M2 client ID and project ID in its
                    // message; the original exception is rethrown unchanged to LoadReport.
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(new Exception("Create report failed,M2Id:" + M2Client.Instance.M2Id+",PrjoectId:"+_viewModel.ProjectId));
                    throw;
                }
            });
        }

        private void OnReportSettingMenuItemClicked(object s, PopupMenu.MenuItemClickEventArgs e)
        {
            // Any open drawer is closed first, so the chosen action starts from a closed drawer.
            var end = (int)GravityFlags.End;
            if (_drawerLayout.IsDrawerOpen((int)GravityFlags.End))
            {
                _drawerLayout.CloseDrawer(end);
            }
            switch (e.Item.ItemId)
            {
                case Resource.Id.action_choose_report_template:
                    this.LogClickEvent("setting_menu_choose_template");
                    ChooseTemplate();
                    break;
                case Resource.Id.action_signature_settings:
                    this.LogClickEvent("setting_menu_signature_and_settings");
                    ToggleSignatureAndSettingsDrawerLayout();
                    break;
            }
        }

        private void ToggleSignatureAndSettingsDrawerLayout()
        {
            // On pads the settings open in the drawer; on other devices a separate settings
            // activity is started.
            if (Setting.IsPad())
            {
                var end = (int)GravityFlags.End;
                if (_drawerLayout.IsDrawerOpen((int)GravityFlags.End))
                {
                    _drawerLayout.CloseDrawer(end);
                }
                else
                {
                    // The layout is rebound only when the Profile object was replaced, as after a
                    // template change; the reference comparison avoids rebuilding items on every
                    // open.
                    if (_reportSettingLayout.DataContext != _viewModel.Profile)
                    {
                        _reportSettingLayout.DataContext = _viewModel.Profile;
                        _reportSettingLayout.InitItems();
                    }
                    _drawerLayout.OpenDrawer(end);
                }
            }
            else
            {
                ShowReportSettingActivity();
            }
        }

        private void ShowReportSettingActivity()
        {
            var intent = ReportSettingActivity.CreateIntent(this, _viewModel.Purpose, _viewModel.FepWorkSheet, _viewModel.FepPrintEngine, _viewModel.Profile);
            // Started with PRINT_OPTIONS_REQUEST_CODE, so an Ok result leads to a profile save and
            // a rebuild.
            StartActivityForResult(intent, PRINT_OPTIONS_REQUEST_CODE);
        }

        private void ChooseTemplate()
        {
            var intent = ChooseTemplateActivity.CreateIntent(this);
            StartActivityForResult(intent, PRINT_CHOOSE_DIFFERENT_TEMPLATE);
        }

        private void ShareReport()
        {
            // Shares the last built file; when FileUtil returns no intent, nothing is started.
            var shareIntent = FileUtil.ShareFileIntent(this, _reportPath, GetString(Resource.String.send_report), GetString(Resource.String.share_report_content, _viewModel.Project.Name), null);
            if (shareIntent != null)
            {
                StartActivity(shareIntent);
            }
        }

        private void InitPdfView()
        {
            var pdfViewContainer = FindViewById<FrameLayout>(Resource.Id.flPdfViewContainer);
            _pdfView = new PdfView(this);
            pdfViewContainer.AddView(_pdfView);
        }

        private void LoadPDF(string path)
        {
            // Null-conditional because the PDF view exists only after InitViews, which is skipped
            // when the unit check fails.
            _pdfView?.OpenPdf(PdfView.FileType.Local, path);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return base.OnTouchEvent(e);
        }

        private void ClearData()
        {
            // Null-safe for the same reason, since OnDestroy calls this even when no views were
            // created.
            _pdfView?.Release();
        }
    }
}
