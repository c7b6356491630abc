// Stand-in for the Android host: Bundle, a map of saved state and intent extras, and IParcelable.
using System.Collections.Generic;

namespace Android.OS
{
    public interface IParcelable { }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static readonly Bundle Empty = new Bundle();

        public Bundle() { }

        public Bundle(Bundle other) { if (other != null) PutAll(other); }

        public ICollection<string> KeySet() => values.Keys;

        public int Size() => values.Count;

        public bool IsEmpty => values.Count == 0;

        public bool ContainsKey(string key) => key != null && values.ContainsKey(key);

        public void PutAll(Bundle other) { foreach (var pair in other.values) values[pair.Key] = pair.Value; }

        public void Remove(string key) => values.Remove(key);

        public void Clear() => values.Clear();

        public void PutString(string key, string value) => Put(key, value);
        public void PutInt(string key, int value) => Put(key, value);
        public void PutLong(string key, long value) => Put(key, value);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public void PutDouble(string key, double value) => Put(key, value);
        public void PutFloat(string key, float value) => Put(key, value);
        public void PutFloatArray(string key, float[] value) => Put(key, value);
        public void PutDoubleArray(string key, double[] value) => Put(key, value);
        public void PutIntArray(string key, int[] value) => Put(key, value);
        public void PutStringArray(string key, string[] value) => Put(key, value);
        public void PutStringArrayList(string key, IList<string> value) => Put(key, value == null ? null : new List<string>(value));
        public void PutIntegerArrayList(string key, IList<Java.Lang.Integer> value) => Put(key, value == null ? null : new List<Java.Lang.Integer>(value));
        public void PutSerializable(string key, Java.IO.ISerializable value) => Put(key, value);
        public void PutParcelable(string key, IParcelable value) => Put(key, value);
        public void PutBundle(string key, Bundle value) => Put(key, value);
        public void PutCharSequence(string key, Java.Lang.ICharSequence value) => Put(key, value);
        public void PutByteArray(string key, byte[] value) => Put(key, value);

        public string GetString(string key) => Get(key, (string)null);
        public string GetString(string key, string defaultValue) => Get(key, (string)null) ?? defaultValue;
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public double GetDouble(string key) => Get(key, 0.0);
        public double GetDouble(string key, double defaultValue) => Get(key, defaultValue);
        public float GetFloat(string key) => Get(key, 0f);
        public float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public float[] GetFloatArray(string key) => Get(key, (float[])null);
        public double[] GetDoubleArray(string key) => Get(key, (double[])null);
        public int[] GetIntArray(string key) => Get(key, (int[])null);
        public string[] GetStringArray(string key) => Get(key, (string[])null);
        public IList<string> GetStringArrayList(string key) => Get(key, (List<string>)null);
        public IList<Java.Lang.Integer> GetIntegerArrayList(string key) => Get(key, (List<Java.Lang.Integer>)null);
        public Java.IO.ISerializable GetSerializable(string key) => Get(key, (Java.IO.ISerializable)null);
        public Java.Lang.Object GetParcelable(string key) => Get(key, (IParcelable)null) as Java.Lang.Object;
        public T GetParcelable<T>(string key) where T : class => Get(key, (IParcelable)null) as T;
        public Bundle GetBundle(string key) => Get(key, (Bundle)null);
        public Java.Lang.ICharSequence GetCharSequence(string key) => Get(key, (Java.Lang.ICharSequence)null);
        public byte[] GetByteArray(string key) => Get(key, (byte[])null);

        /// <summary>The raw value stored under a key.</summary>
        public Java.Lang.Object Get(string key) => values.TryGetValue(key, out var v) ? Java.Lang.Reflect.Field.Wrap(v) : null;

        internal void Put(string key, object value) => values[key] = value;

        internal object GetRaw(string key) => values.TryGetValue(key, out var v) ? v : null;

        internal T Get<T>(string key, T defaultValue) => key != null && values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public override string ToString() => "Bundle[" + string.Join(", ", values.Keys) + "]";
    }
}
