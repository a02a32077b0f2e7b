/*
 * Holds a backup switch, on by default, and a backup path string that starts empty; each property
 * reads and writes its stored option.
 */
namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder
{
    public class OptionsStructureSynchronizationBackup : OptionGroup
    {
        #region Private
        private BooleanOption BackupOption;
        private Option BackupPathOption;
        #endregion

        public OptionsStructureSynchronizationBackup()
        {
            BackupOption = CreateBooleanOption("Backup", true);
            // The path option is held as a plain Option rather than a typed one, and its Value is
            // read and written as a string.
            BackupPathOption = CreateStringOption("BackupPath", "");
        }

        public bool Backup
        {
            get { return BackupOption.Value; }
            set { BackupOption.Value = value; }
        }

        public string BackupPath
        {
            get { return BackupPathOption.Value; }
            set { BackupPathOption.Value = value; }
        }
    }
}
