/*
 * Keeps ProjectInfos, a filtered and sorted list of project holders, in step with the shared
 * project manager and cloud client. It tells the UI about changes by posting a timestamp to one of
 * its LiveData fields, after which observers re-read the matching property. Project manager
 * events, thumbnail loads, tag selection and the search text all lead back to
 * RefreshProjectInfoList or UpdateProject. Both apply the same search and tag filter through
 * CanInsertToList and ProjectPredicate, then re-sort by the stored sort option. The constructor
 * subscribes to these events before starting the first load, and OnCleared unsubscribes them.
 * Cloud sync runs on its own thread and reports through SyncData, trial license queries run on the
 * thread pool, and the class also imports .fez projects, sample assets and files left in the
 * default user folder, and builds the license banner state.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using AndroidX.Lifecycle;
using Gartatec.Collections;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Licenses;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Graphics;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Setting = Gartatec.ValvoLio.Setting;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Com.Pelvizo.Utilcode.Util;
using Uri = Android.Net.Uri;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Extends AndroidViewModel so it can reach the Application for assets, strings and Uri
    /// resolution; every shared service it uses comes from AppContext.Default.
    /// </summary>
    public class DiagramsViewModel : AndroidViewModel
    {
        #region constants

        /// <summary>
        /// Compared exactly against FileUtil.GetFileExtension in ImportFileAsync; any other value,
        /// including a different letter case, falls to the default branch.
        /// </summary>
        private const string PDF = ".pdf";
        private const string FEZ = ".fez";

        #endregion

        #region properties

        /// <summary>
        /// Shared services are read from AppContext.Default on each access rather than cached here,
        /// so handlers are added to and removed from the same application-wide instances.
        /// </summary>
        TagManager TagManager

        {

            get { return AppContext.Default.TagManager; }

        }



        DiagramThumbnailLoader ThumbnailLoader

        {

            get { return AppContext.Default.DiagramThumbnailLoader; }

        }



        ObjectPool<DiagramThumbnailData, Bitmap> ThumbnailPool

        {

            get { return AppContext.Default.DiagramThumbnailPool; }

        }



        ProjectManager ProjectManager

        {

            get { return AppContext.Default.ProjectManager; }

        }



        /// <summary>
        /// Named for the model context pool but backed by AppContext.Default.ProjectPool, the same
        /// pool DoSync clears before a cloud sync.
        /// </summary>
        ModelContextPool ModelContextPool

        {

            get { return AppContext.Default.ProjectPool; }

        }

        /// <summary>
        /// True while ProjectManager reports loading or LoadModelContextAsync is awaiting;
        /// ImportFez checks it so that no second load starts.
        /// </summary>
        public bool IsLoadingProject { get; private set; }

        /// <summary>
        /// Each MutableLiveData here carries only a timestamp from DateTimeUtil.GetTimestamp as a
        /// change signal. PostValue hands the value to the main thread, so these can be posted from
        /// the sync thread and thread-pool work, and several posts made before delivery reach
        /// observers as one.
        /// </summary>
        private readonly MutableLiveData _mldLoadingProject = new MutableLiveData();

        public LiveData LdLoadingProject

        {

            get { return _mldLoadingProject; }

        }



        /// <summary>
        /// Backed by the persisted setting, so the chosen style survives restarts; ChangeItemStyle
        /// flips it.
        /// </summary>
        public bool IsListStyle

        {

            get { return Setting.Setting.DiagramListStyle; }

        }

        private readonly MutableLiveData _mldListStyle = new MutableLiveData();

        public LiveData LdListStyle

        {

            get { return _mldListStyle; }

        }



        /// <summary>
        /// Holds only the projects that pass the current search and tag filter, ordered by
        /// SortProjectInfos. Indexes from GetProjectIndex refer to this list, not to
        /// ProjectManager.Projects.
        /// </summary>
        public List<ProjectInfoHolder> ProjectInfos { get; private set; } = new List<ProjectInfoHolder>();

        private readonly MutableLiveData _mldProjectsUpdated = new MutableLiveData();

        public LiveData LdProjectsUpdated

        {

            get { return _mldProjectsUpdated; }

        }



        public bool IsSyncingProject { get; private set; }

        private readonly MutableLiveData _mldSyncingProject = new MutableLiveData();

        public LiveData LdSyncingProject

        {

            get { return _mldSyncingProject; }

        }



        /// <summary>
        /// Replaced by a new SyncInfo at the start of each Sync run; progress events and the final
        /// result are written into it.
        /// </summary>
        public SyncInfo SyncData { get; private set; }

        private readonly MutableLiveData _mldSyncDataUpdated = new MutableLiveData();

        public LiveData LdSyncDataUpdated

        {

            get { return _mldSyncDataUpdated; }

        }



        /// <summary>
        /// Cleared by HideLicenseInfo and never set back here. After a dismissal the subscription
        /// reminder stays off for the life of this view model, while an expired license still shows
        /// the banner.
        /// </summary>
        private bool _canShowBanner = true;

        public BannerState BannerStateData { get; private set; } = new BannerState();

        private readonly MutableLiveData _mldBannerStateUpdated = new MutableLiveData();

        public LiveData LdBannerStateUpdated

        {

            get { return _mldBannerStateUpdated; }

        }



        private MutableLiveData _mldAccountUpdated = new MutableLiveData();

        public LiveData LdAccountUpdated

        {

            get { return _mldAccountUpdated; }

        }



        /// <summary>
        /// Signals that the first list position may now hold a different project, after
        /// re-filtering, re-sorting or an insert at index 0.
        /// </summary>
        private MutableLiveData _mldInsertPositionAtZero = new MutableLiveData();

        public LiveData LdInsertPositionAtZero

        {

            get { return _mldInsertPositionAtZero; }

        }



        private MutableLiveData _mldTagSelectChanged = new MutableLiveData();

        public LiveData LdTagSelectChanged

        {

            get { return _mldTagSelectChanged; }

        }



        /// <summary>
        /// True when at least one tag is selected; any selection turns on tag filtering in
        /// RefreshProjectInfoList and CanInsertToList.
        /// </summary>
        public bool IsTagSelected

        {

            get { return TagManager.SelectedTags.Any(); }

        }



        private MutableLiveData _mldProjectLoaded = new MutableLiveData();

        public LiveData LdProjectLoaded

        {

            get { return _mldProjectLoaded; }

        }





        private string _searchText;

        /// <summary>
        /// Write-only. Each assignment, even of the same text, rebuilds the filtered list and posts
        /// the insert-at-zero signal; null or empty text turns the search filter off.
        /// </summary>
        public string SearchText

        {

            set

            {

                _searchText = value;

                SearchTextChanged();

            }

        }



        public bool IsLogined

        {

            get { return M2AccountHelper.IsLogined(); }

        }



        public bool CanShowTags

        {

            get { return M2AccountHelper.CanShowTags(); }

        }



        public bool CanAddProject

        {

            get { return M2AccountHelper.CanAddProject(); }

        }



        public bool CanEditProject

        {

            get { return M2AccountHelper.CanEditProject(); }

        }



        /// <summary>
        /// Deleting uses the edit permission; there is no separate check.
        /// </summary>
        public bool CanDeleteDiagram

        {

            get { return CanEditProject; }

        }



        /// <summary>
        /// Needs both a logged-in account and a valid license, while the neighbouring permissions
        /// are handed to M2AccountHelper as a whole.
        /// </summary>
        public bool CanArchive

        {

            get { return IsLogined && M2AccountHelper.IsLicenseValid(); }

        }



        public bool CanSync

        {

            get { return M2AccountHelper.CanSync(); }

        }



        /// <summary>
        /// Looks on disk for .fez files in M2AccountHelper's default user project folder;
        /// ImportDefaultUserProject moves those files into ProjectManager.
        /// </summary>
        public bool HasLocalProjects

        {

            get { return HasProjectByGuest(); }

        }



        public bool CanShareProject

        {

            get { return M2AccountHelper.CanShareProject(); }

        }



        public bool ShouldTryActiveTrial

        {

            get { return IsLogined && !M2Client.Instance.License.IsLicensed; }

        }



        /// <summary>
        /// A missing license counts as trial, the same rule GetBannerState uses.
        /// </summary>
        public bool IsTrial

        {

            get { return M2Client.Instance.License == null || M2Client.Instance.License.IsTrial; }

        }

        #endregion

        #region ctors/dtor

        /// <summary>
        /// Handlers are attached before LoadProjectInfoList starts ProjectManager.Load, so the
        /// Loading and Loaded events it raises reach ProjectLoading and ProjectLoaded. The
        /// list-style signal is posted once so the UI applies the stored style at start.
        /// </summary>
        public DiagramsViewModel(Application application) : base(application)
        {
            RegisterEvent();
            _mldListStyle.PostValue(DateTimeUtil.GetTimestamp());
            LoadProjectInfoList();
        }

        /// <summary>
        /// The services are application-wide and outlive this view model, so each handler added in
        /// RegisterEvent is removed here; otherwise they would keep calling into a cleared
        /// instance.
        /// </summary>
        protected override void OnCleared()
        {
            UnregisterEvent();
            base.OnCleared();
        }

        private void RegisterEvent()
        {
            AppContext.Default.Logined += HandleLogined;
            AppContext.Default.LicensedUpdated += RefreshLicenseInfo;
            TagManager.TagSelectChanged += TagSelectChanged;

            ThumbnailLoader.ImageLoaded += ThumbnailLoaded;

            ProjectManager.Loading += ProjectLoading;
            ProjectManager.Loaded += ProjectLoaded;
            ProjectManager.Inserted += OnProjectInserted;
            ProjectManager.BeforeDelete += BeforeDelete;
            ProjectManager.Deleted += OnProjectDeleted;
            ProjectManager.Changed += OnProjectChanged;
            M2Client.Instance.CloudSyncing += SyncingDiagramHandler;
        }

        private void UnregisterEvent()
        {
            AppContext.Default.Logined -= HandleLogined;
            AppContext.Default.LicensedUpdated -= RefreshLicenseInfo;
            TagManager.TagSelectChanged -= TagSelectChanged;



            ThumbnailLoader.ImageLoaded -= ThumbnailLoaded;

            ProjectManager.Loading -= ProjectLoading;
            ProjectManager.Loaded -= ProjectLoaded;
            ProjectManager.Changed -= OnProjectChanged;
            ProjectManager.Inserted -= OnProjectInserted;
            ProjectManager.Deleted -= OnProjectDeleted;
            ProjectManager.BeforeDelete -= BeforeDelete;
            M2Client.Instance.CloudSyncing -= SyncingDiagramHandler;
        }

        /// <summary>
        /// Raised before deletion, so the project is copied to the recycle bin while ProjectManager
        /// still has it.
        /// </summary>
        private void BeforeDelete(object sender, ProjectCollectionChangedEventArgs e)
        {
            RecycleBinHelper.CopyProjectToRecycleBin(e.Project.Id);
        }

        /// <summary>
        /// Passes the changed info along, so UpdateProject re-checks the filter with the new values
        /// rather than the cached holder.
        /// </summary>
        private void OnProjectChanged(object sender, ProjectCollectionChangedEventArgs e)
        {
            var project = e.Project;
            UpdateProject(project.Id, project);
        }

        /// <summary>
        /// Posts an update only when the deleted project was in the filtered list; a project
        /// already hidden by the filter needs no UI change.
        /// </summary>
        private void OnProjectDeleted(object sender, ProjectCollectionChangedEventArgs e)
        {
            var info = ProjectInfos.FirstOrDefault(p => p.ProjectInfo.Id == e.Project.Id);
            if (info != null)
            {
                ProjectInfos.Remove(info);
                _mldProjectsUpdated.PostValue(DateTimeUtil.GetTimestamp());
            }
        }

        /// <summary>
        /// An inserted project is added only if it passes the current search and tag filter, and
        /// then the whole list is re-sorted. The insert-at-zero signal follows the manager's index,
        /// not this list. It is posted whenever the manager inserted at 0 under a time-based sort,
        /// even if the project was filtered out; under alphabetical order the new item need not
        /// land first.
        /// </summary>
        private void OnProjectInserted(object sender, ProjectCollectionChangedEventArgs e)
        {
            if (CanInsertToList(e.Project))
            {
                ProjectInfos.Add(new ProjectInfoHolder(e.Project));
                SortProjectInfos();
                _mldProjectsUpdated.PostValue(DateTimeUtil.GetTimestamp());
            }
            if (e.Index == 0 && Setting.Setting.DiagramSortOption != DiagramSortOption.Alphabet)
            {
                PostInsertPositionAtZero();
            }
        }

        /// <summary>
        /// Decides filter membership for one project by looking up its cloud metadata by id. Empty
        /// search text passes the search test and an empty tag selection passes the tag test, so
        /// with neither set every non-null project passes.
        /// </summary>
        private bool CanInsertToList(ProjectInfo? info)
        {
            if (info == null)
                return false;

            var meta = M2Client.Instance.ProjectMgr.GetProject(info.Id);

            var canInsertBySearch = string.IsNullOrEmpty(_searchText) || ProjectPredicate(meta, _searchText);
            var canInsertByTags = !IsTagSelected || meta.ProjectExistTags(TagManager.SelectedTags);

            return canInsertBySearch && canInsertByTags;
        }

        /// <summary>
        /// The loaded signal and the cleared loading flag go out first. The thumbnail pool is then
        /// emptied, and sample import runs before RefreshProjectInfoList so that imported samples
        /// appear in the rebuilt list.
        /// </summary>
        private void ProjectLoaded(object sender, EventArgs e)
        {
            _mldProjectLoaded.PostValue(DateTimeUtil.GetTimestamp());

            IsLoadingProject = false;
            _mldLoadingProject.PostValue(DateTimeUtil.GetTimestamp());

            ThumbnailPool.Clear();
            ImportSampleDiagramsIfNeeded();

            RefreshProjectInfoList();
        }

        private void SearchTextChanged()
        {
            RefreshProjectInfoList();
            PostInsertPositionAtZero();
        }

        /// <summary>
        /// Runs only while the imported flag is unset and there are no projects. The flag is
        /// written only when every sample imported, so a failed import is tried again on the next
        /// load or sync.
        /// </summary>
        private void ImportSampleDiagramsIfNeeded()
        {
            var projects = ProjectManager.Projects;
            if (!Setting.Setting.IsSampleDiagramsImported && (projects == null || projects.Count == 0))
            {
                if (ImportSampleDiagrams())
                    Setting.Setting.IsSampleDiagramsImported = true;
            }
        }

        private void ProjectLoading(object sender, EventArgs e)
        {
            IsLoadingProject = true;
            _mldLoadingProject.PostValue(DateTimeUtil.GetTimestamp());
        }

        /// <summary>
        /// Refreshes the project with its listed info, which replaces its holder and posts a list
        /// update so the new image can be picked up.
        /// </summary>
        private void ThumbnailLoaded(object sender, ImageLoadedEventArgs<DiagramThumbnailData> e)
        {
            UpdateProject(e.Id.Id);
        }

        private void HandleLogined(object sender, EventArgs e)
        {
            _mldAccountUpdated.PostValue(DateTimeUtil.GetTimestamp());
        }

        private void RefreshLicenseInfo(object s, EventArgs e)
        {
            RefreshLicenseInfo();
        }

        /// <summary>
        /// Only starts the load; the list is rebuilt later in ProjectLoaded when ProjectManager
        /// raises Loaded.
        /// </summary>
        void LoadProjectInfoList()
        {
            ProjectManager.Load();
        }

        /// <summary>
        /// Rebuilds ProjectInfos from ProjectManager.Projects. filteredProjectMetas stays null when
        /// neither search nor tags apply, which means no filter. Otherwise the filters are chained
        /// on the cloud metadata, and the matching CloudSyncMeta ids decide which ProjectInfo
        /// entries stay. Example: with projects A, B and C, a search matching A and B and a
        /// selected tag only on B, only B is kept. With no projects loaded the list stays empty but
        /// is still sorted and posted.
        /// </summary>
        void RefreshProjectInfoList()
        {
            ProjectInfos.Clear();

            if (ProjectManager.Projects != null)
            {
                var allMetas = M2Client.Instance.ProjectMgr.Projects;
                IEnumerable<IProjectMetas> filteredProjectMetas = null;
                var projectInfos = new List<ProjectInfo>(ProjectManager.Projects);

                if (!string.IsNullOrEmpty(_searchText))
                {
                    filteredProjectMetas = allMetas.Where(p => ProjectPredicate(p, _searchText));
                }

                if (IsTagSelected)
                {
                    filteredProjectMetas = (filteredProjectMetas ?? allMetas).Where(p => p.ProjectExistTags(TagManager.SelectedTags));
                }

                if (filteredProjectMetas != null)
                {
                    // The deferred Where chain runs here, once, and the ids are then matched
                    // against ProjectInfo.Id.
                    var ids = filteredProjectMetas.Select(p => p.CloudSyncMeta.Id).ToArray();
                    projectInfos = projectInfos.Where(p => ids.Contains(p.Id)).ToList();
                }

                ProjectInfos.AddRange(projectInfos.Select(p => new ProjectInfoHolder(p)));
            }

            SortProjectInfos();
            _mldProjectsUpdated.PostValue(DateTimeUtil.GetTimestamp());
        }

        /// <summary>
        /// Alphabetical order is ascending by current-culture string comparison, with a null name
        /// treated as empty, so unnamed projects come first. Both time options sort newest first
        /// because p2 is compared with p1. Any option other than Alphabet or CreateTime falls to
        /// last-modified order.
        /// </summary>
        private void SortProjectInfos()
        {
            Comparison<ProjectInfoHolder> comparison;

            switch (Setting.Setting.DiagramSortOption)
            {
                case DiagramSortOption.Alphabet:
                    comparison = (p1, p2) => (p1.ProjectInfo.Name ?? string.Empty).CompareTo(p2.ProjectInfo.Name ?? string.Empty);
                    break;
                case DiagramSortOption.CreateTime:
                    comparison = (p1, p2) => p2.ProjectInfo.CreateDate.CompareTo(p1.ProjectInfo.CreateDate);
                    break;
                default:
                    comparison = (p1, p2) => p2.ProjectInfo.LastModified.CompareTo(p1.ProjectInfo.LastModified);
                    break;
            }

            ProjectInfos.Sort(comparison);
        }

        /// <summary>
        /// Imports every file under the Samples asset folder, first copying each one out of the
        /// assets through FileUtil.GetFileFromAssets. Returns false on the first failed import or
        /// on any exception, and samples imported before that stay imported.
        /// </summary>
        bool ImportSampleDiagrams()
        {
            try
            {
                const string assetFolderName = "Samples";

                var files = Application.Assets.List(assetFolderName);

                foreach (var f in files)
                {
                    var assetFilePath = assetFolderName + "/" + f;
                    var path = FileUtil.GetFileFromAssets(Application, assetFilePath);

                    // The name runs from just after the first '/' up to the first '.'; a bare file
                    // name has no '/', which gives startIndex 0. Example: 'Kitchen.fez' gives
                    // startIndex 0, nameLength 7 and name 'Kitchen'. A name without a dot gives a
                    // negative length, Substring throws and the catch returns false.
                    var startIndex = f.IndexOf("/") + 1;
                    var nameLength = f.IndexOf('.') - startIndex;
                    var name = f.Substring(startIndex, nameLength);

                    var result = ProjectManager.Import(path, name);
                    if (result == null)
                        return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reconciles one project with the filtered list. If it is listed, a missing project
        /// argument defaults to the listed info. It is then either replaced by a new holder and
        /// re-sorted, if it still passes the filter, or removed. If it is not listed it is added
        /// only when it now passes, and a null project fails CanInsertToList, so nothing happens.
        /// </summary>
        void UpdateProject(string projectId, ProjectInfo? project = null)
        {
            var index = GetProjectIndex(projectId);
            if (index >= 0)
            {
                if (project == null)
                    project = ProjectInfos[index].ProjectInfo;

                if (CanInsertToList(project))
                {
                    // Only the holder's LastModified is set to now; ProjectInfo.LastModified,
                    // which the sort reads, is left as it is.
                    ProjectInfos[index] = new ProjectInfoHolder(project) { LastModified = DateTime.UtcNow };
                    SortProjectInfos();
                }
                else
                {
                    ProjectInfos.RemoveAt(index);
                }

                _mldProjectsUpdated.PostValue(DateTimeUtil.GetTimestamp());
            }
            else if (CanInsertToList(project))
            {
                ProjectInfos.Add(new ProjectInfoHolder(project));
                SortProjectInfos();
                _mldProjectsUpdated.PostValue(DateTimeUtil.GetTimestamp());
            }
        }

        #endregion

        #region methods

        public string AddProject(string name)
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.AddProject);
            return ModelContextPool.Add(name).Id;
        }

        /// <summary>
        /// Brackets the pool load with the IsLoadingProject flag and a signal on each side, so the
        /// UI can show progress and ImportFez will not start a second load meanwhile; returns the
        /// pool's result.
        /// </summary>
        public async Task<bool> LoadModelContextAsync(string projectId)
        {
            IsLoadingProject = true;
            _mldLoadingProject.PostValue(DateTimeUtil.GetTimestamp());

            var result = await ModelContextPool.LoadAsync(projectId);

            IsLoadingProject = false;
            _mldLoadingProject.PostValue(DateTimeUtil.GetTimestamp());

            return result;
        }

        /// <summary>
        /// Flips and persists the style; IsListStyle reads the setting back, so no copy is kept
        /// here.
        /// </summary>
        public void ChangeItemStyle()
        {
            Setting.Setting.DiagramListStyle = !Setting.Setting.DiagramListStyle;
            _mldListStyle.PostValue(DateTimeUtil.GetTimestamp());
        }


        /// <summary>
        /// Checks fields in order and stops at the first match: cloud name, tags, address contact
        /// fields, owner contact fields, project note, then InstallationBy. Metadata missing its
        /// ProjectInfo or CloudSyncMeta never matches. Example: the search 'main' matches a project
        /// whose address street is 'Main Road' even when its name does not contain it.
        /// </summary>
        private bool ProjectPredicate(IProjectMetas meta, string searchText)
        {
            if (meta == null || meta.ProjectInfo == null || meta.CloudSyncMeta == null)
                return false;

            if (Contains(meta.CloudSyncMeta.Name, searchText))
                return true;

            var tags = M2Client.Instance.TagMgr.GetTagsById(meta);
            // Tags are tested with their own Contains, not with the case-insensitive helper below.
            if (tags != null && tags.Any(tag => tag.Contains(searchText)))
                return true;

            var projectAddress = meta.ProjectInfo.ProjectAddress;
            if (Contains(projectAddress.Name, searchText) ||
                Contains(projectAddress.Email, searchText) ||
                Contains(projectAddress.Phone, searchText) ||
                Contains(projectAddress.Mobile, searchText) ||
                Contains(projectAddress.Fax, searchText) ||
                Contains(projectAddress.Memo, searchText) ||
                Contains(projectAddress.Address.City, searchText) ||
                Contains(projectAddress.Address.State, searchText) ||
                Contains(projectAddress.Address.Country, searchText) ||
                Contains(projectAddress.Address.Street, searchText) ||
                Contains(projectAddress.Address.ZipCode, searchText))
            {
                return true;
            }

            var projectOwner = meta.ProjectInfo.ProjectOwner;
            if (projectOwner != null &&
                (Contains(projectOwner.Name, searchText) ||
                Contains(projectOwner.Email, searchText) ||
                Contains(projectOwner.Phone, searchText) ||
                Contains(projectOwner.Mobile, searchText) ||
                Contains(projectOwner.Fax, searchText) ||
                Contains(projectOwner.Memo, searchText) ||
                Contains(projectOwner.Address.Street, searchText) ||
                Contains(projectOwner.Address.City, searchText) ||
                Contains(projectOwner.Address.State, searchText) ||
                Contains(projectOwner.Address.ZipCode, searchText) ||
                Contains(projectOwner.Address.Country, searchText)))
            {
                return true;
            }

            if (Contains(meta.ProjectInfo.ProjectNote, searchText))
                return true;

            if (Contains(meta.ProjectInfo.InstallationBy, searchText) || Contains(meta.ProjectInfo.InstallationBy, searchText))
                return true;

            return false;
        }

        /// <summary>
        /// Case-insensitive substring test by default. Null or empty text on either side counts as
        /// no match, so callers skip the search filter for empty text themselves. Example:
        /// Contains('North Site', 'SITE') finds index 6 and returns true.
        /// </summary>
        private bool Contains(string source, string searchText, StringComparison comp = StringComparison.OrdinalIgnoreCase)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(searchText))
                return false;

            return source.IndexOf(searchText, comp) >= 0;
        }


        /// <summary>
        /// Passes the project's current revision along with its id to the loader; ThumbnailLoaded
        /// later refreshes that project's entry.
        /// </summary>
        public void StartLoadThumbnail(string projectId)
        {
            var revision = ProjectManager.Projects.Find(p => p.Id == projectId).GetRevision();
            ThumbnailLoader.StartLoadImage(projectId, revision, true);
        }

        /// <summary>
        /// Returns -1 when the project is not in the filtered list, which includes projects the
        /// filter hides.
        /// </summary>
        public int GetProjectIndex(string projectId)
        {
            return ProjectInfos.FindIndex(p => p.ProjectInfo.Id == projectId);
        }

        /// <summary>
        /// Moves each .fez file from the default user project folder into ProjectManager.
        /// </summary>
        public void ImportDefaultUserProject()
        {
            var names = GetLocalFileNames();
            ImportLocalProject(names);
        }

        /// <summary>
        /// Builds the banner from the cloud license, where a null license counts as both trial and
        /// expired, and days is the rounded-up remaining time floored at 0. The banner shows only
        /// when logged in and either expired, or not subscribed and not dismissed, with 7 days or
        /// fewer left or on trial. Example: logged in, not subscribed, not on trial, 10 days left
        /// gives hidden; with 5 days left it is shown with the subscription reminder.
        /// </summary>
        public BannerState GetBannerState()
        {
            var state = new BannerState();

            var isTrial = M2Client.Instance.License == null || M2Client.Instance.License.IsTrial;
            var isExpired = M2Client.Instance.License == null || M2Client.Instance.License.IsLicenseExpired;
            var days = Math.Max(ResidualTrialDays(), 0);
            var isSubscription = _canShowBanner && M2Client.Instance.License != null && !M2Client.Instance.License.IsSubscribed;

            state.Visibility = IsLogined && (isExpired || isSubscription && (days <= 7 || isTrial));
            state.ShowSwitchTrial = isTrial && !isExpired;
            state.ShowCancel = !isExpired;

            // An expired license that is not a trial gets the premium-expired text; otherwise the
            // text is trial or subscription wording, both carrying the day count.
            if (isExpired && !isTrial)
            {
                state.Content = StringUtils.GetString(Resource.String.licensePremiumExpireMessageHint);
            }
            else
            {
                state.Content = isTrial ?
                    StringUtils.GetString(Resource.String.licenseTrialExpireSoon, days) :
                    StringUtils.GetString(Resource.String.subscriptionExpireMessageHint, days);
            }

            return state;
        }

        /// <summary>
        /// A SENDTO intent with mailto data, so only email apps handle it; subject and body are
        /// picked by trial state, and the body includes the account's M2Id.
        /// </summary>
        public Intent GetSendEmailIntent()
        {
            var subject = IsTrial ? StringUtils.GetString(Resource.String.emailSubject2) : StringUtils.GetString(Resource.String.emailSubject1);
            var content = IsTrial ? StringUtils.GetString(Resource.String.trialContent, M2Client.Instance.M2Id) :
                StringUtils.GetString(Resource.String.content, M2Client.Instance.M2Id);

            var intent = new Intent(Intent.ActionSendto);
            intent.SetType("plain/text");
            intent.SetData(Uri.Parse("mailto:"));
            intent.PutExtra(Intent.ExtraEmail, new string[] { "support@company.example" });
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutExtra(Intent.ExtraText, content);
            return intent;
        }



        /// <summary>
        /// Writes the new name to the ProjectInfo and to its cloud metadata, stamps the
        /// modification time and saves the metadata, then passes the project to
        /// ProjectManager.ChangeProject.
        /// </summary>
        public void RenameProject(ProjectInfo project, string name)
        {
            project.Name = name;
            var meta = M2Client.Instance.ProjectMgr.GetProject(project.Id);
            meta.CloudSyncMeta.Name = name;
            project.LastModified = DateTime.UtcNow;
            M2Client.Instance.ProjectMgr.SaveProjectMetas(meta.CloudSyncMeta.Id, true);
            AppContext.Default.ProjectManager.ChangeProject(project);
        }

        public void DuplicateDiagram(ProjectInfo project)
        {
            ProjectManager.DuplicateDiagram(project, "copy");
        }

        public void ArchiveDiagram(ProjectInfo project)
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.ArchiveProject);
            ProjectManager.ArchiveDiagram(project);
        }

        /// <summary>
        /// Deletion works by position in ProjectManager.Projects, not by id, and a project not in
        /// that list is ignored. BeforeDelete and OnProjectDeleted handle the recycle-bin copy and
        /// the list update.
        /// </summary>
        public void DeleteDiagram(ProjectInfo project)
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.DeleteProject);
            var index = ProjectManager.Projects.IndexOf(project);
            if (index >= 0)
            {
                ProjectManager.DeleteProject(index);
            }
        }

        /// <summary>
        /// Persists the option and logs it with an analytics label, where anything but Alphabet or
        /// LastModified is logged as CreateTime. It then re-sorts the current filtered list without
        /// reloading it.
        /// </summary>
        public void UpdateSortOption(DiagramSortOption option)
        {
            Setting.Setting.DiagramSortOption = option;

            var fbContent = option switch
            {
                DiagramSortOption.Alphabet => FirebaseContent.Alphabet,
                DiagramSortOption.LastModified => FirebaseContent.LastModified,
                _ => FirebaseContent.CreateTime,
            };
            FirebaseAnalyticsHelper.LogContentEvent(FirebaseEvent.SortProjectList, fbContent);
            SortProjectInfos();
            _mldProjectsUpdated.PostValue(DateTimeUtil.GetTimestamp());
            PostInsertPositionAtZero();
        }

        /// <summary>
        /// Recomputes the banner from the current license and posts it; it also runs when the
        /// application raises LicensedUpdated.
        /// </summary>
        public void RefreshLicenseInfo()
        {
            BannerStateData = GetBannerState();
            _mldBannerStateUpdated.PostValue(DateTimeUtil.GetTimestamp());
        }

        public void HideLicenseInfo()
        {
            _canShowBanner = false;
            RefreshLicenseInfo();
        }

        /// <summary>
        /// Each SyncDiagrams call starts a new thread and replaces this reference;
        /// SyncingDiagramHandler compares against it to pick out its own progress events, and
        /// CancelSync clears it.
        /// </summary>
        Thread _thread;
        public void SyncDiagrams()
        {
            _thread = new Thread(Sync);
            _thread.Start();
        }
        /// <summary>
        /// Runs on the sync thread. SyncData is replaced before the syncing signal goes out so
        /// observers read the new run, and the result signal is posted after the flag is cleared.
        /// </summary>
        private void Sync()
        {
            IsSyncingProject = true;

            SyncData = new SyncInfo();
            _mldSyncingProject.PostValue(DateTimeUtil.GetTimestamp());
            var (isSuccess, message) = DoSync();
            SyncData.IsFailed = !isSuccess;
            SyncData.ErrorMessage = message;

            IsSyncingProject = false;
            _mldSyncingProject.PostValue(DateTimeUtil.GetTimestamp());
            _mldSyncDataUpdated.PostValue(DateTimeUtil.GetTimestamp());
        }

        /// <summary>
        /// Stops background thumbnail work and empties the project pool before syncing. On success
        /// it rebuilds the projects from the cloud data, imports samples if the list ended empty,
        /// and refreshes the filtered list. Any exception becomes (false, its message), and an
        /// empty cloud message is replaced by the sync-complete string.
        /// </summary>
        private (bool isSuccess, string msg) DoSync()
        {
            string cloudMsg;

            bool result;

            try
            {
                ThumbnailLoader.CancelBackgroundTask();
                AppContext.Default.ProjectPool.Clear();
                result = M2Client.Instance.CloudSyncProjects(out cloudMsg);
                if (result)
                {
                    ProjectManager.ConvertToProjects();
                    ImportSampleDiagramsIfNeeded();
                    RefreshProjectInfoList();
                }
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }

            if (string.IsNullOrEmpty(cloudMsg))
            {
                cloudMsg = Application.GetString(Resource.String.toastSyncComplete);
            }

            return (result, cloudMsg);
        }

        /// <summary>
        /// Interrupts the sync thread and drops the reference, so progress events it still raises
        /// no longer match in SyncingDiagramHandler. The flag is cleared and the project list
        /// reloaded from ProjectManager.
        /// </summary>
        public void CancelSync()
        {
            if (_thread != null)
            {
                _thread.Interrupt();
                _thread = null;
            }
            IsSyncingProject = false;
            _mldSyncingProject.PostValue(DateTimeUtil.GetTimestamp());
            LoadProjectInfoList();
        }

        /// <summary>
        /// Dispatches by file extension; an unknown extension returns an ImportFileInfo with no
        /// flags set.
        /// </summary>
        public async Task<ImportFileInfo> ImportFileAsync(Uri uri)
        {
            var fileExt = FileUtil.GetFileExtension(Application, uri);

            return fileExt switch
            {
                PDF => ImportPdf(uri),
                FEZ => await ImportFez(uri),
                _ => new ImportFileInfo(),
            };
        }

        /// <summary>
        /// Imports nothing itself: it reports a PDF when the license allows plan images and
        /// otherwise throws with a localized message.
        /// </summary>
        private ImportFileInfo ImportPdf(Uri uri)
        {
            if (M2Client.Instance.License.IsPlanImageEnabled())
            {
                return new ImportFileInfo { IsPdf = true };
            }
            else
            {
                throw new Exception(StringUtils.GetString(Resource.String.toastPlanImageCanNotUsed));
            }
        }

        /// <summary>
        /// While a load is running it returns IsFez without a ProjectId and imports nothing.
        /// Otherwise it imports the file and loads its model context. Any failure, including a null
        /// import or a failed load, is rethrown as one exception carrying the generic import error
        /// text.
        /// </summary>
        private async Task<ImportFileInfo> ImportFez(Uri uri)
        {
            var errorMessage = StringUtils.GetString(Resource.String.toastDiagramImportError);
            try
            {
                if (IsLoadingProject)
                {
                    return new ImportFileInfo { IsFez = true };
                }

                var projectInfo = await ImportProjectAsync(uri);
                var loadProject = projectInfo != null ? await LoadModelContextAsync(projectInfo.Id) : false;
                if (loadProject)
                {
                    return new ImportFileInfo { IsFez = true, ProjectId = projectInfo.Id };
                }
                else
                {
                    throw new Exception(errorMessage);
                }
            }
            catch (Exception)
            {
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Resolves the content Uri to a local file path, names the project after that file, and
        /// returns ProjectManager's result, which may be null.
        /// </summary>
        private async Task<ProjectInfo> ImportProjectAsync(Uri uri)
        {
            var path = await FileUtil.GetFilePathFromUriAsync(Application, uri);
            var name = FileUtil.GetFileName(path);
            return ProjectManager.Import(path, name);
        }

        /// <summary>
        /// Returns the trial licenses in reversed order, or null when the query reported failure or
        /// returned no entries; cloud errors surface as M2CloudException.
        /// </summary>
        public async Task<List<ITrialLicenseData>> TrySwitchTrialAsync()
        {
            var licenseData = new List<ITrialLicenseData>();
            if (await GetTrialLicensesAsync(licenseData))
            {
                licenseData.Reverse();
                return licenseData;
            }
            return null;
        }

        /// <summary>
        /// If a trial license is already marked in use, it is activated, and on success the banner
        /// is refreshed; the list is then returned in its original order, and otherwise reversed.
        /// The list itself is returned, never null.
        /// </summary>
        public async Task<List<ITrialLicenseData>> TryToActivateTrialLicenseAsync()
        {
            var licenseData = new List<ITrialLicenseData>();
            if (await GetTrialLicensesAsync(licenseData))
            {
                var data = licenseData.FirstOrDefault(l => l.IsInUse);
                if (data != null)
                {
                    if (await ActivateTrialLicenseAsync(data.LicenseId))
                    {
                        RefreshLicenseInfo();
                    }
                }
                else
                {
                    licenseData.Reverse();
                }
            }
            return licenseData;
        }

        /// <summary>
        /// Runs on the thread pool: it refreshes the license first, then fills the caller's list.
        /// The result is true only when the fetch succeeded and returned at least one entry. Any
        /// exception, including the one thrown for a failed license update, is wrapped in
        /// M2CloudException carrying the last cloud message.
        /// </summary>
        private async Task<bool> GetTrialLicensesAsync(List<ITrialLicenseData> trialLicenseDatas)
        {
            return await Task.Run((Func<bool>)(() =>
            {
                string msg = null;
                bool result;
                try
                {
                    if (!M2Client.Instance.CloudUpdateLicense(out msg, out _, out _))
                        throw new Exception(msg);

                    result = M2Client.Instance.CloudGetTrialLicenseDatas(trialLicenseDatas, out _, out msg)
                        && trialLicenseDatas.Any();
                }
                catch (Exception ex)
                {
                    throw new M2CloudException(msg, ex);
                }
                return result;
            }));
        }

        /// <summary>
        /// Thread-pool call that throws M2CloudException with the cloud message on failure; on
        /// success it reports whether the license is now licensed.
        /// </summary>
        private async Task<bool> ActivateTrialLicenseAsync(string licenseId)
        {
            return await Task.Run((Func<bool>)(() =>
            {
                if (!M2Client.Instance.CloudGetTrialLicense(licenseId, out string msg))
                    throw new M2CloudException(msg);

                return M2Client.Instance.License.IsLicensed;
            }));
        }

        private bool HasProjectByGuest()
        {
            var path = M2AccountHelper.GetDefaultUserProjectPath();
            var directoryInfo = new DirectoryInfo(path);
            return directoryInfo.GetFiles("*.fez").Any();
        }

        /// <summary>
        /// For each file the project name is read from its stored metadata before Import, and the
        /// file is deleted right after.
        /// </summary>
        void ImportLocalProject(List<string> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var name = M2Client.Instance.ProjectMgr.LoadProjectMetas(list[i]).CloudSyncMeta.Name;
                ProjectManager.Import(list[i], name);
                FileUtils.Delete(list[i]);
            }
        }

        /// <summary>
        /// Full paths of the .fez files directly inside the default user project folder.
        /// </summary>
        List<string> GetLocalFileNames()
        {
            string path = M2AccountHelper.GetDefaultUserProjectPath();
            DirectoryInfo directoryInfo = new DirectoryInfo(path);

            var list = new List<string>();
            foreach (var file in directoryInfo.GetFiles("*.fez"))
            {
                var filePath = file.FullName;
                list.Add(filePath);
            }

            return list;
        }

        /// <summary>
        /// Keeps progress only from the current sync thread, and only when both counts are present;
        /// events from other syncs or raised after CancelSync are ignored.
        /// </summary>
        void SyncingDiagramHandler(object sender, M2CloudSyncingEventArgs e)
        {
            if (Thread.CurrentThread == _thread && e.TotalItemCount != null && e.SyncedItemCount != null)
            {
                SyncData.EventArgs = e;
                _mldSyncDataUpdated.PostValue(DateTimeUtil.GetTimestamp());
            }
        }

        /// <summary>
        /// Tag selection works like search: it rebuilds the filtered list, then tells the UI that
        /// the selection changed and that the top of the list may differ.
        /// </summary>
        private void TagSelectChanged(object s, EventArgs e)
        {
            RefreshProjectInfoList();
            _mldTagSelectChanged.PostValue(DateTimeUtil.GetTimestamp());
            PostInsertPositionAtZero();
        }

        private void PostInsertPositionAtZero()
        {
            _mldInsertPositionAtZero?.PostValue(DateTimeUtil.GetTimestamp());
        }

        /// <summary>
        /// Days left until License.Expiration, rounded up. Example: 2.1 days left gives 3, and 0.5
        /// days past expiry gives 0 through Ceiling. Further past it gives negative values, which
        /// GetBannerState floors at 0.
        /// </summary>
        private int ResidualTrialDays()
        {
            if (M2Client.Instance.License == null)
                return 0;

            var now = DateTime.UtcNow;
            return (int)Math.Ceiling((M2Client.Instance.License.Expiration - now).TotalDays);
        }

        /// <summary>
        /// Snapshot returned by GetBannerState and kept in BannerStateData; ShowSwitchTrial is set
        /// for an unexpired trial and ShowCancel for any unexpired license.
        /// </summary>
        public class BannerState
        {
            public bool Visibility { get; set; }
            public string Content { get; set; }
            public bool ShowSwitchTrial { get; set; }
            public bool ShowCancel { get; set; }
        }

        /// <summary>
        /// Result of ImportFileAsync; ProjectId is set only after a .fez import whose model context
        /// loaded.
        /// </summary>
        public class ImportFileInfo
        {
            public bool IsPdf { get; set; }
            public bool IsFez { get; set; }
            public string ProjectId { get; set; }
        }

        /// <summary>
        /// State for one sync run: EventArgs holds the latest progress counts from
        /// SyncingDiagramHandler, while IsFailed and ErrorMessage hold the outcome from DoSync.
        /// </summary>
        public class SyncInfo
        {
            public M2CloudSyncingEventArgs EventArgs { get; set; }
            public bool IsFailed { get; set; }
            public string ErrorMessage { get; set; }
        }
        #endregion
    }
}
