/*
 * Builds file paths under the app's external cache directory and its external documents directory;
 * only strings are built, no folder is created here.
 */
using Com.Pelvizo.Utilcode.Util;
using static System.Guid;

namespace Gartatec.Droid.Utils
{
    public static class PathUtil
    {
        /// <summary>
        /// Per-account folder path: the cache path followed by m2Id.
        /// </summary>
        public static string GetAccountDirecotry(Android.Content.Context context, string m2Id)
        {
            return context.GetAppCacheDirPath() + "/" + m2Id;
        }

        public static string CreateImageCachePath(Android.Content.Context context)
        {
            // A fresh GUID per call gives a new png path each time, so cached images don't share a
            // name.
            return string.Format("{0}/{1}.png", context.GetAppCacheDirPath(), NewGuid());
        }

        public static string CreateFileCachePath(Android.Content.Context context, string fileName)
        {
            return context.GetAppCacheDirPath() + "/" + fileName;
        }

        public static string CreateProductTextureCachePath(Android.Content.Context context)
        {
            return string.Format("{0}/{1}.png", GetProductDirecotry(context), NewGuid());
        }

        public static string GetProductDirecotry(Android.Content.Context context)
        {
            return context.GetAppCacheDirPath() + "/product";
        }

        public static string GetAppCacheDirPath(this Android.Content.Context context)
        {
            return context.ExternalCacheDir.Path;
        }

        public static string GetDocumentsAppDirectory()
        {
            // Ends in a separator, so callers append names directly; GetLogDirectory relies on
            // this and also ends in one, as LogUtil.SaveLog expects.
            return PathUtils.ExternalDocumentsPath + Java.IO.File.Separator + "ValvoLio" + Java.IO.File.Separator;
        }

        public static string GetLogDirectory()
        {
            return GetDocumentsAppDirectory() + "Log" + Java.IO.File.Separator;
        }
    }
}
