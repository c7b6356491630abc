// Stand-in for the Android host: the platform's (deprecated) Fragment, as far as the app reaches it: its
// activity, arguments and permission requests (granted, answered on the UI loop).
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        public Activity Activity { get; internal set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        public bool IsAdded => Activity != null;

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            ActivityThread.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) =>
            Activity.StartForResult(intent, (code, data) => OnActivityResult(requestCode, code, data));

        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public string GetString(int resId) => Activity.GetString(resId);
    }
}
