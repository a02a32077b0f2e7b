using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// Represents the logger that handles application logging. All the methods of the Logger class are static 
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Represents the delegate that handles the MessageLogged event of the system logger
        /// </summary>
        /// <param name="level">Specifies the logging level of the message to be logged</param>
        /// <param name="message">The message that should be logged</param>	
        public delegate void MessageLoggedEventHandler(LoggingLevel level, string message);		

        /// <summary>
        ///     The Collected Logs Folder is the subfolder of the Log Folder that the product uses to
        ///     save logging data that is collected at the request of the user.
        /// </summary>
        private const string COLLECTED_LOGS_FOLDER = @"CollectedLogs";

        /// <summary>Default Max Log Size is 20MB</summary>
        private const int DEFAULT_LOG_SIZE = 20971520;

        /// <summary>Maximum number of backup files</summary>
        private const int MAX_NO_OF_BACKUPS = 3;

        /// <summary>Minimum Log Size is 20KB</summary>
        private const int MINIMUM_LOG_SIZE = 20480;

        /// <summary>Gets folder in which collected logs are stored</summary>
        public static string CollectedLogsFolder
        {
            // Built on every read, so it follows any later change to LogFolder.
            get { return Path.Combine(LogFolder, COLLECTED_LOGS_FOLDER); }
        }


        /// <summary>Gets or sets the header to use for all messages</summary>
        public static string Header { get; set; }

        /// <summary>Gets or sets the logging level used for logging messages</summary>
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


        /// <summary>Gets o sets the name of the log file</summary>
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
                    // Only the file name part is kept and any directory in the value is dropped,
                    // so the folder has to be set through LogFolder.
                    s_logFileName = Path.GetFileName(value);

                    // Runs inside the lock so the full path and mutex name change together with
                    // the name.
                    OnFileNameChanged();
                }
            }
        }

		/// <summary>Gets or sets the path of the folder where log file is stored</summary>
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
                    // A relative path is resolved against the current directory at the moment it
                    // is set.
                    s_logFolder = new DirectoryInfo(value).FullName;

                    OnFileNameChanged();
                }
            }
        }

		/// <summary>Gets or sets the Max Log Size</summary>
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
                    // Values below 20480 bytes are rejected and the current size is left
                    // unchanged.
                    if (value < MINIMUM_LOG_SIZE)
                    {
                        throw new ArgumentException();
                    }

                    s_maxLogSize = value;
                }
            }
        }

		/// <summary>
		/// Logs a message with debug logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void Debug(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Debug, format, arguments);
        }

		/// <summary>
		/// Logs a message with error logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void Error(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Error, format, arguments);
        }

		/// <summary>
		/// Logs an exception
		/// </summary>
		/// <param name="exception">The exception to be logged</param>
        public static void Exception(Exception exception)
        {
            // Exceptions are always logged at Error level and with the current Header.
            string message = GetExceptionMessage(exception);
            LogMessage(LoggingLevel.Error, message);
        }

		/// <summary>
		/// Logs a message with fatal logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void Fatal(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Fatal, format, arguments);
        }


        /// <summary>
		/// Gets the string representation of the specified exception 
		/// </summary>
		/// <param name="exception">The exception to be converted to string representation</param>
        public static string GetExceptionMessage(Exception exception)
        {
            string message;
            using (var sw = new StringWriter())
            {
                sw.WriteLine("An exception occurred");
                using (var w = new IndentedTextWriter(sw, "\t"))
                {
                    w.WriteLine(exception.Message);
                    w.WriteLine("Type: {0}", exception.GetType());
                    WriteStackTrace(w, exception.StackTrace);

                    if (exception.InnerException != null)
                    {
                        w.Indent = 1;
                        // Each inner exception sets its own indent. The first inner exception
                        // lines up with the outer stack trace and its own trace is one tab deeper.
                        // For example: outer message at 0, its trace at 1, first inner at 1, its
                        // trace at 2, second inner at 2.
                        WriteInnerException(w, exception.InnerException, 1);
                        w.Flush();
                    }
                    else
                        w.Flush();
                }
                message = sw.ToString();
            }

            return message;
        }

        /// <summary>
        /// Gets the string representation of the specified LogginLevel
        /// </summary>
        /// <param name="level">The LogginLevel to be converted to string representation</param>
        public static string GetLevelName(LoggingLevel level)
        {
            // Names are padded to five characters so the message column lines up in the file.
            // Unknown values map to "*BAD*".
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
                case LoggingLevel.UiMessage:
                    return "UIMSG";
                case LoggingLevel.Debug:
                    return "DEBUG";
                case LoggingLevel.Trace:
                    return "TRACE";
                default:
                    return "*BAD*";
            }
        }

		/// <summary>
		/// Logs a message with information logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void Info(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Information, format, arguments);
        }

		/// <summary>
		/// Logs a message with specified logging level and header 
		/// </summary>
		/// <param name="level">The logging level</param>
		/// <param name="header">The message header</param>
		/// <param name="format">A composite format string</param>
        /// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void LogMessage(LoggingLevel level, string header, string format, params object[] arguments)
        {
            // This lock serializes writes and setting changes within the process. The named mutex
            // below does the same across processes.
            lock (s_objLock)
            {
                if (IsEnabledFor(level))
                {
                    // Any failure to open, write or roll over the file is swallowed, so the file
                    // step never throws to the caller and the event below still fires.
                    try
                    {
                        using (Mutex m = CreateMutex())
                        {
                            try
                            {
                                // An abandoned mutex still passes ownership to this thread, so the
                                // write goes ahead after another process ended while holding it.
                                m.WaitOne();
                            }
                            catch (AbandonedMutexException) { }

                            try
                            {
                                // We open the file in append mode
                                using (StreamWriter writer = GetWriter(s_fullPath))
                                {
                                    // Be sure to write at the end of the file
                                    writer.BaseStream.Seek(0, SeekOrigin.End);

                                    WriteHeader(writer, level, header);
                                    WriteMessage(writer, format, arguments);
                                    writer.WriteLine();
                                    writer.Flush();

                                    // If the file has exceeded the MaxLogSize, we rollover the log files
                                    if (writer.BaseStream.Length >= s_maxLogSize)
                                    {
                                        // The writer is closed before renaming because an open
                                        // handle would block moving the file.
                                        writer.Close();

                                        // Rollover happens while the mutex is still held, so no
                                        // other process writes between the size check and the
                                        // renames.
                                        RolloverAllFiles();
                                    }
                                }
                            }
                            finally
                            {
                                m.ReleaseMutex();
                                m.Close();
                            }
                        }
                    }
                    catch (Exception) { }
                }

                // The event receives the text without timestamp or header, and it is raised even
                // when the level filter skipped the file write. Formatting only when arguments
                // exist lets a message with braces and no arguments pass through verbatim.
                if (arguments.Length > 0)
                    OnMessageLogged(level, string.Format(format, arguments));
                else
                    OnMessageLogged(level, format);
            }
        }

		/// <summary>
		/// Logs a message with specified logging level
		/// </summary>
		/// <param name="level">The logging level</param>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void LogMessage(LoggingLevel level, string format, params object[] arguments)
        {
            LogMessage(level, Header, format, arguments);
        }
		
		/// <summary>
		/// Occurs when the system logger logs a message
		/// </summary>        
		public static event MessageLoggedEventHandler MessageLogged;	

		/// <summary>
		/// Logs a message with trace logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void Trace(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Trace, format, arguments);
        }

		/// <summary>
		/// Logs a message with UI Message logging level 
		/// </summary>
		/// <param name="message">The message to be logged</param>
		/// <param name="dialogResult">Specifies the result of the dialog result</param>
        public static void UiMessage(string message, string dialogResult)
        {
            // The combined text is passed as a format string with no arguments, so any braces in
            // the message or result are written literally.
            LogMessage(LoggingLevel.UiMessage, message + " [" + dialogResult + "]");
        }

		
		/// <summary>
		/// Logs a message with warning logging level 
		/// </summary>
		/// <param name="format">A composite format string</param>
		/// <param name="arguments">An object array that contains zero or more objects to format.</param>
        public static void Warning(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Warning, format, arguments);
        }

        /// <summary>
        /// The static constructor of the Logger class
        /// </summary>
        static Logger()
        {
            s_logFileName = "application.log";
            s_logFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            s_loggingLevel = LoggingLevel.NoLogging;
            s_maxLogSize = DEFAULT_LOG_SIZE;
            s_objLock = new object();

            // Computes the initial full path and mutex name so the first write has both.
            OnFileNameChanged();
        }

        /// <summary>
        /// Creates mutex
        /// </summary>
        /// <returns>Mutex object</returns>
        private static Mutex CreateMutex()
        {
            bool mutexCreated = false;
            // The mutex starts unowned. Whether it was newly created is ignored because every
            // caller waits on it either way.
            return new Mutex(false, s_mutexName, out mutexCreated);
        }

        /// <summary>
        /// Gets name of the mutex
        /// </summary>
        /// <param name="filePath">Full path of the log file</param>
        /// <returns>Name of the mutex</returns>
        private static string GetMutexName(string filePath)
        {
            // First we create the SHA1 object that we use to get a hash
            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();

            // Next, we get the bytes from the file path. 
            // To make the name independent of the path's casing, we convert the string to lower case first
            byte[] buffer = Encoding.Unicode.GetBytes(filePath.ToLower());

            // Compute the hash
            byte[] hashBytes = sha.ComputeHash(buffer);

            // Converts the hash bytes to string
            StringBuilder sb = new StringBuilder("Global\\Mutex_");
            // The name is "Global\Mutex_" plus 40 uppercase hex digits from the 20-byte SHA-1.
            // Every process logging to the same path, in any session, therefore shares one mutex,
            // and the path's separators stay out of the name.
            foreach (byte hashByte in hashBytes)
            {
                sb.AppendFormat("{0:X2}", hashByte);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the Stream used to write log data
        /// </summary>
        /// <param name="filePath">Full path of the log file</param>
        /// <returns>StreamWriter object</returns>
        private static StreamWriter GetWriter(string filePath)
        {
            // We create the log folder if it does not exist
            if (!Directory.Exists(s_logFolder))
            {
                // Checked on every write, so a folder removed while running is created again.
                Directory.CreateDirectory(s_logFolder);
            }

            // We open a stream for appending text to the log file
            // We explicitly set FileShare to Read to allow other processeses to do the same at the same time
            var stream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);

            // Be sure to write at the end of the file
            stream.Seek(0, SeekOrigin.End);

            // The StreamWriter owns the FileStream, so disposing the writer closes the file.
            return new StreamWriter(stream);
        }

        /// <summary>
        /// Checks to see if the current logging level will support the specified logging level
        /// </summary>
        /// <param name="level">The logging level</param>
        /// <returns>True if the current logging level supports the specified logging level, otherwise False</returns>
        private static bool IsEnabledFor(LoggingLevel level)
        {
            // Depends on the declared order of the LoggingLevel values: a message is written when
            // its level is at or above the configured one.
            return level >= s_loggingLevel;
        }

        /// <summary>
		/// Updates the full path of the log file and the mutex name after the file name or folder changes. 
		/// </summary>
        private static void OnFileNameChanged()
        {
            s_fullPath = Path.Combine(s_logFolder, s_logFileName);
            // The mutex name comes from the full path, so changing the folder or file name
            // switches to a different cross-process mutex.
            s_mutexName = GetMutexName(s_fullPath);
        }


        /// <summary>
		/// Raises the MessageLogged event
		/// </summary>
		/// <param name="level">The logginh level</param>
		/// <param name="message">The message logged</param>
		private static void OnMessageLogged(LoggingLevel level, string message)
        {
            if (MessageLogged != null)
            {
                // Handlers run on the calling thread inside the logger lock. A handler that logs
                // again re-enters the lock and recurses, and an exception from a handler reaches
                // the caller.
                MessageLogged(level, message);
            }
        }

		/// <summary>
		/// Performs the rollover of the log files
		/// </summary>
        private static void RolloverAllFiles()
        {
            // Current file with the highest extension is discarded,
            // files are renamed starting from the highest extension
            for (int i = MAX_NO_OF_BACKUPS; i > 0; i--)
            {
                // With three backups, i=3 deletes log.3 and moves log.2 to log.3, i=2 moves log.1
                // to log.2, and i=1 moves log to log.1. The current file is then absent until the
                // next write creates it.
                string oldName = string.Format("{0}.{1}", s_fullPath, i);
                string newName = (i == 1) ? s_fullPath : string.Format("{0}.{1}", s_fullPath, i - 1);

                // A failed step, such as a backup that does not exist yet, is ignored and the loop
                // carries on with the next one.
                try
                {
                    if (File.Exists(oldName))
                    {
                        File.Delete(oldName);
                    }

                    // Move current file to oldName
                    File.Move(newName, oldName);
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }

        /// <summary>
        /// Writes the log header
        /// </summary>
        /// <param name="writer">The TextWriter object</param>
        /// <param name="level">The logging level</param>
        /// <param name="header">The message header</param>
        private static void WriteHeader(TextWriter writer, LoggingLevel level, string header)
        {
            string levelName = GetLevelName(level);
            DateTime now = DateTime.Now;
            // Local time with milliseconds, then the level name left-aligned in five characters.
            writer.Write(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} ", now, levelName));

            if (!String.IsNullOrEmpty(header))
            {
                // The header is left-aligned to at least six characters and is never cut. It is
                // omitted when null or empty.
                writer.Write(string.Format("[{0,-6}]", header));
            }

            writer.Write(": ");
        }
        
        /// <summary>
        /// Logs the inner exceptions and stack trace
        /// </summary>
        /// <param name="w">The indented text writer</param>
        /// <param name="exception">The inner exceptions</param>
        /// <param name="i">The position of writer's tab</param>
        private static void WriteInnerException(IndentedTextWriter w, Exception exception, int i)
        {
            w.Indent = i;

            w.Write("Inner exception: ");
            w.WriteLine(exception.Message);
            w.WriteLine("Type: {0}", exception.GetType());
            
            WriteStackTrace(w, exception.StackTrace);

            if (exception.InnerException != null)
            {
                // Recurses once per nested inner exception, one tab deeper each time.
                WriteInnerException(w, exception.InnerException, i + 1);
            }
        }
        
        /// <summary>
        /// Writes the message and its parameters into logs
        /// </summary>
        /// <param name="writer">The TextWriter object</param>
        /// <param name="format">A composite format string</param>
        /// <param name="arguments">A pbject array that contains zero or more objects to format</param>
        private static void WriteMessage(TextWriter writer, string format, params object[] arguments)
        {
            // Without arguments the text is written verbatim, so braces in it do not need
            // escaping.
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
        /// Logs the stack trace of an exception
        /// </summary>
        /// <param name="w">The indented text writer</param>
        /// <param name="stackTrace">The stack trace of the exception</param>
        private static void WriteStackTrace(IndentedTextWriter w, string stackTrace)
        {
            // The indent is raised and never restored, so callers set Indent explicitly before
            // writing the next section.
            w.Indent++;
            w.WriteLine("Stack trace");

            if (string.IsNullOrEmpty(stackTrace))
                return;

            // Each run of consecutive CR and LF characters becomes a single WriteLine. "\r\n"
            // endings and blank lines collapse to one break, and every frame gets the writer's
            // indent.
            bool insertLineBreak = false;
            bool inLineBreak = false;
            foreach (char c in stackTrace)
            {
                if (c == '\n' || c == '\r')
                {
                    if (!inLineBreak) insertLineBreak = true;
                    inLineBreak = true;
                }
                else
                {
                    inLineBreak = false;
                }
                if (inLineBreak)
                {
                    if (insertLineBreak)
                    {
                        w.WriteLine();
                        insertLineBreak = false;
                    }
                }
                else
                {
                    w.Write(c);
                }
            }
 
            // Ends the line of the last frame.
            w.WriteLine();
        }

        /// <summary>A generic object used for locking</summary>
        private static readonly object s_objLock;

        /// <summary>Path of the log file</summary>
        private static string s_fullPath;

        /// <summary>Name of the log file</summary>
        private static string s_logFileName;

        /// <summary>Name of the log folder</summary>
        private static string s_logFolder;

        /// <summary>Enables or disables logging of messages on different logging levels</summary>
        private static LoggingLevel s_loggingLevel;

        /// <summary>Specified max allowed size of log files</summary>
        private static int s_maxLogSize;

        /// <summary>Name of mutex</summary>
        private static string s_mutexName;
    }
}
