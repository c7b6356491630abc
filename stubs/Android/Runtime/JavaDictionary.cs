// Stand-in for Android.Runtime: a java.util.Map seen from C#, copied across with its keys and values converted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
    {
        readonly Dictionary<K, V> items;

        public JavaDictionary() { items = new Dictionary<K, V>(); }

        public JavaDictionary(IDictionary<K, V> items) { this.items = new Dictionary<K, V>(items); }

        public V this[K key] { get => items[key]; set => items[key] = value; }
        public ICollection<K> Keys => items.Keys;
        public ICollection<V> Values => items.Values;
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(K key, V value) => items.Add(key, value);
        public void Add(KeyValuePair<K, V> item) => items.Add(item.Key, item.Value);
        public void Clear() => items.Clear();
        public bool Contains(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)items).Contains(item);
        public bool ContainsKey(K key) => items.ContainsKey(key);
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((ICollection<KeyValuePair<K, V>>)items).CopyTo(array, arrayIndex);
        public bool Remove(K key) => items.Remove(key);
        public bool Remove(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)items).Remove(item);
        public bool TryGetValue(K key, out V value) => items.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var v = JniHandles.Resolve(handle) as IDictionary;
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JniHandles.DeleteLocal(handle);
            if (v == null)
                return null;
            var d = new JavaDictionary<K, V>();
            foreach (DictionaryEntry e in v)
                d.Add((K)JniDispatch.ToManaged(e.Key, typeof(K)), (V)JniDispatch.ToManaged(e.Value, typeof(V)));
            return d;
        }

        /// <summary>
        /// This always builds a converted copy, even for a JavaDictionary. Xamarin.Android hands
        /// over such a map's own handle, and its FromJniHandle returns a live view where this stub
        /// returns a copy.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> items) =>
            items == null ? IntPtr.Zero : JniHandles.HandleOf(items.ToDictionary(e => JniDispatch.ToJava(e.Key, typeof(object)), e => JniDispatch.ToJava(e.Value, typeof(object))));
    }
}
