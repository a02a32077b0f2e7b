/*
 * Writes timestamped, level-filtered log lines to one file shared by every process that uses the
 * same path, and rolls it over into numbered backups once it grows too large. Each write takes an
 * in-process lock and then a named system mutex derived from the full file path, appends one line,
 * and renames files while still holding both. Changing the folder or file name recomputes the path
 * and the mutex name together, so writers of one file always share one mutex. Every logged
 * message, written or filtered out, is also raised through the MessageLogged event without its
 * header.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Common.Logging
{
    public static class Logger
    {
        public delegate void MessageLoggedEventHandler(LoggingLevel level, string message);

        private const string COLLECTED_LOGS_FOLDER = "CollectedLogs";
        private const int MINIMUM_LOG_SIZE = 20 * 1024;
        private const int MAX_NO_OF_BACKUPS = 3;
        private const int DEFAULT_LOG_SIZE = 20 * 1024 * 1024;
        private static string s_fullPath;
        private static string s_logFileName;
        private static string s_logFolder;
        private static LoggingLevel s_loggingLevel;
        private static int s_maxLogSize;
        private static string s_mutexName;
        private static readonly object s_objLock;
        /// <summary>
        /// Read once in the static constructor, because the process id cannot change while it runs.
        /// </summary>
        private static readonly int s_processId;

        static Logger()
        {
            s_logFileName = "application.log";
            // By default the log sits next to the executing assembly.
            s_logFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            s_loggingLevel = LoggingLevel.NoLogging;
            s_maxLogSize = DEFAULT_LOG_SIZE;
            s_objLock = new object();
            // Folder and file name must be assigned before this call, since it combines them into
            // the path and hashes that path into the mutex name.
            OnFileNameChanged();
            s_processId = System.Diagnostics.Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Evaluated on each access, so it follows any later change to LogFolder.
        /// </summary>
        public static string CollectedLogsFolder => Path.Combine(LogFolder, COLLECTED_LOGS_FOLDER);

        /// <summary>
        /// Read without the lock by the LogMessage overload that takes no header; an empty or null
        /// value changes the line layout in WriteHeader.
        /// </summary>
        public static string Header { get; set; }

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
                    // Only the file name part is kept, so a value such as "logs\app.log" becomes
                    // "app.log"; the folder has to be set through LogFolder.
                    s_logFileName = Path.GetFileName(value);
                    OnFileNameChanged();
                }
            }
        }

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
                    // A relative folder is resolved against the current directory at the time it
                    // is set, so later directory changes do not move the log.
                    s_logFolder = new DirectoryInfo(value).FullName;
                    OnFileNameChanged();
                }
            }
        }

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
                    // The floor is 20 KB (20480 bytes); anything smaller throws before the stored
                    // size changes.
                    if (value < MINIMUM_LOG_SIZE)
                    {
                        throw new ArgumentException();
                    }
                    s_maxLogSize = value;
                }
            }
        }

        public static void Debug(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Debug, format, arguments);
        }

        public static void Error(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Error, format, arguments);
        }

        public static void Exception(Exception exception)
        {
            string message = GetExceptionMessage(exception);
            // The text goes in as a format with no arguments, so braces inside an exception
            // message are written verbatim rather than parsed as format items.
            LogMessage(LoggingLevel.Error, message);
        }

        public static void Fatal(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Fatal, format, arguments);
        }

        public static string GetExceptionMessage(Exception exception)
        {
            using (StringWriter writer = new StringWriter())
            {
                writer.WriteLine("An exception occurred");
                using (IndentedTextWriter indentedWriter = new IndentedTextWriter(writer, "\t"))
                {
                    indentedWriter.WriteLine(exception.Message);
                    indentedWriter.WriteLine("Type: {0}", exception.GetType());
                    WriteStackTrace(indentedWriter, exception.StackTrace);
                    if (exception.InnerException != null)
                    {
                        indentedWriter.Indent = 1;
                        WriteInnerException(indentedWriter, exception.InnerException, 1);
                        indentedWriter.Flush();
                    }
                    else
                    {
                        indentedWriter.Flush();
                    }
                }
                return writer.ToString();
            }
        }

        public static string GetLevelName(LoggingLevel level)
        {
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

        public static void Info(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Information, format, arguments);
        }

        /// <summary>
        /// Holding s_objLock for the whole call serializes threads of this process, and the named
        /// mutex serializes other processes writing the same file. Any failure while opening,
        /// writing or rolling over is swallowed, so logging never throws to the caller, but the
        /// event below is still raised.
        /// </summary>
        public static void LogMessage(LoggingLevel level, string header, string format, params object[] arguments)
        {
            lock (s_objLock)
            {
                if (IsEnabledFor(level))
                {
                    try
                    {
                        using (var mutex = CreateMutex())
                        {
                            try
                            {
                                // WaitOne throws AbandonedMutexException when another holder
                                // exited without releasing the mutex; ownership is still granted
                                // then, so the write carries on.
                                mutex.WaitOne();
                            }
                            catch (AbandonedMutexException)
                            {
                            }
                            try
                            {
                                using (StreamWriter writer = GetWriter(s_fullPath))
                                {
                                    // Another process may have appended since the stream opened,
                                    // so the position is moved to the current end before writing.
                                    writer.BaseStream.Seek(0L, SeekOrigin.End);
                                    WriteHeader(writer, level, header);
                                    WriteMessage(writer, format, arguments);
                                    writer.WriteLine();
                                    writer.Flush();

                                    // The size is checked only after the line is written, so the
                                    // file can pass the limit by up to one message before it is
                                    // rolled over.
                                    if (writer.BaseStream.Length >= s_maxLogSize)
                                    {
                                        // The file must be closed before it can be renamed by the
                                        // rollover.
                                        writer.Close();
                                        RolloverAllFiles();
                                    }
                                }
                            }
                            finally
                            {
                                mutex.ReleaseMutex();
                                mutex.Close();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // The event receives the formatted text without the header, and it fires even when
                // IsEnabledFor rejected the level.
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

        public static void LogMessage(LoggingLevel level, string format, params object[] arguments)
        {
            LogMessage(level, Header, format, arguments);
        }

        public static event MessageLoggedEventHandler MessageLogged;

        public static void Trace(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Trace, format, arguments);
        }

        /// <summary>
        /// Returns the result it is given, so a dialog call can be wrapped and its answer logged on
        /// the way through.
        /// </summary>
        public static DialogResult UiMessage(string message, DialogResult dialogResult)
        {
            var messageToLog = $"{message} [{dialogResult.ToString()}]";
            LogMessage(LoggingLevel.UiMessage, messageToLog);
            return dialogResult;
        }

        /// <summary>
        /// The native thread id is used in the header rather than the managed thread id.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern UInt32 GetCurrentThreadId();

        public static void Warning(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Warning, format, arguments);
        }

        private static Mutex CreateMutex()
        {
            bool ignored;
            return new Mutex(false, s_mutexName, out ignored);
        }

        /// <summary>
        /// Paths differing only in letter case map to the same name because the path is lowercased
        /// before hashing. The hash is written as two uppercase hex digits per byte after a prefix
        /// in the Global kernel namespace, so processes in other sessions find the same mutex.
        /// </summary>
        private static string GetMutexName(string filePath)
        {
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            byte[] data = Encoding.Unicode.GetBytes(filePath.ToLower());
            byte[] hashBytes = sha1.ComputeHash(data);

            StringBuilder sb = new StringBuilder("Global\\Mutex_");
            foreach (byte hashByte in hashBytes)
            {
                sb.AppendFormat("{0:X2}", hashByte);
            }
            return sb.ToString();
        }

        private static StreamWriter GetWriter(string filePath)
        {
            if (!Directory.Exists(s_logFolder))
            {
                Directory.CreateDirectory(s_logFolder);
            }
            // Opening for append with read sharing lets other readers open the log while it is
            // being written.
            FileStream appender = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
            appender.Seek(0L, SeekOrigin.End);
            return new StreamWriter(appender);
        }

        private static bool IsEnabledFor(LoggingLevel level)
        {
            // The comparison relies on the numeric order of the LoggingLevel values; a message is
            // written when its level is at or above the configured Level.
            return level >= s_loggingLevel;
        }

        private static void OnFileNameChanged()
        {
            s_fullPath = Path.Combine(s_logFolder, s_logFileName);
            s_mutexName = GetMutexName(s_fullPath);
        }

        private static void OnMessageLogged(LoggingLevel level, string message)
        {
            MessageLogged?.Invoke(level, message);
        }

        private static void RolloverAllFiles()
        {
            // Works from the oldest backup down: ".2" replaces ".3", ".1" replaces ".2", and the
            // live file becomes ".1". Going in this order keeps any file from being overwritten
            // before it is moved. A missing source raises FileNotFoundException, an IOException,
            // so that step is skipped.
            for (int i = 3; i > 0; i--)
            {
                string destFileName = $"{s_fullPath}.{i}";
                string sourceFileName;
                if (i == 1)
                {
                    sourceFileName = s_fullPath;
                }
                else
                {
                    sourceFileName = $"{s_fullPath}.{i - 1}";
                }
                try
                {
                    if (File.Exists(destFileName))
                    {
                        File.Delete(destFileName);
                    }
                    File.Move(sourceFileName, destFileName);
                }
                catch (IOException)
                {
                    // File was overwritten, or locked by another process.
                }
                catch (UnauthorizedAccessException)
                {
                    // We just don't have the rights to overwrite the file
                }
            }
        }

        private static void WriteHeader(TextWriter writer, LoggingLevel level, string header)
        {
            string levelName = GetLevelName(level);
            DateTime dateTime = DateTime.Now;
            // Columns are padded so lines align: process id to 5 characters, thread id to 6 and
            // level name to 5. With no header the prefix ends with ": ", otherwise the header
            // follows in brackets, so header "Addin" gives "[Addin ]: ".
            writer.Write("{0} {1, -5} {2, -6} {3, -5} {4}", dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), s_processId, GetCurrentThreadId(), levelName, string.IsNullOrEmpty(header) ? ": " : "");
            if (!string.IsNullOrEmpty(header))
            {
                writer.Write("[{0, -6}]: ", header);
            }
        }

        private static void WriteInnerException(IndentedTextWriter w, Exception exception, int i)
        {
            // Indentation is set absolutely at each nesting depth, and WriteStackTrace raises it
            // one more level for the frames.
            w.Indent = i;
            w.Write("Inner exception: ");
            w.WriteLine(exception.Message);
            w.WriteLine("Type: {0}", exception.GetType());
            WriteStackTrace(w, exception.StackTrace);
            if (exception.InnerException != null)
            {
                WriteInnerException(w, exception.InnerException, i + 1);
            }
        }

        private static void WriteMessage(TextWriter writer, string format, params object[] arguments)
        {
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
        /// Each run of consecutive CR or LF characters is collapsed into one WriteLine, so
        /// IndentedTextWriter re-indents every frame. For "a\r\nb", 'a' is written, '\r' ends the
        /// line, '\n' is skipped as part of the same run, then 'b' is written and the closing
        /// WriteLine ends it.
        /// </summary>
        private static void WriteStackTrace(IndentedTextWriter w, string stackTrace)
        {
            // This raises the indent level on every call, so the caller has to reset Indent before
            // the next exception block.
            w.Indent++;
            w.WriteLine("Stack trace");
            if (string.IsNullOrEmpty(stackTrace))
            {
                return;
            }
            bool flag = false;
            bool flag2 = false;
            string str = stackTrace;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '\n' || c == '\r')
                {
                    if (!flag2)
                    {
                        flag = true;
                    }
                    flag2 = true;
                }
                else
                {
                    flag2 = false;
                }
                if (flag2)
                {
                    if (flag)
                    {
                        w.WriteLine();
                        flag = false;
                    }
                    continue;
                }
                w.Write(c);
            }
            w.WriteLine();
        }
    }
}
