// Stand-in for the Android host: SparseArray, LruCache and Size from Android.Util, plain collections.
using System.Collections.Generic;

namespace Android.Util
{
    public class SparseArray : Java.Lang.Object
    {
        protected readonly SortedList<int, object> items = new SortedList<int, object>();

        public SparseArray() { }

        public SparseArray(int capacity) { }

        public int Size() => items.Count;

        public void Clear() => items.Clear();
    }

    public class SparseArray<E> : SparseArray
    {
        public SparseArray() { }

        public SparseArray(int capacity) { }

        public E Get(int key) => items.TryGetValue(key, out var v) ? (E)v : default;

        public void Put(int key, E value) => items[key] = value;

        public void Append(int key, E value) => items[key] = value;

        public E ValueAt(int index) => (E)items.Values[index];
    }

    /// <summary>A cache that drops the least recently used entries once the sizes of its entries pass MaxSize.</summary>
    public class LruCache : Java.Lang.Object
    {
        private readonly LinkedList<KeyValuePair<Java.Lang.Object, Java.Lang.Object>> order = new LinkedList<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>();
        private readonly Dictionary<Java.Lang.Object, LinkedListNode<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>> map =
            new Dictionary<Java.Lang.Object, LinkedListNode<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>>();
        private int size;

        public LruCache(int maxSize) { MaxSize = maxSize; }

        public int MaxSize { get; }

        /// <summary>How many times Put was called.</summary>
        public int PutCount() => putCount;
        private int putCount;

        protected virtual int SizeOf(Java.Lang.Object key, Java.Lang.Object value) => 1;

        /// <summary>
        /// A null key gives null here, unlike Android, which throws; a miss calls no create hook,
        /// while Android's Get does so before returning null.
        /// </summary>
        public Java.Lang.Object Get(Java.Lang.Object key)
        {
            if (key == null || !map.TryGetValue(key, out var node)) return null;
            order.Remove(node);
            order.AddFirst(node);
            return node.Value.Value;
        }

        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
        {
            putCount++;
            var old = Remove(key);
            var node = order.AddFirst(new KeyValuePair<Java.Lang.Object, Java.Lang.Object>(key, value));
            map[key] = node;
            size += SizeOf(key, value);
            while (size > MaxSize && order.Count > 0) Remove(order.Last.Value.Key);
            return old;
        }

        public Java.Lang.Object Remove(Java.Lang.Object key)
        {
            if (key == null || !map.TryGetValue(key, out var node)) return null;
            order.Remove(node);
            map.Remove(key);
            size -= SizeOf(key, node.Value.Value);
            return node.Value.Value;
        }

        public void EvictAll()
        {
            order.Clear();
            map.Clear();
            size = 0;
        }
    }

    public sealed class Size : Java.Lang.Object
    {
        public Size(int width, int height) { Width = width; Height = height; }

        public int Width { get; }

        public int Height { get; }

        public override string ToString() => Width + "x" + Height;
    }

    public sealed class SizeF : Java.Lang.Object
    {
        public SizeF(float width, float height) { Width = width; Height = height; }

        public float Width { get; }

        public float Height { get; }
    }
}
