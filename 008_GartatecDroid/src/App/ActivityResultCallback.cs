/*
 * Adapts a .NET delegate to the AndroidX activity-result callback interface. Each result from the
 * framework passes through ConvertResult and then to the stored delegate. The non-generic subclass
 * passes the raw Java object on, while generic subclasses override ConvertResult to build a typed
 * value.
 */
using System;
using AndroidX.Activity.Result;
using Java.Lang;
using Android.Views;
using Android.OS;
using Android.App;
using Android.Content;
using Java.Lang.Reflect;
using Android.Content.PM;

namespace Gartatec.Droid.App
{
	public class ActivityResultCallback : ActivityResultCallback<Java.Lang.Object>
    {
        public ActivityResultCallback(Action<Java.Lang.Object> callback) : base(callback)
        { }
    }

    public partial class ActivityResultCallback<T> : Java.Lang.Object, IActivityResultCallback
    {
        readonly Action<T> _callback;

        public ActivityResultCallback(Action<T> callback)
        {
            _callback = callback;
        }

        public void OnActivityResult(Java.Lang.Object p0)
        {
            var t = ConvertResult(p0);

            // A null callback is allowed, and the converted result is then dropped.
            _callback?.Invoke(t);
        }

        protected virtual T ConvertResult(Java.Lang.Object result) => (T)(object)result;
    }
}
