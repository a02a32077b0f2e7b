/*
 * Two rule kinds: InclusionRule is 0 and ExclusionRule is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum CrawlRuleType
    {
        InclusionRule,
        ExclusionRule
    }
}
