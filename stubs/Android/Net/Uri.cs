// Stand-in for the Android host: Android.Net.Uri, a parsed address (file://, content://, http(s)://).
// Files the stand-in hands out through FileProvider are content:// addresses whose path is the file's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    /// <summary>
    /// Each Uri keeps its original text and reads its parts through System.Uri, so parts follow
    /// .NET parsing rather than Android's. Text that System.Uri cannot parse as absolute still
    /// yields Scheme, Path and SchemeSpecificPart, but its other parts are null and its port is -1.
    /// </summary>
    public abstract class Uri : Java.Lang.Object, IComparable, Android.OS.IParcelable
    {

        public static Uri Parse(string uriString) => new StringUri(uriString);

        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + Escape(file.AbsolutePath));

        internal static string Escape(string path) => string.Join("/", path.Split('/').Select(System.Uri.EscapeDataString));

        public static string Decode(string s) => System.Uri.UnescapeDataString(s ?? "");

        public abstract string Scheme { get; }

        public abstract string Path { get; }

        public abstract string Authority { get; }

        public abstract string Host { get; }

        public abstract int Port { get; }

        public abstract string Query { get; }

        public abstract string Fragment { get; }

        public abstract string SchemeSpecificPart { get; }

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

            /// <summary>
            /// Unlike Android, an explicitly written default port is dropped here, and System.Uri's
            /// Authority omits any user info, which Android keeps.
            /// </summary>
            public override string Authority => parsed == null ? null : parsed.IsDefaultPort ? parsed.Host : parsed.Authority;

            public override string Host => parsed?.Host;

            public override int Port => parsed == null || parsed.IsDefaultPort ? -1 : parsed.Port;

            /// <summary>
            /// The query comes back still percent-encoded, whereas Android's getQuery decodes it.
            /// </summary>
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

            public Uri Build() => new StringUri((scheme != null ? scheme + ":" : "") + (authority != null ? "//" + authority : "") + path
                + (query.Count > 0 ? "?" + string.Join("&", query) : "") + (fragment != null ? "#" + fragment : ""));

            public override string ToString() => Build().ToString();
        }
    }
}
