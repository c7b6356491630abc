/*
 * Saves a Java throwable's stack trace as UTF-8 text in a file named from the local time in "g"
 * format, with slashes and colons made hyphens; write errors are swallowed.
 */
using System.IO;
using System.Text;

namespace Gartatec.Droid.Utils
{
    public class LogUtil
    {
        public static void SaveLog(string directory, Java.Lang.Throwable throwable)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            try
            {
                var fileName = System.DateTime.Now.ToString("g").Replace('/', '-').Replace(':', '-') + ".txt";
                // directory is joined without a separator, so it must end with one, as
                // GetLogDirectory's result does.
                var path = directory + fileName;
                var data = new UTF8Encoding(true).GetBytes(throwable.StackTrace);
                using (var stream = File.Exists(path) ? File.OpenWrite(path) : File.Create(path))
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
            }
            catch { }
        }
    }
}
