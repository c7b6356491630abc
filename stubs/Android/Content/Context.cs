// Stand-in for the Android host: Context and ContextWrapper. Resources come from app/Resources, files
// live under the host's data folder (ActivityThread.DataDir), preferences persist there, permissions are
// granted, and system services are the stand-in's own.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AudioService = "audio";
        public const string BluetoothService = "bluetooth";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string DisplayService = "display";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string SensorService = "sensor";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";
        public const string WindowService = "window";

        /// <summary>Services of other parts of the stand-in, by service name: the full name of a class made with (Context) or ().</summary>
        public static readonly Dictionary<string, string> ServiceClasses = new Dictionary<string, string>
        {
            { BluetoothService, "Android.Bluetooth.BluetoothManager" },
            { DisplayService, "Android.Hardware.Display.DisplayManager" },
            { LocationService, "Android.Locations.LocationManager" },
            { SensorService, "Android.Hardware.SensorManager" },
            { AudioService, "Android.Media.AudioManager" },
            { ClipboardService, "Android.Content.ClipboardManager" },
            { ConnectivityService, "Android.Net.ConnectivityManager" },
            { VibratorService, "Android.OS.Vibrator" },
            { TelephonyService, "Android.Telephony.TelephonyManager" },
            { NotificationService, "Android.App.NotificationManager" },
            { ActivityService, "Android.App.ActivityManager" },
        };

        private static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        public abstract Context ApplicationContext { get; }

        public virtual Resources Resources => Resources.System;

        public virtual Resources.Theme Theme => theme ??= Resources.NewTheme();
        private Resources.Theme theme;

        /// <summary>
        /// The theme id is ignored in this stub, where Android applies it to the context's Theme.
        /// </summary>
        public virtual void SetTheme(int resid) { }

        /// <summary>
        /// A fixed value in this stub, where Android returns the package named in the app's
        /// manifest.
        /// </summary>
        public virtual string PackageName => "com.gartatec.app";

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual AssetManager Assets => assets;
        private static readonly AssetManager assets = new AssetManager();

        public virtual Android.OS.Looper MainLooper => Android.OS.Looper.MainLooper;

        public virtual Java.IO.File CacheDir => Dir("cache");

        public virtual Java.IO.File ExternalCacheDir => Dir(Path.Combine("external", "cache"));

        private static Java.IO.File Dir(string name)
        {
            var dir = new Java.IO.File(Path.Combine(Android.App.ActivityThread.DataDir, name));
            dir.Mkdirs();
            return dir;
        }

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;

        public virtual void StartActivity(Intent intent) => Android.App.ActivityThread.StartActivity(this, intent, null);

        public virtual void StartActivity(Intent intent, Android.OS.Bundle options) => Android.App.ActivityThread.StartActivity(this, intent, options);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return Android.Views.LayoutInflater.From(this);
                case InputMethodService: return Android.Views.InputMethods.InputMethodManager.Instance;
                case WindowService: return Android.Views.WindowManager.Instance;
            }
            lock (services)
            {
                if (services.TryGetValue(name, out var service)) return service;
                if (!ServiceClasses.TryGetValue(name, out var cls)) return null;
                var type = typeof(Context).Assembly.GetType(cls);
                if (type == null) return null;
                service = (Java.Lang.Object)(type.GetConstructor(new[] { typeof(Context) }) != null
                    ? Activator.CreateInstance(type, this.ApplicationContext ?? this)
                    : Activator.CreateInstance(type, true));
                services[name] = service;
                return service;
            }
        }
    }

    /// <summary>
    /// Android's ContextWrapper forwards each call to its base context, while this stub only keeps
    /// BaseContext as a property and answers calls with Context's own members.
    /// </summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper() { }

        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }

        public Context BaseContext { get; private set; }

        /// <summary>
        /// Always the host's Application here, where Android's ContextWrapper asks its base
        /// context.
        /// </summary>
        public override Context ApplicationContext => Android.App.ActivityThread.Application;

        /// <summary>
        /// Replaces any base already set, where Android's attachBaseContext throws
        /// IllegalStateException once a base context is attached.
        /// </summary>
        protected virtual void AttachBaseContext(Context context) { BaseContext = context; }

        internal void Attach(Context context) => AttachBaseContext(context);
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 536870912,
        NewTask = 268435456,
        ClearTop = 67108864,
        ClearTask = 32768,
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }

        public ComponentName(Context pkg, Type cls) { PackageName = pkg?.PackageName; ClassName = cls.FullName; }

        public ComponentName(Context pkg, Java.Lang.Class cls) : this(pkg, cls.Type) { }

        public string PackageName { get; }

        public string ClassName { get; }
    }
}
