using System;

using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Backup;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.BackupRestore
{
    //
    // Summary:
    //     Represents a backup or restore history object entry.
    public class BackupRestoreHistoryObject : BaseMetadata
    {
        /// <summary>
        /// One history entry. Every value is set from outside this class and starts at its default,
        /// for example a zero ErrorCount or Guid.Empty for RestoreId.
        /// </summary>
        public BackupRestoreHistoryObject(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets the backup method.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.Backup.BackupMethod
        public BackupMethodType BackupMethod { get; internal set; }

        //
        // Summary:
        //     Gets a value that indicates whether configuration only was used during backup.
        //
        // Returns:
        //     System.Boolean
        public bool ConfigurationOnly { get; internal set; }

        //
        // Summary:
        //     Gets directory.
        //
        // Returns:
        //     System.String
        public string Directory { get; internal set; }

        //
        // Summary:
        //     Gets directory name.
        //
        // Returns:
        //     System.String
        public string DirectoryName { get; internal set; }

        //
        // Summary:
        //     Gets the end time.
        //
        // Returns:
        //     System.DateTime
        public DateTime EndTime { get; internal set; }

        //
        // Summary:
        //     Gets the number of errors the backup or restore process encountered.
        //
        // Returns:
        //     System.UInt32
        public uint ErrorCount { get; internal set; }

        //
        // Summary:
        //     Gets the formatted failure message, detailing the parameters used to call the
        //     command line operations for the failed backup or restore.
        //
        // Returns:
        //     System.String
        public string FailureMessage { get; internal set; }

        //
        // Summary:
        //     Gets a value that indicates whether this history entry is for a backup.
        //
        // Returns:
        //     System.Boolean
        public bool IsBackup { get; internal set; }

        //
        // Summary:
        //     Gets whether the backup or restore failed.
        //
        // Returns:
        //     System.Boolean
        public bool IsFailure { get; internal set; }

        //
        // Summary:
        //     Gets the name of the selected component during the backup or restore.
        //
        // Returns:
        //     System.String
        public string Name { get; internal set; }

        //
        // Summary:
        //     Gets the parent ID.
        //
        // Returns:
        //     System.Guid
        public Guid ParentId { get; internal set; }

        //
        // Summary:
        //     Gets the name of the user of who performed the backup or restore.
        //
        // Returns:
        //     System.String
        public string RequestedBy { get; internal set; }

        //
        // Summary:
        //     Gets the restore ID.
        //
        // Returns:
        //     System.Guid
        public Guid RestoreId { get; internal set; }

        //
        // Summary:
        //     Gets the restore method.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.Backup.RestoreMethod
        public RestoreMethodType RestoreMethod { get; internal set; }

        //
        // Summary:
        //     Gets the self ID.
        //
        // Returns:
        //     System.Guid
        public Guid SelfId { get; internal set; }

        //
        // Summary:
        //     Gets the start time.
        //
        // Returns:
        //     System.DateTime
        public DateTime StartTime { get; internal set; }

        //
        // Summary:
        //     Gets top component.
        //
        // Returns:
        //     System.String
        public string TopComponent { get; internal set; }

        //
        // Summary:
        //     Gets the top component ID.
        //
        // Returns:
        //     System.Guid
        public Guid TopComponentId { get; internal set; }

        //
        // Summary:
        //     Gets the warning count.
        //
        // Returns:
        //     System.UInt32
        public uint WarningCount { get; internal set; }
    }
}
