// Stand-in for Android.Runtime: a java.util.Set seen from C#, copied across with its items converted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    public class JavaSet<T> : Java.Lang.Object, ICollection<T>
    {
        readonly HashSet<T> items;

        public JavaSet() { items = new HashSet<T>(); }

        public JavaSet(IEnumerable<T> items) { this.items = new HashSet<T>(items); }

        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => items.Add(item);
        public void Clear() => items.Clear();
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public bool Remove(T item) => items.Remove(item);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var v = JniHandles.Resolve(handle);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JniHandles.DeleteLocal(handle);
            // Returns a converted copy, so later changes do not reach the Java set.
            // Xamarin.Android's JavaSet wraps the set itself.
            return v == null ? null : new JavaSet<T>(((IEnumerable)v).Cast<object>().Select(i => (T)JniDispatch.ToManaged(i, typeof(T))));
        }

        public static IntPtr ToLocalJniHandle(ICollection<T> items) =>
            items == null ? IntPtr.Zero : JniHandles.HandleOf(new HashSet<object>(items.Select(i => JniDispatch.ToJava(i, typeof(object)))));
    }
}
