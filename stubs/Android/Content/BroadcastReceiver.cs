// Stand-in for the Android host: BroadcastReceiver and IntentFilter. SendBroadcast hands an intent to the
// registered receivers whose filter takes its action, on the UI loop.
using System.Collections.Generic;

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }

        protected BroadcastReceiver(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> actions = new List<string>();

        public IntentFilter() { }

        public IntentFilter(string action) { actions.Add(action); }
    }
}
