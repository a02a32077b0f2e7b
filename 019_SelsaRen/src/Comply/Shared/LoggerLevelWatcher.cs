/*
 * Tracks a logging level that can be changed at run time by editing LoggerLevel.txt in the default
 * folder. The constructor starts at Error, reads the file if it exists, then watches the folder
 * for files with the same extension. The handlers filter by exact name, ignoring case, and either
 * reload the level or reset it to Error when the file is deleted or renamed away. CurrentLevel
 * raises change notifications, which can arrive on thread-pool threads because that is where the
 * watcher's events fire.
 */
using System;
using System.IO;
using System.Threading;


namespace SelsaRen.Comply.Shared
{
    public class LoggerLevelWatcher : NotifyPropertyChanged<LoggerLevelWatcher>
    {
        public const string LOGGER_LEVEL_FILENAME = "LoggerLevel.txt";

        private FileSystemWatcher m_fileWatcher;
        private SelsaRen.Common.Logging.LoggingLevel m_currentLevel;

        public SelsaRen.Common.Logging.LoggingLevel CurrentLevel
        {
            get { return m_currentLevel; }
            set { SetProperty(p => p.CurrentLevel, ref m_currentLevel, value); }
        }

        public string LoggerLevelFilename { get; private set; }

        public LoggerLevelWatcher()
        {
            this.CurrentLevel = SelsaRen.Common.Logging.LoggingLevel.Error;

            LoggerLevelFilename = Path.Combine(ComplyFileSystem.DefaultFolder, LOGGER_LEVEL_FILENAME);
            if (File.Exists(LoggerLevelFilename))
                UpdateLoggerLevelFromFile();

            // The filter matches by extension only, so other .txt files in the folder also raise
            // events, and the name checks in the handlers drop them.
            m_fileWatcher = new FileSystemWatcher(ComplyFileSystem.DefaultFolder, "*" + Path.GetExtension(LOGGER_LEVEL_FILENAME));
            m_fileWatcher.Created += M_fileWatcher_Created;
            m_fileWatcher.Deleted += M_fileWatcher_Deleted;
            m_fileWatcher.Changed += M_fileWatcher_Changed;
            m_fileWatcher.Renamed += M_fileWatcher_Renamed;
            m_fileWatcher.EnableRaisingEvents = true;
        }

        private void M_fileWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            // The old name is checked first: renaming the level file to something else resets to
            // Error, and renaming another file to it loads the new content.
            if (e.OldName.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
                this.CurrentLevel = SelsaRen.Common.Logging.LoggingLevel.Error;
            else if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
                UpdateLoggerLevelFromFile();
        }

        private void M_fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
                UpdateLoggerLevelFromFile();
        }

        private void M_fileWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
                this.CurrentLevel = SelsaRen.Common.Logging.LoggingLevel.Error;
        }

        private void M_fileWatcher_Created(object sender, FileSystemEventArgs e)
        {
            if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
                UpdateLoggerLevelFromFile();
        }

        private void UpdateLoggerLevelFromFile()
        {
            try
            {
                // Pauses briefly before reading and retries once after a longer pause, since
                // change events can fire while the writer still has the file open. If both
                // attempts fail, the error is logged and the level falls back to Error.
                Thread.Sleep(10);
                string levelName = ReadLoggerLevel();
                this.CurrentLevel = levelName.ToEnum<SelsaRen.Common.Logging.LoggingLevel>();
            }
            catch
            {
                try
                {
                    Thread.Sleep(100);
                    string levelName = ReadLoggerLevel();
                    this.CurrentLevel = levelName.ToEnum<SelsaRen.Common.Logging.LoggingLevel>();
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex, "Failed to read logger level from file");
                    this.CurrentLevel = SelsaRen.Common.Logging.LoggingLevel.Error;
                }
            }
        }

        private string ReadLoggerLevel()
        {
            // Only the first line is read and parsed as a LoggingLevel name. Opening with
            // FileShare.Read fails while another process holds write access, which the retry in
            // UpdateLoggerLevelFromFile covers.
            using (FileStream fileStream = File.Open(LoggerLevelFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var reader = new StreamReader(fileStream))
                {
                    return reader.ReadLine();
                }
            }
        }
    }
}
