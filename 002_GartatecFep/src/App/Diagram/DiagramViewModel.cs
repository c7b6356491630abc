/*
 * Holds the diagram screen's state across configuration changes: a tool manager, a shape manager,
 * and the current roll estimate with its cut sheet tab. Most changes are published through
 * LiveData fields that carry only a change token (the millisecond part of the current UTC time),
 * so observers read the real state back from the properties. Shape deletions flow from
 * ShapeManager through ShapeDeleted into LdShapeDeleted. Profile syncs flow from
 * AppContext.Default through ProfileSynced into LdProfileSynced. The constructor subscribes to
 * AppContext, and OnCleared removes that subscription.
 */
using Android.Widget;

using AndroidX.Lifecycle;

using Java.Lang;

using Gartatec.Droid.Lifecycle;

using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;

using Gartatec.M2CloudClient;
using Gartatec.Measurement;
using Gartatec.Revertible;

using System;


using Gartatec.Fep.App.ViewModels;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Models;
using System.Linq;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.App.Diagram
{
    public class DiagramViewModel : BaseDiagramViewModel
    {
        /// <summary>
        /// Lets ViewModelProvider build a DiagramViewModel with a project id, because the
        /// provider's default factory cannot pass constructor arguments. Create ignores the
        /// requested class and always returns a DiagramViewModel.
        /// </summary>
        private class DiagramViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            private readonly string _projectId;

            public DiagramViewModelFactory(string projectId)
            {
                _projectId = projectId;
            }

            public Java.Lang.Object Create(Class p0)
            {
                return new DiagramViewModel(_projectId);
            }
        }

        private readonly MutableLiveData _mldRollEstimate;
        private readonly MutableLiveData _mldCurrentCutSheetTabIndex;
        private readonly MutableLiveData _mldCutSheetMenuVisible;
        private readonly MutableLiveData _mldToolTypeChanged;
        private readonly MutableLiveData _mldProfileSynced;

        private IRollEstimateResult _rollEstimateResult;
        private int _currentCutSheetTabId;

        /// <summary>
        /// Returns the instance already held in the owner's ViewModelStore when there is one, so
        /// projectId only takes effect the first time for that owner.
        /// </summary>
        public static DiagramViewModel CreateViewModel(IViewModelStoreOwner owner, string projectId)
        {
            var factory = new DiagramViewModelFactory(projectId);
            return new ViewModelProvider(owner, factory).Get(Class.FromType(typeof(DiagramViewModel))) as DiagramViewModel;
        }

        public LiveData LdRollEstimate => _mldRollEstimate;

        public LiveData LdCurrentCutSheetTabIndex => _mldCurrentCutSheetTabIndex;

        public LiveData LdCutSheetMenuVisible => _mldCutSheetMenuVisible;

        public LiveData LdToolTypeChanged => _mldToolTypeChanged;

        public LiveData LdProfileSynced => _mldProfileSynced;

        public Gartatec.Fep.Tools.ToolManager ToolManager { get; private set; }

        public ShapeManager ShapeManager { get; private set; }

        public IRollEstimateResult RollEstimateResult
        {
            get => _rollEstimateResult;
            // Interfaces cannot overload ==, so this is a reference check. A new result posts to
            // three LiveData because the tab display and CutSheetMenuVisible both depend on it.
            set
            {
                if (_rollEstimateResult == value) return;
                _rollEstimateResult = value;
                int time = System.DateTime.UtcNow.Millisecond;
                _mldRollEstimate.PostValue(time);
                _mldCurrentCutSheetTabIndex.PostValue(time);
                _mldCutSheetMenuVisible.PostValue(time);
            }
        }

        public int CurrentCutSheetTabIndex
        {
            get => _currentCutSheetTabId;
            set
            {
                if (_currentCutSheetTabId == value) return;
                _currentCutSheetTabId = value;
                int time = System.DateTime.UtcNow.Millisecond;
                _mldCurrentCutSheetTabIndex.PostValue(time);
                _mldCutSheetMenuVisible.PostValue(time);
            }
        }

        /// <summary>
        /// True only on tab 0 with an estimate present, which is why both setters above post to the
        /// menu-visibility LiveData.
        /// </summary>
        public bool CutSheetMenuVisible => _currentCutSheetTabId == 0 && _rollEstimateResult != null;

        public CustomDataMutableLiveData<IShape> LdShapeDeleted = new CustomDataMutableLiveData<IShape>();

        public DiagramViewModel(string projectId) : base(projectId)
        {
            ToolManager = new ToolManager();
            ToolManager.CurrentToolTypeChanged += ToolManagerCurrentToolTypeChanged;

            ShapeManager = new ShapeManager();
            ShapeManager.ShapeDeleted += ShapeDeleted;

            _mldRollEstimate = new MutableLiveData(DateTime.UtcNow.Millisecond);
            _mldCurrentCutSheetTabIndex = new MutableLiveData(DateTime.UtcNow.Millisecond);
            _mldCutSheetMenuVisible = new MutableLiveData(DateTime.UtcNow.Millisecond);
            _mldToolTypeChanged = new MutableLiveData();
            _mldProfileSynced = new MutableLiveData();

            AppContext.Default.ProfileSynced += ProfileSynced;
        }

        private void ToolManagerCurrentToolTypeChanged(object sender, EventArgs e)
        {
            _mldToolTypeChanged.PostValue(DateTime.UtcNow.Millisecond);
        }

        /// <summary>
        /// Re-runs Estimate with the current result inside a command scope opened with commit
        /// false, then commits it explicitly with canUndo false.
        /// </summary>
        public void RelayoutCutSheet()
        {
            using (FepModel.CommandMgr.Start(commit: false))
            {
                FepModel.Estimate(_rollEstimateResult);
                FepModel.CommandMgr.Commit(canUndo: false);
            }
        }

        public void DeleteShape(IShape shape)
        {
            ShapeManager.DeleteShape(shape);
        }

        /// <summary>
        /// SetValue must run on the main thread, unlike the PostValue calls used for the token
        /// LiveData.
        /// </summary>
        private void ShapeDeleted(object s, IShape shape)
        {
            LdShapeDeleted.SetValue(shape);
        }

        /// <summary>
        /// Resets FepShape first. Settings are reloaded and LdProfileSynced is signalled only when
        /// the user is not a third-party admin and the first setting whose Id contains "fepModel"
        /// is owned by a different M2 account. If no setting matches, nothing is reloaded.
        /// </summary>
        private void ProfileSynced(object s, EventArgs ea)
        {
            FepShape.Initialize(null);
            var cloudMeta = M2Client.Instance.ProfileMgr.LoadSettingMeta().FirstOrDefault(m => m.Id.Contains("fepModel"));
            if (!M2Client.Instance.CloudIsThirdPartyAdmin && cloudMeta != null &&
                !M2Client.Instance.M2Id.Equals(cloudMeta.Owner))
            {
                M2Client.Instance.ProfileMgr.LoadSettings();
                _mldProfileSynced.SetValue(1);
            }
        }

        protected override void OnCleared()
        {
            base.OnCleared();
            DrawerManager.ClearCache();
            // Unsubscribing stops the long-lived AppContext.Default from keeping this view model
            // referenced after it is cleared.
            AppContext.Default.ProfileSynced -= ProfileSynced;
        }
    }
}
