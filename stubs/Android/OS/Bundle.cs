// Stand-in for the Android host: Bundle, a map of saved state and intent extras, and IParcelable.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Values live in one dictionary, and each typed getter gives its default when the key is
    /// missing or holds another type.
    /// </summary>
    public interface IParcelable { }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle() { }

        public Bundle(Bundle other) { if (other != null) PutAll(other); }

        public ICollection<string> KeySet() => values.Keys;

        public bool ContainsKey(string key) => key != null && values.ContainsKey(key);

        public void PutAll(Bundle other) { foreach (var pair in other.values) values[pair.Key] = pair.Value; }

        public void PutString(string key, string value) => Put(key, value);
        public void PutInt(string key, int value) => Put(key, value);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public void PutDouble(string key, double value) => Put(key, value);
        public void PutFloatArray(string key, float[] value) => Put(key, value);
        /// <summary>
        /// The list is copied, so later changes to the caller's list are not seen, unlike Android,
        /// which stores the given list itself.
        /// </summary>
        public void PutStringArrayList(string key, IList<string> value) => Put(key, value == null ? null : new List<string>(value));
        public void PutSerializable(string key, Java.IO.ISerializable value) => Put(key, value);

        public string GetString(string key) => Get(key, (string)null);
        public string GetString(string key, string defaultValue) => Get(key, (string)null) ?? defaultValue;
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public double GetDouble(string key) => Get(key, 0.0);
        public double GetDouble(string key, double defaultValue) => Get(key, defaultValue);
        public float[] GetFloatArray(string key) => Get(key, (float[])null);
        public IList<string> GetStringArrayList(string key) => Get(key, (List<string>)null);
        public Java.IO.ISerializable GetSerializable(string key) => Get(key, (Java.IO.ISerializable)null);
        public Java.Lang.Object GetParcelable(string key) => Get(key, (IParcelable)null) as Java.Lang.Object;

        /// <summary>
        /// A null key makes the dictionary throw ArgumentNullException, whereas Android's Bundle
        /// accepts a null key.
        /// </summary>
        internal void Put(string key, object value) => values[key] = value;

        internal object GetRaw(string key) => values.TryGetValue(key, out var v) ? v : null;

        internal T Get<T>(string key, T defaultValue) => key != null && values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public override string ToString() => "Bundle[" + string.Join(", ", values.Keys) + "]";
    }
}
