/*
 * A lazily created singleton that, only when test mode is enabled, watches the monitor test folder
 * for newly created .txt files. It hands each file's text to OnNewTestDetected and then deletes
 * the file. Outside test mode no watcher is created, so the callback never fires.
 */
using SelsaRen.Common.Logging;
using System;
using System.IO;

namespace SelsaRen.Monitor.Shared.Classes
{
    public class FolderWatcher
    {
        public static FolderWatcher Instance => m_instance.Value;
        private static readonly Lazy<FolderWatcher> m_instance = new Lazy<FolderWatcher>(() => new FolderWatcher());

        private FileSystemWatcher m_watcher = null;

        public Action<string> OnNewTestDetected;

        private FolderWatcher()
        {
            if (!ServiceOptions.Instance.TestModeEnabled)
            {
                return;
            }

            m_watcher = new FileSystemWatcher();
            m_watcher.Path = FileSystem.MonitorTestFolder;
            m_watcher.Filter = "*.txt";
            m_watcher.Created += OnChanged;
            m_watcher.EnableRaisingEvents = true;
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            // With no subscriber, the file is left in place rather than read and deleted.
            if (OnNewTestDetected == null)
            {
                return;
            }

            try
            {
                // The file is deleted only after the callback returns. If the read or the callback
                // throws, the exception is logged and the file stays.
                OnNewTestDetected(File.ReadAllText(e.FullPath));
                File.Delete(e.FullPath);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return;
            }

        }
    }
}
