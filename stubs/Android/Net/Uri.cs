// Stand-in for the Android host: Android.Net.Uri, a parsed address (file://, content://, http(s)://).
// Files the stand-in hands out through FileProvider are content:// addresses whose path is the file's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, IComparable, Android.OS.IParcelable
    {
        /// <summary>The authority of the content:// addresses that name files of this machine.</summary>
        public const string FileAuthority = "com.gartatec.files";

        public static readonly Uri Empty = new StringUri("");

        public static Uri Parse(string uriString) => new StringUri(uriString);

        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + Escape(file.AbsolutePath));

        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new StringUri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : ""));

        public static Uri WithAppendedPath(Uri baseUri, string pathSegment) =>
            new StringUri(baseUri.ToString().TrimEnd('/') + "/" + System.Uri.EscapeDataString(pathSegment));

        internal static string Escape(string path) => string.Join("/", path.Split('/').Select(System.Uri.EscapeDataString));

        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");

        public static string Decode(string s) => System.Uri.UnescapeDataString(s ?? "");

        public abstract string Scheme { get; }

        public abstract string Path { get; }

        public abstract string Authority { get; }

        public abstract string Host { get; }

        public abstract int Port { get; }

        public abstract string Query { get; }

        public abstract string Fragment { get; }

        public abstract string SchemeSpecificPart { get; }

        public IList<string> PathSegments => (Path ?? "").Split('/').Where(s => s.Length > 0).ToList();

        public string LastPathSegment => PathSegments.LastOrDefault();

        public bool IsAbsolute => Scheme != null;

        public bool IsRelative => Scheme == null;

        public string GetQueryParameter(string key)
        {
            if (Query == null) return null;
            foreach (var part in Query.Split('&'))
            {
                int eq = part.IndexOf('=');
                string k = Decode(eq < 0 ? part : part.Substring(0, eq));
                if (k == key) return eq < 0 ? "" : Decode(part.Substring(eq + 1).Replace('+', ' '));
            }
            return null;
        }

        public Builder BuildUpon() => new Builder(ToString());

        public int CompareTo(object obj) => string.CompareOrdinal(ToString(), obj?.ToString());

        public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();

        public override int GetHashCode() => ToString().GetHashCode();

        private sealed class StringUri : Uri
        {
            private readonly string text;
            private readonly System.Uri parsed;

            public StringUri(string text)
            {
                this.text = text ?? "";
                System.Uri.TryCreate(this.text, UriKind.Absolute, out parsed);
            }

            public override string Scheme
            {
                get
                {
                    if (parsed != null) return parsed.Scheme;
                    int colon = text.IndexOf(':');
                    return colon > 0 && text.IndexOf('/') is int slash && (slash < 0 || colon < slash) ? text.Substring(0, colon) : null;
                }
            }

            public override string Path
            {
                get
                {
                    if (parsed != null) return parsed.IsFile ? parsed.LocalPath : Decode(parsed.AbsolutePath);
                    string s = text;
                    int q = s.IndexOfAny(new[] { '?', '#' });
                    if (q >= 0) s = s.Substring(0, q);
                    return Decode(s);
                }
            }

            public override string Authority => parsed == null ? null : parsed.IsDefaultPort ? parsed.Host : parsed.Authority;

            public override string Host => parsed?.Host;

            public override int Port => parsed == null || parsed.IsDefaultPort ? -1 : parsed.Port;

            public override string Query => parsed == null || parsed.Query.Length == 0 ? null : parsed.Query.Substring(1);

            public override string Fragment => parsed == null || parsed.Fragment.Length == 0 ? null : Decode(parsed.Fragment.Substring(1));

            public override string SchemeSpecificPart
            {
                get
                {
                    int colon = text.IndexOf(':');
                    return colon < 0 ? text : Decode(text.Substring(colon + 1));
                }
            }

            public override string ToString() => text;
        }

        public sealed class Builder : Java.Lang.Object
        {
            private string scheme, authority, path = "", fragment;
            private readonly List<string> query = new List<string>();

            public Builder() { }

            internal Builder(string text)
            {
                if (System.Uri.TryCreate(text, UriKind.Absolute, out var u))
                {
                    scheme = u.Scheme; authority = u.Authority; path = u.AbsolutePath;
                    if (u.Query.Length > 1) query.AddRange(u.Query.Substring(1).Split('&'));
                    if (u.Fragment.Length > 1) fragment = u.Fragment.Substring(1);
                }
                else path = text;
            }

            public Builder Scheme(string value) { scheme = value; return this; }
            public Builder Authority(string value) { authority = value; return this; }
            public Builder EncodedAuthority(string value) { authority = value; return this; }
            public Builder Path(string value) { path = value; return this; }
            public Builder AppendPath(string segment) { path = path.TrimEnd('/') + "/" + Encode(segment); return this; }
            public Builder AppendEncodedPath(string segment) { path = path.TrimEnd('/') + "/" + segment.TrimStart('/'); return this; }
            public Builder AppendQueryParameter(string key, string value) { query.Add(Encode(key) + "=" + Encode(value)); return this; }
            public Builder ClearQuery() { query.Clear(); return this; }
            public Builder Fragment(string value) { fragment = value; return this; }

            public Uri Build() => new StringUri((scheme != null ? scheme + ":" : "") + (authority != null ? "//" + authority : "") + path
                + (query.Count > 0 ? "?" + string.Join("&", query) : "") + (fragment != null ? "#" + fragment : ""));

            public override string ToString() => Build().ToString();
        }
    }
}
