/*
 * Drives a separate console process by exchanging files in a shared folder. Initialize starts a
 * folder watcher and the console, waits for the console's finish file, then writes a serialized
 * DatabaseInfo and blocks until the console removes that file. CreateImage writes a serialized
 * ImageInfo request, waits up to 80 seconds for the request file to disappear, then reports
 * whether the output file is unlocked. All state is static, so every caller shares one console,
 * one watcher and one event.
 */
using SelsaRen.Common.DependencyExplorer.Model.Types;

using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SelsaRen.Common.DependencyExplorer.Integration
{
    public class DependencyExplorerWrapper
    {
        /// <summary>
        /// Both watcher handlers set this event, and each waiter resets it before waiting, so a
        /// signal left over from the other purpose is cleared.
        /// </summary>
        static readonly ManualResetEvent m_event = new ManualResetEvent(false);

        static Process s_process;
        static readonly object s_object = new object();
        static FileSystemWatcher s_watcher;

        public static bool CreateImage(string server, string database, string schemaName, string objectName, string tempFileName, string referNoUrl, string referUrl, string tempFileSuffix, string contentDeps)
        {
            ImageInfo image = new ImageInfo();

            image.ServerName = server;
            image.DatabaseName = database;
            image.SchemaName = schemaName;
            image.ObjectName = objectName;
            image.TempFile = tempFileName;
            image.ReferNotUrl = referNoUrl;
            image.ReferUrl = referUrl;
            image.TempFileSuffix = tempFileSuffix;
            image.ContentDeps = contentDeps;

            // Removing a leftover request first means the only request file that exists afterwards
            // is this call's, so the wait below tracks only this request.
            if (File.Exists(FileSystem.CreateImageFile)) File.Delete(FileSystem.CreateImageFile);

            Serialization.ToFile(image, FileSystem.CreateImageFile);
            WaitForImageRequestTaken();
            // In this overload tempFileName is treated as a folder, and the file checked is
            // referNoUrl plus "_temp.htm" inside it. A request still pending after the timeout
            // also reaches this check.
            return !Serialization.IsFileLocked(Path.Combine(tempFileName, referNoUrl + "_temp.htm"));
        }

        public static bool CreateImage(string server, string database, string schemaName, string objectName, string tempFileName)
        {
            ImageInfo image = new ImageInfo();

            image.ServerName = server;
            image.DatabaseName = database;
            image.SchemaName = schemaName;
            image.ObjectName = objectName;
            image.TempFile = tempFileName;

            if (File.Exists(FileSystem.CreateImageFile)) File.Delete(FileSystem.CreateImageFile);

            Serialization.ToFile(image, FileSystem.CreateImageFile);
            WaitForImageRequestTaken();
            return !Serialization.IsFileLocked(tempFileName);
        }

        static void WaitForImageRequestTaken()
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Polls every 200 ms even when no watcher exists, and a delete event ends a wait
            // early. If the file is never removed, the loop gives up after about 80 seconds,
            // roughly 400 waits.
            while (File.Exists(FileSystem.CreateImageFile) && sw.ElapsedMilliseconds < 80000)
            {
                m_event.Reset();
                m_event.WaitOne(200);
            }
        }

        //start and wait
        public static void Initialize(string serverName, string databaseName, string connectionString, int gdScale,
            int maxChildrenDepthLevel, LayoutType gdDependencyLayout, DependencyDisplayType gdDependencyType,
            bool dependencyUseShortName, string snapshotFileName)
        {
            // The watcher starts before the console so that the Created event for the finish file
            // cannot be missed.
            StartFileSystemWatcher(FileSystem.DependencyExplorerTempFolder);
            StartDependencyConsole();
            DatabaseInfo info = new DatabaseInfo();
            info.Server = serverName;
            info.Database = databaseName;
            info.SqlConnection = connectionString;
            info.GraphicDependencyScale = gdScale;
            info.MaxChildrenDepthLevel = maxChildrenDepthLevel;
            info.DependencyLayout = gdDependencyLayout;
            info.DependencyType = gdDependencyType;
            info.UseShortNames = dependencyUseShortName;
            info.SnapshotFileName = snapshotFileName;

            if (File.Exists(FileSystem.DatabaseFile)) File.Delete(FileSystem.DatabaseFile);

            Serialization.ToFile(info, FileSystem.DatabaseFile);
            // There is no timeout, so this blocks until the console deletes the database file.
            while (File.Exists(FileSystem.DatabaseFile)) { Thread.Sleep(200); }
        }

        static void s_watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            if (e.FullPath == FileSystem.CreateImageFile)
                m_event.Set();
        }

        public static void StopDependencyConsole()
        {
            if (s_process == null)
                return;

            s_process.Kill();
            s_process = null;
        }

        static void StartDependencyConsole()
        {
            lock (s_object)
            {
                if (s_process == null)
                {
                    ProcessStartInfo i = new ProcessStartInfo();
                    i.FileName = FileSystem.DependencyExplorerConsoleFileName;
                    i.WindowStyle = ProcessWindowStyle.Hidden;

                    // Deleting a stale finish file means that only a new creation by this process
                    // signals the event.
                    if (File.Exists(FileSystem.FinishFile)) File.Delete(FileSystem.FinishFile);
                    m_event.Reset();
                    s_process = Process.Start(i);

                    // Waits with no timeout for the finish file, and the lock stays held during
                    // the wait.
                    m_event.WaitOne();

                    // A pool thread clears s_process when the console exits, so the next
                    // Initialize starts a new console.
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        s_process.WaitForExit();

                        lock (s_object)
                            s_process = null;
                    });
                }
            }
        }

        static void StartFileSystemWatcher(string folder)
        {
            // The watcher is created only once, so a different folder passed in a later call is
            // ignored.
            if (s_watcher == null)
            {
                s_watcher = new FileSystemWatcher();
                s_watcher.Path = folder;
                s_watcher.Created += watcher_Created;
                s_watcher.Deleted += s_watcher_Deleted;
                s_watcher.EnableRaisingEvents = true;
            }
        }

        static void watcher_Created(object sender, FileSystemEventArgs e)
        {
            if (e.FullPath == FileSystem.FinishFile)
                m_event.Set();
        }
    }
}
