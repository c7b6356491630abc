/*
 * Shows one project's detail screen, with its layers, worksheets, contacts and management data,
 * and sends each tap or menu choice to a dialog, a fragment or another activity. InitParameters
 * builds a ProjectInfoViewModel from the project id in the launching intent. Its live-data
 * changes, results returned from the diagram editor and fragment back-stack changes all redraw
 * EditLayout through RefreshAllItems. Before a diagram opens, the project is loaded into the
 * shared project pool behind a progress overlay. Finishing saves through the view model and
 * returns a boolean "modified" extra, which callers read with GetModelModifityResult.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using AndroidHUD;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Java.Lang;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App.DetailItems;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Dialogs.Tool;
using Gartatec.Fep.Drawing3D;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Utils;
using Gartatec.ValvoLio;
using Gartatec.ValvoLio.Models;
using Gartatec.ValvoLio.Setting;
using Gartatec.ValvoLio.ShapeDetails.LayerDetails;
using Gartatec.Utilities;
using static Android.Resource;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Rotation and screen-size changes are handled by the running instance instead of recreating
    /// it, so the view model, the registered launchers and any open popup stay in place.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize| ConfigChanges.Orientation)]
    public class DiagramInfoActivity : DetailItemsActivity<ProjectInfo>
    {
        /// <summary>
        /// Intent extra that carries the project id from CreateIntent to InitParameters.
        /// </summary>
        private const string PROJECT_ID_KEY = "project_id_key";
        /// <summary>
        /// Result extra holding the value returned by _viewModel.Save when the activity finishes.
        /// </summary>
        private const string MODIFY_RESULT_KEY = "modify_result_key";

        /// <summary>
        /// Set in InitParameters. ActivityTitle, CreateEditLayout and every handler dereference it,
        /// so none of them may run before InitParameters has.
        /// </summary>
        private ProjectInfoViewModel _viewModel;
        /// <summary>
        /// Launchers must be registered in OnCreate, because AndroidX only accepts registration
        /// before the activity reaches the started state.
        /// </summary>
        private ActivityResultLauncher _startDiagramLauncher;
        private ActivityResultLauncher _shareProjectLuancher;

        /// <summary>
        /// Returns false for a null intent or one without the extra, so a caller can pass the
        /// result data straight in.
        /// </summary>
        public static bool GetModelModifityResult(Intent intent)
        {
            return intent != null && intent.GetBooleanExtra(MODIFY_RESULT_KEY, false);
        }

        public override bool MenuVisible => false;

        /// <summary>
        /// Read again after a rename through GetCurrentTitle, so the toolbar follows the project
        /// name.
        /// </summary>
        public override string ActivityTitle => _viewModel.Project.Name;

        public static Intent CreateIntent(Context context, string projectId)
        {
            var intent = new Intent(context, typeof(DiagramInfoActivity));
            intent.PutExtra(PROJECT_ID_KEY, projectId);
            return intent;
        }

       protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Whatever result code the diagram editor returns, the view model is re-read and the
            // layout redrawn, since layers and shapes may have changed there.
            _startDiagramLauncher = RegisterForActivityResult(
                new ActivityResultContracts.StartActivityForResult(),
                new ActivityResultCallback(v =>
                {
                    _viewModel.Refresh();
                    EditLayout.RefreshAllItems();
                }));

            // Any edit made in the detail items only marks the view model as modified; the data is
            // written later, when Finish calls Save.
            ValueChanged = p =>
            {
                _viewModel.Modified = true;
            };

            // The share result is ignored; returning from the share flow is only used as the
            // moment to ask for an app review.
            _shareProjectLuancher = RegisterForActivityResult(
                new ActivityResultContracts.StartActivityForResult(),
                new ActivityResultCallback(v =>
                {
                    AppReviewHelper.ShowReview(this);
                }));
        }

        /// <summary>
        /// Popping a contact or management fragment brings this list back, so it is redrawn to show
        /// what the fragment edited.
        /// </summary>
        protected override void OnBackStackChanged(object sender, System.EventArgs e)
        {
            base.OnBackStackChanged(sender, e);
            EditLayout.RefreshAllItems();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.diagram_info_menu, menu);
            return true;
        }

        /// <summary>
        /// Both the handled items and the two empty cases still fall through to the base handler,
        /// and its return value is what the menu receives.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.rename_menu:
                    this.LogClickEvent("rename_menu");
                    RenameDiagram();
                    break;

                case Resource.Id.duplicate_menu:
                    this.LogClickEvent("duplicate_menu");
                    DuplicateDiagram();
                    break;

                case Resource.Id.archive_menu:
                    this.LogClickEvent("archive_menu");
                    // Archiving needs a signed-in account; otherwise only the login tip is shown
                    // and nothing changes.
                    if (M2AccountHelper.IsLogined())
                    {
                        ConfirmToArchiveDiagram();
                    }
                    else
                        LoginHelper.ShowLoginTip(this);
                    break;

                case Resource.Id.share_menu:
                    this.LogClickEvent("share_menu");
                    ShareProjectFile();
                    break;

                case Resource.Id.delete_menu:
                    this.LogClickEvent("delete_menu");
                    ConfirmToDeleteProject();
                    break;

                case Resource.Id.top_project_menu:
                    break;

                case Resource.Id.extend_menu:
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void InitParameters()
        {
            base.InitParameters();

            var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            _viewModel = ProjectInfoViewModel.CreateViewModel(this, projectId);

            // Both observers are bound to this activity's lifecycle, so refreshes stop once it is
            // destroyed.
            _viewModel.LdValueChanged.Observe(this, new CustomObserver(v =>
            {
                EditLayout.RefreshAllItems();
            }));
            _viewModel.LdProjectChanged.Observe(this, new CustomObserver(v =>
            {
                EditLayout.RefreshAllItems();
            }));
        }

        /// <summary>
        /// The layout is bound to the view model's Project, so _viewModel must already exist; each
        /// callback logs a click event before acting.
        /// </summary>
        protected override DetailItemsLayout<ProjectInfo> CreateEditLayout()
        {
            return new DiagramInfoLayout(this)
            {
                DataContext = _viewModel.Project,
                OnLayerAddClicked = v =>
                {
                    this.LogClickEvent("tool_button");
                    ShowFrequentUsedToolDialog(v);
                },
                OnLayerClicked = position =>
                {
                    this.LogClickEvent("layer_view");
                    // The tapped layer is selected first, so the editor opened with tool 0 or the
                    // 3D view works on that layer.
                    _viewModel.SelectLayer(position);
                    StartDiagramActivity(0);
                },
                OnLayer3DClicked = position =>
                {
                    this.LogClickEvent("3d_view_button");
                    _viewModel.SelectLayer(position);
                    StartThreeDActivity();
                },
                OnLayerInfoClicked = position =>
                {
                    this.LogClickEvent("layer_info_button");
                    ShowLayerInfoDialog(position);
                },
                OnShowDiagramForm = ws =>
                {
                    ShowForm(ws);
                },
                OnCustomerClicked = i =>
                {
                    this.LogClickEvent("customer_info_button");
                    // The flag tells the shared ProjectContactFragment whether to edit the
                    // customer (true) or the job site (false); both branches create the same
                    // fragment for the same project id.
                    _viewModel.SetContactInfo(true);
                    var fragment = ProjectContactFragment.Create(_viewModel.ProjectId);
                    AddFragmentToBackStack(fragment, GetString(Resource.String.title_customer_info));
                },
                OnJobSiteClicked = i =>
                {
                    this.LogClickEvent("job_site_button");
                    _viewModel.SetContactInfo(false);
                    var fragment = ProjectContactFragment.Create(_viewModel.ProjectId);
                    AddFragmentToBackStack(fragment, GetString(Resource.String.title_jobsite_info));
                },
                OnManagementClicked = i =>
                {
                    this.LogClickEvent("management_button");
                    EditProjectManagement();
                }
            };
        }

        /// <summary>
        /// Home is routed through back handling, so an open fragment is popped before the activity
        /// itself finishes.
        /// </summary>
        protected override void OnHomeItemSelected()
        {
            OnBackPressed();
        }

        private void ProjectChanged(object sender, ProjectCollectionChangedEventArgs e)
        {
            EditLayout.RefreshAllItems();
        }

        /// <summary>
        /// Every path that closes the screen, including duplicate, archive and delete, passes
        /// through here and stores the result before the base Finish runs.
        /// </summary>
        public override void Finish()
        {
            SetResultIntent();
            base.Finish();
        }

        /// <summary>
        /// The result code is always Ok; only the extra says whether Save reported a change.
        /// </summary>
        private void SetResultIntent()
        {
            var modified = _viewModel.Save();
            var intent = new Intent();
            intent.PutExtra(MODIFY_RESULT_KEY, modified);
            SetResult(Result.Ok, intent);
        }

        private void EditProjectManagement()
        {
            var fragment = ProjectManageFragment.Create(_viewModel.ProjectId);
            AddFragmentToBackStack(fragment, GetString(Resource.String.title_info_manage));
        }

        private void DuplicateDiagram()
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.DuplicateProject);

            // Duplicating is allowed only when the account may add another project; on success the
            // screen closes and returns its result.
            if (M2AccountHelper.CanAddProject())
            {
                _viewModel.DuplicateDiagram();
                Finish();
            }
            else
                LoginHelper.ShowLoginTip(this);
        }

        private void ConfirmToArchiveDiagram()
        {
            var title = GetString(Resource.String.title_confirm_id);
            var message = GetString(Resource.String.message_archive_project);

            // The confirm callback archives, dismisses the dialog and then finishes; cancelling
            // leaves the project untouched.
            var dialog = Gartatec.Droid.Dialogs.MessageDialogFragment.Create(this,
                title, message,
                d =>
                {
                    FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.ArchiveProject);

                    _viewModel.ArchiveDiagram();
                    d.Dismiss();
                    Finish();
                }
            );
            dialog.Show(SupportFragmentManager, string.Empty);
        }

        private void ConfirmToDeleteProject()
        {
            var title = GetString(Resource.String.title_delete_diagram);
            var message = GetString(Resource.String.message_delete_project);

            var dialog = Gartatec.Droid.Dialogs.MessageDialogFragment.Create(this,
                title, message,
                d =>
                {
                    _viewModel.DeleteDiagram();
                    FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.DeleteProject);
                    d.Dismiss();
                    Finish();
                }
            );
            dialog.Show(SupportFragmentManager, string.Empty);
        }

        private void RenameDiagram()
        {
            var title = GetString(Resource.String.title_rename);
            // The text dialog starts with the current name; the title is recomputed after
            // RenameProject so it shows the new name.
            NotificationHelper.ShowEditTextDialog(this, title, s =>
                {
                    _viewModel.RenameProject(s);
                    Title = GetCurrentTitle();
                },
                _viewModel.Project.Name);
        }

        private void ShowFrequentUsedToolDialog(View view)
        {
            // The popup is placed at the vertical centre of the tapped button in screen
            // coordinates. For example, a button whose top is at y=800 with height 120 gives y =
            // 800 + 60 = 860. With Top|CenterHorizontal gravity, the popup's top edge sits at that
            // line, centred across the screen.
            int[] location = new int[2];
            view.GetLocationOnScreen(location);
            int y = location[1] + (view.Height / 2);

            var dialog = new FrequentlyUsedToolPopupWindow(this)
            {
                OnToolClicked = OnToolClicked,
                Elevation = 1f
            };
            dialog.ShowAtLocation(view, GravityFlags.Top | GravityFlags.CenterHorizontal, 0, y);
        }

        private void ShowLayerInfoDialog(int position)
        {
            var model = _viewModel.ModelContext.Model;
            // A position outside the current layer list, such as one from a stale row, is ignored
            // rather than indexing out of range.
            if (position < 0 || position >= model.Layers.Count)
            {
                return;
            }

            ILayer layer = model.Layers[position];
            // The dialog edits this copy of the layer's details. UpdateLayerInfo applies it only
            // when the dialog is confirmed, and the list is redrawn before the dialog closes.
            var data = new LayerDetailData(layer);
            var dialog = LayerDetailsDialogFragment.Create(this, data,
                d =>
                {
                    _viewModel.UpdateLayerInfo(layer, data);
                    EditLayout.RefreshAllItems();
                    d.Dismiss();
                }
            );
            dialog.Show(SupportFragmentManager, string.Empty);
        }

        protected void OnToolClicked(int id)
        {
            // The three drawing tools open the editor with tool codes 1, 2 and 3; code 0, used
            // elsewhere, opens it with no tool preselected. Adding an empty layer asks for a name
            // first.
            switch (id)
            {
                case Resource.String.tools_add_room_diagram:
                    this.LogClickEvent("tool_free_draw_button");
                    StartDiagramActivity(1);
                    break;
                case Resource.String.tools_add_empty_room:
                    this.LogClickEvent("tool_room_by_size_button");
                    StartDiagramActivity(2);
                    break;
                case Resource.String.tool_add_measurements:
                    this.LogClickEvent("tool_rect_by_drag_button");
                    StartDiagramActivity(3);
                    break;
                case Resource.String.tools_add_empty_layer:
                    this.LogClickEvent("add_layer_button");
                    ShowAddLayerDialog();
                    break;
            }
        }

        private void ShowAddLayerDialog()
        {
            var title = GetString(Resource.String.title_enter_layer_name);
            var layerName = GetString(Resource.String.default_layer_name);
            // The localized base name is passed to the model, which derives the suggested layer
            // name from it.
            var defaultName = _viewModel.FepModel.GetDefaultLayerName(layerName);

            NotificationHelper.ShowEditTextDialog(this, title, DoAddLayer, defaultName);
        }

        private void DoAddLayer(string layerName)
        {
            // After the layer is added and the list redrawn, the editor opens at once with no tool
            // preselected.
            _viewModel.AddLayer(layerName);
            EditLayout.RefreshAllItems();

            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject,
                FirebaseContent.Layer, FirebaseMethod.New);

            StartDiagramActivity(0);
        }

        /// <summary>
        /// async void, so a failed load surfaces as the false result rather than to a caller. The
        /// progress overlay blocks input while the project loads into the shared pool.
        /// </summary>
        private async void StartDiagramActivity(int tool = 0)
        {
            var message = GetString(Resource.String.message_load_project);
            AndHUD.Shared.Show(this, message, -1, MaskType.Black);
            var result = await AppContext.Default.ProjectPool.LoadAsync(_viewModel.Project.Id);
            AndHUD.Shared.Dismiss();

            // The editor opens only when the project loaded. The pad or phone variant is chosen
            // from the device setting, and both receive the same id and tool code.
            if (result)
            {
                var intent = Setting.IsPad()
                    ? PadDiagramActivity.CreateIntent(this, _viewModel.Project.Id, tool)
                    : DiagramActivity.CreateIntent(this, _viewModel.Project.Id, tool);

                _startDiagramLauncher.Launch(intent);
            }
            else
            {
                var title = GetString(Resource.String.title_error);
                var body = GetString(Resource.String.message_fail_to_load_project);
                // A failed load only shows an error dialog whose button dismisses it; the screen
                // stays as it is.
                var dialog = Gartatec.Droid.Dialogs.MessageDialogFragment.Create(this, title, body,
                    d =>
                    {
                        d.Dismiss();
                    },
                    false);
                dialog.Show(SupportFragmentManager, string.Empty);
            }
        }

        private void ShowForm(IFepWorkSheet worksheet)
        {
            // Opening a report form needs an account that can edit reports; otherwise the login
            // tip replaces the form.
            if (!M2AccountHelper.CanEditReport())
            {
                ShowLoginTip();
                return;
            }

            // The worksheet's position in the model's worksheet list identifies it to the report
            // screen, and its type name is passed as both the report type and the second string
            // argument.
            var idx = _viewModel.FepModel.WorkSheets.IndexOf(worksheet);
            var reportType = worksheet.Type.ToString();
            var intent = ReportActivity.CreateIntent(this, _viewModel.Project.Id, reportType, reportType, idx);
            // This uses the older request-code start rather than _startDiagramLauncher, so
            // returning from a report does not trigger the refresh that the editor's return does.
            StartActivityForResult(intent, 0);
        }

        private void ShowLoginTip()
        {
            LoginHelper.ShowLoginTip(this);
        }

        protected void StartThreeDActivity()
        {
            // The 3D view is started without a result, so nothing is refreshed when it closes.
            var intent = Model3dActivity.CreateIntent(this, _viewModel.Project.Id);
            StartActivity(intent);
        }

        private void ShareProjectFile()
        {
            // Sharing needs the view model's permission; without it the login tip is shown. A null
            // share intent means nothing is launched and no review prompt follows.
            if (_viewModel.CanShareProject)
            {
                var intent = _viewModel.Project.ShareDiagramFileIntent(this);
                if (intent != null)
                {
                    _shareProjectLuancher.Launch(intent);
                }
            }
            else
            {
                ShowLoginTip();
            }
        }
    }
}
