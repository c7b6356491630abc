using System.Collections.Generic;

namespace Gartatec.Collections
{
    /// <summary>
    /// A keyed cache of at most Capacity objects; putting one more drops the one used longest ago.
    /// </summary>
    public class ObjectPool<TKey, TValue> where TValue : class
    {
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _items =
            new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _order = new LinkedList<KeyValuePair<TKey, TValue>>();
        private readonly object _lock = new object();

        public ObjectPool(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; }

        /// <summary>
        /// The pooled object, or null when the key is not pooled.
        /// </summary>
        public TValue Get(TKey key)
        {
            lock (_lock)
            {
                if (key == null || !_items.TryGetValue(key, out var node))
                    return null;
                _order.Remove(node);
                _order.AddFirst(node);
                return node.Value.Value;
            }
        }

        public void Put(TKey key, TValue value)
        {
            lock (_lock)
            {
                if (_items.TryGetValue(key, out var old))
                {
                    _order.Remove(old);
                    _items.Remove(key);
                }
                var node = _order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
                _items[key] = node;
                while (_items.Count > Capacity && _order.Last != null)
                {
                    _items.Remove(_order.Last.Value.Key);
                    _order.RemoveLast();
                }
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _items.Clear();
                _order.Clear();
            }
        }
    }
}
