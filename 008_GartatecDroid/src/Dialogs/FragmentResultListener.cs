/*
 * Adapts a C# delegate to the AndroidX fragment result callback, so a lambda receives the request
 * key and the result bundle; with a null delegate, each result is a no-op.
 */
using System;
using Android.OS;
using AndroidX.Fragment.App;

namespace Gartatec.Droid.Dialogs
{
    public class FragmentResultListener : Java.Lang.Object, IFragmentResultListener
    {
        Action<string, Bundle> _action;

        public FragmentResultListener(Action<string, Bundle> action)
        {
            _action = action;
        }

        public void OnFragmentResult(string requestKey, Bundle bundle)
        {
            _action?.Invoke(requestKey, bundle);
        }
    }
}
