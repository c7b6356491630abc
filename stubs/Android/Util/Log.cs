// Stand-in for the Android host: Android.Util.Log writes to standard error (the phone's log).
using System;

namespace Android.Util
{
    public static class Log
    {
        public static bool Quiet { get; set; }
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Error(string tag, string msg, Exception e) => Write("E", tag, msg + " " + e);

        /// <summary>
        /// This returns 0, unlike Android, which returns the number of bytes written.
        /// </summary>
        private static int Write(string level, string tag, string msg)
        {
            if (!Quiet) Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            return 0;
        }
    }
}
