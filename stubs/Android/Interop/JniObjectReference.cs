// Stand-in for Java.Interop: a reference to a Java object, here a key into the stand-in's handle table (JniHandles).
using System;

namespace Java.Interop
{
    public enum JniObjectReferenceType
    {
        Invalid = 0,
        Local = 1,
        Global = 2,
    }

    public struct JniObjectReference
    {
        public IntPtr Handle { get; }

        public JniObjectReferenceType Type { get; }

        public JniObjectReference(IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid)
        {
            Handle = handle;
            Type = handle == IntPtr.Zero ? JniObjectReferenceType.Invalid : type;
        }
    }
}
