/*
 * Holds everything a report screen needs for one project: project info, the FEP model from the
 * project pool, an optional single worksheet, a print engine and the print profiles.
 * CreateViewModel goes through a ViewModelProvider with a private factory. The owner therefore
 * gets back the instance it already holds, if any, and the arguments only matter when a new one is
 * built. The constructor loads the model before the worksheet and the print engine, which depend
 * on it, and then picks a profile. SetProfile and SaveProfile let the screen change the selection
 * and store it as the default.
 */
using Android.Runtime;
using AndroidX.Lifecycle;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepPrint;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Reports;
using Gartatec.Fep.ViewModels;
using Gartatec.ValvoLio.Setting;
using DortaTia.Fep;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App.Phone.Reports
{
    public class ReportViewModel : ViewModel
    {
        public string ProjectId { get; private set; }
        public string ReportName { get; private set; }
        public string Purpose { get; private set; }

        public ProjectInfo Project { get; private set; }

        public IFepModel FepModel { get; private set; }

        public IFepWorkSheet FepWorkSheet { get; private set; }

        // profiles
        public FepPrintProfiles AllProfiles { get; private set; }
        /// <summary>
        /// Currently chosen profile. It is null when no profiles exist or when SetProfile got an
        /// unknown id.
        /// </summary>
        public FepPrintProfile Profile { get; private set; }

        public FepPrintEngine FepPrintEngine { get; private set; }

        private class ReportViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            private readonly string _projectId;
            private readonly string _name;
            private readonly int _workSheetIndex;
            private readonly string _purpose;
            private readonly FepPrintProfiles _profiles;

            public ReportViewModelFactory(string projectId, string name, int workSheetIndex, string purpose, FepPrintProfiles profiles)
            {
                _projectId = projectId;
                _name = name;
                _workSheetIndex = workSheetIndex;
                _purpose = purpose;
                _profiles = profiles;
            }

            /// <summary>
            /// Ignores the requested class and builds a ReportViewModel from the captured
            /// arguments.
            /// </summary>
            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new ReportViewModel(_projectId, _name, _workSheetIndex, _purpose, _profiles);
            }
        }

        public static ReportViewModel CreateViewModel(IViewModelStoreOwner owner, string projectId, string name, int workSheetIndex, string purpose, FepPrintProfiles profiles)
        {
            var factory = new ReportViewModelFactory(projectId, name, workSheetIndex, purpose, profiles);
            var provider = new ViewModelProvider(owner, factory);
            // Returns the owner's existing ReportViewModel if one is stored; otherwise the factory
            // creates it.
            var viewModel = provider.Get(Java.Lang.Class.FromType(typeof(ReportViewModel)));
            return viewModel as ReportViewModel;
        }

        public ReportViewModel(string projectId, string name, int workSheetIndex, string purpose, FepPrintProfiles profiles)
        {
            ProjectId = projectId;
            Purpose = purpose;

            Project = AppContext.Default.ProjectManager.LoadProjectInfo(projectId);

            var modelContext = AppContext.Default.ProjectPool.Get(projectId);
            FepModel = modelContext.Model as IFepModel;

            // With no name given, the report is named after the project.
            ReportName = name ?? Project.Name;
            FepWorkSheet = GetWorkSheet(workSheetIndex);

            // A valid worksheet restricts the print engine to that one sheet; otherwise the engine
            // gets null for its worksheets.
            List<IFepWorkSheet> workSheets = (FepWorkSheet != null) ? new List<IFepWorkSheet> { FepWorkSheet } : null;
            FepPrintEngine = new FepPrintEngine(FepModel, ReportName, null, workSheets);
            InitProfiles(profiles);
        }

        private IFepWorkSheet GetWorkSheet(int index)
        {
            // An index outside 0..Count-1, such as -1, means no worksheet. With three worksheets,
            // only 0 to 2 select one.
            if (index < 0 || index >= FepModel.WorkSheets.Count)
            {
                return null;
            }

            return FepModel.WorkSheets[index];
        }

        private void InitProfiles(FepPrintProfiles profiles)
        {
            // Profiles passed in take precedence over the stored ones. An empty or missing set
            // leaves Profile null, and IsProfileEnable then reports false.
            AllProfiles = profiles ?? PdfReportProvider.GetAllProfile(AppContext.Default.Context);
            if (AllProfiles == null || AllProfiles.Profiles == null || AllProfiles.Profiles.Count == 0)
                return;

            // Prefers the profile matching the saved template id. If none matches, the first
            // profile is chosen and its id is written back to the setting.
            Profile = AllProfiles.Profiles.FirstOrDefault(p => p.TemplateId == Setting.PrintTemplateID);
            if (Profile == null)
            {
                Profile = AllProfiles.Profiles.First();
                Setting.PrintTemplateID = Profile.TemplateId;
            }
        }

        public bool IsProfileEnable()
        {
            return AllProfiles != null && Profile != null;
        }

        public void SetProfile(string profileId)
        {
            // An unknown id sets Profile to null, and the setting's template id is not changed
            // here.
            Profile = AllProfiles.Profiles.FirstOrDefault(p => p.TemplateId == profileId);
        }

        public void SaveProfile()
        {
            // Marks the current choice as the default within the profile set, then saves the whole
            // set.
            AllProfiles.DefaultProfile = Profile;
            PdfReportProvider.SaveFepPrintProfilesSetting(AllProfiles);
        }
    }
}
