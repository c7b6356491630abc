// Stand-in for the Android host: the app's compiled resources, read at run time. Ids come from the app's
// generated Resource class (found by reflection), values and files from app/Resources (values/*.xml,
// layout/, menu/, drawable/ ...). Framework ids (Android.Resource) have a small table of their own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Android.Content.Res
{
    public static class ResourceTable
    {
        private static readonly object gate = new object();
        private static Dictionary<int, (string Type, string Name)> names;
        private static Dictionary<string, int> ids;
        private static Dictionary<string, XElement> values;
        private static string dir;

        /// <summary>The app's generated Resource class; found among the loaded assemblies when not set.</summary>
        public static Type ResourceClass { get; set; }

        /// <summary>The app's Resources folder; found above the program's folder (app/Resources) when not set.</summary>
        public static string Directory
        {
            get => dir ??= FindDirectory("Resources");
            set { dir = value; Reset(); }
        }

        /// <summary>The app's Assets folder, beside its Resources folder.</summary>
        public static string AssetsDirectory => Path.Combine(Path.GetDirectoryName(Directory.TrimEnd('/', '\\')) ?? ".", "Assets");

        public static void Reset() { lock (gate) { names = null; ids = null; values = null; } }

        private static string FindDirectory(string name)
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "app", name);
                if (System.IO.Directory.Exists(candidate)) return candidate;
            }
            return Path.Combine(AppContext.BaseDirectory, name);
        }

        private static void Load()
        {
            if (names != null) return;
            lock (gate)
            {
                if (names != null) return;
                var byId = new Dictionary<int, (string, string)>();
                var byName = new Dictionary<string, int>();
                foreach (var (type, name, id) in Android.Resource.Entries)
                {
                    byId[id] = (type, name);
                    byName["android:" + type + "/" + name] = id;
                }
                var cls = ResourceClass ?? FindResourceClass();
                if (cls != null)
                {
                    foreach (var nested in cls.GetNestedTypes())
                    {
                        string type = nested.Name == "Attribute" ? "attr" : nested.Name == "Dimension" ? "dimen" : nested.Name.ToLowerInvariant();
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (f.FieldType != typeof(int)) continue;
                            int id = (int)f.GetValue(null);
                            byId[id] = (type, f.Name);
                            byName[type + "/" + f.Name] = id;
                        }
                    }
                }
                var vals = new Dictionary<string, XElement>();
                string valuesDir = Path.Combine(Directory, "values");
                if (System.IO.Directory.Exists(valuesDir))
                {
                    foreach (var file in System.IO.Directory.GetFiles(valuesDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        foreach (var e in XDocument.Load(file).Root.Elements())
                        {
                            string n = (string)e.Attribute("name");
                            if (n == null) continue;
                            string type = e.Name.LocalName;
                            if (type == "item") type = (string)e.Attribute("type") ?? "id";
                            if (type == "string-array" || type == "integer-array") type = "array";
                            vals[type + "/" + n.Replace('.', '_').Replace('-', '_')] = e;
                        }
                    }
                }
                values = vals;
                ids = byName;
                names = byId;
            }
        }

        private static Type FindResourceClass()
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = a.GetType("Gartatec.Resource", false);
                if (t != null) return t;
            }
            try { return Assembly.Load("Gartatec").GetType("Gartatec.Resource", false); }
            catch (Exception) { return null; }
        }

        /// <summary>The type and name of an id ("string", "app_name"), or null.</summary>
        public static (string Type, string Name)? NameOf(int id)
        {
            Load();
            return names.TryGetValue(id, out var n) ? n : null;
        }

        /// <summary>The id of type/name ("id", "ok_button"); "android:" before the type names a framework one. 0 if none.</summary>
        public static int IdOf(string type, string name)
        {
            Load();
            return ids.TryGetValue(type + "/" + name.Replace('.', '_').Replace('-', '_'), out var id) ? id : 0;
        }

        /// <summary>The id a reference names: "@string/x", "@+id/x", "@android:id/x"; 0 if none.</summary>
        public static int IdOfReference(string reference)
        {
            if (reference == null || !reference.StartsWith("@")) return 0;
            string r = reference.Substring(reference.StartsWith("@+") ? 2 : 1);
            string prefix = "";
            if (r.StartsWith("android:")) { prefix = "android:"; r = r.Substring(8); }
            int slash = r.IndexOf('/');
            return slash < 0 ? 0 : IdOf(prefix + r.Substring(0, slash), r.Substring(slash + 1));
        }

        /// <summary>The element of values/*.xml that holds a resource, or null.</summary>
        public static XElement Value(int id)
        {
            var n = NameOf(id);
            if (n == null) return null;
            Load();
            return values.TryGetValue(n.Value.Type + "/" + n.Value.Name, out var e) ? e : null;
        }

        /// <summary>The file that holds a file resource (layout, menu, drawable, xml, raw), or null.</summary>
        public static string File(int id)
        {
            var n = NameOf(id);
            if (n == null) return null;
            foreach (var d in System.IO.Directory.Exists(Directory) ? System.IO.Directory.GetDirectories(Directory) : new string[0])
            {
                if (Path.GetFileName(d).Split('-')[0] != n.Value.Type) continue;
                foreach (var f in System.IO.Directory.GetFiles(d))
                {
                    string fn = Path.GetFileName(f);
                    fn = fn.EndsWith(".9.png") ? fn.Substring(0, fn.Length - 6) : Path.GetFileNameWithoutExtension(fn);
                    if (fn.Replace('.', '_').Replace('-', '_') == n.Value.Name) return f;
                }
            }
            return null;
        }

        /// <summary>A string resource's text as Android's resource compiler leaves it (quotes and escapes undone).</summary>
        public static string Text(XElement e)
        {
            string raw = string.Concat(e.Nodes().Select(n => n is XText t ? t.Value : n is XElement x ? x.Value : ""));
            var sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char d = raw[++i];
                    sb.Append(d == 'n' ? '\n' : d == 't' ? '\t' : d == 'u' && i + 4 < raw.Length ? (char)Convert.ToInt32(raw.Substring(i + 1, 4), 16) : d);
                    if (d == 'u' && i + 4 < raw.Length) i += 4;
                }
                else if (c == '"') quoted = !quoted;
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (sb.Length > 0 && sb[sb.Length - 1] != ' ') sb.Append(' ');
                }
                else sb.Append(c);
            }
            return quoted ? sb.ToString() : sb.ToString().Trim();
        }
    }
}
