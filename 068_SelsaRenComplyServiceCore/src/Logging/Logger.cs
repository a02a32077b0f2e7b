/*
 * Writes formatted, level-filtered messages to one log file shared by all threads and processes
 * that use the same path, and raises MessageLogged for each call. Writers inside a process are
 * serialized by s_objLock, and writers across processes by a named mutex derived from the full
 * path. Setting LogFolder or LogFileName recomputes both the path and the mutex name. Each message
 * is appended with a timestamp, process id, thread id and level header. Once the file reaches
 * MaxLogSize it is rotated into numbered backups.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace SelsaRen.Comply.Service.Core.Logging
{
	public static class Logger
	{
		public delegate void MessageLoggedEventHandler(LoggingLevel level, string message);

		/// <summary>
		/// Sizes are in bytes: the setter rejects anything under 20480, and the default 20971520 is
		/// 20 × 1024 × 1024.
		/// </summary>
		private const int MINIMUM_LOG_SIZE = 20480;
		private const int DEFAULT_LOG_SIZE = 20971520;
		/// <summary>
		/// Rollover keeps at most this many older files, with suffixes .1 to .3.
		/// </summary>
		private const int MAX_NO_OF_BACKUPS = 3;

		private static readonly int s_processID;
		/// <summary>
		/// Guards all mutable static state and serializes writers within this process; the named
		/// mutex does the same across processes.
		/// </summary>
		private static readonly object s_objLock;
		private static int s_maxLogSize;
		private static LoggingLevel s_loggingLevel;
		private static string s_logFileName;
		private static string s_logFolder;
		private static string s_fullPath;
		/// <summary>
		/// Derived from s_fullPath by GetMutexName, so it must be recomputed whenever the path
		/// changes.
		/// </summary>
		private static string s_mutexName;

		[DllImport("kernel32.dll")]
		private static extern uint GetCurrentThreadId();

		static Logger()
		{
			s_objLock = new object();
			s_maxLogSize = DEFAULT_LOG_SIZE;
			s_loggingLevel = LoggingLevel.NoLogging;
			s_logFileName = "application.log";
			s_logFolder = System.Reflection.Assembly.GetExecutingAssembly().Location;
			// Computes s_fullPath and s_mutexName from the defaults, so a message logged before
			// any setter runs still has a target.
			OnFileNameChanged();
			s_processID = Process.GetCurrentProcess().Id;
		}

		public static event MessageLoggedEventHandler MessageLogged;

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
					if (value < MINIMUM_LOG_SIZE)
						throw new ArgumentException();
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
					// Only the file-name part is kept and any directory in the value is dropped,
					// so the folder comes from LogFolder alone.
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
					// FullName resolves a relative folder against the current directory, which
					// fixes the path at set time.
					DirectoryInfo dir = new DirectoryInfo(value);
					s_logFolder = dir.FullName;

					OnFileNameChanged();
				}
			}
		}

		/// <summary>
		/// Calls to this method are removed at compile time from callers built without the DEBUG
		/// symbol.
		/// </summary>
		[Conditional("DEBUG")]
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
		/// Calls are removed from callers built without the TRACE symbol.
		/// </summary>
		[Conditional("TRACE")]
		public static void Trace(string format, params object[] arguments)
		{
			LogMessage(LoggingLevel.Trace, format, arguments);
		}

		public static void Warning(string format, params object[] arguments)
		{
			LogMessage(LoggingLevel.Warning, format, arguments);
		}

		private static Mutex CreateMutex()
		{
			bool _ignore;
			Mutex mutex = new Mutex(false, s_mutexName, out _ignore);
			return mutex;
		}

		private static string GetExceptionMessage(Exception exception)
		{
			using (StringWriter sw = new StringWriter())
			{
				sw.WriteLine("An exception occurred");

				using (IndentedTextWriter itw = new IndentedTextWriter(sw, "\t"))
				{
					itw.WriteLine(exception.Message);
					itw.WriteLine("Type: {0}", exception.GetType());

					WriteStackTrace(itw, exception.StackTrace);

					// Inner exceptions start at indent 1, and each nested one goes one level
					// deeper, so the chain reads as a tree.
					if (exception.InnerException != null)
					{
						itw.Indent = 1;
						WriteInnerException(itw, exception.InnerException, 1);
						itw.Flush();
					}
					else
						itw.Flush();
				}

				return sw.ToString();
			}
		}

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
					// NoLogging, All and undefined values fall here.
					return "*BAD*";
			}
		}

		private static string GetMutexName(string filePath)
		{
			SHA1CryptoServiceProvider csp = new SHA1CryptoServiceProvider();

			// Lowercasing lets paths that differ only in case share one mutex; the Global prefix
			// makes it visible across sessions; the 20-byte SHA-1 hash becomes 40 hex digits.
			byte[] data = Encoding.Unicode.GetBytes(filePath.ToLower());
			byte[] hash = csp.ComputeHash(data);
			StringBuilder builder = new StringBuilder("Global\\Mutex_");

			foreach (byte value in hash)
				builder.AppendFormat("{0:X2}", value);

			return builder.ToString();
		}

		private static StreamWriter GetWriter(string filePath)
		{
			if (!Directory.Exists(s_logFolder))
			{
				Directory.CreateDirectory(s_logFolder);
			}

			// Append opens at the end and creates a missing file, and FileShare.Read lets other
			// readers open the log while it is being written.
			FileStream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);

			fs.Seek(0, SeekOrigin.End);

			StreamWriter writer = new StreamWriter(fs);

			return writer;
		}

		private static bool IsEnabledFor(LoggingLevel level)
		{
			// Levels compare by number: with Level set to Information (3), Warning (4) passes and
			// Debug (2) does not; NoLogging is Int32.MaxValue, so nothing passes.
			return level >= s_loggingLevel;
		}

		private static void LogMessage(LoggingLevel level, string format, params object[] arguments)
		{
			lock (s_objLock)
			{
				if (IsEnabledFor(level))
				{
					// Any failure in locking, writing or rolling over is swallowed, so logging
					// never throws to the caller.
					try
					{
						using (Mutex mutex = CreateMutex())
						{
							try
							{
								// An abandoned mutex still passes ownership to this thread, so the
								// write goes ahead.
								mutex.WaitOne();
							}
							catch (AbandonedMutexException)
							{
							}

							try
							{
								using (StreamWriter writer = GetWriter(s_fullPath))
								{
									writer.BaseStream.Seek(0, SeekOrigin.End);

									WriteHeader(writer, GetLevelName(level));
									WriteMessage(writer, format, arguments);
									writer.WriteLine();
									writer.Flush();

									// The size is checked after the write, so the file can exceed
									// the limit by one message before it is rolled over.
									if (writer.BaseStream.Length >= s_maxLogSize)
									{
										// The file must be closed before RolloverAllFiles can move
										// it.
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
						/* ignore exception */
					}
				}

				// The event fires for every call, including disabled levels, and runs while
				// s_objLock is held.
				if (arguments.Length > 0)
					OnMessageLogged(level, string.Format(format, arguments));
				else
					OnMessageLogged(level, format);
			}
		}

		private static void OnFileNameChanged()
		{
			s_fullPath = Path.Combine(s_logFolder, s_logFileName);
			s_mutexName = GetMutexName(s_fullPath);
		}

		private static void OnMessageLogged(LoggingLevel level, string message)
		{
			if (MessageLogged != null)
				MessageLogged(level, message);
		}

		private static void RolloverAllFiles()
		{
			// Walks from the oldest slot down: .2 moves to .3, then .1 to .2, then the live file
			// to .1, so each move has a free target.
			for (int i = MAX_NO_OF_BACKUPS; i > 0; i--)
			{
				string target = string.Format("{0}.{1}", s_fullPath, i);
				string source;

				if (i == 1)
					source = s_fullPath;
				else
					source = string.Format("{0}.{1}", s_fullPath, (i - 1));

				// A missing source, such as no .2 yet, or a locked file makes that one step fail
				// silently while the other steps continue.
				try
				{
					if (File.Exists(target))
						File.Delete(target);

					File.Move(source, target);
				}
				catch (IOException)
				{
					/* ignore */
				}
				catch (UnauthorizedAccessException)
				{
					/* ignore */
				}
			}
		}

		private static void WriteHeader(TextWriter writer, string level)
		{
            DateTime _now = DateTime.Now;

   			writer.Write(_now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
			// Process and thread ids are right-aligned in six columns; on Windows NT the native
			// thread id is used, and elsewhere the managed one.
			writer.Write(" {0, 6} {1, 6} {2}: ", s_processID, Environment.OSVersion.Platform == PlatformID.Win32NT ? GetCurrentThreadId() : (uint)Thread.CurrentThread.ManagedThreadId, level);
		}

		private static void WriteInnerException(IndentedTextWriter w, Exception exception, int i)
		{
			// Indent is set explicitly because WriteStackTrace leaves it one level higher.
			w.Indent = i;
			w.Write("Inner exception: ");
			w.WriteLine(exception.Message);
			w.WriteLine("Type: {0}", exception.GetType());

			WriteStackTrace(w, exception.StackTrace);

			if (exception.InnerException != null)
				WriteInnerException(w, exception.InnerException, i + 1);
		}

		private static void WriteMessage(TextWriter writer, string format, params object[] arguments)
		{
			if (arguments.Length == 0)
				writer.Write(format);
			else
				writer.Write(format, arguments);
		}

		private static void WriteStackTrace(IndentedTextWriter w, string stackTrace)
		{
			// Indent rises by one and is not restored, so the trace lines sit under the header
			// written before them.
			w.Indent++;
			w.WriteLine("Stack trace");

			if (string.IsNullOrEmpty(stackTrace))
				return;

			// Each run of CR and LF becomes one line break: for a, CR, LF, b, the a is written,
			// the CR triggers WriteLine, the LF is skipped, and then b follows.
			bool writeNewLine = false;
			bool skipCharacters = false;

			foreach (char c in stackTrace)
			{
				if (c == '\n' || c == '\r')
				{
					if (!skipCharacters)
						writeNewLine = true;

					skipCharacters = true;
				}
				else
					skipCharacters = false;

				if (skipCharacters)
				{
					if (writeNewLine)
					{
						w.WriteLine();
						writeNewLine = false;
					}
				}
				else
					w.Write(c);
			}

			w.WriteLine();
		}
	}
}
