// Stand-in for Android.Runtime: hands a Java.Lang.ICharSequence to Java (as its text).
using System;
using Java.Interop;

namespace Android.Runtime
{
    public static class CharSequence
    {
        public static IntPtr ToLocalJniHandle(Java.Lang.ICharSequence value) => value == null ? IntPtr.Zero : JniHandles.HandleOf(value.ToString());
    }
}
