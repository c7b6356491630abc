// Stand-in for Android.Runtime: a managed object that is a Java object, and JavaCast.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public static class Extensions
    {
        // A Java object seen through another of its interfaces; here every peer is its own C# object.
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }
}
