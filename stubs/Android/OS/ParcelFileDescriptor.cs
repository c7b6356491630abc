// Stand-in for the Android host: ParcelFileDescriptor and FileUtils, an open file handed between a
// content address and the code that reads or writes it.
using System;
using System.IO;

namespace Android.OS
{
    [Flags]
    public enum ParcelFileMode
    {
        ReadOnly = 268435456,
        WriteOnly = 536870912,
        ReadWrite = 805306368,
        Create = 134217728,
    }

    public class ParcelFileDescriptor : Java.Lang.Object, Java.IO.ICloseable
    {
        private ParcelFileDescriptor(string path) { FileDescriptor = new Java.IO.FileDescriptor(path); }

        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode)
        {
            if (!file.Exists() && (mode & ParcelFileMode.Create) == 0 && (mode & ParcelFileMode.ReadWrite) != ParcelFileMode.WriteOnly && mode != ParcelFileMode.ReadWrite)
                throw new Java.IO.FileNotFoundException(file.AbsolutePath + ": open failed: ENOENT (No such file or directory)");
            return new ParcelFileDescriptor(file.AbsolutePath);
        }

        public Java.IO.FileDescriptor FileDescriptor { get; }

        /// <summary>The stand-in holds the path only, so there is no handle to let go of.</summary>
        public void Close() { }
    }

    public static class FileUtils
    {
        /// <summary>Copies what the one descriptor's file holds into the other's; the number of bytes.</summary>
        public static long Copy(Java.IO.FileDescriptor input, Java.IO.FileDescriptor output)
        {
            if (output.Stream != null)
            {
                using (var source = File.OpenRead(input.FilePath)) source.CopyTo(output.Stream);
                output.Stream.Flush();
            }
            else File.Copy(input.FilePath, output.FilePath, true);
            return new FileInfo(output.FilePath).Length;
        }
    }

    public static class Environment
    {
        public const string DirectoryDocuments = "Documents";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => Dir(Path.Combine("sdcard", type ?? ""));

        private static Java.IO.File Dir(string name)
        {
            var f = new Java.IO.File(Path.Combine(Android.App.ActivityThread.DataDir, name));
            f.Mkdirs();
            return f;
        }
    }
}
