// Stand-in for Java.Interop: a Java class, known here by its JNI name; its reference is a class handle of JniHandles.
using System;

namespace Java.Interop
{
    public sealed class JniType : IDisposable
    {
        public JniType(string classname)
        {
            Name = classname;
            PeerReference = new JniObjectReference(JniHandles.ClassHandle(classname), JniObjectReferenceType.Global);
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }

        public void Dispose() { }
    }
}
