using AndroidX.Activity.Result;
using Gartatec.Droid.App;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Opens a project's dashboard; the list follows its changes through the project manager's
    /// events.
    /// </summary>
    public partial class DiagramsActivity
    {
        private ActivityResultLauncher _diagramInfoLauncher;

        partial void RegisterDashboardLauncher()
        {
            _diagramInfoLauncher = RegisterForActivityResult(new DiagramInfoResultContract(), new ActivityResultCallback(modified => { }));
        }

        partial void StartDiagramInfoActivity(string projectId)
        {
            _diagramInfoLauncher.Launch(new DiagramInfoResultContract.Input { ProjectId = projectId });
        }
    }
}
