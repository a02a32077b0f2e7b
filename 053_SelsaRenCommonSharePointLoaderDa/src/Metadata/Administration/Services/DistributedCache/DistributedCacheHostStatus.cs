/*
 * Two host states: UP is zero and the default, and DOWN is one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DistributedCache
{
    public enum DistributedCacheHostStatus
    {
        UP,
        DOWN
    }
}
