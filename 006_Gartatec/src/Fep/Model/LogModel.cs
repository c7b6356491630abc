/*
 * Shared logging facade for the model module: every wrapper forwards to one logger named Model,
 * created on the first use of Instance. The public methods only fix the level, from Fatal to
 * Debug, and pass on a message, a format with arguments, an exception, or a message with an
 * exception to the matching private Log overload.
 */
using System;
using System.Reflection;
using Gartatec.Log;

namespace Gartatec.Fep.Model
{
	internal static class LogModel
	{
		private static ILog _log;
		public static ILog Instance
		{
			// Lazy creation: the first read asks LogMgr for the logger and initializes it with the
			// assembly of the code that called this getter. Later reads return the cached
			// instance.
			get
			{
				if (_log != null)
					return _log;

				_log = LogMgr.Instance.GetLogger("Model", true);
				_log.InitAssembly(Assembly.GetCallingAssembly());
				return _log;
			}
		}

		#region wrapper
		static bool IsLevelEnabled(Level level)
		{
			return Instance.IsLevelEnabled(level);
		}
		/// <summary>
		/// These level checks let callers test whether a level is enabled before building a message
		/// for it.
		/// </summary>
		public static bool IsErrorEnabled
		{
			get { return Instance.IsLevelEnabled(Level.Error); }
		}
		public static bool IsWarnEnabled
		{
			get { return Instance.IsLevelEnabled(Level.Warn); }
		}
		public static bool IsInfoEnabled
		{
			get { return Instance.IsLevelEnabled(Level.Info); }
		}
		public static bool IsDebugEnabled
		{
			get { return Instance.IsLevelEnabled(Level.Debug); }
		}
		static void Log(Level level, string message)
		{
			Instance.Log(level, message);
		}
		public static void LogFatal(String message)
		{
			Log(Level.Fatal, message);
		}
		public static void LogError(String message)
		{
			Log(Level.Error, message);
		}
		public static void LogWarn(String message)
		{
			Log(Level.Warn, message);
		}
		public static void LogInfo(String message)
		{
			Log(Level.Info, message);
		}
		public static void LogDebug(String message)
		{
			Log(Level.Debug, message);
		}
		/// <summary>
		/// Formatting of format with args is left to the logger's own Log overload.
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
		/// The exception overloads pass the exception object straight to the logger.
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
		static void Log(Level level, string message, Exception ex)
		{
			Instance.Log(level, message, ex);
		}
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
		#endregion
	}
}
