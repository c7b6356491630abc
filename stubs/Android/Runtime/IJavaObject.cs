// Stand-in for Android.Runtime: a managed object that is a Java object.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}

namespace Android.Runtime
{
    public static class Extensions
    {
        /// <summary>The same object seen as another Java interface it implements.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null) return null;
            return instance as TResult ?? throw new InvalidCastException(instance.GetType() + " is not " + typeof(TResult));
        }
    }
}
