namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Options group for pre-synchronization (backup, snapshots, rollbacks) options
    /// </summary>
    public class PreSyncOptions : OptionGroup
    {
        /// <summary>
        /// Constructor. Initialize managed options.
        /// </summary>
        public PreSyncOptions()
        {
            // The export directory is read once, when the object is constructed, and becomes the
            // default for both the snapshot path and the rollback path. Changing the export
            // directory afterwards does not update these defaults.
            string strExportDirectory = Options.GetExportDirectory();

            m_createSnapshot = CreateBooleanOption("CreateSnapshot", false);
            m_createRollback = CreateBooleanOption("CreateRollback", false);
            m_createDiffSnapshot = CreateBooleanOption("CreateDiffSnapshot", false);
            m_snapshotFilePath = CreateStringOption("SnapshotFilePath", strExportDirectory);
            m_rollbackFilePath = CreateStringOption("RollbackFilePath", strExportDirectory);
            // File names default to empty strings, while the paths default to the export
            // directory.
            m_snapshotFileName = CreateStringOption("SnapshotFileName", string.Empty);
            m_rollbackFileName = CreateStringOption("RollbackFileName", string.Empty);
            // The stored key is "DiffSnapshotFileName" even though the field is named
            // m_diffSnapshotFullFileName.
            m_diffSnapshotFullFileName = CreateStringOption("DiffSnapshotFileName", string.Empty);
        }

         #region Public properties

        /// <summary>
        /// True if the comparison snapshot should be created after the synchronization script runs.
        /// </summary>
        public bool CreateDiffSnapshot
        {
            get { return m_createDiffSnapshot.Value; }
            set { m_createDiffSnapshot.Value = value; }
        }

        /// <summary>
        /// True if a rollback script should be created for the synchronization.
        /// </summary>
        public bool CreateRollback
        {
            get { return m_createRollback.Value; }
            set { m_createRollback.Value = value; }
        }

        /// <summary>
        /// True if a snapshot should be created for the selected database before the
        /// synchronization script runs.
        /// </summary>
        public bool CreateSnapshot
        {
            get { return m_createSnapshot.Value; }
            set { m_createSnapshot.Value = value; }
        }

        /// <summary>
        /// The file name for comparison snapshot to be saved after the synchronization script runs.
        /// </summary>
        public string DiffSnapshotFileName
        {
            // The getter converts the whole option object with an explicit cast rather than
            // reading .Value, unlike the other string properties; the cast therefore depends on a
            // conversion defined on Option.
            get { return (string)m_diffSnapshotFullFileName; }
            set { m_diffSnapshotFullFileName.Value = value; }
        }

        /// <summary>
        /// A 64-bit integer used as a bitwise flag field
        /// </summary>
        public long IncludeForSyncBitwise
        {
            // Plain auto-property that is not registered with CreateXxxOption, so it is not saved
            // with the other options and starts at 0 in each new instance.
            get;
            set;
        }

        /// <summary>
        /// The file name for rollback file
        /// </summary>
        public string RollbackFileName
        {
            get { return m_rollbackFileName.Value; }
            set { m_rollbackFileName.Value = value; }
        }

        /// <summary>
        /// The file path of rollback file
        /// </summary>
        public string RollbackFilePath
        {
            get { return m_rollbackFilePath.Value; }
            set { m_rollbackFilePath.Value = value; }
        }

        /// <summary>
        /// The file name to save the pre-sync snapshot if the snapshot creation option is enabled.
        /// </summary>
        public string SnapshotFileName
        {
            get { return m_snapshotFileName.Value; }
            set { m_snapshotFileName.Value = value; }
        }

        /// <summary>
        /// The file path to save the pre-sync snapshot if the snapshot creation option is enabled.
        /// </summary>
        public string SnapshotFilePath
        {
            get { return m_snapshotFilePath.Value; }
            set { m_snapshotFilePath.Value = value; }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Option to create the comparison snapshot after the synchronization.
        /// </summary>
        private BooleanOption m_createDiffSnapshot;

        /// <summary>
        /// Option to create a rollback script.
        /// </summary>
        private BooleanOption m_createRollback;

        /// <summary>
        /// Option to create a snapshot of the target database before the synchronization.
        /// </summary>
        private BooleanOption m_createSnapshot;

        /// <summary>
        /// Option that stores the full file name to save the compare-after-sync snapshot.
        /// </summary>
        private Option m_diffSnapshotFullFileName;

        /// <summary>
        /// Option that stores the file name of the rollback file.
        /// </summary>
        private Option m_rollbackFileName;

        /// <summary>
        /// Option that stores the path on which the rollback file will be saved.
        /// </summary>
        private Option m_rollbackFilePath;

        /// <summary>
        /// Option to save the file name of database structure snapshot that will be created during
        /// the synchronization process.
        /// </summary>
        private Option m_snapshotFileName;

        /// <summary>
        /// Option to set the path on which the snapshot file will be saved during
        /// the synchronization process.
        /// </summary>
        private Option m_snapshotFilePath;
        #endregion
    }

    /// <summary>
    /// Options group for pre-synchronization backup options
    /// </summary>
    public class OptionsStructureSynchronizationBackup : OptionGroup
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OptionsStructureSynchronizationBackup()
        {
            BackupOption = CreateBooleanOption("Backup", false);
            // The backup path defaults to an empty string and, unlike the snapshot paths, gets no
            // default directory.
            BackupPathOption = CreateStringOption("BackupPath", "");
        }

        #region Public properties

        /// <summary>
        /// True if full database backup is scripted into synchronization script before
        /// the synchronization is performed
        /// </summary>
        public bool Backup
        {
            get { return BackupOption.Value; }
            set { BackupOption.Value = value; }
        }

        /// <summary>
        /// Backup file path on which the full database backup is scripted into
        /// synchronization script
        /// </summary>
        public string BackupPath
        {
            get { return BackupPathOption.Value; }
            set { BackupPathOption.Value = value; }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Option to backup the target database before the synchronization.
        /// </summary>
        private BooleanOption BackupOption;

        /// <summary>
        /// Option to set the path on which the backup file will be saved during
        /// the synchronization process.
        /// </summary>
        private Option BackupPathOption;
        #endregion
    }
}
