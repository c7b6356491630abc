// Stand-in for Android.Runtime: wraps the callbacks that Java calls; with no JVM the delegate is used as it is.
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}
