using AndroidX.Activity.Result;
using Uri = Android.Net.Uri;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// A PDF opened in the app becomes a new project with the pages picked as its plan, which then
    /// opens in the editor.
    /// </summary>
    public partial class DiagramsActivity
    {
        private ActivityResultLauncher _importPdfLauncher;

        partial void RegisterImportPdfLauncher()
        {
            _importPdfLauncher = RegisterForActivityResult(new ImportPdfResultContract(), new ImportPdfCallback(projectId =>
            {
                if (!string.IsNullOrEmpty(projectId))
                {
                    StartDiagramActivity(projectId);
                }
            }));
        }

        partial void StartImportPdf(Uri uri)
        {
            _importPdfLauncher.Launch(new ImportPdfResultContract.Input { Uri = uri });
        }
    }
}
