using Setting = Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Opens a project in the editor: the tablet's or the phone's.
    /// </summary>
    public partial class DiagramsActivity
    {
        partial void StartDiagramActivity(string projectId)
        {
            var intent = Setting.Setting.IsPad()
                ? PadDiagramActivity.CreateIntent(this, projectId)
                : DiagramActivity.CreateIntent(this, projectId);
            StartActivity(intent);
        }
    }
}
