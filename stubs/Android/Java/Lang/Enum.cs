// Stand-in for the Android host: Java.Lang.Enum, the base of the bound Java enums (their constants are Java objects).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>java.lang.Comparable.</summary>
    [Register("java/lang/Comparable", "", "Java.Lang.IComparableInvoker")]
    public interface IComparable : IJavaObject
    {
        int CompareTo(Object o);
    }

    /// <summary>java.lang.ClassLoader, as the bindings name it.</summary>
    [Register("java/lang/ClassLoader", DoNotGenerateAcw = true)]
    public abstract class ClassLoader : Object
    {
        protected ClassLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
