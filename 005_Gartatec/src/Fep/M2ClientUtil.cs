/*
 * Sets up the shared M2Client singleton at startup. It gives the client a fresh instance folder
 * under the temp directory, application and device identity, version data, and server and document
 * root paths. It registers three named setting objects with the profile manager and adds the
 * client-info agent to ModelStore. It also subscribes to profile form changes, so the metadata
 * store agents follow the profile's project forms.
 */
#nullable enable
using Gartatec.Droid;
using Gartatec.Droid.Content;
using Gartatec.M2CloudClient;
using Gartatec.Fep.Model;
using Gartatec.Xmlable;
using System;
using System.IO;
using Gartatec.ValvoLio.Setting;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep
{
    public static class M2ClientUtil
    {
        static FepModelSettingObj _fepModelSettingObj = new FepModelSettingObj();
        static FepPrintSettingObj _fepPrintSettingObj = new FepPrintSettingObj();
        static FepShapeTilePatternObj _fepShapeTilePatternObj = new FepShapeTilePatternObj();
        public static void Initialize(Android.Content.Context context)
        {
            IM2Client client = M2Client.Instance;
            // Project forms from the profile decide which metadata store agents exist; see
            // HtmlFormsChanged.
            client.ProfileMgr.HtmlFormsChanged += HtmlFormsChanged;

            var tempDir = Path.GetTempPath();
            // A new GUID folder is created under the temp path on each call, so every Initialize
            // gets its own empty instance directory.
            client.InstancePath = Path.Combine(tempDir, Guid.NewGuid().ToString());
            if (!Directory.Exists(client.InstancePath))
            {
                Directory.CreateDirectory(client.InstancePath);
            }

            client.ApplicationId = GetApplicationId();
            client.ProfileMgr.Settings.Add(_fepModelSettingObj);
            client.ProfileMgr.Settings.Add(_fepPrintSettingObj);
            client.ProfileMgr.Settings.Add(_fepShapeTilePatternObj);

            client.ProjectFileExtension = ".fez";
            // DeviceId is the Android secure ANDROID_ID read through the context's content
            // resolver; Platform joins "Android " with the OS release string.
            client.DeviceId = Android.Provider.Settings.Secure.GetString(context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            client.DeviceName = Android.OS.Build.Model;
            client.Platform = "Android " + Android.OS.Build.VERSION.Release;
            client.Version = context.GetVersion();

            client.ServerRootUrl = GetServerRootUrl();
            client.ClientRootPath = GetRootPath();

            // CoreVersion is the assembly version of the library that defines IModel, so it
            // follows that library and not the app version read from the context.
            client.CoreVersion = typeof(IModel).Assembly.GetName().Version.ToString();
            ModelStore.Agents.Add(M2ClientInfoStoreAgent.Instance);
        }

        private static void HtmlFormsChanged(object? sender, EventArgs e)
        {
            var client = M2Client.Instance;
            // The agents are rebuilt from scratch so forms that were removed stop being served;
            // only project forms get one.
            ModelStore.ClearMetadataStoreAgents();
            foreach (var form in client.ProfileMgr.HtmlForms)
            {
                if (form.HtmlFormInfo.FormType == HtmlFormType.ProjectForm)
                {
                    ModelStore.AddMetadataStoreAgent(form.HtmlFormInfo.FormId);
                }
            }
        }

        public static string GetApplicationId()
        {
            // Returns "M2_Droid_Pad" when the device type is AndroidTablet and "M2_Droid_Phone"
            // for every other device type.
            return ValvoLio.Setting.Setting.DeviceType == DeviceType.AndroidTablet ? "M2_Droid_Pad" : "M2_Droid_Phone";
        }

        /// <summary>
        /// The server address is a setting, the GARTATEC_CLOUD_URL environment variable.
        /// </summary>
        public static string GetServerRootUrl()
        {
            return Environment.GetEnvironmentVariable("GARTATEC_CLOUD_URL");
        }

        public static string GetRootPath()
        {
            string documentRootPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // In a development environment a fixed subfolder name is appended to the Personal
            // folder with the platform separator, so development data gets a root path apart from
            // the normal document root.
            if (ValvoLio.Setting.Setting.IsDevEvnironment)
            {
                documentRootPath = string.Format("{0}{1}20301131491DEV", documentRootPath, Path.DirectorySeparatorChar);
            }
            return documentRootPath;
        }

        /// <summary>
        /// Binds the "fepModel" id to FepShapeSettings.XmlZipInstance; save and load hand that same
        /// object to the profile manager under this id.
        /// </summary>
        private class FepModelSettingObj : IM2Setting
        {
            public string Id => "fepModel";

            public IXmlZipable Data => FepShapeSettings.XmlZipInstance;

            public void SaveSetting()
            {
                M2Client.Instance.ProfileMgr.SaveSetting(FepShapeSettings.XmlZipInstance, Id);
            }

            public void LoadSetting()
            {
                M2Client.Instance.ProfileMgr.LoadSetting(FepShapeSettings.XmlZipInstance, Id);
            }
        }

        /// <summary>
        /// Registers "fepPrint" with no data; its save and load do nothing.
        /// </summary>
        private class FepPrintSettingObj : IM2Setting
        {
            public string Id => "fepPrint";

            public IXmlZipable? Data => null;

            public void SaveSetting()
            {
            }

            public void LoadSetting()
            {
            }
        }

        /// <summary>
        /// Exposes FepShape.TilePatterns as the data of the "fepShapeTilePattern" setting.
        /// </summary>
        private class FepShapeTilePatternObj : IM2Setting
        {
            public string Id => "fepShapeTilePattern";

            public IXmlZipable Data => FepShape.TilePatterns;
        }
    }
}
