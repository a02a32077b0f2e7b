/*
 * Holds the backup settings for structure synchronization: a backup flag and a backup path, each
 * created with its default in the constructor and read or written through the base group's named
 * options.
 */
namespace SelsaRen.DataDiff.Engine
{
    using System.Reflection;
    
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class OptionsStructureSynchronizationBackup : OptionGroup
    {
        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public OptionsStructureSynchronizationBackup()
        {
            CreateBooleanOption("Backup", defaultValue: false);
            CreateStringOption("BackupPath", string.Empty);

        }
        #endregion

        #region Properties
        public bool Backup
        {
            get => GetOptionAsBoolean("Backup");
            set => GetOption("Backup").AsBoolean = value;
        }

        public string BackupPath
        {
            get => GetOptionAsString("BackupPath");
            set => GetOption("BackupPath").AsString = value;
        }

        /// <summary>
        /// A plain auto-property that is not registered as an option, so it is kept apart from the
        /// named option values.
        /// </summary>
        public string DiskName { get; set; }
        #endregion
    }
}
