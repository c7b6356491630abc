/*
 * Drives a project-information screen. The activity lists customer, job site and management rows
 * above an editable note, and each row opens a fragment on the back stack. The activity and its
 * fragments get a ProjectInfoViewModel from ViewModelProvider with the activity as owner, so they
 * share one instance per activity. Any edited value sets that view model's Modified flag, and
 * Finish returns the flag to the caller. The view model also reloads the project info, saves or
 * renames the project, manages layers, and posts LiveData signals when values or the project
 * collection change.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Because orientation and screen-size changes are declared as handled, rotation does not
    /// recreate the activity.
    /// </summary>
    [Activity(Label = "@string/project_info", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ProjectInfoActivity : DetailItemsActivity<IProjectInfo>
    {
        const string PROJECT_ID_KEY = "project_id";
        const string MODIFY_RESULT_KEY = "modify_result_key";
        ProjectInfoViewModel _viewModel;

        /// <summary>
        /// InitParameters reads this project id extra and closes the screen when it is null or
        /// empty.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId)
        {
            Intent intent = new Intent(context, typeof(ProjectInfoActivity));
            intent.PutExtra(PROJECT_ID_KEY, projectId);
            return intent;
        }

        /// <summary>
        /// Reads the flag that Finish writes; gives false when the intent is null or the extra is
        /// missing.
        /// </summary>
        public static bool GetModelModifityResult(Intent intent)
        {
            if (intent == null) return false;
            return intent.GetBooleanExtra(MODIFY_RESULT_KEY, false);
        }

        public override bool MenuVisible => false;

        public override string ActivityTitle => GetString(Resource.String.project_info);

        /// <summary>
        /// When the id is missing, the method returns before _viewModel is created, and Finish's
        /// null-conditional then reports false.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();
            string projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            if (string.IsNullOrEmpty(projectId))
            {
                ToastUtils.ShowShort(Resource.String.error_invalid_arguments);
                Finish();
                return;
            }

            _viewModel = ProjectInfoViewModel.CreateViewModel(this, projectId);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Every value change from an item marks the view model modified, and that setter also
            // notifies LdValueChanged.
            ValueChanged = (s) => _viewModel.Modified = true;
        }


        /// <summary>
        /// Builds two sections: three action rows that forward taps to the Action properties, then
        /// a multi-line note bound to the project.
        /// </summary>
        private class ProjectInfoLayout : DetailItemsLayout<IProjectInfo>
        {
            public Action CustomerClicked { get; set; }
            public Action JobSiteClicked { get; set; }
            public Action ManageClicked { get; set; }
            public ProjectInfoLayout(Context context) : base(context)
            {
            }
            protected override List<DetailSection> InitDetailSections()
            {
                List<DetailSection> list = new List<DetailSection>();
                var section = new DetailSection(this);
                list.Add(section);

                // The null-conditional invoke makes a tap do nothing until CreateEditLayout has
                // assigned the handler.
                section.AddItem(new ActionItem<IProjectInfo, string>(this)
                {
                    Title = GetString(Resource.String.customer),
                    Action = _ => CustomerClicked?.Invoke()
                });

                section.AddItem(new ActionItem<IProjectInfo, string>(this)
                {
                    Title = GetString(Resource.String.jobsite_info),
                    Action = _ => JobSiteClicked?.Invoke()
                });

                section.AddItem(new ActionItem<IProjectInfo, string>(this)
                {
                    Title = GetString(Resource.String.manage),
                    Action = _ => ManageClicked?.Invoke()
                });

                section = new DetailSection(this);
                list.Add(section);

                // Getter and Setter bind the text to ProjectNote on the layout's DataContext, the
                // view model's ProjectInfo.
                section.AddItem(new LongEditTextItem<IProjectInfo>(this)
                {
                    Title = GetString(Resource.String.custom_fields),
                    DescriptionColor = Color.Black,
                    Hint = GetString(Resource.String.hint_opt),
                    Getter = (p) => p.ProjectNote,
                    Setter = (p, s) => p.ProjectNote = s,
                });

                return list;
            }
        }

        protected override DetailItemsLayout<IProjectInfo> CreateEditLayout()
        {
            // The layout edits the same ProjectInfo object that the fragments reach through the
            // shared view model.
            return new ProjectInfoLayout(this)
            {
                DataContext = _viewModel.ProjectInfo,
                CustomerClicked = () =>
                {
                    // The contact is chosen on the shared view model before the fragment is
                    // created. The customer row uses the owner with nothing to copy from, while
                    // the job site row uses the address and offers the owner as
                    // CopyFromContactInfo.
                    _viewModel.SetContactInfo(true);
                    ProjectContactFragment fragment = ProjectContactFragment.Create(_viewModel.ProjectId);
                    AddFragmentToBackStack(fragment, GetString(Resource.String.customer));
                },
                JobSiteClicked = () =>
                {
                    _viewModel.SetContactInfo(false);
                    ProjectContactFragment fragment = ProjectContactFragment.Create(_viewModel.ProjectId);
                    AddFragmentToBackStack(fragment, GetString(Resource.String.jobsite));
                },
                ManageClicked = () =>
                {
                    ProjectManageFragment fragment = ProjectManageFragment.Create(_viewModel.ProjectId);
                    AddFragmentToBackStack(fragment, GetString(Resource.String.management));
                },
            };
        }

        /// <summary>
        /// The result is always Ok; the caller learns whether anything was edited only from the
        /// boolean extra.
        /// </summary>
        public override void Finish()
        {
            Intent intent = new Intent();
            intent.PutExtra(MODIFY_RESULT_KEY, _viewModel?.Modified ?? false);
            SetResult(Result.Ok, intent);

            base.Finish();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Activity results are also passed to the edit layout so its items can handle replies
            // from activities they started.
            EditLayout.OnActivityResult(requestCode, (int)resultCode, data);
        }
    }

    /// <summary>
    /// Base for the fragments opened from the activity; it reads the project id from its arguments
    /// and attaches to the activity's view model.
    /// </summary>
    public abstract class ProjectInfoFragment<T> : DetailItemsFragment<T>
    {
        const string PROJECT_ID_KEY = "project_id";
        /// <summary>
        /// Subclasses call this from their static Create methods so OnCreate can find the id under
        /// the same key.
        /// </summary>
        protected static Bundle CreateArguments(string projectId)
        {
            var bundle = new Bundle();
            bundle.PutString(PROJECT_ID_KEY, projectId);
            return bundle;
        }

        protected ProjectInfoViewModel ProjectInfoViewModel { get; private set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            string projectId = Arguments.GetString(PROJECT_ID_KEY);
            // Passing Activity as the owner makes the provider return the activity's existing
            // instance; the factory only builds a new one if none is stored yet.
            ProjectInfoViewModel = ProjectInfoViewModel.CreateViewModel(Activity, projectId);
            ValueChanged = (d) => ProjectInfoViewModel.Modified = true;
        }

        /// <summary>
        /// Done pops this fragment and goes back to the activity's list.
        /// </summary>
        protected override void OnDoneItemSelected()
        {
            Activity.SupportFragmentManager.PopBackStack();
        }
    }

    public class ProjectInfoViewModel : ViewModels.BaseDiagramViewModel
    {
        /// <summary>
        /// Both fields are signals only: value changes always post 1, and project changes post the
        /// current millisecond component.
        /// </summary>
        readonly MutableLiveData _mldValueChanged = new MutableLiveData();
        readonly MutableLiveData _mldProjectChanged = new MutableLiveData();
        bool _modified;

        ProjectManager ProjectManager => AppContext.Default.ProjectManager;

        public LiveData LdValueChanged => _mldValueChanged;
        public LiveData LdProjectChanged => _mldProjectChanged;

        public IProjectInfo ProjectInfo { get; private set; }
        public IContactInfo CurrentContactInfo { get; set; }
        public IContactInfo CopyFromContactInfo { get; set; }

        /// <summary>
        /// The setter posts on every assignment, even when the value does not change, so Save's
        /// reset to false also notifies observers.
        /// </summary>
        public bool Modified
        {
            get => _modified;
            set
            {
                _modified = value;
                _mldValueChanged.SetValue(1);
            }
        }

        /// <summary>
        /// Ignores the requested class and always builds a ProjectInfoViewModel for the captured
        /// id.
        /// </summary>
        class ProjectInfoViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            readonly string _projectId;
            public ProjectInfoViewModelFactory(string projectId)
            {
                _projectId = projectId;
            }

            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new ProjectInfoViewModel(_projectId);
            }
        }

        public static ProjectInfoViewModel CreateViewModel(IViewModelStoreOwner owner, string projectId)
        {
            ProjectInfoViewModelFactory factory = new ProjectInfoViewModelFactory(projectId);
            return new ViewModelProvider(owner, factory).Get(Java.Lang.Class.FromType(typeof(ProjectInfoViewModel))) as ProjectInfoViewModel;
        }

        /// <summary>
        /// Loads the info and subscribes to ProjectManager.Changed; OnCleared removes that handler
        /// so the manager stops referring to a cleared view model.
        /// </summary>
        public ProjectInfoViewModel(string projectId)
            :base(projectId)
        {
            LoadProjectInfo();

            ProjectManager.Changed += ProjectChanged;
        }

        public void Refresh()
        {
            LoadProjectInfo();
        }

        void LoadProjectInfo()
        {
            // Replaces ProjectInfo with a newly fetched object each time, so Refresh swaps the
            // instance rather than updating it, and also saves the project measure.
            ProjectInfo = ModelStore.GetProjectInfo(FepModel.SubContents, true);
            Utils.DiagramHelper.SaveProjectMeasure(FepModel);
        }

        protected override void OnCleared()
        {
            base.OnCleared();

            ProjectManager.Changed -= ProjectChanged;
        }

        /// <summary>
        /// The customer choice edits the owner and has no copy source. The job site choice edits
        /// the address and can copy from the owner.
        /// </summary>
        public void SetContactInfo(bool isCustomerInfo)
        {
            if (isCustomerInfo)
            {
                CurrentContactInfo = ProjectInfo.ProjectOwner;
                CopyFromContactInfo = null;
            }
            else
            {
                CurrentContactInfo = ProjectInfo.ProjectAddress;
                CopyFromContactInfo = ProjectInfo.ProjectOwner;
            }
        }

        /// <summary>
        /// Appends the layer, selects it as the last index, and copies the previous selection's
        /// scale and offset. For example, with three layers the new one becomes index 3 and keeps
        /// the same view.
        /// </summary>
        public void AddLayer(string name)
        {
            ILayer layer = Gartatec.Fep.FepModel.FepShapeFactory.Instance.CreateLayer(name, Model.Shape.Settings.DefaultLayerSize);
            var mc = ModelContext;
            // The old coordinate is captured before SelectedLayerIndex changes, because
            // SelectedLayer then refers to the new layer.
            var cur = mc.SelectedLayer.Coordinate;
            mc.AddLayer(layer);
            mc.SelectedLayerIndex = mc.Model.Layers.Count - 1;
            mc.SelectedLayer.Coordinate.Scale = cur.Scale;
            mc.SelectedLayer.Coordinate.Offset = cur.Offset;
        }

        public void SelectLayer(int position)
        {
            ModelContext.SelectedLayerIndex = position;
        }

        public void ArchiveDiagram()
        {
            ProjectManager.ArchiveDiagram(Project);
        }

        public ProjectInfo DuplicateDiagram() => ProjectManager.DuplicateDiagram(Project, "copy");

        public void DeleteDiagram()
        {
            // If the project is not in the manager's list, the index is -1 and nothing is deleted.
            int index = ProjectManager.Projects.IndexOf(Project);
            if (index >= 0)
                ProjectManager.DeleteProject(index);
        }

        /// <summary>
        /// Does work only when Modified is set: it stamps the UTC time, saves through the cloud
        /// client, tells the manager, then clears the flag. Returns true when it saved, else false.
        /// </summary>
        public bool Save()
        {
            if (Modified)
            {
                Project.LastModified = DateTime.UtcNow;
                M2CloudClient.M2Client.Instance.ProjectMgr.SaveProject(FepModel);
                ProjectManager.ChangeProject(Project);
                Modified = false;
                return true;
            }
            return false;
        }

        public void UpdateLayerInfo(ILayer layer, ValvoLio.ShapeDetails.LayerDetails.LayerDetailData info)
        {
            Utilities.LayerHelper.UpdateInfo(layer, info);
        }

        /// <summary>
        /// Sets the new name on both the local project and its cloud sync metadata before saving
        /// the metadata; the Modified flag is left as it is.
        /// </summary>
        public void RenameProject(string name)
        {
            Project.Name = name;
            var dataMeta = M2CloudClient.M2Client.Instance.ProjectMgr.GetProject(Project.Id);
            dataMeta.CloudSyncMeta.Name = name;
            Project.LastModified = DateTime.UtcNow;
            M2CloudClient.M2Client.Instance.ProjectMgr.SaveProjectMetas(dataMeta.CloudSyncMeta.Id, dirty: null);

            AppContext.Default.ProjectManager.ChangeProject(Project);
        }

        private void ProjectChanged(object sender, ProjectCollectionChangedEventArgs e)
        {
            // PostValue, unlike SetValue, may be called off the main thread; the millisecond
            // component (0 to 999) only marks that a change happened.
            _mldProjectChanged.PostValue(DateTime.UtcNow.Millisecond);
        }
    }

    /// <summary>
    /// Shows the management layout bound to the shared ProjectInfo; Create packs the project id
    /// into the arguments.
    /// </summary>
    public class ProjectManageFragment : ProjectInfoFragment<IProjectInfo>
    {
        public static ProjectManageFragment Create(string projectId)
        {
            var bundle = CreateArguments(projectId);
            return new ProjectManageFragment { Arguments = bundle };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hides the options menu and sets the activity title for as long as this fragment is
            // shown.
            MenuVisible = false;
            Activity.SetTitle(Resource.String.management);
        }

        protected override DetailItemsLayout<IProjectInfo> CreateEditLayout()
        {
            return new ManagementLayout(Context)
            {
                DataContext = ProjectInfoViewModel.ProjectInfo,
            };
        }
    }
}
