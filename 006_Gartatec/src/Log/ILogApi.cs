using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Gartatec.Log
{
    /// <summary>
    /// 日志级别的定义。
    /// </summary>
    public enum Level
    {
        /// <summary>
        /// 维持当前的设置。
        /// </summary>
        None = -1,
        /// <summary>
        /// 关闭级别。
        /// </summary>
        Off = 0,
        /// <summary>
        /// 严重级别。
        /// </summary>
        Fatal = 1,
        /// <summary>
        /// 错误级别。
        /// </summary>
        Error = 2,
        /// <summary>
        /// 警告级别。
        /// </summary>
        Warn = 3,
        /// <summary>
        /// 信息级别。
        /// </summary>
        Info = 4,
        /// <summary>
        /// 调试级别。
        /// </summary>
        Debug = 5
    }
    /// <summary>
    /// 日志对象的输出接口。
    /// </summary>
    public interface IAppender
    {
        /// <summary>
        /// 写入字符串。
        /// </summary>
        /// <param name="str"></param>
        void Write(string str);
        /// <summary>
        /// 写入一行字符串。
        /// </summary>
        /// <param name="str"></param>
        void WriteLine(string str);
        /// <summary>
        /// 写入一个换行符。
        /// </summary>
        void WriteLine();
        /// <summary>
        /// 刷入缓冲区。
        /// </summary>
        void Flush();
        /// <summary>
        /// 关闭日志对象。
        /// </summary>
        void Close();
    }
    /// <summary>
    /// 日志对象的接口。
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// 获取日志名称。
        /// </summary>
        string Name { get; }
        /// <summary>
        /// 使用指定程序集的信息初始化。用作日志的第一行。
        /// </summary>
        /// <param name="asm"></param>
        void InitAssembly(System.Reflection.Assembly asm);
        /// <summary>
        /// 获取或设置日志对象内部使用的程序集信息。会在第一次写入日志时，作为日志的开始。
        /// </summary>
        string AssemblyInfo { get; set; }
        /// <summary>
        /// 获取或设置日志级别。
        /// </summary>
        Level LogLevel { get; set; }
        /// <summary>
        /// 判断指定的日志级别是否生效。对于生效的日志级别会输出日志。
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        bool IsLevelEnabled(Level level);
        /// <summary>
        /// 获取或设置写入文件的相关操作时，是否立即将缓存中的数据写入文件（调用Flush）。
        /// </summary>
        bool IsAutoFlush { get; set; }
        /// <summary>
        /// 写入指定级别的日志。如果该级别无效则不做任何操作。
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message">消息的正文。</param>
        void Log(Level level, string message);
        /// <summary>
        /// 写入指定级别的日志。如果该级别无效则不做任何操作。
        /// </summary>
        /// <param name="level"></param>
        /// <param name="format">格式定义字符串。</param>
        /// <param name="args">要输出的格式化对象。</param>
        void Log(Level level, string format, params object[] args);
        /// <summary>
        /// 写入异常消息。
        /// </summary>
        /// <param name="level"></param>
        /// <param name="ex"></param>
        void Log(Level level, Exception ex);
        /// <summary>
        /// 写入包含指定消息正文的异常消息。
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        void Log(Level level, string message, Exception ex);
    }
    /// <summary>
    /// 日志管理器的接口。
    /// </summary>
    public interface ILogManager
    {
        /// <summary>
        /// 获取当前管理器下的输出接口列表。
        /// </summary>
        IList<IAppender> Appenders { get; }
        /// <summary>
        /// 添加一个支持文件输出的对象。
        /// </summary>
        /// <param name="path"></param>
        /// <param name="append"></param>
        /// <returns></returns>
        IAppender AddFileAppender(string path, bool append);
        /// <summary>
        /// 添加一个支持控制台输出的对象。
        /// </summary>
        /// <returns></returns>
        IAppender AddConsoleAppender();
        /// <summary>
        /// 添加一个输出到调试窗口的对象。
        /// </summary>
        /// <returns></returns>
        IAppender AddDebugAppender();
        /// <summary>
        /// 添加一个自定义的日志对象。
        /// </summary>
        /// <param name="appender"></param>
        void AddAppender(IAppender appender);
        /// <summary>
        /// 清除当前管理器下的所有日志输出对象。
        /// </summary>
        void ClearAppenders();
        /// <summary>
        /// 获取当前管理器下的所有日志对象列表。
        /// </summary>
        IList<ILog> Logs { get; }
        /// <summary>
        /// 获取一个指定名称的日志对象。
        /// </summary>
        /// <param name="name">日志名称。</param>
        /// <param name="createIfNoExist">
        /// 指定当没有找到日志对象时，是否创建一个。如不创建则返回null。
        /// </param>
        /// <returns></returns>
        ILog GetLogger(string name, bool createIfNoExist = true);
        /// <summary>
        /// 获取或设置创建新日志对象的日志默认级别。
        /// </summary>
        Level DefaultLevel { get; set; }
        /// <summary>
        /// 设置当前管理器下的所有日志对象的日志级别。
        /// </summary>
        /// <param name="level"></param>
        void SetAllLogLevelTo(Level level);
        /// <summary>
        /// 写入字符串到所有日志对象。
        /// </summary>
        /// <param name="str"></param>
        void Write(string str);
        /// <summary>
        /// 写入一行字符串到所有日志对象。
        /// </summary>
        /// <param name="str"></param>
        void WriteLine(string str);
        /// <summary>
        /// 写入一个换行符到所有日志对象。
        /// </summary>
        void WriteLine();
        /// <summary>
        /// 刷新所有日志对象。
        /// </summary>
        void Flush();
    }
    /// <summary>
    /// 针对日志应用的静态类。
    /// </summary>
    public static class LogMgr
    {
        /// <summary>
        /// 获取默认的日志管理器实例。
        /// </summary>
        public static ILogManager Instance
        {
            // Returns the one shared manager held by LogMgrImpl.
            get { return LogMgrImpl.Instance; }
        }

        public const string LogFileExt = ".log";

        /// <summary>
        /// Returns an empty string for a null exception.
        /// </summary>
        public static string DumpException(Exception ex, bool messageOnly = false)
        {
            StringBuilder sb = new StringBuilder();
            DumpException(sb, ex, messageOnly);
            return sb.ToString();
        }


        /// <summary>
        /// Writes the exception, then its inner exceptions, outermost first. A null exception
        /// appends nothing, which also ends the recursion.
        /// </summary>
        public static void DumpException(StringBuilder sb, Exception ex, bool messageOnly = false)
        {
            if (ex == null)
                return;
            // messageOnly is passed down, so the whole chain uses one form.
            if (messageOnly)
            {
                // Compact form: one line per exception as "message (Type)", with any Exception
                // suffix cut from the type name. For example, an InvalidOperationException with
                // message "bad" gives "bad (InvalidOperation)".
                string message = string.IsNullOrEmpty(ex.Message) ?
                    "No message." : ex.Message;
                string exType = ex.GetType().Name;
                if (exType != null && exType.EndsWith("Exception"))  // remove tail
                    exType = exType.Substring(0, exType.Length - "Exception".Length);
                string desc = string.Format("{0} ({1})", message, exType);
                sb.AppendLine(desc);
                // In this form inner exceptions follow on their own lines with no separator.
                DumpException(sb, ex.InnerException, messageOnly);
            }
            else
            {
                // Full form: the full type name, then Message, Source and HelpLink lines only when
                // non-empty, each label followed by a tab.
                sb.AppendLine(ex.GetType().FullName);
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    sb.Append("Message:\t");
                    sb.AppendLine(ex.Message);
                }
                if (!string.IsNullOrEmpty(ex.Source))
                {
                    sb.Append("Source:\t");
                    sb.AppendLine(ex.Source);
                }
                if (!string.IsNullOrEmpty(ex.HelpLink))
                {
                    sb.Append("HelpLink:\t");
                    sb.AppendLine(ex.HelpLink);
                }
                // The StackTrace label is always written. An exception that was never thrown has a
                // null stack trace, which appends just an empty line.
                sb.AppendLine("StackTrace:");
                sb.AppendLine(ex.StackTrace);
                if (ex.InnerException != null)
                {
                    // Separator line before each inner exception, which is dumped in the same full
                    // form.
                    sb.AppendLine("InnerException------");
                    DumpException(sb, ex.InnerException, messageOnly);
                }
            }
        }
    }
}
