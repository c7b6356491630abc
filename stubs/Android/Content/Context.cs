// Stand-in for the Android host: Context and ContextWrapper. Files live under the host's data folder.
using System.IO;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public abstract Context ApplicationContext { get; }

        public virtual Java.IO.File FilesDir => Dir("files");

        public virtual Java.IO.File CacheDir => Dir("cache");

        public virtual void StartActivity(Intent intent) => Android.App.ActivityThread.StartActivity(this, intent, null);

        private static Java.IO.File Dir(string name)
        {
            var dir = new Java.IO.File(Path.Combine(Android.App.ActivityThread.DataDir, name));
            dir.Mkdirs();
            return dir;
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }

        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }

        public Context BaseContext { get; private set; }

        public override Context ApplicationContext => Android.App.ActivityThread.Application;

        protected virtual void AttachBaseContext(Context context) { BaseContext = context; }
    }

    public static class ContentResolver
    {
        public const string SchemeContent = "content";
        public const string SchemeFile = "file";
        public const string SchemeAndroidResource = "android.resource";
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper() { }

        public ContextThemeWrapper(Android.Content.Context baseContext, int themeResId) : base(baseContext) { }
    }
}
