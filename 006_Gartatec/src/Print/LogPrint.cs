/*
 * Gives the print module one shared logger named "Print", created on first use, and static
 * shortcuts that forward to it. Each level check, plain message, format, exception and
 * message-plus-exception overload goes through one private Log overload per argument shape. That
 * overload passes a fixed Level to the shared logger. The LogAndThrowException pair records at
 * Fatal and then throws a PrintException with the same text, so one call gives the caller both the
 * log entry and the exception.
 */
using System;
using System.Reflection;
using Gartatec.Log;

namespace Gartatec.Print
{
    internal static class LogPrint
    {
        /// <summary>
        /// Stays null until Instance is first read; after that it holds the same logger for the
        /// rest of the process.
        /// </summary>
        private static ILog _log = null;
        public static ILog Instance
        {
            get
            {
                // Every wrapper below goes through Instance, so whichever call comes first creates
                // the logger.
                if (_log != null)
                    return _log;

                _log = LogMgr.Instance.GetLogger("Print", true);
                // GetCallingAssembly reports the assembly of the method that invoked this getter,
                // and the logger receives it only once, when the logger is created.
                _log.InitAssembly(Assembly.GetCallingAssembly());
                return _log;
            }
        }

        private static bool IsLevelEnabled(Level level) { return Instance.IsLevelEnabled(level); }
        public static bool IsErrorEnabled { get { return Instance.IsLevelEnabled(Level.Error); } }
        public static bool IsWarnEnabled { get { return Instance.IsLevelEnabled(Level.Warn); } }
        public static bool IsInfoEnabled { get { return Instance.IsLevelEnabled(Level.Info); } }
        public static bool IsDebugEnabled { get { return Instance.IsLevelEnabled(Level.Debug); } }

        private static void Log(Level level, string message) { Instance.Log(level, message); }
        public static void LogFatal(string message) { Log(Level.Fatal, message); }
        public static void LogError(string message) { Log(Level.Error, message); }
        public static void LogWarn(string message) { Log(Level.Warn, message); }
        public static void LogInfo(string message) { Log(Level.Info, message); }
        public static void LogDebug(string message) { Log(Level.Debug, message); }

        /// <summary>
        /// The format string and arguments go to the logger unchanged, and the logger does the
        /// formatting.
        /// </summary>
        private static void Log(Level level, string format, params object[] args) { Instance.Log(level, format, args); }
        public static void LogFatal(string format, params object[] args) { Log(Level.Fatal, format, args); }
        public static void LogError(string format, params object[] args) { Log(Level.Error, format, args); }
        public static void LogWarn(string format, params object[] args) { Log(Level.Warn, format, args); }
        public static void LogInfo(string format, params object[] args) { Log(Level.Info, format, args); }
        public static void LogDebug(string format, params object[] args) { Log(Level.Debug, format, args); }

        private static void Log(Level level, Exception ex) { Instance.Log(level, ex); }
        public static void LogFatal(Exception ex) { Log(Level.Fatal, ex); }
        public static void LogError(Exception ex) { Log(Level.Error, ex); }
        public static void LogWarn(Exception ex) { Log(Level.Warn, ex); }
        public static void LogInfo(Exception ex) { Log(Level.Info, ex); }
        public static void LogDebug(Exception ex) { Log(Level.Debug, ex); }

        private static void Log(Level level, string message, Exception ex) { Instance.Log(level, message, ex); }
        public static void LogFatal(string message, Exception ex) { Log(Level.Fatal, message, ex); }
        public static void LogError(string message, Exception ex) { Log(Level.Error, message, ex); }
        public static void LogWarn(string message, Exception ex) { Log(Level.Warn, message, ex); }
        public static void LogInfo(string message, Exception ex) { Log(Level.Info, message, ex); }
        public static void LogDebug(string message, Exception ex) { Log(Level.Debug, message, ex); }

        /// <summary>
        /// 记录一个fatal级的日志，然后抛出一个PrintException异常
        /// </summary>
        public static void LogAndThrowException(string str)
        {
            // The entry is logged before the throw, so it is recorded even if a caller later
            // catches and discards the exception.
            Log(Level.Fatal, str);
            throw new PrintException(str);
        }

        /// <summary>
        /// 记录一个fatal级的日志，然后抛出一个PrintException异常
        /// </summary>
        public static void LogAndThrowException(string str, Exception ex)
        {
            Log(Level.Fatal, str, ex);
            // The inner exception is both logged and wrapped, so the cause appears in the log and
            // in the thrown PrintException.
            throw new PrintException(str, ex);
        }
    }
}
