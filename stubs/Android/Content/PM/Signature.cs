// Stand-in for the Android host: android.content.pm.Signature, as the bindings name it.
using System;
using Android.Runtime;

namespace Android.Content.PM
{
    [Register("android/content/pm/Signature", DoNotGenerateAcw = true)]
    public class Signature : Java.Lang.Object
    {
        protected Signature(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
