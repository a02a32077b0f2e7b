using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Values use implicit numbering, so inserting a member shifts every later number. DataContract
    /// sends member names, but any stored integer values would change meaning.
    /// </summary>
    [DataContract]
    public enum SqlOperation
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember()]
        None,
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember()]
        Unknown,
        /// <summary>
        /// Insert
        /// </summary>
        [EnumMember()]
        Insert,
        /// <summary>
        /// Update
        /// </summary>
        [EnumMember()]
        Update,
        /// <summary>
        /// Delete
        /// </summary>
        [EnumMember()]
        Delete,
        /// <summary>
        /// BulkInsert
        /// </summary>
        [EnumMember()]
        BulkInsert,
        /// <summary>
        /// ReadText
        /// </summary>
        [EnumMember()]
        ReadText,
        /// <summary>
        /// WriteText
        /// </summary>
        [EnumMember()]
        WriteText,
        /// <summary>
        /// UpdateText
        /// </summary>
        [EnumMember()]
        UpdateText,
        /// <summary>
        /// Create
        /// </summary>
        [EnumMember()]
        Create,
        /// <summary>
        /// Alter
        /// </summary>
        [EnumMember()]
        Alter,
        /// <summary>
        /// Drop
        /// </summary>
        [EnumMember()]
        Drop,
        /// <summary>
        /// Truncate
        /// </summary>
        [EnumMember()]
        Truncate,
        /// <summary>
        /// EnableTrigger
        /// </summary>
        [EnumMember()]
        EnableTrigger,
        /// <summary>
        /// DisableTrigger
        /// </summary>
        [EnumMember()]
        DisableTrigger,
        /// <summary>
        /// UpdateStatistics
        /// </summary>
        [EnumMember()]
        UpdateStatistics,
        /// <summary>
        /// Grant
        /// </summary>
        [EnumMember()]
        Grant,
        /// <summary>
        /// Revoke
        /// </summary>
        [EnumMember()]
        Revoke,
        /// <summary>
        /// Deny
        /// </summary>
        [EnumMember()]
        Deny,
        /// <summary>
        /// AddSignature
        /// </summary>
        [EnumMember()]
        AddSignature,
        /// <summary>
        /// CloseMasterKey
        /// </summary>
        [EnumMember()]
        CloseMasterKey,
        /// <summary>
        /// CloseSymmetricKey
        /// </summary>
        [EnumMember()]
        CloseSymmetricKey,
        /// <summary>
        /// OpenMasterKey
        /// </summary>
        [EnumMember()]
        OpenMasterKey,
        /// <summary>
        /// OpenSymmetricKey
        /// </summary>
        [EnumMember()]
        OpenSymmetricKey,
        /// <summary>
        /// Revert
        /// </summary>
        [EnumMember()]
        Revert,
        /// <summary>
        /// SetUser
        /// </summary>
        [EnumMember()]
        SetUser,
        /// <summary>
        /// Dbcc
        /// </summary>
        [EnumMember()]
        Dbcc,
        /// <summary>
        /// Execute
        /// </summary>
        [EnumMember()]
        Execute,
        /// <summary>
        /// Query
        /// </summary>
        [EnumMember()]
        Query,
        /// <summary>
        /// Error
        /// </summary>
        [EnumMember()]
        Error,
        /// <summary>
        /// Backup
        /// </summary>
        [EnumMember()]
        Backup,
        /// <summary>
        /// BackupDatabase
        /// </summary>
        [EnumMember()]
        BackupDatabase,
        /// <summary>
        /// BackupCertificate
        /// </summary>
        [EnumMember()]
        BackupCertificate,
        /// <summary>
        /// BackupLog
        /// </summary>
        [EnumMember()]
        BackupLog,
        /// <summary>
        /// BackupMasterKey
        /// </summary>
        [EnumMember()]
        BackupMasterKey,
        /// <summary>
        /// BackupServiceMasterKey
        /// </summary>
        [EnumMember()]
        BackupServiceMasterKey,
        /// <summary>
        /// RestoreDatabase
        /// </summary>
        [EnumMember()]
        RestoreDatabase,
        /// <summary>
        /// RestoreFilelistOnly
        /// </summary>
        [EnumMember()]
        RestoreFilelistOnly,
        /// <summary>
        /// RestoreHeaderonly
        /// </summary>
        [EnumMember()]
        RestoreHeaderonly,
        /// <summary>
        /// RestoreLabelonly
        /// </summary>
        [EnumMember()]
        RestoreLabelonly,
        /// <summary>
        /// RestoreLog
        /// </summary>
        [EnumMember()]
        RestoreLog,
        /// <summary>
        /// RestoreMasterKey
        /// </summary>
        [EnumMember()]
        RestoreMasterKey,
        /// <summary>
        /// RestoreRewindonly
        /// </summary>
        [EnumMember()]
        RestoreRewindonly,
        /// <summary>
        /// RestoreServiceMasterKey
        /// </summary>
        [EnumMember()]
        RestoreServiceMasterKey,
        /// <summary>
        /// RestoreVerifyonly
        /// </summary>
        [EnumMember()]
        RestoreVerifyonly,
        /// <summary>
        /// Restore
        /// </summary>
        [EnumMember()]
        Restore,
    }
}
