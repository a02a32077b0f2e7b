/*
 * A process-wide static file logger that several processes can share on one file. Each call is
 * filtered by Level, then appends one header-prefixed entry while holding an in-process lock and a
 * named system mutex derived from the log path. Once the file reaches MaxLogSize it is rolled into
 * numbered backups. File and mutex errors are swallowed, while MessageLogged is raised for each
 * message whether or not it was written. Setting LogFolder or LogFileName recomputes the path and
 * the mutex name, so set them before logging.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace SelsaRen.Comply.UpdaterPostProcessor.Logging
{
    public static class Logger
    {
        /// <summary>
        /// The MaxLogSize setter enforces this floor of 20 KiB; the default below is 20 MiB.
        /// </summary>
        private const int MINIMUM_LOG_SIZE = 20480;
        private const int DEFAULT_LOG_SIZE = 20971520;
        /// <summary>
        /// Backups are named &lt;log&gt;.1 to &lt;log&gt;.3, with .1 the newest; see
        /// RolloverAllFiles.
        /// </summary>
        private const int MAX_NO_OF_BACKUPS = 3;
        /// <summary>
        /// Captured once so each header carries the process id, which tells apart entries from
        /// processes sharing the file.
        /// </summary>
        private static readonly int s_processID;
        /// <summary>
        /// Serializes threads within this process; the named mutex coordinates separate processes.
        /// </summary>
        private static readonly object s_objLock;
        private static int s_maxLogSize;
        private static LoggingLevel s_loggingLevel;
        private static string s_logFileName;
        private static string s_logFolder;
        private static string s_fullPath;
        private static string s_mutexName;

        public delegate void MessageLoggedEventHandler(LoggingLevel level, string message);

        /// <summary>
        /// Handlers run while s_objLock is held, so a handler that waits on another thread that
        /// logs will block.
        /// </summary>
        public static event MessageLoggedEventHandler MessageLogged;

        static Logger()
        {
            s_objLock = new object();
            s_maxLogSize = DEFAULT_LOG_SIZE;
            // NoLogging is int.MaxValue, so no level passes IsEnabledFor and nothing reaches the
            // file until Level is lowered; MessageLogged still fires.
            s_loggingLevel = LoggingLevel.NoLogging;
            s_logFileName = "application.log";
            s_logFolder = Assembly.GetExecutingAssembly().Location;

            // Must follow the folder and name assignments, since it combines them into s_fullPath
            // and hashes that into the mutex name.
            Logger.OnFileNameChanged();

            s_processID = Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Calls are removed at compile time, arguments included, from callers built without the
        /// DEBUG symbol.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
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

            LogMessage(LoggingLevel.Error, message);
        }

        public static void Fatal(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Fatal, format, arguments);
        }

        public static void Info(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Information, format, arguments);
        }

        /// <summary>
        /// As with Debug, calls survive only in callers compiled with TRACE defined.
        /// </summary>
        [System.Diagnostics.Conditional("TRACE")]
        public static void Trace(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Trace, format, arguments);
        }

        public static void Warning(string format, params object[] arguments)
        {
            LogMessage(LoggingLevel.Warning, format, arguments);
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
                    // Rejects sizes under 20480 bytes before assigning, so the current limit stays
                    // in place.
                    if (value < MINIMUM_LOG_SIZE)
                    {
                        throw new ArgumentException();
                    }

                    s_maxLogSize = value;
                }
            }
        }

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
                    // Only the file-name part is kept, so "logs\app.log" becomes "app.log"; the
                    // folder is set only through LogFolder.
                    s_logFileName = Path.GetFileName(value);
                    Logger.OnFileNameChanged();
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
                    DirectoryInfo dirInfo = new DirectoryInfo(value);
                    // FullName resolves a relative value against the current directory, so the
                    // stored folder is absolute.
                    s_logFolder = dirInfo.FullName;
                    Logger.OnFileNameChanged();
                }
            }
        }

        /// <summary>
        /// The native OS thread id shown in each header, not the managed thread id.
        /// </summary>
        [DllImport( "kernel32.dll" )]
        private static extern uint GetCurrentThreadId();

        private static Mutex CreateMutex()
        {
            bool createdNew;
            // Not initially owned. It opens the mutex if another process already created one with
            // this name, otherwise it creates it; LogMessage then acquires it with WaitOne.
            Mutex mutex = new Mutex(false, s_mutexName, out createdNew);

            return mutex;
        }

        /// <summary>
        /// Builds a multi-line report: a header line, then the message, type and indented stack
        /// trace, then each inner exception one indent level deeper than its parent.
        /// </summary>
        private static string GetExceptionMessage(Exception exception)
        {
            using (StringWriter baseWriter = new StringWriter())
            {
                baseWriter.WriteLine("An exception occurred");

                using (IndentedTextWriter writer = new IndentedTextWriter(baseWriter, "\t"))
                {
                    writer.WriteLine(exception.Message);
                    writer.WriteLine("Type: {0}", exception.GetType());

                    Logger.WriteStackTrace(writer, exception.StackTrace);

                    if (exception.InnerException != null)
                    {
                        // WriteStackTrace leaves the indent raised; WriteInnerException resets it
                        // to the nesting depth, starting at 1.
                        writer.Indent = 1;
                        WriteInnerException(writer, exception.InnerException, 1);

                        writer.Flush();
                    }
                    else
                    {
                        writer.Flush();
                    }
                }

                return baseWriter.ToString();
            }
        }

        /// <summary>
        /// Values with no label, such as All or NoLogging, give "*BAD*".
        /// </summary>
        private static string GetLevelName(LoggingLevel level)
        {
            switch (level)
            {
                case LoggingLevel.Fatal:
                    {
                        return "FATAL";
                    }

                case LoggingLevel.Error:
                    {
                        return "ERROR";
                    }

                case LoggingLevel.Warning:
                    {
                        return "WARN";
                    }

                case LoggingLevel.Information:
                    {
                        return "INFO";
                    }

                case LoggingLevel.Debug:
                    {
                        return "DEBUG";
                    }

                case LoggingLevel.Trace:
                    {
                        return "TRACE";
                    }
            }

            return "*BAD*";
        }

        /// <summary>
        /// Lower-casing the path means paths that differ only in letter case share one mutex. The
        /// 20-byte SHA-1 becomes 40 uppercase hex digits after the prefix, and "Global\" makes the
        /// name visible across sessions.
        /// </summary>
        private static string GetMutexName(string filePath)
        {
            SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider();
            byte[] fileBytes = Encoding.Unicode.GetBytes(filePath.ToLower());
            byte[] hash = sha1Provider.ComputeHash(fileBytes);

            StringBuilder builder = new StringBuilder("Global\\Mutex_");

            foreach (byte value in hash)
            {
                builder.AppendFormat("{0:X2}", value);
            }

            return builder.ToString();
        }

        private static StreamWriter GetWriter(string filePath)
        {
            if (!Directory.Exists(Logger.s_logFolder))
            {
                Directory.CreateDirectory(Logger.s_logFolder);
            }

            // Append creates the file if it is missing, and FileShare.Read lets others read the
            // log while it is open.
            FileStream stream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
            stream.Seek(0, SeekOrigin.End);

            StreamWriter writer = new StreamWriter(stream);

            return writer;
        }

        /// <summary>
        /// Higher values are more severe: with Level at Information (3), Warning (4) is written and
        /// Debug (2) is not.
        /// </summary>
        private static bool IsEnabledFor(LoggingLevel level)
        {
            return level >= s_loggingLevel;
        }

        private static void LogMessage(LoggingLevel level, string format, params object[] arguments)
        {
            // Held for the whole call, including the event, so threads in this process are
            // serialized before the cross-process mutex is taken.
            lock (s_objLock)
            {
                if (Logger.IsEnabledFor(level))
                {
                    try
                    {
                        // Every exception thrown in this block is caught and discarded, so a
                        // failed write or mutex operation never reaches the caller.
                        using (Mutex mutex = CreateMutex())
                        {
                            try
                            {
                                // An AbandonedMutexException still grants ownership when the
                                // previous owner exited without releasing, so it is ignored and
                                // the write goes ahead.
                                mutex.WaitOne();
                            }

                            catch (AbandonedMutexException)
                            {
                            }

                            try
                            {
                                // The writer is disposed inside the try, so the file is closed
                                // before the finally releases the mutex to another process.
                                using (StreamWriter writer = GetWriter(s_fullPath))
                                {
                                    writer.BaseStream.Seek(0, SeekOrigin.End);

                                    WriteHeader(writer, GetLevelName(level));
                                    WriteMessage(writer, format, arguments);

                                    // Terminate the log message
                                    writer.WriteLine();

                                    // Need to make sure the stuff above gets written
                                    writer.Flush();

                                    // Should we roll over the files?
                                    if (writer.BaseStream.Length >= s_maxLogSize)
                                    {
                                        // Close the file - we need to also close the file by the time we release 
                                        // the mutex so that all is flushed back to disk.
                                        writer.Close();
                                        // Renaming happens while the mutex is held, so no other
                                        // process appends mid-rotation; the next message creates a
                                        // fresh file.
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

                // Raise an event with the generated message as an argument.
                if (arguments.Length > 0)
                {
                    // Formatting happens only when arguments were passed, so a plain message
                    // containing braces is passed through unchanged.
                    OnMessageLogged(level, string.Format(format, arguments));
                }
                else
                {
                    OnMessageLogged(level, format);
                }
            }
        }

        /// <summary>
        /// Called from the static constructor and, with s_objLock held, from the two path setters.
        /// </summary>
        private static void OnFileNameChanged()
        {
            s_fullPath = Path.Combine(s_logFolder, s_logFileName);
            s_mutexName = GetMutexName(s_fullPath);
        }

        private static void OnMessageLogged(LoggingLevel level, string message)
        {
            if (MessageLogged != null)
            {
                MessageLogged(level, message);
            }
        }

        /// <summary>
        /// Shifts backups from the oldest down: .2 replaces .3, .1 replaces .2, then the live file
        /// becomes .1, so the former .3 is discarded. Each step ignores IO and permission errors
        /// and the loop goes on. If the live file cannot be moved, it stays in place and the next
        /// write tries the rollover again.
        /// </summary>
        private static void RolloverAllFiles()
        {
            for (int i = MAX_NO_OF_BACKUPS; i > 0; i--)
            {
                string path = String.Format("{0}.{1}", Logger.s_fullPath, i);
                string newPath;

                if (i == 1)
                {
                    newPath = Logger.s_fullPath;
                }
                else
                {
                    newPath = String.Format("{0}.{1}", Logger.s_fullPath, i - 1);
                }

                // Backup error is not critical - we can ignore it

                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    File.Move(newPath, path);
                }

                catch (IOException)
                {
                }

                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// Writes local time to milliseconds, then the process id and OS thread id right-aligned in
        /// 6 columns, then the level label and a colon.
        /// </summary>
        private static void WriteHeader(TextWriter writer, string level)
        {
            DateTime now = DateTime.Now;
            writer.Write(now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            writer.Write(" {0, 6} {1, 6} {2}: ", s_processID, GetCurrentThreadId(), level);
        }

        private static void WriteInnerException(IndentedTextWriter w, Exception exception, int i)
        {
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

        /// <summary>
        /// Writes the format verbatim when there are no arguments, so braces need no escaping in
        /// that case.
        /// </summary>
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
        /// Raises the indent for the trace body and leaves it raised on return. Each run of CR and
        /// LF characters becomes one line break, so IndentedTextWriter indents every frame. For
        /// example, "a\r\n\r\nb" writes "a", one break, "b", then a final break. An empty trace
        /// writes only the heading.
        /// </summary>
        private static void WriteStackTrace(IndentedTextWriter w, string stackTrace)
        {
            ++w.Indent;
            w.WriteLine("Stack trace");

            if (string.IsNullOrEmpty(stackTrace))
            {
                return;
            }

            // Do the stack trace indenting for them
            bool writenewline = false;
            bool lastWasNewline = false;
            char current;

            foreach (char c in stackTrace)
            {
                current = c;

                if ((current == '\n') || (current == '\r'))
                {
                    if (!lastWasNewline)
                    {
                        writenewline = true;
                    }

                    lastWasNewline = true;
                }
                else
                    lastWasNewline = false;

                if (lastWasNewline)
                {
                    if (writenewline)
                    {
                        w.WriteLine();
                        writenewline = false;
                    }
                }
                else
                {
                    w.Write(current);
                }
            }
            w.WriteLine();
        }
    }
}
