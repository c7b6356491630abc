// Stand-in for the Android host: Java.Lang.Object, the base of every Java-backed type. No JVM here.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public IntPtr Handle { get; protected set; }

        public Object() { }

        public virtual void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        protected virtual void Dispose(bool disposing) { }
    }
}
