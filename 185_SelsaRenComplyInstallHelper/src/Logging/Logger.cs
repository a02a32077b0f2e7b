using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace SelsaRen.Comply.Install.Helper.Logging
{
    /// <summary>
    /// Logs messages to file. A different Logger instance is generated per process. 
    /// This class uses static member AppDomain statistics.
    /// </summary>
    public static class Logger
    {
        #region Delegates

        public delegate void MessageLoggedEventHandler(LoggingLevel level, string message);
        #endregion

        #region Event Definitions

        public static event MessageLoggedEventHandler MessageLogged;

        #endregion

        #region Private Constants

        private const int MINIMUM_LOG_SIZE = 20 * 1024;
        private const int DEFAULT_LOG_SIZE = 20 * 1024 * 1024;
        private const int MAX_NO_OF_BACKUPS = 3;
        #endregion

        #region Private Variables

        /// <summary>
        /// The process ID is cached once and written into every log line header.
        /// </summary>
        private static readonly int s_processID;
        private static readonly object s_objLock = new object();

        // log settings
        private static int s_maxLogSize = DEFAULT_LOG_SIZE;
        /// <summary>
        /// Nothing is written until a level is configured; ConfigureLogging raises it to
        /// Information.
        /// </summary>
        private static LoggingLevel s_loggingLevel = LoggingLevel.NoLogging;

        private static string s_logFileName = "application.log";
        /// <summary>
        /// This starts as the assembly file path, not a folder, and is replaced when the logger is
        /// configured.
        /// </summary>
        private static string s_logFolder = Assembly.GetExecutingAssembly().Location;

        private static string s_fullPath;
        private static string s_mutexName;
        #endregion

        #region Win API

        /// <summary>
        /// Gets current thread id
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern uint GetCurrentThreadId();

        #endregion

        #region Constructor

        static Logger()
        {
            // This must run before the configurator logs, so the path and mutex name exist even
            // before the folder is set.
            OnFileNameChanged();

            // Initialize process-specific members
            // static members are initialized only once per AppDomain
            s_processID = System.Diagnostics.Process.GetCurrentProcess().Id;

            // This runs inside the static constructor. The Info call it makes re-enters the logger
            // on the same thread, and that re-entry is allowed because the C# lock is re-entrant.
            LoggerConfigurator.ConfigureLogging();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the max log size.
        /// </summary>
        /// <value>The max log size.</value>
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
                    // A maximum below 20 KB is rejected, so rotation cannot happen after nearly
                    // every message.
                    if (value < MINIMUM_LOG_SIZE)
                    {
                        throw new ArgumentException();
                    }

                    s_maxLogSize = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the level of logging.
        /// </summary>
        /// <value>The level of logging.</value>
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
        /// Gets or sets the name of the log file.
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
                    // Only the file name part is kept, so any directory given with it is dropped
                    // in favour of LogFolder.
                    s_logFileName = Path.GetFileName(value);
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
                    DirectoryInfo info = new DirectoryInfo(value);
                    s_logFolder = info.FullName;
                    OnFileNameChanged();
                }
            }
        }
        #endregion

        #region Logging Methods

        /// <summary>
        /// Logs debug information.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void Debug(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Debug, format, arguments);
        }

        /// <summary>
        /// Logs the specified error.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Error(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Error, format, arguments);
        }

        /// <summary>
        /// Logs the specified exception information.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void Exception(Exception exception)
        {
            string exceptionMessage = GetExceptionMessage(exception);
            LogMessage(LoggingLevel.Error, exceptionMessage);
        }

        /// <summary>
        /// Logs the specified fatal error information.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Fatal(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Fatal, format, arguments);
        }

        /// <summary>
        /// Logs the specified information.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Info(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Information, format, arguments);
        }

        /// <summary>
        /// Outputs trace information.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        [System.Diagnostics.Conditional("TRACE")]
        public static void Trace(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Trace, format, arguments);
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Warning(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Warning, format, arguments);
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Creates a mutex.
        /// </summary>
        /// <returns></returns>
        private static Mutex CreateMutex()
        {
            bool ignore;
            // The named mutex is shared across processes, so every process writing to the same
            // file path serialises its writes, not just threads within this process.
            Mutex mutex = new Mutex(false, s_mutexName, out ignore);

            return mutex;
        }

        /// <summary>
        /// Gets the exception message.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns></returns>
        private static string GetExceptionMessage(Exception exception)
        {
            using (StringWriter innerWriter = new StringWriter())
            {
                innerWriter.WriteLine("An exception occurred");

                using (IndentedTextWriter writer = new IndentedTextWriter(innerWriter, "\t"))
                {
                    writer.WriteLine(exception.Message);
                    writer.WriteLine("Type: {0}", exception.GetType());
                    WriteStackTrace(writer, exception.StackTrace);

                    if (exception.InnerException != null)
                    {
                        // handle inner exception
                        writer.Indent = 1;
                        WriteInnerException(writer, exception.InnerException, 1);
                        writer.Flush();
                    }
                    else
                    {
                        // done
                        writer.Flush();
                    }
                }

                return innerWriter.ToString();
            }
        }

        /// <summary>
        /// Gets the level name.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns></returns>
        private static string GetLevelName(LoggingLevel level)
        {
            switch (level)
            {
                case LoggingLevel.Fatal:
                    return "FATAL";

                case LoggingLevel.Error:
                    return "ERROR";

                case LoggingLevel.Warning:
                    return "WARN";

                case LoggingLevel.Information:
                    return "INFO";

                case LoggingLevel.Debug:
                    return "DEBUG";

                case LoggingLevel.Trace:
                    return "TRACE";

                default:
                    return "*BAD*";
            }
        }

        /// <summary>
        /// Gets the name of the mutex.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        private static string GetMutexName(string filePath)
        {
            SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider();

            // The path is lowercased before hashing so that paths differing only in case map to
            // the same mutex, matching how Windows file names behave. The Global prefix makes the
            // mutex visible across sessions.
            byte[] bytes = Encoding.Unicode.GetBytes(filePath.ToLower());
            byte[] hash = provider.ComputeHash(bytes);

            StringBuilder builder = new StringBuilder(@"Global\Mutex_");

            foreach (byte b in hash)
            {
                builder.AppendFormat("{0:X2}", b);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets the writer.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        private static StreamWriter GetWriter(string filePath)
        {
            if (!Directory.Exists(s_logFolder))
            {
                // if the specified folder does not exist
                // attempt to create it
                Directory.CreateDirectory(s_logFolder);
            }

            // FileShare.Read lets other readers view the log while it is open for appending.
            FileStream stream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
            stream.Seek(0, SeekOrigin.End);

            StreamWriter writer = new StreamWriter(stream);

            return writer;
        }

        /// <summary>
        /// Determines whether the log is enabled for the specified level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>
        /// 	<c>true</c> if the log is enabled for the specified level; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsEnabledFor(LoggingLevel level)
        {
            // Higher enum values are more severe, so a message is written when its level is at or
            // above the threshold; NoLogging is int.MaxValue, so nothing passes it.
            return (level >= s_loggingLevel);
        }

        /// <summary>
        /// Checks the logging level then processes the request.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="format">The format.</param>
        /// <param name="arguments">The arguments.</param>
        private static void LogMessage(LoggingLevel level, string format,
            params object[] arguments)
        {
            lock (s_objLock)
            {
                if (IsEnabledFor(level))
                {
                    try
                    {
                        using (Mutex mutex = CreateMutex())
                        {
                            
                            // acquire mutex lock
                            try
                            {
                                // WaitOne has no timeout, so a writer that keeps holding the mutex
                                // blocks logging in every process.
                                mutex.WaitOne();
                            }
                            catch (AbandonedMutexException)
                            {
                                // abandoned mutex signifies that a
                                // process has terminated while holding
                                // the mutex. Ignore this event and acquire
                                // the mutex since we have no knowledge
                                // of the state of the code the other process
                                // was executing
                            }

                            try
                            {
                                // attempt to acquire write file
                                using (StreamWriter writer = GetWriter(s_fullPath))
                                {
                                    // Seeking to the end again keeps appends correct after another
                                    // process has written to the file.
                                    writer.BaseStream.Seek(0, SeekOrigin.End);

                                    // write log message
                                    WriteHeader(writer, GetLevelName(level));
                                    WriteMessage(writer, format, arguments);
                                    writer.WriteLine();
                                    writer.Flush();

                                    // log file rotation
                                    if (writer.BaseStream.Length >= s_maxLogSize)
                                    {
                                        // close current file
                                        writer.Close();

                                        // rollover old files
                                        RolloverAllFiles();
                                    }
                                }
                            }
                            finally
                            {
                                // release lock on mutex
                                mutex.ReleaseMutex();
                                // This runs inside the finally, so the mutex is released even if
                                // writing or rotation throws.
                                mutex.Close();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // forget logging errors
                        // may end up in a recursive argument exception?
                    }
                }

                // Subscribers are notified even when the level is filtered out or writing the file
                // failed.
                if (arguments.Length > 0)
                {
                    OnMessageLogged(level, string.Format(format, arguments));
                }
                else
                {
                    OnMessageLogged(level, format);
                }
            }
        }

        /// <summary>
        /// Called when file name is changed.
        /// </summary>
        private static void OnFileNameChanged()
        {
            s_fullPath = Path.Combine(s_logFolder, s_logFileName);
            s_mutexName = GetMutexName(s_fullPath);
        }

        /// <summary>
        /// Called when a message is logged.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="message">The message.</param>
        private static void OnMessageLogged(LoggingLevel level, string message)
        {
            if (MessageLogged != null)
            {
                MessageLogged(level, message);
            }
        }

        /// <summary>
        /// Rolls over all log files.
        /// </summary>
        private static void RolloverAllFiles()
        {
            // Rotation goes from the oldest slot down, so each file moves into a freed slot. With
            // 3 backups, .2 moves to .3, .1 to .2, and the live file to .1, and the old .3 is
            // deleted.
            for (int i = MAX_NO_OF_BACKUPS; i > 0; i--)
            {
                string backupFileName = string.Format("{0}.{1}", s_fullPath, i);
                string sourceFileName;

                if (i == 1)
                {
                    sourceFileName = s_fullPath;
                }
                else
                {
                    sourceFileName = string.Format("{0}.{1}", s_fullPath, i - 1);
                }

                try
                {
                    if (File.Exists(backupFileName))
                    {
                        File.Delete(backupFileName);
                    }

                    // Failures here are swallowed per step, so one locked backup does not stop the
                    // rest of the rotation.
                    File.Move(sourceFileName, backupFileName);
                }
                catch (IOException)
                {
                    // ignore error
                }
                catch (UnauthorizedAccessException)
                {
                    // ignore error
                }
            }
        }

        /// <summary>
        /// Writes the log file header.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="level">The level.</param>
        private static void WriteHeader(TextWriter writer, string level)
        {
            DateTime time = DateTime.Now;

            // write current time
            writer.Write(time.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            // write header
            writer.Write(" {0, 6} {1, 6} {2}: ", s_processID, Environment.OSVersion.Platform == PlatformID.Win32NT ? GetCurrentThreadId() : (uint)Thread.CurrentThread.ManagedThreadId, level);
        }

        /// <summary>
        /// Writes the inner exception.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="index">The index.</param>
        private static void WriteInnerException(IndentedTextWriter writer,
            Exception exception, int index)
        {
            writer.Indent = index;
            writer.Write("Inner exception: ");
            writer.WriteLine(exception.Message);
            writer.WriteLine("Type: {0}", exception.GetType());
            WriteStackTrace(writer, exception.StackTrace);

            // handle nested exceptions
            if (exception.InnerException != null)
            {
                WriteInnerException(writer, exception.InnerException, index + 1);
            }
        }

        /// <summary>
        /// Writes the specified message; performs formatting if necessary.
        /// </summary>
        /// <remarks>
        /// If the msg string contains formatting characters, then
        /// the msg string is applied to String.Format with the
        /// specified arguments. Else, msg is written as is to the
        /// specified TraceWriter.
        /// </remarks>
        /// <param name="writer">The stream.</param>
        /// <param name="format">The msg.</param>
        /// <param name="arguments">The args.</param>
        private static void WriteMessage(TextWriter writer, string format, params object[] arguments)
        {
            // With no arguments the text is written literally, so braces in a plain message do not
            // throw a format error.
            if (arguments.Length == 0)
            {
                writer.Write(format);
            }
            else
            {
                writer.Write(format, arguments);
            }
        }

        /// <summary>
        /// Writes the stack trace.
        /// </summary>
        /// <param name="w">The w.</param>
        /// <param name="stackTrace">The stack trace.</param>
        private static void WriteStackTrace(IndentedTextWriter w, string stackTrace)
        {
            w.Indent++;
            w.WriteLine("Stack trace");

            if (String.IsNullOrEmpty(stackTrace))
            {
                return;
            }

            // Any run of CR and LF characters collapses into a single line break in the indented
            // output.
            bool lineBreakPending = false;
            bool inNewLineSequence = false;

            foreach (char c in stackTrace)
            {
                switch (c)
                {
                    case '\n':
                        {
                            if (!inNewLineSequence)
                            {
                                lineBreakPending = true;
                            }
                            inNewLineSequence = true;
                            break;
                        }
                    case '\r':
                        {
                            if (!inNewLineSequence)
                            {
                                lineBreakPending = true;
                            }
                            inNewLineSequence = true;
                            break;
                        }
                    default:
                        {
                            inNewLineSequence = false;
                            break;
                        }
                }

                if (inNewLineSequence)
                {
                    if (lineBreakPending)
                    {
                        w.WriteLine();
                        lineBreakPending = false;
                    }
                    continue;
                }

                w.Write(c);
            }
            w.WriteLine();
        }
        #endregion
    }
}
