// Stand-in for the Android host: AndroidX Core's compatibility helpers (ContextCompat, ActivityCompat,
// ResourcesCompat, ViewCompat), FileProvider (files handed out as content:// addresses of their own path)
// and NestedScrollView.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();

        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);

        public static void StartActivity(Context context, Intent intent, Bundle options) => context.StartActivity(intent, options);

        public static Java.IO.File[] GetExternalFilesDirs(Context context, string type) => context.GetExternalFilesDirs(type);

        public static Java.IO.File[] GetExternalCacheDirs(Context context) => new[] { context.ExternalCacheDir };

        public static Java.IO.File GetNoBackupFilesDir(Context context) => context.NoBackupFilesDir;

        public static Java.Lang.Object GetSystemService(Context context, Java.Lang.Class serviceClass) => context.GetSystemService(serviceClass);
    }

    /// <summary>Hands out a file as content://AUTHORITY/PATH; the content resolver reads the path back.</summary>
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + Android.Net.Uri.Escape(file.AbsolutePath));
    }

    namespace Res
    {
        public static class ResourcesCompat
        {
            public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id);

            public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id).ToArgb();

            public static Android.Graphics.Typeface GetFont(Context context, int id) => Android.Graphics.Typeface.Default;
        }
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);

        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);

        public static void StartActivityForResult(Android.App.Activity activity, Intent intent, int requestCode, Bundle options) => activity.StartActivityForResult(intent, requestCode, options);

        public static void FinishAffinity(Android.App.Activity activity) => activity.FinishAffinity();

        public static void Recreate(Android.App.Activity activity) => activity.Recreate();
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;

        public static float GetElevation(Android.Views.View view) => view.Elevation;

        public static bool IsAttachedToWindow(Android.Views.View view) => view.IsAttachedToWindow;

        public static bool IsLaidOut(Android.Views.View view) => view.IsLaidOut;

        public static int GenerateViewId() => Android.Views.View.GenerateViewId();

        public static void SetBackgroundTintList(Android.Views.View view, Android.Content.Res.ColorStateList tint) { }

        public static void PostInvalidateOnAnimation(Android.Views.View view) => view.PostInvalidateOnAnimation();

        public static void PostOnAnimation(Android.Views.View view, Java.Lang.IRunnable action) => view.Post(action);
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : Android.Widget.ScrollView
    {
        public NestedScrollView(Context context) : base(context) { }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
