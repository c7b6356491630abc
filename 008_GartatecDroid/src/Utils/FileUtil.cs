/*
 * Resolves, names and shares files given as paths or URIs. Getting a path from a URI copies the
 * content into a cache file from API 29 (Q) on; earlier versions resolve the path through
 * UriUtils. The resolving and naming helpers turn failures into an empty string rather than
 * throwing. Share and camera helpers build URIs through GetContentUriFromFile, which uses a
 * FileProvider from API 24 on.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using AndroidX.Core.Content;
using Java.Lang;
using Com.Pelvizo.Utilcode.Util;
using System;
using System.IO;
using System.Threading.Tasks;
using Java.IO;
using Application = Android.App.Application;
using Android.App;
using Activity = Android.App.Activity;
using Intent = Android.Content.Intent;
using Uri = Android.Net.Uri;
using File = Java.IO.File;
using Thread = System.Threading.Thread;

namespace Gartatec.Droid.Utils
{
    public static class FileUtil
    {
        /// <summary>
        /// CONTENT is compared against Uri.Scheme, and FILE_READ is the read-only mode passed when
        /// opening descriptors.
        /// </summary>
        private static string CONTENT = "content";
        private static string FILE = "file";
        private static string PRIMARY = "primary";
        private static string FILE_READ = "r";

        public static bool IsFileExist(string path)
        {
            return new File(path).Exists();
        }

        public static string GetFileName(string path)
        {
            return new File(path).Name;
        }

        /// <summary>
        /// Returns null when UriUtils resolves no file, and an empty string when resolving throws.
        /// </summary>
        public static string GetFileName(Uri uri)
        {
            try
            {
                return UriUtils.Uri2File(uri)?.Name;
            }
            catch
            {
                return string.Empty;
            }
        }
        
        public static string GetFileNameWithoutExtension(Uri uri)
        {
            try
            {
                return GetFileNameWithoutExtension(UriUtils.Uri2File(uri)?.Path);
            }
            catch
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Cuts at the last dot, so "report.v2.pdf" gives "report.v2". A name like ".hidden" has
        /// its dot at index 0 and is returned whole.
        /// </summary>
        public static string GetFileNameWithoutExtension(string path)
        {
            var fileName = GetFileName(path);
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            
            var lastIndex = fileName.LastIndexOf(".");
            if (lastIndex > 0)
            {
                return fileName.Substring(0, lastIndex);
            }

            return fileName;
        }
        
        /// <summary>
        /// Creates missing parent directories first. CreateNewFile then returns false if the file
        /// already exists.
        /// </summary>
        public static bool CreateFile(string path)
        {
            File file = new File(path);
            if (!file.ParentFile.Exists())
            {
                file.ParentFile.Mkdirs();
            }
            return file.CreateNewFile();
        }

        public static bool DeleteFile(string path)
        {
            return new File(path).Delete();
        }

        /// <summary>
        /// A content URI is opened through the resolver; any other scheme treats Uri.Path as a
        /// filesystem path. The caller owns the returned descriptor and must close it.
        /// </summary>
        public static ParcelFileDescriptor GetFileDescriptorFromContentUri(this Context context, Uri uri)
        {
            ParcelFileDescriptor fileDescriptor;
            if (uri.Scheme == CONTENT)
            {
                fileDescriptor = context.ContentResolver.OpenFileDescriptor(uri, FILE_READ);
            }
            else
            {
                var contentFile = new File(uri.Path);
                fileDescriptor = ParcelFileDescriptor.Open(contentFile, ParcelFileMode.ReadOnly);
            }

            return fileDescriptor;
        }

        /// <summary>
        /// The two recognised extensions are matched case-insensitively on the URI path without
        /// I/O. Anything else goes through GetFilePathFromUri, which on API 29 and later copies the
        /// whole file into the cache just to read its name.
        /// </summary>
        public static string GetFileExtension(Context context, Uri uri)
        {
            var filePath = uri.Path;
            
            if (filePath.EndsWith(".pdf", StringComparison.CurrentCultureIgnoreCase))
            {
                return ".pdf";
            }
            
            if (filePath.EndsWith(".fez", StringComparison.CurrentCultureIgnoreCase))
            {
                return ".fez";
            }
            
            return GetExtensionString(GetFilePathFromUri(context, uri));
        }

        public static string GetFilePathFromUri(this Context context, Uri uri)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Q)
            {
                return GetFilePathFromUriLaterApi29(context, uri);
            }
            else
            {
                return GetFilePathFromUriBeforeApi29(uri);
            }
        }

        /// <summary>
        /// Returns null for an empty path. NewTask lets a non-activity context start the chooser,
        /// and the generic octet-stream type lets any receiver accept the file.
        /// </summary>
        public static Intent ShareFileIntent(this Context context, string path, string title, string extraSubject = null, string extraText = null)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            Intent intent = new Intent();
            if (!string.IsNullOrEmpty(extraSubject))
            {
                intent.PutExtra(Intent.ExtraSubject, extraSubject);
            }

            if (!string.IsNullOrEmpty(extraText))
            {
                intent.PutExtra(Intent.ExtraText, extraText);
            }

            intent.SetFlags(ActivityFlags.NewTask);
            intent.SetAction(Intent.ActionSend);
            intent.SetType("application/octet-stream");

            Uri uri = GetContentUriFromFile(context, new File(path));
            intent.PutExtra(Intent.ExtraStream, uri);
            return Intent.CreateChooser(intent, title);
        }

        /// <summary>
        /// The authority is the package name plus ".fileProvider" and must match the provider
        /// declared in the manifest, or GetUriForFile throws.
        /// </summary>
        public static Uri GetContentUriFromFile(Context context, File file)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.N)
            {
                return FileProvider.GetUriForFile(context, context.PackageName + ".fileProvider", file);
            }
            else
            { 
                return Uri.FromFile(file);
            }
        }

        /// <summary>
        /// Returns an extension only when it has at most four characters including the dot. "a.jpg"
        /// gives ".jpg", while "a.jpeg" gives null rather than an empty string.
        /// </summary>
        public static string GetExtensionString(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            int lastIndex = s.LastIndexOf(".");
            if (lastIndex == -1)
            {
                return string.Empty;
            }

            string extension = s.Substring(lastIndex);
            if (extension.Length < 5)
            {
                return extension;
            }

            return null;
        }

        /// <summary>
        /// A string without a dot makes LastIndexOf return -1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetFileNameString(string s)
        {
            var indexOfDot = s.LastIndexOf(".");
            return s.Substring(0, indexOfDot);
        }
        
        /// <summary>
        /// Each call writes a new cache file named by a fresh GUID, with no extension. The caller
        /// is responsible for deleting it.
        /// </summary>
        public static string GetFileFromAssets(Context context, string filename)
        {
            var inStream = context.Assets.Open(filename);
            var outPath = $"{context.CacheDir.AbsolutePath}/{System.Guid.NewGuid()}"; 

            using var fs = System.IO.File.Create(outPath);
            inStream.CopyTo(fs);
            inStream.Close();
            
            return outPath;
        }

        /// <summary>
        /// Runs on the thread pool because resolving can copy the full file contents.
        /// </summary>
        public static Task<string> GetFilePathFromUriAsync(Context context, Uri uri)
        {
            return Task.Run(() =>
            {
                return GetFilePathFromUri(context, uri);
            });
        }

        /// <summary>
        /// Copies descriptor to descriptor into a cache path named after the source file. Any
        /// failure, including a name that cannot be resolved, yields an empty string. The finally
        /// block closes both ends and ignores errors on close.
        /// </summary>
        private static string GetFilePathFromUriLaterApi29(Context context, Uri uri)
        {
            ParcelFileDescriptor fileDescriptor = null;
            FileOutputStream outputStream = null;
            try
            {
                var srcFileName = GetFileName(uri);
                var desFilePath = PathUtil.CreateFileCachePath(context, srcFileName);
                fileDescriptor = context.ContentResolver.OpenFileDescriptor(uri, FILE_READ);
                outputStream = new FileOutputStream(desFilePath);
                Android.OS.FileUtils.Copy(fileDescriptor.FileDescriptor, outputStream.FD);
                outputStream.Close();
                return desFilePath;
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                try { fileDescriptor?.Close(); } catch { }
                try { outputStream?.Close(); } catch { }
            }
        }
        
        private static string GetFilePathFromUriBeforeApi29(Uri uri)
        {
            try
            {
                return UriUtils.Uri2File(uri)?.Path;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
