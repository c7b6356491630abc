/*
 * A process-wide key/value store for handing objects between screens through its single Instance.
 * Values are read once: fetching a key removes it, so a second read of the same key returns null.
 */
#nullable enable

using System;
using System.Collections.Generic;

namespace Gartatec.Fep
{
    [Obsolete("Use ViewModel and Fragment to manage data in a transation")]
    public class ParameterPool
    {
        public static readonly ParameterPool Instance = new ParameterPool();

        private Dictionary<string, object> _dictionary;

        private ParameterPool()
        {
            _dictionary = new Dictionary<string, object>();
        }

        public ParameterPool PutParameter(string key, object? value)
        {
            // An existing key is removed first because Dictionary.Add throws on a duplicate key.
            if (_dictionary.ContainsKey(key))
            {
                _dictionary.Remove(key);
            }
            _dictionary.Add(key, value);
            return Instance;
        }

        public object? GetParameter(string key)
        {
            if (_dictionary.TryGetValue(key, out var parameter))
            {
                _dictionary.Remove(key);
            }
            return parameter;
        }

        public T? GetParameter<T>(string key)
        {
            var parameter = GetParameter(key);
            // A stored value of another type is still removed but yields default(T), as does a
            // missing key.
            if(parameter != null && parameter is T)
            {
                return (T)parameter;
            }
            return default(T);
        }
    }
}
