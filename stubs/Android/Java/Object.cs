// Stand-in for the Android host: Java.Lang.Object, the base of every Java-backed type. No JVM here: an object made
// in C# is its own Java object (its handle names itself in Java.Interop.JniHandles); a binding's wrapper names the
// C# replacement of its Java object.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        IntPtr handle;
        readonly bool ownPeer;

        /// <summary>The JNI reference of this object; one made in C# gets its handle when first asked.</summary>
        public IntPtr Handle
        {
            get
            {
                if (handle == IntPtr.Zero && ownPeer)
                    handle = JniHandles.Register(this);
                return handle;
            }
            protected set => handle = value;
        }

        public Object()
        {
            ownPeer = true;
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public JniObjectReference PeerReference => new JniObjectReference(Handle, JniObjectReferenceType.Global);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
                JniHandles.SetPeer(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            (T)JniHandles.GetObject(handle, transfer, typeof(T));

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            (T)JniHandles.GetObject(handle, transfer, typeof(T));

        /// <summary>A binding's wrapper shows its Java object's text.</summary>
        public override string ToString()
        {
            var target = handle == IntPtr.Zero || ownPeer ? null : JniHandles.Resolve(handle);
            return target != null && !ReferenceEquals(target, this) ? target.ToString() : GetType().FullName + "@" + GetHashCode().ToString("x");
        }

        public Class Class => Class.FromType(GetType());

        // The bindings' conversions between C# values and their boxed Java objects.
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(float value) => new Float(value);
        public static implicit operator Object(double value) => new Double(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(string[] value) => value == null ? null : new Android.Runtime.JavaList(value);
        public static explicit operator bool(Object value) => ((Boolean)value).Value;
        public static explicit operator int(Object value) => ((Number)value).IntValue();
        public static explicit operator long(Object value) => ((Number)value).LongValue();
        public static explicit operator float(Object value) => ((Number)value).FloatValue();
        public static explicit operator double(Object value) => ((Number)value).DoubleValue();
        public static explicit operator string(Object value) => value?.ToString();

        public virtual void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        protected virtual void Dispose(bool disposing) { }
    }
}
