// Stand-in for the Android host: MimeTypeMap, the MIME types of the file kinds the app handles.
using System.Collections.Generic;
using System.Linq;

namespace Android.Webkit
{
    public sealed class MimeTypeMap : Java.Lang.Object
    {
        private static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            { "png", "image/png" }, { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "gif", "image/gif" }, { "bmp", "image/bmp" },
            { "webp", "image/webp" }, { "pdf", "application/pdf" }, { "txt", "text/plain" }, { "csv", "text/csv" }, { "xml", "text/xml" },
            { "html", "text/html" }, { "htm", "text/html" }, { "json", "application/json" }, { "zip", "application/zip" },
            { "dxf", "image/vnd.dxf" }, { "svg", "image/svg+xml" }, { "xls", "application/vnd.ms-excel" },
            { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            int cut = url.IndexOfAny(new[] { '?', '#' });
            if (cut >= 0) url = url.Substring(0, cut);
            int slash = url.LastIndexOf('/');
            string name = slash >= 0 ? url.Substring(slash + 1) : url;
            int dot = name.LastIndexOf('.');
            return dot >= 0 ? name.Substring(dot + 1) : "";
        }

        public string GetMimeTypeFromExtension(string extension) =>
            extension != null && types.TryGetValue(extension.ToLowerInvariant(), out var t) ? t : null;

        public string GetExtensionFromMimeType(string mimeType) => types.FirstOrDefault(p => p.Value == mimeType).Key;

        public bool HasExtension(string extension) => extension != null && types.ContainsKey(extension.ToLowerInvariant());

        public bool HasMimeType(string mimeType) => types.ContainsValue(mimeType);
    }
}
