/*
 * Static facade over CoreEngineer in which each member forwards to it; the single-item overloads
 * wrap their argument in a one-element read-only list and then call the collection form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Engine;

namespace SelsaRen.Backup
{
    public static class Engine
    {
        public static string Version
        {
            get
            {
                return CoreEngineer.Version;
            }
        }

        public static void Initialize()
        {
            CoreEngineer.Initialize();
        }

        public static IBackupSource CreateBackupSource(IEnumerable<string> backupFiles)
        {
            return CoreEngineer.CreateBackupSource(backupFiles);
        }

        /// <summary>
        /// For example, "a.bak" becomes a read-only list holding only "a.bak", so the core gets the
        /// same shape as from the multi-file overload.
        /// </summary>
        public static IBackupSource CreateBackupSource(string backupFile)
        {
            return CoreEngineer.CreateBackupSource(new string[] { backupFile }.ToList().AsReadOnly());
        }

        public static void ReleaseMemory()
        {
            CoreEngineer.ReleaseMemory();
        }

        public static OfflineDatabase CreateOfflineDatabase(IEnumerable<IBackup> backups)
        {
            return CoreEngineer.CreateOfflineDatabase(backups);
        }

        /// <summary>
        /// The one backup is wrapped the same way as the single backup file above.
        /// </summary>
        public static OfflineDatabase CreateOfflineDatabase(IBackup backup)
        {
            return CoreEngineer.CreateOfflineDatabase(new IBackup[] { backup }.ToList().AsReadOnly());
        }
    }
}
