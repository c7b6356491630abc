/*
 * Defines log levels and the contract of a log manager, which sends written text to a list of
 * appenders (file, console, debug or custom) and hands out named loggers that share an adjustable
 * default level.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Gartatec.Xmlable;

namespace Gartatec.Log
{
    /// <summary>
    /// Values rise from None (0) to Debug (5), so levels can be compared as integers.
    /// </summary>
    public enum Level{None = 0,Fatal = 1,Error = 2,Warn = 3,Info = 4,Debug = 5}
}
namespace Gartatec.Log
{
    public interface ILogManager
    {
        IList<IAppender> Appenders { get; }
        IAppender AddFileAppender(string path, bool append);
        IAppender AddConsoleAppender();
        IAppender AddDebugAppender();
        void AddAppender(IAppender appender);
        void ClearAppenders();
        void Write(string str);
        void WriteLine(string str);
        void WriteLine();
        void Flush();

        IList<ILog> Logs { get; }
        ILog GetLogger(string name, bool createIfNoExist = true);
        Level DefaultLevel { get; set; }
        void SetAllLogLevelTo(Level level);
    }
}
