// Stand-in for Android.Runtime: a java.util.List seen from C#. The items are the Java-side values (see
// Java.Interop.JniHandles); the generic form converts them to its element type on the way out and back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    public class JavaList : Java.Lang.Object, IList
    {
        protected readonly IList items;

        public JavaList() : this(new List<object>()) { }

        public JavaList(IEnumerable items) : this(items.Cast<object>().Select(i => JniDispatch.ToJava(i, typeof(object))).ToList()) { }

        JavaList(IList javaItems) { items = javaItems; }

        protected JavaList(IList javaItems, bool wrap) { items = javaItems; }

        internal IList JavaItems => items;

        public int Count => items.Count;
        public bool IsFixedSize => false;
        public bool IsReadOnly => false;
        public bool IsSynchronized => false;
        public object SyncRoot => items;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = JniDispatch.ToJava(value, typeof(object));
        }

        public int Add(object value) => items.Add(JniDispatch.ToJava(value, typeof(object)));
        public void Clear() => items.Clear();
        public bool Contains(object value) => items.Contains(JniDispatch.ToJava(value, typeof(object)));
        public int IndexOf(object value) => items.IndexOf(JniDispatch.ToJava(value, typeof(object)));
        public void Insert(int index, object value) => items.Insert(index, JniDispatch.ToJava(value, typeof(object)));
        public void Remove(object value) => items.Remove(JniDispatch.ToJava(value, typeof(object)));
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void CopyTo(Array array, int index) { for (int i = 0; i < items.Count; i++) array.SetValue(this[i], index + i); }
        public IEnumerator GetEnumerator() { for (int i = 0; i < items.Count; i++) yield return this[i]; }
    }

    public class JavaList<T> : JavaList, IList<T>
    {
        public JavaList() { }

        public JavaList(IEnumerable<T> items) : base(items) { }

        JavaList(IList javaItems) : base(javaItems, true) { }

        public new T this[int index]
        {
            get => (T)JniDispatch.ToManaged(items[index], typeof(T));
            set => items[index] = JniDispatch.ToJava(value, typeof(object));
        }

        public void Add(T item) => base.Add(item);
        public bool Contains(T item) => base.Contains(item);
        public int IndexOf(T item) => base.IndexOf(item);
        public void Insert(int index, T item) => base.Insert(index, item);
        public bool Remove(T item) { int i = IndexOf(item); if (i < 0) return false; RemoveAt(i); return true; }
        public void CopyTo(T[] array, int arrayIndex) { for (int i = 0; i < Count; i++) array[arrayIndex + i] = this[i]; }
        public new IEnumerator<T> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }

        /// <summary>The managed view of the Java list behind a handle.</summary>
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var v = JniHandles.Resolve(handle);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JniHandles.DeleteLocal(handle);
            return v switch
            {
                null => null,
                JavaList<T> jl => jl,
                JavaList l => new JavaList<T>(l.JavaItems),
                IList list => new JavaList<T>(list),
                _ => throw new InvalidCastException(v.GetType().FullName + " is no java.util.List"),
            };
        }

        /// <summary>A handle of a Java list with the items (the list itself where it already is one).</summary>
        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            if (items == null)
                return IntPtr.Zero;
            return JniHandles.HandleOf(items is JavaList jl ? jl.JavaItems : items.Select(i => JniDispatch.ToJava(i, typeof(object))).ToList());
        }
    }
}
