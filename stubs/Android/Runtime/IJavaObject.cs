// Stand-in for Android.Runtime: a managed object that is a Java object.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
