/*
 * Appends timestamped, level-tagged lines to one log file that several processes can share, rolls
 * it into numbered backups once it grows past a size limit, and can zip log files and hand them to
 * the default mail client. All settings live in static fields guarded by one lock object. Changing
 * the folder or file name recomputes the full path and a named system mutex derived from a SHA-1
 * hash of that path, so every process writing the same file waits on the same mutex. Each log call
 * takes the in-process lock, then the mutex, then appends, checks the size and rolls. It then
 * raises MessageLogged whether or not the level was written. Sending logs zips each attachment
 * into DestinationFolder, totals the zip sizes, and then either opens a mail window through Simple
 * MAPI or falls back to showing folders.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

using SelsaRen.Common.Compress.Zip;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Win32.Mapi2;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// Simple file logger
    /// </summary>
    public static class Logger
    {
        //Error messages
        private const string FAILED_SEND_LOG_MESSAGE = "Sending email failed. Try closing your default email client or attach log files manually to the email.";
        /// <summary>
        /// Shown by SendLogs when the zipped attachments together reach its 5 MB limit.
        /// </summary>
        private const string LOGS_TOO_BIG_MESSAGE = "The application logs are too big (>5MB). Select and send the most recent ones to bugs@vendor.example.";
        private const string NO_EMAIL_CLIENT_INFO_MESSAGE = "No email client found. Please install email client and send logs.";

        private const string ERROR_SENDING_MAIL_FORMAT = "There has been a problem sending e-mail through Simple MAPI. A suitable mail client or required protocols may not be configured on the machine.";

        /// <summary>
        /// Lower bound the MaxLogSize setter enforces: 20480 bytes.
        /// </summary>
        private const int DefaultMinimumLogSize = 20480; //Default minimum log size 20 KB
        /// <summary>
        /// Initial rollover threshold of 20971520 bytes, assigned in the static constructor.
        /// </summary>
        private const int DefaultMaximumLogSize = 20971520; //Default maximum log size 20 MB
        /// <summary>
        /// Number of numbered backups RollLogs keeps, from name.1 to name.3. The oldest is
        /// overwritten on each roll.
        /// </summary>
        private const int LogFilesCount = 3; //Max log files count

        /// <summary>
        /// Subscribers get the level and the message text after its arguments are substituted.
        /// </summary>
        public delegate void MessageLoggedEventHandler(LoggingLevel level, string message);

        /// <summary>
        /// Native thread id written into each line prefix. It is not the managed thread id.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern uint GetCurrentThreadId();

        /// <summary>
        /// Read once in the static constructor and written into every line prefix.
        /// </summary>
        private static readonly int processId;
        /// <summary>
        /// Threshold for writing. A message is written when its level is at or above this value.
        /// The default NoLogging writes nothing until Level is set.
        /// </summary>
        private static LoggingLevel level;

        private static string logFileName;
        private static string logDir;
        /// <summary>
        /// Both derived fields are kept in step with logDir and logFileName by UpdateLogFileName.
        /// </summary>
        private static string logFileFullPath;
        private static string logFileLockName;

        private static int maxLogSize;
        /// <summary>
        /// Guards all static settings and serializes Log calls within this process.
        /// </summary>
        private static readonly object lockObj;

        /// <summary>
        /// Backing field of MessageLogged, updated without taking lockObj.
        /// </summary>
        private static MessageLoggedEventHandler mMessageLogged;
        private static bool showPathAfterSendingFailure = true;

        public static event MessageLoggedEventHandler MessageLogged
        {
            // Compare-and-swap loop: Combine builds a new delegate from the value read. If another
            // thread replaced the field in between, CompareExchange returns a different value and
            // the loop retries, so no concurrent subscription is lost.
            add
            {
                MessageLoggedEventHandler o, n;
                do
                {
                    o = mMessageLogged;
                    n = (MessageLoggedEventHandler)Delegate.Combine(o, value);
                }
                while (o != System.Threading.Interlocked.CompareExchange(
                    ref mMessageLogged, n, o));
            }

            // Same retry loop for removal, so a concurrent add or remove is not overwritten.
            remove
            {
                MessageLoggedEventHandler o, n;
                do
                {
                    o = mMessageLogged;
                    n = (MessageLoggedEventHandler)Delegate.Remove(o, value);
                }
                while (o != System.Threading.Interlocked.CompareExchange(
                    ref mMessageLogged, n, o));
            }
        }

        /// <summary>
        /// Show folder path where logs are moved after failed sending
        /// </summary>
        public static bool ShowPathAfterSendingFailure
        {
            get { return showPathAfterSendingFailure; }
            set { showPathAfterSendingFailure = value; }
        }

        /// <summary>
        /// While this is empty or names a missing folder, SendLogs returns without doing anything.
        /// </summary>
        private static string destinationFolder = string.Empty;

        /// <summary>
        /// Path to failed sent logs after failed sending
        /// </summary>
        public static string DestinationFolder
        {
            get { return destinationFolder; }
            set { destinationFolder = value; }
        }
        /// <summary>
        /// Recipient used by the SendLogs overloads that take no address.
        /// </summary>
        private static string toEmail = "bugs@vendor.example";
        /// <summary>
        /// Order matters: logDir and logFileName must be assigned before UpdateLogFileName combines
        /// them into the path and mutex name.
        /// </summary>
        static Logger()
        {
            lockObj = new object();
            level = LoggingLevel.NoLogging;
            logDir = System.Windows.Forms.Application.StartupPath;
            logFileName = "application.log";
            UpdateLogFileName();
            processId = System.Diagnostics.Process.GetCurrentProcess().Id;
            maxLogSize = DefaultMaximumLogSize;
        }

        public static LoggingLevel Level
        {
            get
            {
                LoggingLevel retval;
                // Log reads Level while already holding lockObj. Monitor locks are reentrant, so
                // this does not deadlock.
                lock (lockObj)
                {
                    retval = level;
                }
                return retval;
            }
            set
            {
                lock (lockObj)
                {
                    level = value;
                }
            }
        }

        /// <summary>
        /// Application log file name
        /// </summary>
        public static string LogFileName
        {
            get
            {
                string name;
                lock (lockObj)
                {
                    name = logFileName;
                }
                return name;
            }
            set
            {
                lock (lockObj)
                {
                    // Any directory part is dropped, so "logs\app.log" becomes "app.log". The
                    // folder can only change through LogFolder.
                    logFileName = Path.GetFileName(value);
                    UpdateLogFileName();
                }
            }
        }

        /// <summary>
        /// Writes two shared fields, so callers hold lockObj or run in the static constructor.
        /// </summary>
        private static void UpdateLogFileName()
        {
            logFileFullPath = Path.Combine(logDir, logFileName);
            logFileLockName = GetMutexName(logFileFullPath);
        }

        /// <summary>
        /// The path is lowercased before hashing so spellings that differ only in case share one
        /// mutex. The 20-byte hash becomes 40 hex digits, which keeps backslashes of the path out
        /// of the name. The "Global\" prefix makes the mutex visible across sessions.
        /// </summary>
        private static string GetMutexName(string path)
        {
            SHA1CryptoServiceProvider csp = new SHA1CryptoServiceProvider();
            byte[] bytes = Encoding.Unicode.GetBytes(path.ToLower());
            byte[] hash = csp.ComputeHash(bytes);

            StringBuilder sb = new StringBuilder("Global\\Mutex_");
            foreach (byte b in hash)
            {
                sb.AppendFormat("{0:X2}", b);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Not initially owned. It opens the mutex of that name if one exists, otherwise creates
        /// it. createdNew is not read.
        /// </summary>
        private static Mutex CreateMutex()
        {
            bool createdNew;
            Mutex retval = new Mutex(false, logFileLockName, out createdNew);
            return retval;
        }

        /// <summary>
        /// Creates the log folder if it is missing. FileShare.Read lets others read the log while
        /// it is open. Writers in other processes are kept in order by the mutex instead.
        /// </summary>
        private static StreamWriter OpenFile(string filePath)
        {
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }

            FileStream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
            fs.Seek(0, SeekOrigin.End);
            StreamWriter retval = new StreamWriter(fs);

            return retval;
        }

        /// <summary>
        /// Directory location where logs are saved
        /// </summary>
        public static string LogFolder
        {
            get
            {
                string v;
                lock(lockObj)
                {
                    v = logDir;
                }
                return v;
            }
            set
            {
                lock (lockObj)
                {
                    // FullName resolves a relative path against the current directory at the
                    // moment of setting. Later changes of the current directory, such as those in
                    // GetFile, do not move the log.
                    DirectoryInfo di = new DirectoryInfo(value);
                    logDir = di.FullName;
                    UpdateLogFileName();
                }
            }
        }

        public static int MaxLogSize
        {
            get
            {
                int size;
                lock (lockObj)
                {
                    size = maxLogSize;
                }

                return size;
            }
            set
            {
                lock (lockObj)
                {
                    // A value below 20 KB throws ArgumentException and keeps the previous limit.
                    if (value < DefaultMinimumLogSize)
                    {
                        throw new ArgumentException();
                    }
                    maxLogSize = value;
                }
            }
        }

        /// <summary>
        /// Builds a header line, the message and type at indent 0, and the stack trace at indent 1.
        /// Each inner exception is then written by WriteInner one level deeper than the last.
        /// </summary>
        private static string FormatException(Exception ex)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("An exception occurred");

                using (IndentedTextWriter itw = new IndentedTextWriter(sw, "\t"))
                {
                    itw.WriteLine(ex.Message);
                    itw.WriteLine("Type: {0}", ex.GetType());
                    WriteStackTrace(itw, ex.StackTrace);

                    if (ex.InnerException != null)
                    {
                        // WriteStackTrace leaves the indent raised, so it is set explicitly before
                        // recursing.
                        itw.Indent = 1;
                        WriteInner(itw, ex.InnerException, 1);
                        itw.Flush();
                    }
                    else
                    {
                        itw.Flush();
                    }
                }

                return sw.ToString();
            }
        }

        /// <summary>
        /// The formatted text is passed as the format with no arguments, so braces inside exception
        /// messages are written literally and not parsed as placeholders.
        /// </summary>
        public static void Exception(Exception exception)
        {
            string message = FormatException(exception);
            Log(LoggingLevel.Error, message);
        }

        /// <summary>
        /// Raises the indent by one and does not restore it, so callers reset Indent themselves. A
        /// null or empty trace writes only the "Stack trace" heading.
        /// </summary>
        private static void WriteStackTrace(IndentedTextWriter itw, string trace)
        {
            itw.Indent += 1;
            itw.WriteLine("Stack trace");

            if (string.IsNullOrEmpty(trace))
            {
                return;
            }

            // Each run of CR or LF characters collapses into one WriteLine. So "a\r\n\r\nb"
            // becomes "a", one break, then "b", and IndentedTextWriter indents each following
            // line.
            bool newline = false;
            bool last = false;

            foreach (char c in trace)
            {
                switch (c)
                {
                    case '\n':
                    case '\r':
                        if (!last)
                        {
                            newline = true;
                        }
                        last = true;
                        break;

                    default:
                        last = false;
                        break;
                }

                if (last)
                {
                    if (newline)
                    {
                        itw.WriteLine();
                        newline = false;
                    }
                }
                else
                {
                    itw.Write(c);
                }
            }
            // Ends the last trace line, which has no trailing line break of its own.
            itw.WriteLine();
        }

        /// <summary>
        /// Recursion depth follows the chain of inner exceptions. Level 1 writes its heading at one
        /// tab and its trace at two.
        /// </summary>
        private static void WriteInner(IndentedTextWriter itw, Exception ex,
            int level)
        {
            itw.Indent = level;
            itw.Write("Inner exception: ");
            itw.WriteLine(ex.Message);
            itw.WriteLine("Type: {0}", ex.GetType());
            WriteStackTrace(itw, ex.StackTrace);

            if (ex.InnerException != null)
            {
                WriteInner(itw, ex.InnerException, level + 1);
            }
        }

        /// <summary>
        /// Works from the oldest backup down. For i=3 it deletes name.3 and moves name.2 to name.3,
        /// then moves name.1 to name.2, then moves the live file to name.1. Each target is freed
        /// before it is filled. A missing source raises FileNotFoundException, an IOException, and
        /// is skipped, so gaps are tolerated.
        /// </summary>
        private static void RollLogs()
        {
            for (int i = LogFilesCount; i > 0; i--)
            {
                string toPath = string.Format("{0}.{1}", logFileFullPath, i);

                string fromPath;

                if (i == 1)
                {
                    fromPath = logFileFullPath;
                }
                else
                {
                    fromPath = string.Format("{0}.{1}", logFileFullPath, i - 1);
                }

                try
                {
                    if (File.Exists(toPath))
                    {
                        File.Delete(toPath);
                    }

                    File.Move(fromPath, toPath);
                }
                catch (IOException)
                {
                    //Just ignore the error
                }
                catch (UnauthorizedAccessException)
                {
                    //We don't have permission to log 
                }
            }
        }

        /// <summary>
        /// Wrappers that fix the level and forward to Log.
        /// </summary>
        public static void Fatal(string format, params object[] arguments)
        {
            Log(LoggingLevel.Fatal, format, arguments);
        }

        public static void Error(string format, params object[] arguments)
        {
            Log(LoggingLevel.Error, format, arguments);
        }

        public static void Info(string format, params object[] arguments)
        {
            Log(LoggingLevel.Information, format, arguments);
        }

        public static void Warning(string format, params object[] arguments)
        {
            Log(LoggingLevel.Warning, format, arguments);
        }

        /// <summary>
        /// Calls are compiled away in callers built without DEBUG, so neither the file write nor
        /// the event happens.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void Debug(string format, params object[] arguments)
        {
            Log(LoggingLevel.Debug, format, arguments);
        }

        /// <summary>
        /// Likewise removed from callers built without the TRACE symbol.
        /// </summary>
        [System.Diagnostics.Conditional("TRACE")]
        public static void Trace(string format, params object[] arguments)
        {
            Log(LoggingLevel.Trace, format, arguments);
        }

        /// <summary>
        /// lockObj orders threads in this process and the named mutex orders processes. The file is
        /// opened and closed on every call, so other processes can append between messages.
        /// </summary>
        private static void Log(LoggingLevel level,
            string format, params object[] arguments)
        {
            lock (lockObj)
            {
                if (IsLevelEnabled(level))
                {
                    try
                    {
                        using (Mutex mutex = CreateMutex())
                        {
                            try
                            {
                                // AbandonedMutexException means the previous owner exited without
                                // releasing it. The wait still grants ownership, so writing goes
                                // on.
                                mutex.WaitOne();
                            }
                            catch (AbandonedMutexException)
                            {
                                // ignored
                            }

                            try
                            {
                                using (StreamWriter sw = OpenFile(logFileFullPath))
                                {
                                    sw.BaseStream.Seek(0, SeekOrigin.End);
                                    WritePrefix(sw, GetLevelPrefix(level));
                                    WriteLine(sw, format, arguments);
                                    sw.WriteLine();
                                    sw.Flush();

                                    // The size is checked after writing, so the file can exceed
                                    // maxLogSize by one message. The writer is closed first so its
                                    // handle does not block the rename in RollLogs.
                                    if (sw.BaseStream.Length >= maxLogSize)
                                    {
                                        sw.Close();
                                        RollLogs();
                                    }
                                }
                            }
                            finally
                            {
                                // Released in finally, so a failed write does not leave other
                                // processes blocked on the mutex.
                                mutex.ReleaseMutex();
                                mutex.Close();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;

                        //We should not silently supress exceptions.
                    }
                }

                // Subscribers are notified even when the level was filtered out. They run on the
                // logging thread while lockObj is held, and they get the substituted text only
                // when arguments were given.
                if (arguments.Length > 0)
                {
                    Invoke(level, string.Format(format, arguments));
                }
                else
                {
                    Invoke(level, format);
                }
            }
        }

        /// <summary>
        /// Runs the handlers synchronously. An exception from a handler propagates to the Log
        /// caller.
        /// </summary>
        private static void Invoke(LoggingLevel level, string message)
        {
            if (mMessageLogged != null)
            {
                mMessageLogged(level, message);
            }
        }

        /// <summary>
        /// Compares the enum values: All=0, Trace=1, and so on up to Fatal=6. With Level=Warning
        /// (4), Error (5) passes and Information (3) does not. NoLogging is int.MaxValue, so no
        /// message level passes.
        /// </summary>
        private static bool IsLevelEnabled(LoggingLevel levelToCheck)
        {
            return levelToCheck >= Level;
        }

        /// <summary>
        /// Line prefix: local time with milliseconds, then process and thread ids right-aligned in
        /// six columns, then the level tag and a colon.
        /// </summary>
        private static void WritePrefix(TextWriter sw, String prefix)
        {
            DateTime now = DateTime.Now;
            sw.Write(now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            sw.Write(" {0, 6} {1, 6} {2}: ", processId, GetCurrentThreadId(), prefix);
        }

        /// <summary>
        /// With no arguments the text is written as is, so braces in it are not treated as
        /// placeholders.
        /// </summary>
        private static void WriteLine(TextWriter sw, string format, params object[] arguments)
        {
            if (arguments.Length == 0)
            {
                sw.Write(format);
            }
            else
            {
                sw.Write(format, arguments);
            }
        }

        /// <summary>
        /// All, NoLogging and any value outside the six named levels fall through to "*BAD*".
        /// </summary>
        private static String GetLevelPrefix(LoggingLevel levelToCheck)
        {
            switch (levelToCheck)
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
            }

            return "*BAD*";
        }

        /// <summary>
        /// Zips one attachment into DestinationFolder under its AttachmentName. It returns the zip
        /// path, or null if the old zip cannot be deleted or the source directory cannot be
        /// entered.
        /// </summary>
        private static string GetFile(Attachment file)
        {
            string destFile = Path.Combine(DestinationFolder, file.AttachmentName);

            try
            {
                // Deleting first stops FileMode.OpenOrCreate from leaving trailing bytes of a
                // longer old archive.
                File.Delete(destFile);
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }

            ZipOutputStream zs = new ZipOutputStream(new FileStream(destFile, FileMode.OpenOrCreate, FileAccess.Write));
            zs.SetLevel(5);
            // The process current directory is switched to the source folder so files open by bare
            // name and entries store no folder part. It is restored after zipping.
            string currentDir = Directory.GetCurrentDirectory();

            try
            {
                string path = file.AttachmentPath;
                if (!file.IsFolder)
                {
                    path = Path.GetDirectoryName(file.AttachmentPath);
                }
                Directory.SetCurrentDirectory(path);
            }
            catch (Exception)
            {
                return null;
            }

            // For a folder, only its top-level files are zipped, not subfolders.
            string[] fls = new string[] { file.AttachmentPath };
            if (file.IsFolder)
            {
                fls = Directory.GetFiles(file.AttachmentPath);
            }
            foreach (string src in fls)
            {
                try
                {
                    using (FileStream fsIn = File.Open(Path.GetFileName(src), FileMode.Open, FileAccess.Read))
                    {
                        // Reads each file fully into memory and stores it under its file name
                        // only.
                        byte[] arr = new byte[fsIn.Length];
                        fsIn.Read(arr, 0, arr.Length);
                        ZipEntry entry = new ZipEntry(Path.GetFileName(src));
                        zs.PutNextEntry(entry);
                        zs.Write(arr, 0, arr.Length);
                        zs.CloseEntry();
                    }
                }
                catch (IOException)
                {
                    // A file that cannot be opened, for example one held open by another process,
                    // is left out of the archive.
                    continue;
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }
            }
            // Finish writes the archive's closing records. Close then closes the underlying
            // FileStream.
            zs.Finish();
            zs.Close();
            Directory.SetCurrentDirectory(currentDir);
            return destFile;
        }

        /// <summary>
        /// Opens default email client with Logger default email address and subject, and zip file location as argument
        /// </summary>
        /// <param name="handle">Parent window handle</param>
        /// <param name="logZipFileName">Log zip location (destination folder)</param>
        public static void SendLogs(IntPtr handle, string logZipFileName)
        {
            // The subject reads as product name, version and "Logs". LogFolder is the source
            // handed to the Attachment.
            Attachment att = new Attachment(logZipFileName, LogFolder, true);
            SendLogs(handle, toEmail, string.Format("{0} {1} Logs", ProductInfo.ProductName, ProductInfo.Version), new Attachment[] { att });
        }

        /// <summary>
        /// Attachments parameter
        /// </summary>
        /// <param name="handle">Parent window handle</param>
        /// <param name="attachments">Attachment objects</param>
        public static void SendLogs(IntPtr handle, params Attachment[] attachments)
        {
            SendLogs(handle, toEmail, string.Format("{0} {1} Logs", ProductInfo.ProductName, ProductInfo.Version), attachments);
        }

        /// <summary>
        /// One to parameter
        /// </summary>
        /// <param name="handle">Parent window handle</param>
        /// <param name="subject">Email subject</param>
        /// <param name="attachments">Attachment objects</param>
        public static void SendLogs(IntPtr handle, string subject, params Attachment[] attachments)
        {
            SendLogs(handle, toEmail, subject, attachments);
        }

        /// <summary>
        /// Opens default email client with desired settings
        /// </summary>
        /// <param name="handle">Parent window handle</param>
        /// <param name="mail">Email address</param>
        /// <param name="subject">Email subject</param>
        /// <param name="attachments">Attachment objects</param>
        public static void SendLogs(IntPtr handle, string mail, string subject, params Attachment[] attachments)
        {
            // Returns without any message, because GetFile writes its zips into this folder.
            if (string.IsNullOrEmpty(DestinationFolder) || !Directory.Exists(DestinationFolder))
            {
                return;
            }

            FileInfo f;
            // A local limit of 5,242,880 bytes on the summed zip sizes. It is separate from the
            // rollover field of the same name.
            long maxLogSize = 5 * 1024 * 1024; //5 MB
            long logSize = 0;
            List<string> files = new List<string>();
            // Attachments for which GetFile returns null are skipped and add nothing to the total.
            for (int i = 0; i < attachments.Length; i++)
            {
                Attachment att = attachments[i];
                string destFile = GetFile(att);
                if (destFile != null)
                {
                    files.Add(destFile);
                    f = new FileInfo(destFile);
                    logSize += f.Length;
                }
            }

            // A total of zero means no zip was produced, so the destination folder is opened in
            // the shell instead. If ShowPathAfterSendingFailure is false, it goes on to try
            // sending an empty list.
            if (logSize == 0 && ShowPathAfterSendingFailure)
            {
                System.Diagnostics.Process.Start(DestinationFolder);
                return;
            }

            // Under the limit it tries to send. On failure it warns and, if allowed, opens the
            // destination folder.
            if (logSize < maxLogSize)
            {
                if (!TrySendEmail(handle, mail, subject, files))
                {
                    Messages.ShowWarning(FAILED_SEND_LOG_MESSAGE);
                    if (ShowPathAfterSendingFailure)
                    {
                        System.Diagnostics.Process.Start(DestinationFolder);
                        return;
                    }
                }
            }
            else
            {
                // At or over the limit it warns and lets each Attachment open its own path.
                Messages.ShowWarning(LOGS_TOO_BIG_MESSAGE);

                if (ShowPathAfterSendingFailure)
                {
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        attachments[i].OpenPath();
                    }
                }
            }
        }

        /// <summary>
        /// ShowMail reports failure through a returned message. Null or empty counts as success,
        /// and any exception counts as failure. The mail body is empty.
        /// </summary>
        private static bool TrySendEmail(IntPtr handle, string email, string subject, List<string> attachFileNames)
        {
            try
            {
                string errMsg = Mapi2.ShowMail(email, subject, string.Empty, attachFileNames.ToArray());
                return string.IsNullOrEmpty(errMsg);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
