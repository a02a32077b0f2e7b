/*
 * Wraps a backup and restore configuration object, passing it to PersistedBaseItem, and exposes
 * the backup and restore thread counts, the current and previous backup locations, the current
 * backup XML, and two flags: whether an operation is running and whether the current one is a
 * backup.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class BackupRestoreConfigurationSettings : PersistedBaseItem
    {
        public BackupRestoreConfigurationSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public int BackupThreads { get; internal set; }

        public string CurrentBackupLocation { get; internal set; }

        public string CurrentBackupXml { get; internal set; }

        public bool CurrentIsBackup { get; internal set; }

        public bool IsCurrentlyRunning { get; internal set; }

        public string PreviousBackupLocation { get; internal set; }

        public int RestoreThreads { get; internal set; }
                
        #endregion
    }
}
