/*
 * Keeps a shape's keyed data in a private dictionary and routes every edit through the owner's
 * model command. Each mutator records a redo action and an undo action that restores the earlier
 * contents, then changes the dictionary. Reads go straight to the inner dictionary. When the owner
 * has no model, edits are applied without being recorded.
 */
using System.Collections;
using System.Collections.Generic;
using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// Revertible dictionary of a shape's own data: each edit records a redo/undo pair on the
    /// owner's model command, when there is one, and is then applied.
    /// </summary>
    public class ShapeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        readonly IShape _owner;
        /// <summary>
        /// The live data; the undo and redo lambdas act on it directly, bypassing the recording
        /// members, so replaying a change records nothing new.
        /// </summary>
        readonly Dictionary<TKey, TValue> _dict = new Dictionary<TKey, TValue>();

        public ShapeDictionary(IShape owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Looked up on each edit, so an owner that gains or loses a model later is followed.
        /// </summary>
        Command ModifyCommand
        {
            get
            {
                Shape.NotModifyShapeEverInModel(_owner);
                IRevertibleArea ra = _owner.Model;
                return ra == null ? null : ra.ModifyCommand;
            }
        }

        /// <summary>
        /// Undo helper for the indexer: if the key existed, its old value is put back; if it was
        /// new, it is removed. Example: setting a new key 5 and then undoing removes key 5 rather
        /// than storing a default.
        /// </summary>
        void SetInner(TKey key, bool had, TValue value)
        {
            if (had) _dict[key] = value;
            else _dict.Remove(key);
        }

        public TValue this[TKey key]
        {
            get { return _dict[key]; }
            set
            {
                TValue old;
                // The old value and whether the key existed are captured before the write, since
                // the undo needs both.
                bool had = _dict.TryGetValue(key, out old);
                // Assigning an equal value records nothing, so no empty undo step appears.
                if (had && EqualityComparer<TValue>.Default.Equals(old, value))
                    return;
                Command c = ModifyCommand;
                if (c != null)
                    c.AddChange(() => _dict[key] = value, () => SetInner(key, had, old));
                _dict[key] = value;
            }
        }

        public void Add(TKey key, TValue value)
        {
            // Adding first means a duplicate key throws before anything is recorded, so the
            // command never holds an add that did not happen.
            _dict.Add(key, value);
            Command c = ModifyCommand;
            if (c != null)
                c.AddChange(() => _dict.Add(key, value), () => _dict.Remove(key));
        }

        public bool Remove(TKey key)
        {
            TValue old;
            // A missing key returns false without touching the command.
            if (!_dict.TryGetValue(key, out old))
                return false;
            Command c = ModifyCommand;
            if (c != null)
                c.AddChange(() => _dict.Remove(key), () => _dict.Add(key, old));
            return _dict.Remove(key);
        }

        public void Clear()
        {
            if (_dict.Count == 0)
                return;
            Command c = ModifyCommand;
            if (c != null)
            {
                // The snapshot is taken before clearing; the undo re-adds these pairs, since after
                // Clear nothing else holds them.
                var items = new List<KeyValuePair<TKey, TValue>>(_dict);
                c.AddChange(() => _dict.Clear(), () =>
                {
                    foreach (var kv in items)
                        _dict.Add(kv.Key, kv.Value);
                });
            }
            _dict.Clear();
        }

        public int Count { get { return _dict.Count; } }
        public bool IsReadOnly { get { return false; } }
        public ICollection<TKey> Keys { get { return _dict.Keys; } }
        public ICollection<TValue> Values { get { return _dict.Values; } }
        public bool ContainsKey(TKey key) { return _dict.ContainsKey(key); }
        public bool TryGetValue(TKey key, out TValue value) { return _dict.TryGetValue(key, out value); }
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { return _dict.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _dict.GetEnumerator(); }

        public void Add(KeyValuePair<TKey, TValue> item) { Add(item.Key, item.Value); }
        public bool Contains(KeyValuePair<TKey, TValue> item) { return ((ICollection<KeyValuePair<TKey, TValue>>)_dict).Contains(item); }
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) { ((ICollection<KeyValuePair<TKey, TValue>>)_dict).CopyTo(array, arrayIndex); }
        /// <summary>
        /// Removes only when both key and value match; a matching key with a different value is
        /// left in place and false is returned.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item) { return Contains(item) && Remove(item.Key); }
    }
}
