/*
 * Answers what the app permits from the cloud client's login and license state. A user counts as
 * logged in only when the client's id is non-empty and differs from the built-in default account;
 * the permission checks use that, some also requiring a valid license. Switching to the default
 * account sets the id by reflection and stores the project folder in settings.
 */
using System;
using System.Linq;
using Gartatec.Fep.Licenses;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Setting;
using Gartatec.Xmlable;

namespace Gartatec.Utilities
{
    public class M2AccountHelper
    {
        private const string DefaultUserAccount = "valvolio.corp";

        private M2AccountHelper() { }

        public static bool IsLogined()
        {
            return !string.IsNullOrEmpty(M2Client.Instance.M2Id) && M2Client.Instance.M2Id != DefaultUserAccount;
        }

        public static void SwitchDefaultAccount()
        {
            System.Type type = M2Client.Instance.GetType();
            System.Reflection.BindingFlags binding = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // SetM2Id is non-public, so it is looked up by reflection on the instance's runtime
            // type; if it is absent, method is null and Invoke throws.
            System.Reflection.MethodInfo method = type.GetMethod("SetM2Id", binding);
            method.Invoke(M2Client.Instance, new object[] { DefaultUserAccount });
            // ProjectFolder is read after the id change and saved as the default user's project
            // path.
            SaveDefaultUserProjectPath(M2Client.Instance.ProjectMgr.ProjectFolder);
        }

        public static bool CanEditReport()
        {
            return IsLogined();
        }

        public static bool CanViewReport()
        {
            return IsLogined();
        }

        public static bool CanAddProject()
        {
            // Logged-in users need a valid license. Others may add while fewer than 5 projects are
            // neither archived nor deleted: 4 such projects gives true, 5 gives false, and a null
            // list counts as 5.
            return IsLogined()
                ? IsLicenseValid()
                : (M2Client.Instance.ProjectMgr.Projects?.Where(project => !project.CloudSyncMeta.IsArchived && !project.CloudSyncMeta.IsDeleted).Count() ?? 5) < 5;
        }

        public static bool CanShareProject()
        {
            return IsLogined() && IsLicenseValid();
        }

        public static bool CanSync()
        {
            return IsLogined() && IsLicenseValid();
        }

        public static bool CanUseLaser()
        {
            return IsLogined();
        }

        public static bool CanEditProject()
        {
            // Users not logged in may edit regardless of license; logged-in users need a valid
            // one.
            return !IsLogined() || IsLicenseValid();
        }

        public static bool CanShowTags()
        {
            return !IsLogined() || IsLicenseValid();
        }

        public static void SaveDefaultUserProjectPath(string path)
        {
            Setting.DefaultUserProjectPath = path;
        }

        public static string GetDefaultUserProjectPath()
        {
            return Setting.DefaultUserProjectPath;
        }

        public static string GetDefaultUserPath()
        {
            return System.IO.Path.Combine(Fep.M2ClientUtil.GetRootPath(), DefaultUserAccount.ToLower().Trim());
        }

        public static bool IsLicenseValid()
        {
            return M2Client.Instance.License.IsLicenseValid();
        }

        public static string GetExpirationDate()
        {
            return M2Client.Instance.License.GetExpirationDate();
        }

        public static string GetLicenseName()
        {
            // AliasName wins unless it is null, empty or whitespace.
            return string.IsNullOrWhiteSpace(M2Client.Instance.License.AliasName) ? M2Client.Instance.License.LicenseName : M2Client.Instance.License.AliasName;
        }

        public static bool IsTileGroutChartEnabled()
        {
            return M2Client.Instance.License.IsLicensed && M2Client.Instance.License.IsTileGroutChartEnabled();
        }

        public static bool IsHtmlFormExists(Fep.Model.IShape shape)
        {
            // A null or empty URL and any exception from the lookup both report no form.
            try
            {
                if (string.IsNullOrEmpty(M2Client.Instance.ProfileMgr.GetShapeHtmlFormUrl(shape.ShapeType, HtmlFormSize.Slight)))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
