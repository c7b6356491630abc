// Stand-in for the Android host: ContentResolver. Addresses are files (file://, or content:// addresses the
// stand-in hands out for files); queries answer a file's name and size, other providers (contacts, media)
// answer empty cursors.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Database;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        public const string SchemeContent = "content";
        public const string SchemeFile = "file";
        public const string SchemeAndroidResource = "android.resource";
        public const string CursorDirBaseType = "vnd.android.cursor.dir";
        public const string CursorItemBaseType = "vnd.android.cursor.item";

        internal static readonly ContentResolver Instance = new ContentResolver();

        /// <summary>The file behind an address, or null when it names none (a provider's table).</summary>
        public static string FileOf(Android.Net.Uri uri)
        {
            if (uri == null) return null;
            if (uri.Scheme == SchemeFile || uri.Scheme == null) return uri.Path;
            // content:// addresses of files (FileProvider) carry the file's own path; a provider's table has none.
            if (uri.Scheme == SchemeContent && uri.Authority != "media" && uri.Authority != "com.android.contacts") return uri.Path;
            return null;
        }

        private static string Require(Android.Net.Uri uri) =>
            FileOf(uri) ?? throw new Java.IO.FileNotFoundException("No content provider: " + uri);

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            string file = Require(uri);
            if (!File.Exists(file)) throw new Java.IO.FileNotFoundException(file + ": open failed: ENOENT (No such file or directory)");
            return File.OpenRead(file);
        }

        public Stream OpenOutputStream(Android.Net.Uri uri) => OpenOutputStream(uri, "w");

        public Stream OpenOutputStream(Android.Net.Uri uri, string mode)
        {
            string file = Require(uri);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return new FileStream(file, mode.Contains("a") ? FileMode.Append : FileMode.Create);
        }

        public Android.OS.ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode) =>
            Android.OS.ParcelFileDescriptor.Open(new Java.IO.File(Require(uri)), mode.Contains("w") ? Android.OS.ParcelFileMode.ReadWrite : Android.OS.ParcelFileMode.ReadOnly);

        public string GetType(Android.Net.Uri uri) => Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(
            Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(uri?.ToString() ?? ""));

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            string file = FileOf(uri);
            if (file == null) return new MatrixCursor(projection ?? new string[0]);
            var columns = projection ?? new[] { Android.Provider.OpenableColumns.DisplayName, Android.Provider.OpenableColumns.Size };
            var cursor = new MatrixCursor(columns);
            if (!File.Exists(file)) return cursor;
            var row = new List<Java.Lang.Object>();
            foreach (var c in columns)
            {
                if (c == Android.Provider.OpenableColumns.DisplayName || c == "_display_name") row.Add(new Java.Lang.String(Path.GetFileName(file)));
                else if (c == Android.Provider.OpenableColumns.Size) row.Add(new Java.Lang.Long(new FileInfo(file).Length));
                else if (c == "_data") row.Add(new Java.Lang.String(file));
                else row.Add(null);
            }
            cursor.AddRow(row.ToArray());
            return cursor;
        }

        public int Delete(Android.Net.Uri uri, string where, string[] selectionArgs)
        {
            string file = FileOf(uri);
            if (file == null || !File.Exists(file)) return 0;
            File.Delete(file);
            return 1;
        }

        public void TakePersistableUriPermission(Android.Net.Uri uri, ActivityFlags modeFlags) { }

        public void NotifyChange(Android.Net.Uri uri, Android.Database.ContentObserver observer) { }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        int Position { get; }
        bool IsClosed { get; }
        string[] GetColumnNames();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        double GetDouble(int columnIndex);
        float GetFloat(int columnIndex);
        byte[] GetBlob(int columnIndex);
        bool IsNull(int columnIndex);
        void Close();
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] columns;
        private readonly List<Java.Lang.Object[]> rows = new List<Java.Lang.Object[]>();

        public MatrixCursor(string[] columnNames) { columns = columnNames; }

        public void AddRow(Java.Lang.Object[] columnValues) => rows.Add(columnValues);

        public int Count => rows.Count;
        public int Position { get; private set; } = -1;
        public bool IsClosed { get; private set; }
        public string[] GetColumnNames() => columns;
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public int GetColumnIndexOrThrow(string columnName)
        {
            int i = GetColumnIndex(columnName);
            return i >= 0 ? i : throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
        }
        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(Position + 1);
        public bool MoveToPosition(int position)
        {
            Position = Math.Max(-1, Math.Min(position, rows.Count));
            return Position >= 0 && Position < rows.Count;
        }
        private Java.Lang.Object Cell(int i) => i >= 0 && Position >= 0 && Position < rows.Count && i < rows[Position].Length ? rows[Position][i] : null;
        public string GetString(int columnIndex) => Cell(columnIndex)?.ToString();
        public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
        public long GetLong(int columnIndex) => long.TryParse(GetString(columnIndex), out var v) ? v : 0;
        public double GetDouble(int columnIndex) => double.TryParse(GetString(columnIndex), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0;
        public float GetFloat(int columnIndex) => (float)GetDouble(columnIndex);
        public byte[] GetBlob(int columnIndex) => null;
        public bool IsNull(int columnIndex) => Cell(columnIndex) == null;
        public void Close() => IsClosed = true;
    }

    public abstract class ContentObserver : Java.Lang.Object
    {
        protected ContentObserver(Android.OS.Handler handler) { }

        public virtual void OnChange(bool selfChange) { }
    }
}
