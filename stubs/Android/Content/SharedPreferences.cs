// Stand-in for the Android host: SharedPreferences, persisted as Android does, one XML file per name under
// the data folder's shared_prefs/. Commit and Apply both write at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        bool Commit();
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        private readonly string file;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// No register method exists here, so this list stays empty and Commit calls no listener,
        /// unlike Android's registerOnSharedPreferenceChangeListener.
        /// </summary>
        private readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

        private SharedPreferences(string file)
        {
            this.file = file;
            if (File.Exists(file)) Read();
        }

        /// <summary>The preferences of that name in the current data folder (one object per file, as on the phone).</summary>
        public static SharedPreferences Open(string name)
        {
            string file = Path.Combine(Android.App.ActivityThread.DataDir, "shared_prefs", (name ?? "null") + ".xml");
            lock (open)
            {
                if (!open.TryGetValue(file, out var prefs)) open[file] = prefs = new SharedPreferences(file);
                return prefs;
            }
        }

        private void Read()
        {
            foreach (var e in XDocument.Load(file).Root.Elements())
            {
                string key = (string)e.Attribute("name");
                string v = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "string": values[key] = e.Value; break;
                    case "boolean": values[key] = v == "true"; break;
                    case "int": values[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
                    case "long": values[key] = long.Parse(v, CultureInfo.InvariantCulture); break;
                    case "float": values[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
                    case "set": values[key] = new HashSet<string>(e.Elements().Select(s => s.Value)); break;
                }
            }
        }

        private void Write()
        {
            var root = new XElement("map");
            foreach (var pair in values)
            {
                switch (pair.Value)
                {
                    case string s: root.Add(new XElement("string", new XAttribute("name", pair.Key), s)); break;
                    case bool b: root.Add(new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", b ? "true" : "false"))); break;
                    case int i: root.Add(new XElement("int", new XAttribute("name", pair.Key), new XAttribute("value", i.ToString(CultureInfo.InvariantCulture)))); break;
                    case long l: root.Add(new XElement("long", new XAttribute("name", pair.Key), new XAttribute("value", l.ToString(CultureInfo.InvariantCulture)))); break;
                    case float f: root.Add(new XElement("float", new XAttribute("name", pair.Key), new XAttribute("value", f.ToString("R", CultureInfo.InvariantCulture)))); break;
                    case ICollection<string> set: root.Add(new XElement("set", new XAttribute("name", pair.Key), set.Select(s => new XElement("string", s)))); break;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).Save(file);
        }

        private T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                if (!values.TryGetValue(key, out var v)) return defValue;
                if (v is T t) return t;
                throw new InvalidCastException("java.lang.ClassCastException: " + v.GetType().Name + " cannot be cast to " + typeof(T).Name);
            }
        }

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues)
        {
            var set = Get<ICollection<string>>(key, null);
            return set == null ? defValues : new HashSet<string>(set);
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences prefs;
            private readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            private readonly HashSet<string> removed = new HashSet<string>();
            private bool clear;

            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null) { removed.Add(key); changes.Remove(key); }
                else { changes[key] = value; removed.Remove(key); }
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values == null ? null : new HashSet<string>(values));

            /// <summary>
            /// Every put key is reported as changed here, even when it stored the same value again;
            /// Android skips keys whose value is unchanged and calls listeners on the main thread.
            /// </summary>
            public bool Commit()
            {
                var changed = new List<string>();
                lock (prefs.values)
                {
                    if (clear) { changed.AddRange(prefs.values.Keys); prefs.values.Clear(); }
                    foreach (var key in removed) if (prefs.values.Remove(key)) changed.Add(key);
                    foreach (var pair in changes) { prefs.values[pair.Key] = pair.Value; changed.Add(pair.Key); }
                    // A failed write throws out of Commit here, where Android's commit reports the
                    // failure by returning false.
                    prefs.Write();
                }
                foreach (var key in changed.Distinct())
                    foreach (var l in prefs.listeners.ToArray()) l.OnSharedPreferenceChanged(prefs, key);
                return true;
            }
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        /// <summary>
        /// A null context falls back to a fixed package name here; Android's method needs a real
        /// context.
        /// </summary>
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) =>
            Android.Content.SharedPreferences.Open((context?.PackageName ?? "com.gartatec.app") + "_preferences");
    }
}
