/*
 * Authority page statuses numbered 0 to 3, with StatusNotInitialized at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum AuthorityPageStatus
    {
        StatusNotInitialized = 0,
        NotCrawled = 1,
        CrawledSuccessfully = 2,
        CrawledWithErrors = 3
    }
}
