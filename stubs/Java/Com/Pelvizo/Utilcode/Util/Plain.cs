// Stand-in for the utility library's classes that the app calls and that the 003 binding lacks (StringUtils,
// ToastUtils, ImageUtils, FileUtils, ConvertUtils): plain C# classes under their binding names, over the Android stand-in.
using System;
using System.IO;
using Android.App;
using Android.Graphics;
using Android.Widget;

namespace Com.Pelvizo.Utilcode.Util
{
    public static class StringUtils
    {
        static Android.Content.Res.Resources Resources => ActivityThread.Application?.Resources ?? Android.Content.Res.Resources.System;

        public static string GetString(int id) => Resources.GetString(id);

        public static string GetString(int id, params object[] formatArgs) => Resources.GetString(id, formatArgs);
    }

    public static class ToastUtils
    {
        public static void ShowShort(string text) => Toast.MakeText(ActivityThread.Application, text, ToastLength.Short).Show();

        public static void ShowShort(int resId) => ShowShort(StringUtils.GetString(resId));

        public static void ShowLong(string text) => Toast.MakeText(ActivityThread.Application, text, ToastLength.Long).Show();

        public static void ShowLong(int resId) => ShowLong(StringUtils.GetString(resId));
    }

    public static class ImageUtils
    {
        public static Bitmap GetBitmap(string filePath) => File.Exists(filePath) ? BitmapFactory.DecodeFile(filePath) : null;

        public static bool Save(Bitmap src, string filePath, Bitmap.CompressFormat format) => Save(src, filePath, format, 100, false);

        public static bool Save(Bitmap src, string filePath, Bitmap.CompressFormat format, bool recycle) => Save(src, filePath, format, 100, recycle);

        /// <summary>Writes the bitmap to the file (its folder is made); false for no bitmap or a failed write.</summary>
        public static bool Save(Bitmap src, string filePath, Bitmap.CompressFormat format, int quality, bool recycle)
        {
            if (src == null || string.IsNullOrEmpty(filePath))
                return false;
            try
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(filePath)));
                bool ok;
                using (var stream = File.Create(filePath))
                    ok = src.Compress(format, quality, stream);
                if (recycle)
                    src.Recycle();
                return ok;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }

    public static class FileUtils
    {
        /// <summary>Deletes a file, or a folder with all it holds; true when nothing is left there.</summary>
        public static bool Delete(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;
            if (Directory.Exists(filePath))
                Directory.Delete(filePath, true);
            else if (File.Exists(filePath))
                File.Delete(filePath);
            return !File.Exists(filePath) && !Directory.Exists(filePath);
        }

        /// <summary>Deletes what a folder holds and keeps the folder; false where it is no folder.</summary>
        public static bool DeleteFilesInDir(string dirPath)
        {
            if (string.IsNullOrEmpty(dirPath))
                return false;
            if (!Directory.Exists(dirPath))
                return !File.Exists(dirPath);
            foreach (var f in Directory.GetFiles(dirPath))
                File.Delete(f);
            foreach (var d in Directory.GetDirectories(dirPath))
                Directory.Delete(d, true);
            return true;
        }
    }

    public static class ConvertUtils
    {
        public static int Dp2px(float dpValue) =>
            (int)(dpValue * (ActivityThread.Application?.Resources ?? Android.Content.Res.Resources.System).DisplayMetrics.Density + 0.5f);
    }
}
