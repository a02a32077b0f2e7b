/*
 * Two settings: Disabled at zero, the default, and Enabled at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum RefreshCrawls
    {
        Disabled = 0,
        Enabled = 1
    }
}
