/*
 * Component states with no value 2: Ready is 1, Disabled jumps to 3, and Uninitialized is the
 * default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum CrawlComponentState
    {
        Uninitialized = 0,
        Ready = 1,
        Disabled = 3,
        Remount = 4,
        Inactive = 5,
        DisableForRemove = 6
    }
}
