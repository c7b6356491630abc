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

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    /// <summary>Hands out a file as content://AUTHORITY/PATH; the content resolver reads the path back.</summary>
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// This stub accepts any file and puts its absolute path into the address, whereas the
        /// AndroidX FileProvider maps the path through the paths declared for the authority and
        /// throws for a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + Android.Net.Uri.Escape(file.AbsolutePath));
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);

        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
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
