/*
 * Four recovery models with implicit values, with UNKNOWN at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    public enum DatabaseRecoveryModel
    {
        UNKNOWN,
        SIMPLE,
        FULL,
        BULK_LOGGED
    }
}
