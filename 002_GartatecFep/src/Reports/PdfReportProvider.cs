using System.IO;
using System.Linq;
using Android.Content;
using Android.Graphics.Pdf;
using Gartatec.Fep.FepPrint;
using Gartatec.M2CloudClient;
using Gartatec.Print;

namespace Gartatec.Fep.Reports
{
    /// <summary>
    /// Writes a project's report as a PDF file: the profile's print template filled from the print
    /// engine, laid out on PrintViewDroid's paper, one PDF page per sheet. Also keeps the print
    /// profiles, one per print template, in the account's "fepPrint" setting.
    /// </summary>
    public class PdfReportProvider
    {
        private const string PRINT_PROFILES_SETTING_ID = "fepPrint";

        /// <summary>
        /// Print units are 96 per inch and PDF points 72.
        /// </summary>
        private const float POINTS_PER_PRINT_UNIT = 72f / 96f;

        private readonly Context _context;

        public PdfReportProvider(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Throws when the profile's template cannot be loaded.
        /// </summary>
        public void CreateReport(string path, FepPrintProfile profile, string purpose, FepPrintEngine printEngine)
        {
            PrintDocument document = M2Client.Instance.ProfileMgr.LoadPrintTemplate(profile.TemplateId, purpose);
            document.ApplyPrintSetting(profile.Setting, true);
            printEngine.PrintSetting = profile.Setting;
            document.DataContext = printEngine;
            document.ProcessTemplate();

            var printView = new PrintViewDroid();
            document.Layout(profile.Setting, printView);

            var pdf = new PdfDocument();
            int width = (int)(printView.PaperWidth * POINTS_PER_PRINT_UNIT);
            int height = (int)(printView.PaperHeight * POINTS_PER_PRINT_UNIT);
            int pageNumber = 0;
            foreach (PrintPage page in document.Children.OfType<PrintPage>())
            {
                // A page taller than a sheet is cut into parts, each drawn on a sheet of its own. A page on one
                // sheet shows the whole paper, with the title and borders in its margins.
                var pagings = PrintPaging.GetPagings(page).ToList();
                foreach (PrintPaging paging in pagings)
                {
                    var pdfPage = pdf.StartPage(new PdfDocument.PageInfo.Builder(width, height, ++pageNumber).Create());
                    var canvas = pdfPage.Canvas;
                    canvas.Scale(POINTS_PER_PRINT_UNIT, POINTS_PER_PRINT_UNIT);
                    canvas.Translate(0, (float)(paging.PaperArea.Top - paging.PageArea.Top));
                    var clip = pagings.Count == 1 ? document.BoundingRect : paging.PageArea;
                    canvas.ClipRect((float)clip.Left, (float)clip.Top, (float)clip.Right, (float)clip.Bottom);
                    page.Draw(printView, canvas);
                    pdf.FinishPage(pdfPage);
                }
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                pdf.WriteTo(stream);
            }
            pdf.Close();
        }

        /// <summary>
        /// The stored profiles, with a new profile for each print template that has none yet and
        /// without those whose template is gone.
        /// </summary>
        public static FepPrintProfiles GetAllProfile(Context context)
        {
            var profiles = new FepPrintProfiles();
            var profileMgr = M2Client.Instance.ProfileMgr;
            profileMgr.LoadSetting(profiles, PRINT_PROFILES_SETTING_ID);

            var templates = profileMgr.PrintTemplates.Where(t => !t.CloudSyncMeta.IsDeleted).ToList();
            foreach (var profile in profiles.Profiles.Where(p => !templates.Any(t => t.CloudSyncMeta.Id == p.TemplateId)).ToList())
            {
                profiles.Profiles.Remove(profile);
            }
            foreach (var template in templates.Where(t => !profiles.Profiles.Any(p => p.TemplateId == t.CloudSyncMeta.Id)))
            {
                profiles.Profiles.Add(new FepPrintProfile
                {
                    TemplateId = template.CloudSyncMeta.Id,
                    ProfileName = template.CloudSyncMeta.Name,
                    Setting = new FepPrintSetting()
                });
            }
            return profiles;
        }

        public static void SaveFepPrintProfilesSetting(FepPrintProfiles profiles)
        {
            M2Client.Instance.ProfileMgr.SaveSetting(profiles, PRINT_PROFILES_SETTING_ID);
        }
    }
}
