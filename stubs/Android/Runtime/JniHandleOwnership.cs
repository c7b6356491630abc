// Stand-in for Android.Runtime: who owns a JNI reference handed to a managed wrapper.
using System;

namespace Android.Runtime
{
    [Flags]
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }
}
