/*
 * Continuous crawl states numbered 0 to 2: Idle, Crawling and Completing.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ContinuousCrawlStatus
    {
        Idle,
        Crawling,
        Completing
    }
}
