/*
 * Static facade over a logger named "Product" obtained from LogMgr. The logger is created on the
 * first read of Instance and kept in a static field. Every level check and log call goes through
 * that property, so whichever member is used first triggers creation. Four overload families
 * (plain message, format with arguments, exception, and message with exception) each offer Fatal,
 * Error, Warn, Info and Debug. Each family funnels into one private Log overload that forwards to
 * the matching ILog.Log call.
 */
using System;

using Gartatec.Log;
namespace Gartatec.Production
{
    static class LogProd
    {
        /// <summary>
        /// Null until Instance is first read, and never reset afterwards.
        /// </summary>
        static ILog _log = null;
        public static ILog Instance
        {
            get
            {
                if (_log != null)
                    return _log;

                // Created and initialised only on the first read of Instance; later reads return
                // the cached logger.
                _log = LogMgr.Instance.GetLogger("Product", true);
                // GetCallingAssembly reports the assembly of the method that called this getter on
                // that first read.
                _log.InitAssembly(System.Reflection.Assembly.GetCallingAssembly());
                return _log;
            }
        }

        /// <summary>
        /// Only this private helper takes a Level; the public Is*Enabled properties query Instance
        /// directly, and there is no property for Fatal.
        /// </summary>
        static bool IsLevelEnabled(Level level)
        {
            return Instance.IsLevelEnabled(level);
        }

        public static bool IsErrorEnabled
        {
            get
            {
                return Instance.IsLevelEnabled(Level.Error);
            }
        }

        public static bool IsWarnEnabled
        {
            get
            {
                return Instance.IsLevelEnabled(Level.Warn);
            }
        }

        public static bool IsInfoEnabled
        {
            get
            {
                return Instance.IsLevelEnabled(Level.Info);
            }
        }

        public static bool IsDebugEnabled
        {
            get
            {
                return Instance.IsLevelEnabled(Level.Debug);
            }
        }
        
        /// <summary>
        /// Plain-message family: a single string argument resolves to these overloads in preference
        /// to the params form below.
        /// </summary>
        static void Log(Level level, string message)
        {
            Instance.Log(level, message);
        }

        public static void LogFatal(string message)
        {
            Log(Level.Fatal, message);
        }

        public static void LogError(string message)
        {
            Log(Level.Error, message);
        }

        public static void LogWarn(string message)
        {
            Log(Level.Warn, message);
        }

        public static void LogInfo(string message)
        {
            Log(Level.Info, message);
        }

        public static void LogDebug(string message)
        {
            Log(Level.Debug, message);
        }

        /// <summary>
        /// Format family: the format and arguments are passed to ILog unformatted.
        /// </summary>
        static void Log(Level level, string format, params object[] args)
        {
            Instance.Log(level, format, args);
        }
        
        public static void LogFatal(string format, params object[] args)
        {
            Log(Level.Fatal, format, args);
        }

        public static void LogError(string format, params object[] args)
        {
            Log(Level.Error, format, args);
        }

        public static void LogWarn(string format, params object[] args)
        {
            Log(Level.Warn, format, args);
        }

        public static void LogInfo(string format, params object[] args)
        {
            Log(Level.Info, format, args);
        }

        public static void LogDebug(string format, params object[] args)
        {
            Log(Level.Debug, format, args);
        }

        /// <summary>
        /// Exception-only family: the level and exception go straight to ILog.
        /// </summary>
        static void Log(Level level, Exception ex)
        {
            Instance.Log(level, ex);
        }

        public static void LogFatal(Exception ex)
        {
            Log(Level.Fatal, ex);
        }

        public static void LogError(Exception ex)
        {
            Log(Level.Error, ex);
        }

        public static void LogWarn(Exception ex)
        {
            Log(Level.Warn, ex);
        }

        public static void LogInfo(Exception ex)
        {
            Log(Level.Info, ex);
        }

        public static void LogDebug(Exception ex)
        {
            Log(Level.Debug, ex);
        }

        /// <summary>
        /// Message-with-exception family.
        /// </summary>
        static void Log(Level level, string message, Exception ex)
        {
            Instance.Log(level, message, ex);
        }

        /// <summary>
        /// With a string and an Exception, C# prefers this exact-match overload over the params
        /// format overload, so the exception is logged as an exception and not as a format
        /// argument.
        /// </summary>
        public static void LogFatal(string message, Exception ex)
        {
            Log(Level.Fatal, message, ex);
        }

        public static void LogError(string message, Exception ex)
        {
            Log(Level.Error, message, ex);
        }

        public static void LogWarn(string message, Exception ex)
        {
            Log(Level.Warn, message, ex);
        }

        public static void LogInfo(string message, Exception ex)
        {
            Log(Level.Info, message, ex);
        }

        public static void LogDebug(string message, Exception ex)
        {
            Log(Level.Debug, message, ex);
        }
    }
}
