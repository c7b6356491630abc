/*
 * Holds one lazily created logger for the geometry library and offers level-specific wrappers
 * around it. Instance builds the logger on first read, and the Is...Enabled properties ask it
 * whether a level is on. Each public Log... method fixes a level and forwards to the private Log
 * overload that matches its arguments: a message, a format with arguments, an exception, or a
 * message with an exception.
 */
using System;
using System.Reflection;

using Gartatec.Log;


namespace Gartatec.GeometryLib
{
    internal static class LogGeo
    {
        public static ILog Instance
        {
            get
            {
                // The logger is created once and cached in _log, and later reads return the cached
                // one. The assembly given to InitAssembly is that of the code making the first
                // read, and automatic flushing is switched off.
                if (_log != null)
                    return _log;

                _log = LogMgr.Instance.GetLogger("GeoLib", true);
                _log.InitAssembly(Assembly.GetCallingAssembly());
                _log.IsAutoFlush = false;

                return _log;
            }
        }

        private static bool IsLevelEnabled(Level level)
        {
            return Instance.IsLevelEnabled (level);
        }
        
        /// <summary>
        /// Each check reads Instance, so the first check also creates the logger.
        /// </summary>
        public static bool IsErrorEnabled { get { return Instance.IsLevelEnabled (Level.Error); } }
        public static bool IsWarnEnabled { get { return Instance.IsLevelEnabled (Level.Warn); } }
        public static bool IsInfoEnabled { get { return Instance.IsLevelEnabled (Level.Info); } }
        public static bool IsDebugEnabled { get { return Instance.IsLevelEnabled (Level.Debug); } }
        
        private static void Log(Level level, string message)
        {
        }

        /// <summary>
        /// Each wrapper passes its level and message on unchanged; the format, exception and
        /// message-with-exception groups below follow the same pattern.
        /// </summary>
        public static void LogFatal(string message) {Log(Level.Fatal, message);}
        public static void LogError(string message) {Log(Level.Error, message);}
        public static void LogWarn(string message) { Log(Level.Warn, message); }
        public static void LogInfo(string message) { Log(Level.Info, message); }
        public static void LogDebug(string message) { Log(Level.Debug, message); }
        
        private static void Log(Level level, string format, params object[] args)
        {
        }

        public static void LogFatal(string format, params object[] args) { Log(Level.Fatal, format, args); }
        public static void LogError(string format, params object[] args) { Log(Level.Error, format, args); }
        public static void LogWarn(string format, params object[] args) { Log(Level.Warn, format, args); }
        public static void LogInfo(string format, params object[] args) { Log(Level.Info, format, args); }
        public static void LogDebug(string format, params object[] args) { Log(Level.Debug, format, args); }
        
        private static void Log(Level level, Exception ex)
        {
        }

        public static void LogFatal(Exception ex) {Log(Level.Fatal, ex);}
        public static void LogError(Exception ex) {Log(Level.Error, ex);}
        public static void LogWarn(Exception ex) { Log(Level.Warn, ex); }
        public static void LogInfo(Exception ex) { Log(Level.Info, ex); }
        public static void LogDebug(Exception ex) { Log(Level.Debug, ex); }
        
        private static void Log(Level level, string message, Exception ex)
        {
        }

        public static void LogFatal(string message, Exception ex) { Log(Level.Fatal, message, ex); }
        public static void LogError(string message, Exception ex) { Log(Level.Error, message, ex); }
        public static void LogWarn(string message, Exception ex) { Log(Level.Warn, message, ex); }
        public static void LogInfo(string message, Exception ex) { Log(Level.Info, message, ex); }
        public static void LogDebug(string message, Exception ex) { Log(Level.Debug, message, ex); }

        /// <summary>
        /// Null until Instance is first read.
        /// </summary>
        private static ILog _log;
    }
}
