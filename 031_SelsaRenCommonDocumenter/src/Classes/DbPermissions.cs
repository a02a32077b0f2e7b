/*
 * Groups eight integer values under names for object kinds and backup actions.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Holds DB permissions values
    /// </summary>
    public class DbPermissions
    {
        /// <summary>
        /// Each value starts at -1 instead of the default 0, so -1 means nothing has been assigned
        /// since construction, unless a caller stores -1 itself.
        /// </summary>
        public DbPermissions()
        {
            Tables = -1;
            Views = -1;
            Procedures = -1;
            Functions = -1;
            Rules = -1;
            Defaults = -1;
            BackupDb = -1;
            BackupLog = -1;
        }

        public int BackupDb { get; set; }

        public int BackupLog { get; set; }

        public int Defaults { get; set; }

        public int Functions { get; set; }

        public int Procedures { get; set; }

        public int Rules { get; set; }

        public int Tables { get; set; }

        public int Views { get; set; }
    }
}
