// Stand-in for the Android host: PackageManager and the package's information (version from the app's
// manifest when it has one, else 1 / "1.0"); every permission is granted and every feature there.
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string DataDir { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {

        internal static readonly PackageManager Instance = new PackageManager();

        /// <summary>
        /// Any package name gives an info here and the flags are ignored, unlike Android, which
        /// throws NameNotFoundException for a package that is not installed and fills fields such
        /// as signatures only when flags ask for them.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => Info(packageName);

        private static PackageInfo Info(string packageName)
        {
            var info = new PackageInfo { PackageName = packageName, VersionName = "1.0", VersionCode = 1 };
            string manifest = Path.Combine(Android.Content.Res.ResourceTable.Directory, "..", "AndroidManifest.xml");
            if (File.Exists(manifest))
            {
                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = XDocument.Load(manifest).Root;
                info.VersionName = (string)root.Attribute(android + "versionName") ?? info.VersionName;
                if (int.TryParse((string)root.Attribute(android + "versionCode"), out int code)) info.VersionCode = code;
            }
            info.ApplicationInfo = new ApplicationInfo { PackageName = packageName, DataDir = Android.App.ActivityThread.DataDir };
            return info;
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException() { }
            public NameNotFoundException(string message) : base(message) { }
        }
    }
}
