/*
 * Static logging front for the measurement code: every call goes to one lazily created logger
 * named "Measurement", obtained from LogMgr. Four families of wrappers (plain message, format with
 * arguments, exception, message with exception) each bind one of five levels and forward to the
 * shared Instance, which is created on first use.
 */
using System;

namespace Gartatec.Measurement
{
    static class LogMeasure
    {
        /// <summary>
        /// Created on the first Instance access and reused afterwards.
        /// </summary>
        static Gartatec.Log.ILog _log;
        public static Gartatec.Log.ILog Instance
        {
            // GetCallingAssembly reports the assembly of the method calling this getter; for the
            // wrappers below that is this class's own assembly. The logger is initialised with it
            // right after creation.
            get
            {
                if (_log != null) return _log;
                _log = Gartatec.Log.LogMgr.Instance.GetLogger("Measurement", true);
                _log.InitAssembly(System.Reflection.Assembly.GetCallingAssembly());
                return _log;
            }
        }
       static bool IsLevelEnabled(Gartatec.Log.Level level) { return Instance.IsLevelEnabled(level); }
        /// <summary>
        /// Each level check forwards to the logger; Fatal has no check property.
        /// </summary>
        public static bool IsErrorEnabled { get { return Instance.IsLevelEnabled(Gartatec.Log.Level.Error); } }
        public static bool IsWarnEnabled { get { return Instance.IsLevelEnabled(Gartatec.Log.Level.Warn); } }
        public static bool IsInfoEnabled { get { return Instance.IsLevelEnabled(Gartatec.Log.Level.Info); } }
        public static bool IsDebugEnabled { get { return Instance.IsLevelEnabled(Gartatec.Log.Level.Debug); } }
        /// <summary>
        /// Plain messages reach the logger unchanged.
        /// </summary>
        static void Log(Gartatec.Log.Level level, string message) { Instance.Log(level, message); }
        public static void LogFatal(string message) { Log(Gartatec.Log.Level.Fatal, message); }
        public static void LogError(string message) { Log(Gartatec.Log.Level.Error, message); }
        public static void LogWarn(string message) { Log(Gartatec.Log.Level.Warn, message); }
        public static void LogInfo(string message) { Log(Gartatec.Log.Level.Info, message); }
        public static void LogDebug(string message) { Log(Gartatec.Log.Level.Debug, message); }

        /// <summary>
        /// Format and arguments are passed to the logger separately, not formatted here.
        /// </summary>
        static void Log(Gartatec.Log.Level level, string format, params object[] args) { Instance.Log(level, format, args); }
        public static void LogFatal(string format, params object[] args) { Log(Gartatec.Log.Level.Fatal, format, args); }
        public static void LogError(string format, params object[] args) { Log(Gartatec.Log.Level.Error, format, args); }
        public static void LogWarn(string format, params object[] args) { Log(Gartatec.Log.Level.Warn, format, args); }
        public static void LogInfo(string format, params object[] args) { Log(Gartatec.Log.Level.Info, format, args); }
        public static void LogDebug(string format, params object[] args) { Log(Gartatec.Log.Level.Debug, format, args); }
        
        /// <summary>
        /// Exception-only entries hand the exception object itself to the logger.
        /// </summary>
        static void Log(Gartatec.Log.Level level, Exception ex) { Instance.Log(level, ex); }
        public static void LogFatal(Exception ex) { Log(Gartatec.Log.Level.Fatal, ex); }
        public static void LogError(Exception ex) { Log(Gartatec.Log.Level.Error, ex); }
        public static void LogWarn(Exception ex) { Log(Gartatec.Log.Level.Warn, ex); }
        public static void LogInfo(Exception ex) { Log(Gartatec.Log.Level.Info, ex); }
        public static void LogDebug(Exception ex) { Log(Gartatec.Log.Level.Debug, ex); }

        /// <summary>
        /// Message and exception reach the logger together in one call.
        /// </summary>
        static void Log(Gartatec.Log.Level level, string message, Exception ex) { Instance.Log(level, message, ex); }
        public static void LogFatal(string message, Exception ex) { Log(Gartatec.Log.Level.Fatal, message, ex); }
        public static void LogError(string message, Exception ex) { Log(Gartatec.Log.Level.Error, message, ex); }
        public static void LogWarn(string message, Exception ex) { Log(Gartatec.Log.Level.Warn, message, ex); }
        public static void LogInfo(string message, Exception ex) { Log(Gartatec.Log.Level.Info, message, ex); }
        public static void LogDebug(string message, Exception ex) { Log(Gartatec.Log.Level.Debug, message, ex); }
    }
}
