using System.Collections.Generic;

namespace Gartatec.Collections
{
    /// <summary>
    /// Keeps up to capacity objects by key; when full, putting a new one drops the one used
    /// longest ago. Safe to use from several threads.
    /// </summary>
    public class ObjectPool<TKey, TValue>
    {
        private readonly int _capacity;
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _dict = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _order = new LinkedList<KeyValuePair<TKey, TValue>>();

        public ObjectPool(int capacity)
        {
            _capacity = capacity < 1 ? 1 : capacity;
        }

        /// <summary>
        /// The object under key, or the type's default when there is none.
        /// </summary>
        public TValue Get(TKey key)
        {
            lock (_dict)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (key == null || !_dict.TryGetValue(key, out node))
                    return default(TValue);
                _order.Remove(node);
                _order.AddFirst(node);
                return node.Value.Value;
            }
        }

        public void Put(TKey key, TValue value)
        {
            if (key == null)
                return;
            lock (_dict)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (_dict.TryGetValue(key, out node))
                    _order.Remove(node);
                else if (_dict.Count >= _capacity)
                {
                    _dict.Remove(_order.Last.Value.Key);
                    _order.RemoveLast();
                }
                _dict[key] = _order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
            }
        }

        public void Clear()
        {
            lock (_dict)
            {
                _dict.Clear();
                _order.Clear();
            }
        }
    }
}
