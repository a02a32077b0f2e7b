/*
 * Lets the logging level be changed at run time through a text file in the audit folder. The
 * lazily created single instance sets the level to Error, applies the file if it exists, then
 * watches the folder. Events for the level file reread it, while deleting it or renaming it away
 * resets the level to Error. A file that cannot be read or parsed, even after one retry, also
 * falls back to Error.
 */
using System;
using System.IO;
using System.Threading;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Shared
{
  public class LoggerLevelWatcher
  {
    public const string LOGGER_LEVEL_FILENAME = "LoggerLevel.txt";

    private FileSystemWatcher m_fileWatcher;
    private string m_loggerLevelFilename;

    private LoggerLevelWatcher()
    {
    }

    public static LoggerLevelWatcher Instance
    {
      get
      {
        return m_instance.Value;
      }
    }

    public void Initialize()
    {
      Logger.Level = LoggingLevel.Error;

      m_loggerLevelFilename = Path.Combine(AuditFileSystem.DefaultFolder, LOGGER_LEVEL_FILENAME);
      if (File.Exists(m_loggerLevelFilename))
      {
        UpdateLoggerLevelFromFile();
      }

      // The filter matches every .txt file, so each handler compares the event's name with the
      // level file name, ignoring case.
      m_fileWatcher = new FileSystemWatcher(AuditFileSystem.DefaultFolder, "*" + Path.GetExtension(LOGGER_LEVEL_FILENAME));
      m_fileWatcher.Created += FileWatcher_Created;
      m_fileWatcher.Deleted += FileWatcher_Deleted;
      m_fileWatcher.Changed += FileWatcher_Changed;
      m_fileWatcher.Renamed += FileWatcher_Renamed;
      m_fileWatcher.EnableRaisingEvents = true;
    }

    private void FileWatcher_Changed(object sender, FileSystemEventArgs e)
    {
      if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
      {
        UpdateLoggerLevelFromFile();
      }
    }

    private void FileWatcher_Created(object sender, FileSystemEventArgs e)
    {
      if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
      {
        UpdateLoggerLevelFromFile();
      }
    }

    private void FileWatcher_Deleted(object sender, FileSystemEventArgs e)
    {
      if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
      {
        UpdateLoggerLevel(LoggingLevel.Error);
      }
    }

    /// <summary>
    /// A rename away from the level file counts as a deletion; a rename onto it is read like a new
    /// file.
    /// </summary>
    private void FileWatcher_Renamed(object sender, RenamedEventArgs e)
    {
      if (e.OldName.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
      {
        UpdateLoggerLevel(LoggingLevel.Error);
      }
      else if (e.Name.Equals(LOGGER_LEVEL_FILENAME, StringComparison.InvariantCultureIgnoreCase))
      {
        UpdateLoggerLevelFromFile();
      }
    }

    private string ReadLoggerLevel()
    {
      using (var fileStream = File.Open(m_loggerLevelFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        using (var reader = new StreamReader(fileStream))
        {
          // Only the first line is used as the level name.
          return reader.ReadLine();
        }
      }
    }

    private void UpdateLoggerLevel(LoggingLevel level)
    {
      Logger.Level = level;
      Logger.Info("Logging level set to: {0}", level);
    }

    private void UpdateLoggerLevelFromFile()
    {
      try
      {
        // Watcher events can fire while the writer still holds the file, so the read is delayed
        // briefly and retried once after 100 ms before falling back to Error.
        Thread.Sleep(10);
        string loggerLevelString = ReadLoggerLevel();
        UpdateLoggerLevel(EnumHelper.ToEnum<LoggingLevel>(loggerLevelString));
      }
      catch
      {
        try
        {
          Thread.Sleep(100);
          string loggerLevelString = ReadLoggerLevel();
          UpdateLoggerLevel(EnumHelper.ToEnum<LoggingLevel>(loggerLevelString));
        }
        catch (Exception ex)
        {
          Logger.Error("Failed to read logger level from file: {0}", ex.Message);
          UpdateLoggerLevel(LoggingLevel.Error);
        }
      }
    }

    /// <summary>
    /// Lazy&lt;T&gt; in its default mode creates the instance only once, even when several threads
    /// first access it at the same time.
    /// </summary>
    private static readonly Lazy<LoggerLevelWatcher> m_instance = new Lazy<LoggerLevelWatcher>(() => new LoggerLevelWatcher());
  }
}
