/*
 * Sets up the shared Logger to write a fixed file name into a LOG subfolder of the audit default
 * folder. It also packs that folder's top-level .log files into a zip held in memory.
 * InitializeLogging sets the file name, folder and level before applying an optional header and
 * watcher.
 */
using System.IO;
using System.IO.Compression;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Shared.Logging
{
    public class LoggerController
    {
        #region Constants

        public const string LOG_FILENAME = "SelsaRen.Audit.log";

        #endregion

        #region Properties

        public static string LoggingFolder
        {
            get
            {
                return Path.Combine(AuditFileSystem.DefaultFolder, @"LOG");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The caller owns the returned stream and must dispose it. An empty folder gives an empty
        /// but valid archive, and a missing folder makes GetFiles throw.
        /// </summary>
        public static MemoryStream ZipLogFiles()
        {
            MemoryStream memoryStream = new MemoryStream();
            DirectoryInfo dirInfo = new DirectoryInfo(LoggingFolder);

            // leaveOpen is true so that disposing the archive, which writes the zip directory,
            // does not close memoryStream.
            using (ZipArchive archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
            {
                foreach (FileInfo file in dirInfo.GetFiles(@"*.log", SearchOption.TopDirectoryOnly))
                {
                    // Only the bare file name is used, so the archive is flat.
                    string entryName = file.Name;

                    archive.CreateEntryFromFile(file.FullName, entryName, CompressionLevel.Optimal);
                }
            }

            // Rewind so that a reader starts at the first byte rather than at the end of the
            // written data.
            memoryStream.Position = 0;
            return memoryStream;
        }

        public static void InitializeLogging(string header, bool enableWatcher = true)
        {
            Logger.LogFileName = LOG_FILENAME;
            Logger.LogFolder = LoggingFolder;
            Logger.Level = LoggingLevel.All;

            // A null or empty header leaves Logger.Header as it was.
            if (!string.IsNullOrEmpty(header))
            {
                Logger.Header = header;
            }

            if (enableWatcher)
            {
                LoggerLevelWatcher.Instance.Initialize();
            }
        }

        #endregion
    }
}
