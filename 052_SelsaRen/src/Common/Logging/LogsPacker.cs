/*
 * Packs a system information text and the log files of several folders, plus any listed extra
 * files, into one zip archive in OutputFolder, reporting progress per entry. The constructor adds
 * the current Logger folder. Initialize must run before ZipLogFiles, since every progress step
 * reads the cancellation token created there. Cancel can stop the packing between entries, and
 * ZipLogFiles then returns null instead of the archive path.
 */
using SelsaRen.Common.Misc;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;

namespace SelsaRen.Common.Logging
{
	public class LogsPacker
	{
		/// <summary>
		/// The leading space separates the product name from this suffix in the archive name.
		/// </summary>
		private const string ZIPPED_FILENAME = @" Logs.zip";

		/// <summary>
		/// Matches the live log and the three numbered backups that Logger's rollover produces.
		/// </summary>
		private static string[] s_logExtensions = new string[] { @"*.log", @"*.1", @"*.2", @"*.3" };

		/// <summary>
		/// Define progress steps for the progress bar
		/// </summary>
		public event Action<int> SetProgressSteps;
		/// <summary>
		/// Increase progress step
		/// </summary>
		public event Action<int> PackProgress;
		public List<string> LogFolders { get; } = new List<string>();
		public List<string> AdditionalFiles { get; } = new List<string>();

		public string OutputFolder { get; set; } = Logger.CollectedLogsFolder;

		private CancellationTokenSource m_cancel;

		private Exception m_exception;

		/// <summary>
		/// Initializes the logs packer.
		/// </summary>
		/// <param name="exception">The optional exception.</param>
		public LogsPacker(Exception exception = null)
		{
			LogFolders.Add(Logger.LogFolder);
			m_exception = exception;
		}

		public void Cancel()
		{
			m_cancel?.Cancel();
		}

		public void Initialize()
		{
			m_cancel = new CancellationTokenSource();
		}

		public string ZipLogFiles()
		{
			// The count equals the number of progress steps taken below: one for the system
			// information entry plus one per file. A folder holding app.log and app.log.1 gives 1
			// + 2 = 3 steps.
			int i = CountLogFiles(LogFolders, AdditionalFiles);

			SetProgressSteps?.Invoke(i);

			if (!Directory.Exists(OutputFolder))
				Directory.CreateDirectory(OutputFolder);

			string zipPath = Path.Combine(OutputFolder, ProductInfo.Instance.ProductName + ZIPPED_FILENAME);

			// FileMode.Create replaces an archive left by an earlier run.
			using (var zipToOpen = new FileStream(zipPath, FileMode.Create))
			using (var archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
			{
				string systemInfo = SystemInfo.GetSystemInfo(m_exception);
				using (var writer = new StreamWriter(archive.CreateEntry("!SystemInfo.txt").Open()))
				{
					writer.Write(systemInfo);
				}

				// A cancelled run returns null, yet the using blocks still close the partly
				// written archive on disk.
				if (UpdateProgressAndCheckCancel()) return null;

				foreach (var logFolder in LogFolders)
				{
					var logFolderInfo = new DirectoryInfo(logFolder);
					if (!logFolderInfo.Exists)
						continue;

					var files = GetLogFiles(logFolderInfo);
					foreach (var logFile in files)
					{
						// Only the file name is used as the entry name, so the archive is flat
						// whatever folder a file came from.
						var entryName = logFile.Name;
						archive.CreateEntryFromFile(logFile.FullName, entryName, CompressionLevel.Optimal);

						if (UpdateProgressAndCheckCancel()) return null;
					}
				}

				if (AdditionalFiles != null)
				{
					foreach (var additionalFile in AdditionalFiles)
					{
						var entryName = Path.GetFileName(additionalFile);
						archive.CreateEntryFromFile(additionalFile, entryName, CompressionLevel.Optimal);

						if (UpdateProgressAndCheckCancel()) return null;
					}
				}
			}
			return zipPath;
		}

		private int CountLogFiles(List<string> logFolders, List<string> additionalFiles = null)
		{
			int result = 1; //system info
			foreach (var logFolder in logFolders)
			{
				var logFolderInfo = new DirectoryInfo(logFolder);
				if (!logFolderInfo.Exists)
					continue;

				var files = GetLogFiles(logFolderInfo);
				result += files.Length;
			}

			if (additionalFiles != null)
			{
				result += additionalFiles.Count();
			}

			return result;
		}

		private FileInfo[] GetLogFiles(DirectoryInfo logFolder)
		{
			return s_logExtensions.SelectMany(extension => logFolder.GetFiles(extension, SearchOption.TopDirectoryOnly)).ToArray();
		}

		/// <summary>
		/// Raises PackProgress once per entry before checking the token; this throws if Initialize
		/// has not been called.
		/// </summary>
		private bool UpdateProgressAndCheckCancel()
		{
			PackProgress?.Invoke(-1);

			return m_cancel.Token.IsCancellationRequested;
		}
	}
}
