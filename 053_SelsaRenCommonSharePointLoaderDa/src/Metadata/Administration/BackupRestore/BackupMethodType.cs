/*
 * Backup methods numbered 0 to 2, with None at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.BackupRestore
{
    public enum BackupMethodType
    {
        None = 0,

        Full = 1,

        Differential = 2
    }
}
