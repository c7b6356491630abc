// Stand-in for Android.Runtime: a .NET stream handed to Java as a java.io.InputStream (the stream itself crosses).
using System;
using System.IO;
using Java.Interop;

namespace Android.Runtime
{
    public static class InputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(Stream value) => value == null ? IntPtr.Zero : JniHandles.HandleOf(value);
    }
}
