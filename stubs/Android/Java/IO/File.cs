// Stand-in for the Android host: Java.IO.File over the machine's file system, and the file streams and
// descriptors the app hands between files and content addresses.
using System;
using System.IO;
using System.Linq;

namespace Java.IO
{
    public interface ISerializable { }

    public interface ICloseable : IDisposable
    {
    }

    public class File : Java.Lang.Object, ISerializable, IComparable
    {
        public static readonly string Separator = "/";

        // An empty path names no file (it does not exist), as in Java.
        public File(string path) { AbsolutePath = string.IsNullOrEmpty(path) ? "" : System.IO.Path.GetFullPath(path); }

        public File(File dir, string name) : this(System.IO.Path.Combine(dir.AbsolutePath, name)) { }

        public File(string dir, string name) : this(System.IO.Path.Combine(dir, name)) { }

        public File(System.Uri uri) : this(uri.LocalPath) { }

        public string AbsolutePath { get; }

        /// <summary>
        /// Path is the full path here, while Java's getPath keeps the path as it was given, whether
        /// relative or with '..' parts.
        /// </summary>
        public string Path => AbsolutePath;

        public string Name => System.IO.Path.GetFileName(AbsolutePath.TrimEnd('/'));

        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);

        public File ParentFile => Parent == null ? null : new File(Parent);

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        public bool Mkdirs()
        {
            if (Exists()) return false;
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }

        public bool CreateNewFile()
        {
            if (Exists()) return false;
            if (!Directory.Exists(Parent)) throw new IOException("No such file or directory");
            System.IO.File.WriteAllBytes(AbsolutePath, new byte[0]);
            return true;
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(AbsolutePath)) { System.IO.File.Delete(AbsolutePath); return true; }
            if (Directory.Exists(AbsolutePath) && !Directory.EnumerateFileSystemEntries(AbsolutePath).Any()) { Directory.Delete(AbsolutePath); return true; }
            return false;
        }

        public int CompareTo(object obj) => string.CompareOrdinal(AbsolutePath, (obj as File)?.AbsolutePath);

        public override bool Equals(object obj) => obj is File f && f.AbsolutePath == AbsolutePath;

        public override int GetHashCode() => AbsolutePath.GetHashCode();

        public override string ToString() => AbsolutePath;
    }

    /// <summary>An open file, as a ParcelFileDescriptor or a stream hands it out.</summary>
    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path) { FilePath = path; }

        /// <summary>The file this descriptor was opened on.</summary>
        public string FilePath { get; }

        /// <summary>The open stream behind it, when a FileOutputStream made it.</summary>
        internal Stream Stream { get; set; }
    }

    /// <summary>
    /// This is a System.IO.Stream, not a subclass of Xamarin's Java.IO.OutputStream, so callers get
    /// Stream's members instead of the Java OutputStream methods such as Write(int).
    /// </summary>
    public class FileOutputStream : Stream, ICloseable
    {
        private readonly FileStream stream;

        public FileOutputStream(string name) : this(name, false) { }

        public FileOutputStream(string name, bool append)
        {
            stream = new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
            FD = new FileDescriptor(System.IO.Path.GetFullPath(name)) { Stream = stream };
        }

        public FileOutputStream(File file) : this(file.AbsolutePath, false) { }

        public FileOutputStream(File file, bool append) : this(file.AbsolutePath, append) { }

        /// <summary>
        /// This reopens the file by its path and truncates it, whereas Java writes through the
        /// already open descriptor without truncating.
        /// </summary>
        public FileOutputStream(FileDescriptor fd) : this(fd.FilePath, false) { }

        public FileDescriptor FD { get; }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => stream.Length;
        public override long Position { get => stream.Position; set => stream.Position = value; }
        public override void Flush() => stream.Flush();
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => stream.Seek(offset, origin);
        public override void SetLength(long value) => stream.SetLength(value);
        public override void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
        protected override void Dispose(bool disposing) { if (disposing) stream.Dispose(); base.Dispose(disposing); }
    }

    public class FileInputStream : Stream, ICloseable
    {
        private readonly FileStream stream;

        public FileInputStream(string name)
        {
            if (!System.IO.File.Exists(name)) throw new FileNotFoundException(name + ": open failed: ENOENT (No such file or directory)");
            stream = System.IO.File.OpenRead(name);
            FD = new FileDescriptor(System.IO.Path.GetFullPath(name)) { Stream = stream };
        }

        public FileInputStream(File file) : this(file.AbsolutePath) { }

        /// <summary>
        /// This opens the path anew from its start, whereas Java reads through the open descriptor
        /// at its current position.
        /// </summary>
        public FileInputStream(FileDescriptor fd) : this(fd.FilePath) { }

        public FileDescriptor FD { get; }

        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => false;
        public override long Length => stream.Length;
        public override long Position { get => stream.Position; set => stream.Position = value; }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count) => stream.Read(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => stream.Seek(offset, origin);
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        protected override void Dispose(bool disposing) { if (disposing) stream.Dispose(); base.Dispose(disposing); }
    }
}
