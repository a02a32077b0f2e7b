/*
 * Normal is 1 and High is 2, so the default zero has no name.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum CrawlPriority
    {
        Normal = 1,
        High = 2
    }
}
