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

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        Permissions = 4096,
        Signatures = 64,
        MetaData = 128,
    }

    [Flags]
    public enum PackageInfoFlagsLong : long
    {
        None = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        SensorLandscape = 6,
        SensorPortrait = 7,
        FullSensor = 10,
        Locked = 14,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode => VersionCode;
        public long FirstInstallTime { get; set; }
        public long LastUpdateTime { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string DataDir { get; set; }
        public string SourceDir { get; set; }
        public int TargetSdkVersion { get; set; } = 34;
        public ApplicationInfoFlags Flags { get; set; }
        public Android.OS.Bundle MetaData { get; set; } = new Android.OS.Bundle();
    }

    [Flags]
    public enum ApplicationInfoFlags
    {
        Debuggable = 2,
    }

    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureBluetoothLe = "android.hardware.bluetooth_le";
        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureCameraAny = "android.hardware.camera.any";

        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => Info(packageName);

        public PackageInfo GetPackageInfo(string packageName, int flags) => Info(packageName);

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags) => Info(packageName).ApplicationInfo;

        public bool HasSystemFeature(string name) => true;

        public Permission CheckPermission(string permName, string pkgName) => Permission.Granted;

        public Intent GetLaunchIntentForPackage(string packageName) => null;

        public System.Collections.Generic.IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new System.Collections.Generic.List<ResolveInfo>();

        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) => null;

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

    public class ResolveInfo : Java.Lang.Object
    {
    }
}
