using System.IO;
using Gartatec.Fep.Templates;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Points each template manager at its file in the signed-in (or guest) account's folder, and
    /// its defaults at the app's Templates assets.
    /// </summary>
    public static class TemplateHelper
    {
        private const string TEMPLATES_FOLDER = "Templates";

        public static void InitializeTemplateInstancePath()
        {
            var folder = Path.Combine(M2ClientUtil.GetRootPath(), M2Client.Instance.M2Id.ToLower().Trim(), TEMPLATES_FOLDER);
            Directory.CreateDirectory(folder);

            TemplateManager.GetDefaultStreamFunc = path => Android.App.Application.Context.Assets.Open(path);

            SetPath(TemplateManagers.Room, folder, "Room");
            SetPath(TemplateManagers.Cutout, folder, "Cutout");
            SetPath(TemplateManagers.Stairway, folder, "Stairway");
            SetPath(TemplateManagers.Door, folder, "Door");
            SetPath(TemplateManagers.Window, folder, "Window");
            SetPath(TemplateManagers.Shower, folder, "Shower");
        }

        private static void SetPath(TemplateManager manager, string folder, string name)
        {
            // DefaultPath goes first: setting Path loads Door and Window, which fall back to it.
            manager.DefaultPath = TEMPLATES_FOLDER + "/" + name + ".xml";
            manager.Path = Path.Combine(folder, name + ".xml");
        }
    }
}
