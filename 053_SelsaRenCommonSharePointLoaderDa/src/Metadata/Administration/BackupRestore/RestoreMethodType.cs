/*
 * Restore methods numbered 0 to 2, with None at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.BackupRestore
{
    public enum RestoreMethodType
    {
        None = 0,

        Overwrite = 1,

        New = 2
    }
}
