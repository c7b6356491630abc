// Stand-in for the Android host: the Java peer members of Java.Lang.Throwable, which is a .NET exception and so not
// a Java.Lang.Object; the bindings' exception classes derive from it (see Java/Object.cs for the same members).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Throwable : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

        IntPtr handle;
        readonly bool wrapsJava;

        public Throwable(IntPtr javaReference, JniHandleOwnership transfer)
        {
            wrapsJava = true;
            SetHandle(javaReference, transfer);
        }

        /// <summary>The JNI reference of this exception; one made in C# gets its handle when first asked.</summary>
        public IntPtr Handle
        {
            get
            {
                if (handle == IntPtr.Zero && !wrapsJava)
                    handle = JniHandles.Register(this);
                return handle;
            }
        }

        public JniObjectReference PeerReference => new JniObjectReference(Handle, JniObjectReferenceType.Global);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => typeof(Throwable);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
                JniHandles.SetPeer(value, this);
        }

        public void Dispose() { }
    }

    public partial class Exception
    {
        public Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class RuntimeException
    {
        public RuntimeException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
