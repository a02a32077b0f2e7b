using System;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents a single database backup set
    /// </summary>
    public interface IBackup
    {
        /// <summary>
        /// The name of the database event
        /// </summary>
        string BackupName { get; }

        /// <summary>
        /// The id of the associated backup set
        /// </summary>
        Guid BackupSetGuid { get; }

        /// <summary>
        /// Determines whether log contains checkpoint
        /// </summary>
        Lsn CheckPointLsn { get; }

        /// <summary>
        /// The name of the database
        /// </summary>
        string DatabaseName { get; }

        /// <summary>
        /// The version of the database
        /// </summary>
        short DatabaseVersion { get; }

        /// <summary>
        /// Ending date of the database event
        /// </summary>
        DateTime EndDate { get; }

        /// <summary>
        /// Path to the actual database file
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// The first log sequence number
        /// </summary>
        Lsn FirstLsn { get; }
        
        /// <summary>
        /// Unique identification assigned to a backup within backup media - e.g. log backup identification, file backup identification etc.
        /// </summary>
        BackupId Id { get; }

        /// <summary>
        /// The last log sequence number
        /// </summary>
        Lsn LastLsn { get; }

        /// <summary>
        /// The total length, in bytes, of the backup set
        /// </summary>
        ulong Length { get; }

        /// <summary>
        /// The date of the associated media
        /// </summary>
        DateTime MediaDate { get; }

        /// <summary>
        /// The number of media families
        /// </summary>
        int MediaFamilyCount { get; }

        /// <summary>
        /// The sequence number of the first media family
        /// </summary>
        int MediaFamilySequenceNumber { get; }

        /// <summary>
        /// The name of the associated media
        /// </summary>
        string MediaName { get; }

        /// <summary>
        /// The id of the associated media
        /// </summary>
        Guid MediaSetId { get; }

        /// <summary>
        /// The file number of the logical backup device on the media that contains the backup
        /// </summary>
        uint Position { get; }

        /// <summary>
        /// The name of the computer that created the associated media
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// The database backup source the backup is read from.
        /// </summary>
        IBackupSource Source { get; }

        /// <summary>
        /// Starting date of the database event
        /// </summary>
        DateTime StartDate { get; }

        /// <summary>
        /// The backup type
        /// </summary>
        BackupType Type { get; }

        /// <summary>
        /// The name of the user that created the backup
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        IBackup Clone();
    }
}
