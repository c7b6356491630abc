/*
 * Logger contract: a named log with assembly information, a level threshold and optional
 * auto-flush, plus Log overloads for plain text, format arguments and exceptions.
 */
using System;
using System.Reflection;
using System.Resources;

namespace Gartatec.Log
{
	/// <summary>
	/// ILog interface
	/// </summary>
	public interface ILog
	{
		string Name { get; }
		void InitAssembly(Assembly asm);

		string AssemblyInfo { get; set; }
		Level LogLevel { get; set; }

		bool IsLevelEnabled(Level level);
		bool IsAutoFlush { get; set; }

		void Log(Level level, string message);
		void Log(Level level, string format, params object[] args);
		void Log(Level level, Exception ex);
		void Log(Level level, string message, Exception ex);
	}
}
