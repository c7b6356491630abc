// Stand-in for the Android host: Bundle, a map of saved state and intent extras.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle() { }

        public Bundle(Bundle other) { PutAll(other); }

        public ICollection<string> KeySet() => values.Keys;

        public bool ContainsKey(string key) => values.ContainsKey(key);

        public void PutAll(Bundle other) { foreach (var pair in other.values) values[pair.Key] = pair.Value; }

        public void Remove(string key) => values.Remove(key);

        public void PutString(string key, string value) => Put(key, value);
        public void PutInt(string key, int value) => Put(key, value);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public void PutDouble(string key, double value) => Put(key, value);

        public string GetString(string key) => Get(key, (string)null);
        public int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key, defaultValue);
        public double GetDouble(string key, double defaultValue = 0) => Get(key, defaultValue);

        internal void Put(string key, object value) => values[key] = value;

        internal T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
    }
}
