using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Security.Cryptography;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// Static class for logging
    /// </summary>
    public static class Logger
    {
        #region Enum

        #region Constants
        // default max size of log file is 20mb
        private const int DEFAULT_LOG_SIZE = 20 * 1024 * 1024;
        // maximum number of log file backups
        private const int MAX_NO_OF_BACKUPS = 3;
        // minimum size of log file (in bytes) - 20kb
        private const int MINIMUM_LOG_SIZE = 20 * 1024;
        #endregion Constants
        #region Variables
        /// <summary>
        /// Used to lock data fields during writes and reads
        /// </summary>
        private static readonly object s_objLock = new object();

        // value of process id
        private static readonly int s_processID;
        // full path of log file (log folder and log file name)
        private static string s_fullPath;
        // log file name
        private static string s_logFileName = "application.log";
        // log folder
        private static string s_logFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        // minimal logging level for log file
        private static LoggingLevel s_loggingLevel = LoggingLevel.NoLogging;
        // maximum size of the log file
        private static int s_maxLogSize = DEFAULT_LOG_SIZE;
        // used to synchronize file rolloving - acquire the mutex while rolling over files
        private static string s_mutexName;
        #endregion Variables

        #region Imports
        /// <summary>
        /// Gets the current thread id.
        /// </summary>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();
        #endregion Imports
        #endregion Enum
        #region Constructors
        /// <summary>
        /// Initializes the <see cref="Logger"/> class.
        /// </summary>
        static Logger()
        {
            // Field initializers have already set the folder and file name, so the full path and
            // the mutex name can be derived here before any message is logged.
            OnFileNameChanged();
            // Cached once, since every header line carries this id.
            s_processID = Process.GetCurrentProcess().Id;
        }
        #endregion Constructors

        #region Events

        /// <summary>
        /// Delegate which handles the log message event.
        /// </summary>
        public delegate void MessageLoggedEventHandler(LoggingLevel level, string message);
        /// <summary>
        /// Occurs when message is logged.
        /// </summary>
        public static event MessageLoggedEventHandler MessageLogged;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public static string Header { get; set; }

        /// <summary>
        /// Gets and sets LoggingLevel.
        /// </summary>
        public static LoggingLevel Level
        {
            get
            {
                lock (s_objLock)
                {
                    return s_loggingLevel;
                }
            }
            set
            {
                lock (s_objLock)
                {
                    s_loggingLevel = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the log file name.
        /// </summary>
        /// <value>The name of the log file.</value>
        public static string LogFileName
        {
            get
            {
                lock (s_objLock)
                {
                    return s_logFileName;
                }
            }
            set
            {
                lock (s_objLock)
                {
                    // Only the file name part is kept, so "logs\app.log" becomes "app.log". The
                    // folder is set only through LogFolder.
                    s_logFileName = Path.GetFileName(value);
                    // Called under the lock so the path and the mutex name derived from it change
                    // together.
                    OnFileNameChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the log folder.
        /// </summary>
        /// <value>The log folder.</value>
        public static string LogFolder
        {
            get
            {
                lock (s_objLock)
                {
                    return s_logFolder;
                }
            }
            set
            {
                lock (s_objLock)
                {
                    // A relative path is resolved against the current directory at the time of
                    // this call, not at write time.
                    s_logFolder = new DirectoryInfo(value).FullName;
                    OnFileNameChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum size of the log file.
        /// </summary>
        /// <value>The maximum size of the log.</value>
        public static int MaxLogSize
        {
            get
            {
                lock (s_objLock)
                {
                    return s_maxLogSize;
                }
            }
            set
            {
                lock (s_objLock)
                {
                    // Anything under 20 KB (20480 bytes) is rejected and the current limit stays
                    // unchanged.
                    if (value < MINIMUM_LOG_SIZE)
                    {
                        throw new ArgumentException();
                    }
                    s_maxLogSize = value;
                }
            }
        }
        #endregion Properties
        #region Methods

        /// <summary>
        /// Gets the level name.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>Logging level for passed log level</returns>
        public static string GetLevelName(LoggingLevel level)
        {
            // Names are padded to five characters so the level column lines up in the file.
            switch (level)
            {
                case LoggingLevel.Fatal:
                    return "FATAL";
                case LoggingLevel.Error:
                    return "ERROR";
                case LoggingLevel.Warning:
                    return "WARN ";
                case LoggingLevel.Information:
                    return "INFO ";
                case LoggingLevel.Debug:
                    return "DEBUG";
                case LoggingLevel.Trace:
                    return "TRACE";
            }
            // Values outside the named levels still produce a five-character name.
            return "*BAD*";
        }

        /// <summary>
        /// Gets the string representation of the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>String representation of exception</returns>
        public static string GetExceptionMessage(Exception exception)
        {
            // The exception must not be null, since its Message is read without a check. Layout:
            // the outer message and type sit at indent 0 with its stack trace at 1. The first
            // inner exception sits at 1 with its trace at 2, the next at 2 and 3, and so on.
            using (StringWriter writer = new StringWriter())
            {
                writer.WriteLine("An exception occurred");
                using (IndentedTextWriter w = new IndentedTextWriter(writer, "\t"))
                {
                    w.WriteLine(exception.Message);
                    w.WriteLine("Type: {0}", exception.GetType());
                    WriteStackTrace(w, exception.StackTrace);

                    if (exception.InnerException != null)
                    {
                        // WriteStackTrace left the indent raised. It is reset here, and again
                        // inside WriteInnerException, so the nesting depth alone decides the
                        // indent.
                        w.Indent = 1;
                        WriteInnerException(w, exception.InnerException, 1);
                        w.Flush();
                    }
                    else
                        w.Flush();
                }
                return writer.ToString();
            }
        }

        /// <summary>
        /// Logs messages with "debug" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Debug(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Debug, format, arguments);
        }
        /// <summary>
        /// Logs messages with "error" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Error(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Error, format, arguments);
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void Exception(Exception exception)
        {
            // Write exception message as error message
            string message = GetExceptionMessage(exception);
            // Only one string is passed, so the overload without a header is chosen with an empty
            // argument list. Braces in the exception text are therefore written literally.
            LogMessage(LoggingLevel.Error, message);
        }
        /// <summary>
        /// Logs messages with "fatal" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Fatal(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Fatal, format, arguments);
        }

        /// <summary>
        /// Logs messages with "info" level.
        /// </summary>
        public static void Info(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Information, format, arguments);
        }

        /// <summary>
        /// Logs message in log file.
        /// </summary>
        /// <param name="level">The logging level.</param>
        /// <param name="header">The message header.</param>
        /// <param name="format">The format of logged message.</param>
        /// <param name="arguments">The arguments for format.</param>
        public static void LogMessage(LoggingLevel level, string header, string format, params object[] arguments)
        {
            // Serializes the threads of this process. The named mutex below serializes processes
            // writing to the same path.
            lock (s_objLock)
            {
                // The level filter applies only to the file. MessageLogged is raised after this
                // block for every call, even when the level is filtered out or the write failed,
                // and its handlers run while s_objLock is held.
                if (IsEnabledFor(level))
                {
                    try
                    {
                        // only one process may access a log file - acquire the lock
                        using (Mutex mutex = CreateMutex())
                        {
                            try
                            {
                                // The mutex is not initially owned, so this blocks without a
                                // timeout until no other process is writing or rolling over the
                                // same file.
                                mutex.WaitOne();
                            }
                            catch (AbandonedMutexException)
                            {
                                // the mutex was abandoned. Usually because of "Global" security restrictions.
                                //we don't care: in this case every process will create its own Mutex.
                            }
                            try
                            {
                                // The file is opened and closed for each message, so no process
                                // keeps it open between writes and it can be renamed during
                                // rollover.
                                using (StreamWriter writer = GetWriter(s_fullPath))
                                {
                                    writer.BaseStream.Seek(0, SeekOrigin.End);
                                    WriteHeader(writer, level, header);
                                    WriteMessage(writer, format, arguments);
                                    writer.WriteLine();
                                    writer.Flush();

                                    // Checked after writing, so the file can exceed the limit by
                                    // up to one message before it rolls over.
                                    if (writer.BaseStream.Length >= s_maxLogSize)
                                    {
                                        // The file must be closed before it can be renamed. The
                                        // using block disposing it again afterwards is harmless.
                                        writer.Close();
                                        RolloverAllFiles();
                                    }
                                }
                            }
                            finally
                            {
                                // Released in finally so a failed write does not leave other
                                // processes waiting.
                                mutex.ReleaseMutex();
                                mutex.Close();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // if messages can't be logged, the user is not bothered with exceptions
                    }
                }
                // Invoke MessageLogged event
                if (arguments.Length != default(int))
                    OnMessageLogged(level, string.Format(format, arguments));
                else
                    OnMessageLogged(level, format);
            }
        }
        /// <summary>
        /// Logs messages with "trace" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Trace(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Trace, format, arguments);
        }
        /// <summary>
        /// Logs messages with "warn" level.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Warning(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Warning, format, arguments);
        }

        internal static void LogMessage(LoggingLevel level, string format, params object[] arguments)
        {
            // Uses the shared static Header. AddinLogger passes its own header instead.
            LogMessage(level, Header, format, arguments);
        }

        /// <summary>
        /// Creates the mutex.
        /// </summary>
        /// <returns>Mutex</returns>
        private static Mutex CreateMutex()
        {
            bool exist;

            // The same name in every process opens the same kernel object.
            return new Mutex(false, s_mutexName, out exist);
        }

        /// <summary>
        /// Gets the name of the mutex.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Mutex name from SHA1 hash of path</returns>
        private static string GetMutexName(string filePath)
        {
            SHA1CryptoServiceProvider hashAlg = new SHA1CryptoServiceProvider();
            // The path is lowercased before hashing, so paths that differ only by case share one
            // mutex. Hashing also keeps the path's backslashes out of the name.
            byte[] hash = hashAlg.ComputeHash(Encoding.Unicode.GetBytes(filePath.ToLower()));
 
            // The result is "Global\Mutex_" followed by 40 hex digits from the 20-byte SHA-1 hash.
            // The Global prefix makes the mutex visible across sessions.
            StringBuilder sb = new StringBuilder(@"Global\Mutex_");
            foreach (byte b in hash)
                sb.AppendFormat("{0:X2}", b);
            return sb.ToString();
        }

        /// <summary>
        /// Gets the writer for log file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>StreamWriter</returns>
        private static StreamWriter GetWriter(string filePath)
        {
            // Checked on every write, so a missing folder is recreated, including after LogFolder
            // changes.
            if (!Directory.Exists(s_logFolder))
                Directory.CreateDirectory(s_logFolder);
            // FileMode.Append creates the file when it is missing, which is how a new file starts
            // after rollover. FileShare.Read lets other processes read it, but not write to it,
            // while it is open.
            FileStream stream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
            stream.Seek(0, SeekOrigin.End);
            return new StreamWriter(stream);
        }

        /// <summary>
        /// Check if logging level is enabled.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>True if level is enabled</returns>
        private static bool IsEnabledFor(LoggingLevel level)
        {
            // Relies on the enum order: a message passes when its level is at or above the
            // configured one.
            return (level >= s_loggingLevel);
        }

        /// <summary>
        /// Called when file name changes.
        /// </summary>
        private static void OnFileNameChanged()
        {
            s_fullPath = Path.Combine(s_logFolder, s_logFileName);
            s_mutexName = GetMutexName(s_fullPath);
        }

        /// <summary>
        /// Called when message is logged.
        /// </summary>
        /// <param name="level">The log level</param>
        /// <param name="message">The message</param>
        private static void OnMessageLogged(LoggingLevel level, string message)
        {
            if (MessageLogged != null)
                MessageLogged(level, message);
        }

        /// <summary>
        /// Rollover files if size is bigger than default.
        /// </summary>
        private static void RolloverAllFiles()
        {
            // Runs from the highest number down so each target is vacated before a file moves into
            // it. With three backups, .2 goes to .3 (the old .3 is deleted), .1 goes to .2, then
            // the live file goes to .1. The oldest backup is dropped and at most three remain.
            for (int i = MAX_NO_OF_BACKUPS; i > 0; i--)
            {
                string fileName = string.Format("{0}.{1}", s_fullPath, i);
                string tempName;
                if (i == 1)
                    tempName = s_fullPath;
                else
                    tempName = string.Format("{0}.{1}", s_fullPath, i - 1);
                // A failed step is skipped and the loop goes on with the next lower number.
                try
                {
                    if (File.Exists(fileName))
                        File.Delete(fileName);
                    File.Move(tempName, fileName);
                }
                catch (IOException)
                {
                    // the "tempName" log file might not exist yet
                }
                catch (UnauthorizedAccessException)
                {
                    // if the log file is in use by another process, we can't write anything there
                }
            }
        }
        /// <summary>
        /// Write log file header.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="level">The logging level</param>
        private static void WriteHeader(TextWriter writer, LoggingLevel level, string header)
        {
            string levelName = GetLevelName(level);
            // Local time, not UTC.
            DateTime now = DateTime.Now;
            // Columns: the timestamp with milliseconds, the process id padded to 5, the native OS
            // thread id padded to 6, and the level padded to 5. These are followed by ": " when
            // there is no header, or by "[header]: " with the header padded to 6, e.g. "[Sync  ]:
            // ".
            writer.Write("{0} {1, -5} {2, -6} {3, -5} {4}",
                         now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                         s_processID, GetCurrentThreadId(), levelName, 
                         string.IsNullOrEmpty(header) ? ": " : "");
            if (string.IsNullOrEmpty(header) == false)
                writer.Write("[{0, -6}]: ", header);
        }

        /// <summary>
        /// Write inner exception to log file.
        /// </summary>
        /// <param name="w">IndentedTextWriter</param>
        /// <param name="exception">Exception</param>
        /// <param name="i">Indentation</param>
        private static void WriteInnerException(IndentedTextWriter w, Exception exception, int i)
        {
            w.Indent = i;
            w.Write("Inner exception: ");
            w.WriteLine(exception.Message);
            w.WriteLine("Type: {0}", exception.GetType());
            WriteStackTrace(w, exception.StackTrace);

            if (exception.InnerException != null)
                WriteInnerException(w, exception.InnerException, i + 1);
        }

        /// <summary>
        /// Write message to log file.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        private static void WriteMessage(TextWriter writer, string format, params object[] arguments)
        {
            // With no arguments the text is written as it is, so braces in it are never parsed as
            // format items.
            if (arguments.Length == 0)
                writer.Write(format);
            else
                writer.Write(format, arguments);
        }

        /// <summary>
        /// Write exception stack trace to log file.
        /// </summary>
        /// <param name="w">IndeentedTextWriter</param>
        /// <param name="stackTrace">Stack trace</param>
        private static void WriteStackTrace(IndentedTextWriter w, string stackTrace)
        {
            // The raised indent is not undone here; callers reset it before the next block. The
            // "Stack trace" heading is written even when the trace is null or empty.
            w.Indent++;
            w.WriteLine("Stack trace");

            // Strip out blank lines in stack trace
            if (string.IsNullOrEmpty(stackTrace))
                return;

            bool pendingNewLine = false;
            bool empty = false;

            // Each run of '\r' and '\n' characters becomes one WriteLine. "\r\n" pairs and blank
            // lines thus collapse to a single line break, and IndentedTextWriter indents the next
            // frame.
            foreach (char ch in stackTrace)
            {
                if (ch == '\n' || ch == '\r')
                {
                    if (!empty)
                    {
                        pendingNewLine = true;
                    }
                    empty = true;
                }
                else
                {
                    empty = false;
                }

                if (empty)
                {
                    if (pendingNewLine)
                    {
                        w.WriteLine();
                        pendingNewLine = false;
                    }
                }
                else
                {
                    w.Write(ch);
                }
            }
            // Ends the last frame so the following text starts on a new line.
            w.WriteLine();
        }
        #endregion Methods
    }
}
