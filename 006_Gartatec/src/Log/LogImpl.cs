/*
 * Loggers format each entry as level, local timestamp and logger name separated by tabs, then hand
 * the line to the singleton manager. The manager writes it to every registered appender in the
 * order they were added. It keeps its loggers in a list sorted by case-insensitive name, finds or
 * inserts them by binary search, and gives each new logger the current default level. Appenders
 * wrap a TextWriter (console or file) or the Debug output. Entries at Error or more severe, or
 * from a logger with auto-flush on, flush all appenders at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Gartatec.Log
{
    sealed class TextWriterAppender : IAppender
    {
        private static TextWriterAppender _consoleAppender;
        private readonly TextWriter _textWriter;
        /// <summary>
        /// True only when the appender owns the writer, as file appenders do. In that case Close
        /// closes the writer and disposes _source; otherwise Close only flushes, so a shared writer
        /// such as Console.Out stays usable.
        /// </summary>
        private readonly bool _canClose;
        private readonly IDisposable _source;

        public static IAppender ConsoleAppender
        {
            get
            {
                // Created on first access and reused afterwards, which lets the manager's Contains
                // check keep it from being registered twice.
                if (_consoleAppender == null)
                    _consoleAppender = new TextWriterAppender(Console.Out, false, null);    // 不需要关闭
                return _consoleAppender;
            }
        }

        public TextWriterAppender(TextWriter tw, bool canClose, IDisposable src)
        {
            if (tw == null)
                throw new ArgumentNullException();
            _textWriter = tw;
            _canClose = canClose;
            _source = src;
        }

        public void Close()
        {
            if (_canClose)
            {
                _textWriter.Close();
                if (_source != null)
                    _source.Dispose();
            }
            else
            {
                _textWriter.Flush();
            }
        }

        public void Write(string str)
        {
            _textWriter.Write(str);
        }

        public void WriteLine(string str)
        {
            _textWriter.WriteLine(str);
        }

        public void WriteLine()
        {
            _textWriter.WriteLine();
        }

        public void Flush()
        {
            _textWriter.Flush();
        }
    }

    sealed class LogImpl : ILog
    {
        private readonly string _name;
        private string _asmInfo;
        private bool _asmInfoDumped = false;
        private Level _level = Level.Debug;
        private bool _autoFlush = false;
        /// <summary>
        /// Used as a set of full exception type names; the values are unused. An exception whose
        /// chain contains one of these types is logged at Info instead of the requested level.
        /// </summary>
        private static Dictionary<string, object> _dictSuppressedExceptions;
        static LogImpl()
        {
            _dictSuppressedExceptions = new Dictionary<string, object>();
            lock (_dictSuppressedExceptions)
            {
                var list = new[]
                {
                    "Ionic.Zip.ZipException","Ionic.Zlib.ZlibException",
                    "System.Net.WebException",
                    "System.InsufficientMemoryException",
                    "System.OutOfMemoryException",
                    "System.Threading.ThreadAbortException"
                };
                foreach (string exType in list)
                    _dictSuppressedExceptions[exType] = null;
            }
        }

        public LogImpl(string name)
        {
            if (name == null)
                throw new ArgumentNullException();
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public void InitAssembly(System.Reflection.Assembly asm)
        {
            _asmInfo = asm.FullName;
        }

        public string AssemblyInfo
        {
            get { return _asmInfo; }
            set { _asmInfo = value; }
        }

        public Level LogLevel
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public bool IsLevelEnabled(Level level)
        {
            // Lower Level values are more severe, so a level is enabled when it is at or below the
            // logger's setting. With Warn (3), Error (2) is written and Info (4) is not; with Off
            // (0), everything from Fatal to Debug is blocked. With no appenders registered nothing
            // is enabled, so no message is formatted.
            return level <= _level && LogMgrImpl.Instance.Appenders.Count > 0;
        }

        public bool IsAutoFlush
        {
            get { return _autoFlush; }
            set { _autoFlush = value; }
        }

        private string GetLevelString(Level level)
        {
            // Names are padded to five characters so the tab-separated columns line up. Off and
            // any undefined value map to an empty string.
            switch (level)
            {
                case Level.None: return "None ";
                case Level.Fatal: return "Fatal";
                case Level.Error: return "Error";
                case Level.Warn: return "Warn ";
                case Level.Info: return "Info ";
                case Level.Debug: return "Debug";
                default: return string.Empty;
            }
        }

        private void WriteLine(string str)
        {
            // Before the first line this logger writes, the assembly text from InitAssembly or
            // AssemblyInfo is written once as its own Info-style line. If that text is empty at
            // the time, it is checked again on later lines.
            if (!_asmInfoDumped && !string.IsNullOrEmpty(_asmInfo))
            {
                StringBuilder sb = new StringBuilder();
                DumpLevelTimeName(Level.Info, sb);
                sb.Append(_asmInfo);
                LogMgrImpl.Instance.WriteLine(sb.ToString());
                _asmInfoDumped = true;
            }
            LogMgrImpl.Instance.WriteLine(str);
        }

        public void Log(Level level, string message)
        {
            if (!IsLevelEnabled(level))
                return;
            StringBuilder sb = new StringBuilder();
            DumpLevelTimeName(level, sb);
            sb.Append(message);
            WriteLine(sb.ToString());
            AutoFlush(level);
        }

        [Conditional("LOG_ASSERT")]
        private void DebugAssert(Level level, string message)
        {
            if (level <= Level.Warn)
                return;
        }

        private void AutoFlush(Level level)
        {
            // Flushes every appender, not only those this logger used. Fatal and Error entries
            // flush even without auto-flush, and None and Off also pass the <= Error test.
            if (_autoFlush || level <= Level.Error)
                LogMgrImpl.Instance.Flush();
        }

        private void DumpLevelTimeName(Level level, StringBuilder sb)
        {
            sb.Append(GetLevelString(level)); // Level
            sb.Append('\t');
            // The "s" format gives sortable year-month-day, T, hour:minute:second local time with
            // no time-zone offset.
            sb.Append(DateTime.Now.ToString("s"));
            sb.Append('\t');
            sb.Append(_name); // Name
            sb.Append('\t');
        }

        public void Log(Level level, string format, params object[] args)
        {
            if (!IsLevelEnabled(level))
                return;
            StringBuilder sb = new StringBuilder();
            DumpLevelTimeName(level, sb);
            // Formatting happens only after the level check, so disabled entries cost no
            // string.Format call. A malformed format string throws from here to the caller.
            sb.Append(string.Format(format, args));
            string str = sb.ToString();
            WriteLine(str);
            AutoFlush(level);
        }

        private static bool IsSuppressed(Exception ex)
        {
            if (ex == null)
                return false;
            string typeName = ex.GetType().FullName;
            lock (_dictSuppressedExceptions)
            {
                if (_dictSuppressedExceptions.ContainsKey(typeName))
                    return true;
            }
            // Recurses through the InnerException chain, so a listed type nested at any depth
            // counts. For example, a WebException wrapped in another exception still drops the
            // entry to Info.
            return IsSuppressed(ex.InnerException);
        }

        public void Log(Level level, Exception ex)
        {
            if (ex == null)
                return;
            // The downgrade happens before the level check, so under the manager's default Warn
            // level a suppressed exception is not written at all.
            if (IsSuppressed(ex))
                level = Level.Info;
            if (!IsLevelEnabled(level))
                return;
            StringBuilder sb = new StringBuilder();
            DumpLevelTimeName(level, sb);
            // The exception dump starts on a new line after the header and includes the full type
            // name, message, source, stack trace and inner exceptions.
            sb.AppendLine();
            LogMgr.DumpException(sb, ex);
            string str = sb.ToString();
            WriteLine(str);
            AutoFlush(level);
        }

        public void Log(Level level, string message, Exception ex)
        {
            // A null exception drops the whole entry, including the message.
            if (ex == null)
                return;
            if (IsSuppressed(ex))
                level = Level.Info;
            if (!IsLevelEnabled(level))
                return;
            StringBuilder sb = new StringBuilder();
            DumpLevelTimeName(level, sb);
            sb.Append(message);
            sb.AppendLine();
            LogMgr.DumpException(sb, ex);
            string str = sb.ToString();
            WriteLine(str);
            AutoFlush(level);
        }
    }

    sealed class LogMgrImpl : ILogManager
    {
        public static LogMgrImpl Instance
        {
            get { return _instance; }
        }
        /// <summary>
        /// Both lists are exposed only through the read-only wrappers below. These are live views,
        /// so callers see later additions but cannot change the lists.
        /// </summary>
        private List<IAppender> _appenders = new List<IAppender>();
        private List<ILog> _logs = new List<ILog>();
        /// <summary>
        /// This level is given to each logger that GetLogger creates. Changing it later does not
        /// affect loggers that already exist.
        /// </summary>
        private Level _defLevel = Level.Warn;
        private IList<IAppender> _readOnlyAppenders;
        private IList<ILog> _readOnlyLogs;

        private LogMgrImpl()
        {
            _readOnlyAppenders = new System.Collections.ObjectModel.ReadOnlyCollection<IAppender>(_appenders);
            _readOnlyLogs = new System.Collections.ObjectModel.ReadOnlyCollection<ILog>(_logs);
        }

        public IList<IAppender> Appenders
        {
            get { return _readOnlyAppenders; }
        }

        public IAppender AddFileAppender(string path, bool append)
        {
            try
            {
                // MOD 111129 增加对文件夹的自动创建
                FileMode mode = append ? FileMode.Append : FileMode.Create;
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                // The appender owns both the StreamWriter and the FileStream, so ClearAppenders
                // closes the file. Any failure, including directory creation, returns null and
                // adds nothing. Each call adds a new appender, even for a path that is already
                // open.
                FileStream fs = new FileStream(path, mode, FileAccess.Write);
                TextWriterAppender app = new TextWriterAppender(new StreamWriter(fs), true, fs);
                _appenders.Add(app);
                return app;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IAppender AddConsoleAppender()
        {
            IAppender app = TextWriterAppender.ConsoleAppender;
            // The console and debug appenders are single shared instances. The Contains check
            // makes a repeated call return the registered one instead of causing every line to be
            // written twice.
            if (_appenders.Contains(app))
                return app;
            _appenders.Add(app);
            return app;
        }

        public IAppender AddDebugAppender()
        {
            IAppender app = DebugAppender.Instance;
            if (_appenders.Contains(app))
                return app;
            _appenders.Add(app);
            return app;
        }

        public void AddAppender(IAppender appender)
        {
            if (!_appenders.Contains(appender))
                _appenders.Add(appender);
        }

        public void ClearAppenders()
        {
            // File appenders close their files here, the console appender only flushes, and the
            // debug appender does nothing. With no appenders left, the loggers' IsLevelEnabled
            // returns false for every level.
            foreach (IAppender app in _appenders)
                app.Close();
            _appenders.Clear();
        }

        public IList<ILog> Logs
        {
            get { return _readOnlyLogs; }
        }

        static int CompareLogName(string lhs, string rhs)
        {
            return string.Compare(lhs, rhs, StringComparison.CurrentCultureIgnoreCase);
        }

        public ILog GetLogger(string name, bool createIfNoExist = true)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            // Names are trimmed before lookup, and comparison ignores case under the current
            // culture, so " Alpha" and "ALPHA" find the same logger.
            name = name.Trim();
            lock (_logs)
            {
                int left = 0;
                int right = _logs.Count - 1; // in right region
                while (left <= right)
                {
                    int mid = left + (right - left) / 2;
                    int comp = CompareLogName(name, _logs[mid].Name);
                    if (comp < 0)
                    {
                        right = mid - 1;
                    }
                    else if (comp > 0)
                    {
                        left = mid + 1;
                    }
                    else            // Found
                    {
                        return _logs[mid];
                    }
                }
                // When no match is found, left is the insertion point that keeps _logs sorted.
                // Example: with ["Alpha", "Gamma"] and "beta", mid 0 gives comp > 0 so left = 1,
                // then mid 1 gives comp < 0 so right = 0, and the new logger goes in at 1.
                if (createIfNoExist)
                {
                    ILog log = new LogImpl(name);
                    log.LogLevel = _defLevel;
                    _logs.Insert(left, log);
                    return log;
                }
            }
            return null;
        }

        public Level DefaultLevel
        {
            get { return _defLevel; }
            set { _defLevel = value; }
        }

        public void SetAllLogLevelTo(Level level)
        {
            lock (_logs)
            {
                // Changes only the loggers that already exist; DefaultLevel, used for later
                // loggers, stays as it is.
                foreach (ILog log in _logs)
                    log.LogLevel = level;
            }
        }

        public void Write(string str)
        {
            foreach (IAppender appender in _appenders)
                appender.Write(str);
        }

        public void WriteLine(string str)
        {
            foreach (IAppender appender in _appenders)
                appender.WriteLine(str);
        }

        public void WriteLine()
        {
            foreach (IAppender appender in _appenders)
                appender.WriteLine();
        }

        public void Flush()
        {
            foreach (IAppender appender in _appenders)
                appender.Flush();
        }

        /// <summary>
        /// Static field initializers run before Instance is first read, so declaring this field
        /// last in the class does not matter.
        /// </summary>
        private static LogMgrImpl _instance = new LogMgrImpl();
    }

    sealed class DebugAppender : IAppender
    {
        private DebugAppender()
        {
        }

        /// <summary>
        /// Created on first access and reused, like the console appender. Close and Flush do
        /// nothing for this appender.
        /// </summary>
        private static DebugAppender _instance;
        public static IAppender Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DebugAppender();
                return _instance;
            }
        }

        #region IAppender Members

        public void Close()
        {

        }

        public void Write(string str)
        {
            Debug.Write(str);
        }

        public void WriteLine(string str)
        {
            Debug.WriteLine(str);
        }

        public void WriteLine()
        {
            Debug.WriteLine(string.Empty);
        }

        public void Flush()
        {
        }

        #endregion
    }
}
