/*
 * Holds one backup set from a DiffBackupFile: a snapshot of the underlying IBackup's server,
 * database, start date, type, guid and name, plus a mutable Selected flag. Status and
 * StatusDescription judge whether the set can be used. A full database backup is fine, while a
 * differential is fine only if GetCorrespondingBackup finds a full backup of the same server and
 * database. Clone rebinds a copy to a new owning file, so that search then runs over the new
 * owner's collection.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

using SelsaRen.DataDiff.Properties;
using SelsaRen.Engine;

namespace SelsaRen.DataDiff.Engine.Backup
{
    /// <summary>
    /// Represents the backup set
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal class DiffBackupsetInfo : IBackupsetInfo
	{
        /// <summary>
        /// The owning file, whose Parent collection is where GetCorrespondingBackup looks for a
        /// base backup. When the file or its Parent is null, the search falls back to the backup's
        /// own Source.
        /// </summary>
        private readonly DiffBackupFile backupFile;

        public DiffBackupsetInfo(DiffBackupFile backupFile, IBackup backup, string filePath)
            : this(backupFile, filePath)
        {
            Backup = backup;

            ServerName = backup.ServerName; 
            DatabaseName = backup.DatabaseName;
            Date = backup.StartDate;
            BackupType = backup.Type.ToString();
            Id = backup.BackupSetGuid;
            Name = backup.BackupName;
        }

        /// <summary>
        /// Builds a set without an IBackup, so Backup stays null and Status reports Invalid.
        /// </summary>
        public DiffBackupsetInfo(DiffBackupFile backupFile, string serverName, string databaseName, DateTime date,
                                 string type, string filePath)
            : this(backupFile, filePath)
        {
            ServerName = serverName; 
            DatabaseName = databaseName;
            Date = date;
            BackupType = type;
            Id = Guid.Empty;
        }

        /// <summary>
        /// Used by Clone. The copy shares the same IBackup reference and keeps the selection state
        /// and Id of the original.
        /// </summary>
        private DiffBackupsetInfo(DiffBackupFile backupFile, DiffBackupsetInfo another)
            : this(backupFile, another.ServerName, another.DatabaseName, another.Date, another.BackupType, another.FilePath)
        {
            Backup = another.Backup;
            Selected = another.Selected;
            Id = another.Id;
        }

        /// <summary>
        /// Shared base of the other constructors; it sets the owner, the path and empty defaults.
        /// </summary>
        private DiffBackupsetInfo(DiffBackupFile backupFile, string filePath)
        {
            this.backupFile = backupFile;
            FilePath = filePath;
            Backup = null;
            Id = Guid.Empty;
            Selected = false;
        }

		/// <summary>
		/// Gets the underlying backup
		/// </summary>
        public IBackup Backup { get; }

        public Guid Id { get; }

        public string Name { get; }

        public string BackupType { get; }

        public string DatabaseName { get; }

        public DateTime Date { get; }

        public string FilePath { get; }

        public bool Selected { get; set; }

        public string ServerName { get; }

        public BackupsetStatus Status
        {
            get
            {
                // Sets built without an IBackup are never usable.
                if (Backup == null)
                {
                    return BackupsetStatus.Invalid;
                }
                switch (Backup.Type)
                {
                    case SelsaRen.Engine.BackupType.Database:
                        return BackupsetStatus.Valid;
                    case SelsaRen.Engine.BackupType.DifferentialDatabase:
                        // A differential needs a full backup of the same database to restore onto,
                        // so without one the set is only a warning.
                        if (GetCorrespondingBackup() == null)
                        {
                            return BackupsetStatus.Warning;
                        }
                        return BackupsetStatus.Valid;
                    default:
                        return BackupsetStatus.Invalid;
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                if (Backup == null)
                {
                    // With no backup, a file still on disk means its format was not recognized,
                    // while a missing file gets its own message.
                    if (!File.Exists(FilePath))
                    {
                        return string.Format(CultureInfo.CurrentCulture, strings.FileNotFound, FilePath);
                    }
                    return string.Format(CultureInfo.CurrentCulture, strings.FormatOfBackupFileIsNotRecognized, FilePath);
                }

                switch (Backup.Type)
                {
                    case SelsaRen.Engine.BackupType.TransactionLog:
                        return "TransactionLog backup set cannot be selected";
                    case SelsaRen.Engine.BackupType.Database:
                        return string.Empty;
                    case SelsaRen.Engine.BackupType.DifferentialDatabase:
                        if (GetCorrespondingBackup() == null)
                        {
                            return strings.BackupsetCannotBeUsed;
                        }
                        return string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        public DiffBackupsetInfo Clone(DiffBackupFile backupFile)
        {
            return new DiffBackupsetInfo(backupFile, this);
        }

        public IBackup GetCorrespondingBackup()
        {
            // Only differential backups have a base. For any other type, or when Backup is null,
            // the result is null.
            if (Backup != null && SelsaRen.Engine.BackupType.DifferentialDatabase == Backup.Type)
            {
                if (backupFile != null && backupFile.Parent != null)
                {
                    // Searches every file of the owning collection in order, which loads each file
                    // it visits. The first full backup whose server and database names match
                    // exactly is returned.
                    foreach (DiffBackupFile bf in backupFile.Parent)
                    {
                        foreach (DiffBackupsetInfo bi in bf.GetBackupsets())
                        {
                            if (!ReferenceEquals(bi, this) &&
                                bi.Backup != null &&
                                SelsaRen.Engine.BackupType.Database == bi.Backup.Type &&
                                bi.Backup.ServerName == Backup.ServerName &&
                                bi.Backup.DatabaseName == Backup.DatabaseName)
                            {
                                return bi.Backup;
                            }
                        }
                    }
                }
                else
                {
                    // Without an owner collection, the search falls back to the other backups from
                    // the same source as this backup.
                    foreach (IBackup b in Backup.Source)
                    {
                        if (!ReferenceEquals(b, Backup) &&
                            SelsaRen.Engine.BackupType.Database == b.Type &&
                            b.ServerName == Backup.ServerName &&
                            b.DatabaseName == Backup.DatabaseName)
                        {
                            return b;
                        }
                    }                    
                }
            }
            return null;
        }

        /// <summary>
        /// Type, database and server are compared ignoring case, and the date must match exactly.
        /// The Selected flag must also agree, so two copies of one set that differ only in
        /// selection are not equal. Id, Name and FilePath are not compared.
        /// </summary>
        internal bool IsEqual(DiffBackupsetInfo backupsetInfo)
        {
            if (0 != string.Compare(backupsetInfo.BackupType, BackupType, StringComparison.OrdinalIgnoreCase)) return false;
            if (0 != string.Compare(backupsetInfo.DatabaseName, DatabaseName, StringComparison.OrdinalIgnoreCase)) return false;
            if (0 != string.Compare(backupsetInfo.ServerName, ServerName, StringComparison.OrdinalIgnoreCase)) return false;
            if (backupsetInfo.Date != Date) return false;
            if (backupsetInfo.Selected != Selected) return false;
            return true;
        }
    }
}
