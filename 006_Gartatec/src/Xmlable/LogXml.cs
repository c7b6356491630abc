/*
 * Creates the shared "Xmlable" logger from LogMgr on first use and keeps it in a static field that
 * later calls reuse. Each helper fixes its level. The two LogAndThrowException overloads log at
 * Fatal and then throw, so code after a call to them never runs.
 */
using System;
using System.Reflection;
using Gartatec.Log;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Module logger named "Xmlable". Every helper forwards to Instance at the level in its name.
    /// </summary>
    internal static class LogXml
    {
        private static ILog _log = null;
        public static ILog Instance
        {
            get
            {
                if (_log != null)
                    return _log;

                _log = LogMgr.Instance.GetLogger("Xmlable", true);
                // Initialized with the assembly that made the first call to this getter.
                _log.InitAssembly(Assembly.GetCallingAssembly());
                return _log;
            }
        }

        /// <summary>
        /// Lets callers skip building debug text when the Debug level is off.
        /// </summary>
        public static bool IsDebugEnabled { get { return Instance.IsLevelEnabled(Level.Debug); } }

        public static void LogDebug(string format, params object[] args) { Instance.Log(Level.Debug, format, args); }

        public static void LogError(Exception ex) { Instance.Log(Level.Error, ex); }
        public static void LogDebug(Exception ex) { Instance.Log(Level.Debug, ex); }

        public static void LogError(string message, Exception ex) { Instance.Log(Level.Error, message, ex); }
        public static void LogWarn(string message, Exception ex) { Instance.Log(Level.Warn, message, ex); }

        /// <summary>
        /// Logs a fatal record, then throws an XmlableException.
        /// </summary>
        public static void LogAndThrowException(string str)
        {
            Instance.Log(Level.Fatal, str);
            throw new XmlableException(str);
        }

        public static void LogAndThrowException(string str, Exception ex)
        {
            Instance.Log(Level.Fatal, str, ex);
            throw new XmlableException(str, ex);
        }
    }
}
