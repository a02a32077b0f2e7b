using System;

namespace SelsaRen.DataDiff.Engine.Backup
{
    /// <summary>
    /// Validity of a backupset as reported through IBackupsetInfo.Status.
    /// </summary>
    public enum BackupsetStatus
    {
        Valid,
        Warning,
        Invalid
    }

    
    /// <summary>
    /// Implemented by a data source that reads from backup files rather than a live database.
    /// </summary>
    public interface IBackupDatasource
    {
        /// <summary>
        /// The backup files this source was built from.
        /// </summary>
        DiffBackupFileCollection BackupInfo { get; }
    }



    /// <summary>
    /// Defines the interface for manipulating backup file. 
    /// </summary>
    public interface IBackupFile
    {
        /// <summary>
        /// Gets the error status. 
        /// </summary>
        /// <value>The error status.</value>
        string ErrorStatus { get;  }

        /// <summary>
        /// Gets the path to the backup file. 
        /// </summary>
        /// <value>The file path.</value>
        string FilePath { get; }

        /// <summary>
        /// Indicates whether the backup file is valid. 
        /// </summary>
        bool IsValid { get;  }

        /// <summary>
        /// Gets the parent BackupFileCollection. 
        /// </summary>
        /// <value>The parent.</value>
        BackupFileCollection Parent { get; }

        /// <summary>
        /// Makes a copy of the current BackupFileInfo object. 
        /// </summary>
        /// <param name="c">The c.</param>
        IBackupFile CopyTo(BackupFileCollection c);

        /// <summary>
        /// Opens the backup file and loads the backupset informations. 
        /// </summary>
        IBackupsetInfo[] GetBackupsets();
    }



    /// <summary>
    /// Defines the interface for manipulating backup info. 
    /// </summary>
    public interface IBackupInfo
    {
        /// <summary>
        /// Gets the name of the database. 
        /// </summary>
        /// <value>The name of the database.</value>
        string DatabaseName { get; }

        /// <summary>
        /// Gets the server version. 
        /// </summary>
        /// <value>The server version.</value>
        string ServerVersion { get; }
    }



    /// <summary>
    /// Defines the interface for manipulating backupset info. 
    /// </summary>
    public interface IBackupsetInfo
    {
        /// <summary>
        /// Gets the type of the backup. 
        /// </summary>
        /// <value>The type of the backup.</value>
        string BackupType { get; }

        /// <summary>
        /// Gets the name of the database. 
        /// </summary>
        /// <value>The name of the database.</value>
        string DatabaseName { get; }

        /// <summary>
        /// Gets the backup date. 
        /// </summary>
        /// <value>The date.</value>
        DateTime Date { get; }

        /// <summary>
        /// Gets the file path. 
        /// </summary>
        /// <value>The file path.</value>
        string FilePath { get; }

        /// <summary>
        /// Indicates whether the database backupset is selected for comparison or synchronization with other database backupset. 
        /// </summary>
        bool Selected { get; set; }

        /// <summary>
        /// Gets the name of the server. 
        /// </summary>
        /// <value>The name of the server.</value>
        string ServerName { get; }

        /// <summary>
        /// Indicates whether the database backupset is valid for SQL Data Diff. 
        /// </summary>
        /// <value>The status.</value>
        BackupsetStatus Status { get; }

        /// <value>The status description.</value>
        string StatusDescription { get; }
    }
}
