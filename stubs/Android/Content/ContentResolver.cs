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

        /// <summary>
        /// Any mode containing "w" opens read-write here, without Android's separate write-only,
        /// truncating and appending modes.
        /// </summary>
        public Android.OS.ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode) =>
            Android.OS.ParcelFileDescriptor.Open(new Java.IO.File(Require(uri)), mode.Contains("w") ? Android.OS.ParcelFileMode.ReadWrite : Android.OS.ParcelFileMode.ReadOnly);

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
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool IsClosed { get; }
        int GetColumnIndex(string columnName);
        bool MoveToFirst();
        bool MoveToNext();
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        void Close();
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] columns;
        private readonly List<Java.Lang.Object[]> rows = new List<Java.Lang.Object[]>();

        public MatrixCursor(string[] columnNames) { columns = columnNames; }

        public void AddRow(Java.Lang.Object[] columnValues) => rows.Add(columnValues);
        public int Position { get; private set; } = -1;
        public bool IsClosed { get; private set; }
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(Position + 1);
        public bool MoveToPosition(int position)
        {
            Position = Math.Max(-1, Math.Min(position, rows.Count));
            return Position >= 0 && Position < rows.Count;
        }
        /// <summary>
        /// A bad column index, or a position before the first or past the last row, gives null
        /// here, where Android's MatrixCursor throws CursorIndexOutOfBoundsException.
        /// </summary>
        private Java.Lang.Object Cell(int i) => i >= 0 && Position >= 0 && Position < rows.Count && i < rows[Position].Length ? rows[Position][i] : null;
        public string GetString(int columnIndex) => Cell(columnIndex)?.ToString();
        public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
        /// <summary>
        /// A cell that is not a number gives 0 here, where Android's MatrixCursor gives 0 only for
        /// null and throws NumberFormatException for other text.
        /// </summary>
        public long GetLong(int columnIndex) => long.TryParse(GetString(columnIndex), out var v) ? v : 0;
        public void Close() => IsClosed = true;
    }
}
