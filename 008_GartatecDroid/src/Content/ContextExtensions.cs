/*
 * Reads the app's own package info to report its version name, its version code, or both joined as
 * one string.
 */
using Android.Content;
using Android.Content.PM;

namespace Gartatec.Droid.Content
{
    public static class ContextExtensions
    {
        public static string GetVersionName(this Context context)
        {
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        public static int GetVersionCode(this Context context)
        {
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode;
        }

        /// <summary>
        /// Joins the name and the code with a dot, so a name of "2.1" and a code of 15 give
        /// "2.1.15".
        /// </summary>
        public static string GetVersion(this Context context)
        {
            return context.GetVersionName() + "." + context.GetVersionCode().ToString();
        }
    }
}
