// Stand-in for the Android host: android.net.wifi.ScanResult, as the bindings name it.
using System;
using Android.Runtime;

namespace Android.Net.Wifi
{
    [Register("android/net/wifi/ScanResult", DoNotGenerateAcw = true)]
    public class ScanResult : Java.Lang.Object
    {
        protected ScanResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
