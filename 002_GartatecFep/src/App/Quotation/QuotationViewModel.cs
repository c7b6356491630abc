/*
 * Backs the quotation screen of one project. It picks and saves a print profile and reorders work
 * items in the project model's worksheets. Profile and AllProfiles are usable only after
 * InitProfile returns true; SaveProFile writes the chosen profile back as the default.
 */
using AndroidX.Lifecycle;
using Gartatec.Fep.Model;
using System;
using System.Linq;
using Gartatec.Fep.App.ViewModels;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepPrint;
using Gartatec.M2CloudClient;
using Gartatec.Fep.Reports;
using Gartatec.ValvoLio.Setting;
using Gartatec.Print;

namespace Gartatec.Fep.App.Quotation
{
    public class QuotationViewModel : BaseDiagramViewModel
    {
        public FepPrintProfile Profile;
        public FepPrintProfiles AllProfiles;

        private class QuotationViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            private readonly string _projectId;

            public QuotationViewModelFactory(string projectId)
            {
                _projectId = projectId;
            }

            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new QuotationViewModel(_projectId);
            }
        }

        public static QuotationViewModel CreateViewModel(IViewModelStoreOwner owner, string projectId)
        {
            var factory = new QuotationViewModelFactory(projectId);
            var viewModelProvider = new ViewModelProvider(owner, factory);
            return viewModelProvider.Get(Java.Lang.Class.FromType(typeof(QuotationViewModel))) as QuotationViewModel;
        }

        public QuotationViewModel(string projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Returns false when no profiles exist. Otherwise it picks the profile whose TemplateId
        /// equals the PrintTemplateID setting, falling back to the first profile.
        /// </summary>
        public bool InitProfile(Android.Content.Context context)
        {
            AllProfiles = PdfReportProvider.GetAllProfile(context);
            if (AllProfiles == null || AllProfiles.Profiles == null || AllProfiles.Profiles.Count == 0)
                return false;
            Profile = AllProfiles.Profiles.FirstOrDefault(p => p.TemplateId == Setting.PrintTemplateID) ??
                      AllProfiles.Profiles.First();
            if(Profile == null)
                return false;

            if (Profile.Setting.Options.Items.Count == 0)
            {
                // A profile whose setting has no option items gets its print template loaded, and
                // ApplyPrintSetting is called with that setting.
                var pattern = M2Client.Instance.ProfileMgr.LoadPrintTemplate(Profile.TemplateId, null);
                pattern.ApplyPrintSetting(Profile.Setting, true);
            }
            return true;
        }

        public void SaveProFile()
        {
            // Does nothing until InitProfile has loaded the profiles.
            if(AllProfiles != null)
            {
                AllProfiles.DefaultProfile = Profile;
                PdfReportProvider.SaveFepPrintProfilesSetting(AllProfiles);
            }
        }

        public IFepWorkSheet GetWorksheet(int position)
        {
            return FepModel.WorkSheets[position];
        }

        public void SwapItem(IFepWorkSheet ws, IWorkItem item1, IWorkItem item2)
        {
            if (ws == null || item1 == null || item2 == null)
                return;

            // Moves item1 to item2's original index rather than exchanging the two. From
            // [A,B,C,D], moving A onto C gives i2 = 2, then [B,C,D], then [B,C,A,D]; moving D onto
            // B gives [A,D,B,C].
            var i2 = ws.Items.IndexOf(item2);
            // The remove and the insert are grouped into one command, and the model is flagged as
            // modified afterwards.
            using (ws.CommandMgr.Start())
            {
                ws.Items.Remove(item1);
                ws.Items.Insert(i2, item1);
                ws.CommandMgr.Commit();
            }
            FepModel.Modified = true;
        }
    }
}
