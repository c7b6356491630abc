/*
 * Static logging facade for the cloud client. The first read of Instance asks LogMgr for the
 * logger named "M2CloudClient", initialises it with an assembly and caches it. Every later call
 * reuses that cached logger. Each level-specific method passes its level to one of four private
 * Log overloads, taking a message, a format with arguments, an exception, or a message with an
 * exception, and each of those forwards to the cached logger. The Is*Enabled properties query the
 * same logger, so callers can skip building text for a level that is switched off. No call order
 * is required, because every member reaches the logger through Instance.
 */
using System;
using System.Reflection;
using Gartatec.Log;

namespace Gartatec.M2CloudClient
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Supress unusual warning.")]
	internal static class LogCldClient
	{
		
		/// <summary>
		/// Cached logger. It is null until the first read of Instance and is reused by every read
		/// after that.
		/// </summary>
		static ILog _log;

		public static ILog Instance
		{
			get
			{ 
				if (_log != null)
					return _log;

				// The logger is fetched and initialised once. A non-null _log short-circuits the
				// getter above, so InitAssembly is never repeated.
				_log = LogMgr.Instance.GetLogger("M2CloudClient", true);
				// GetCallingAssembly gives the assembly of the method that invoked this getter on
				// that first read. Later reads keep whatever assembly was registered then.
				_log.InitAssembly(Assembly.GetCallingAssembly());

				return _log;
			}
		}

		/// <summary>
		/// Private counterpart of the public properties below. Those properties call
		/// Instance.IsLevelEnabled directly rather than going through this helper.
		/// </summary>
		private static bool IsLevelEnabled(Level level)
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

		

		private static void Log(Level level, string message)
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
		/// The argument array is handed on unchanged, so the formatting of format with args is left
		/// to the logger.
		/// </summary>
		private static void Log(Level level, string format, params object[] args)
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

		private static void Log(Level level, Exception ex)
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
		/// Carries both a caller message and the exception in a single logger call, rather than the
		/// two separate entries the other overloads would produce.
		/// </summary>
		private static void Log(Level level, string message, Exception ex)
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
	}
}
