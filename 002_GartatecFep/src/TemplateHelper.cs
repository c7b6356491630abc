using System.IO;
using Gartatec.Fep.Templates;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep
{
    /// <summary>
    /// Points the template managers at the signed-in account's own template files, and their
    /// defaults at the app's assets.
    /// </summary>
    public static class TemplateHelper
    {
        private const string TEMPLATES_FOLDER = "Templates";

        /// <summary>
        /// Each account keeps its templates in &lt;root&gt;/&lt;lower-cased trimmed id&gt;/Templates,
        /// one file per manager. The default stream is set before TemplateManagers is first
        /// touched, since that loads the door and window templates.
        /// </summary>
        public static void InitializeTemplateInstancePath()
        {
            TemplateManager.GetDefaultStreamFunc = path => Android.App.Application.Context.Assets.Open(path);

            var folder = Path.Combine(M2ClientUtil.GetRootPath(), M2Client.Instance.M2Id.ToLower().Trim(), TEMPLATES_FOLDER);
            Directory.CreateDirectory(folder);

            SetPath(TemplateManagers.Room, folder, "Room");
            SetPath(TemplateManagers.Cutout, folder, "Cutout");
            SetPath(TemplateManagers.Stairway, folder, "Stairway");
            SetPath(TemplateManagers.Door, folder, "Door");
            SetPath(TemplateManagers.Window, folder, "Window");
            SetPath(TemplateManagers.Shower, folder, "Shower");
        }

        private static void SetPath(TemplateManager manager, string folder, string name)
        {
            manager.DefaultPath = Path.Combine(TEMPLATES_FOLDER, name + ".xml");
            manager.Path = Path.Combine(folder, name + ".xml");
        }
    }
}
