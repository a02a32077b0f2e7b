/*
 * Rule kinds: AllContent is 0, Url is 1 and PropertyQuery is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ScopeRuleType
    {
        AllContent = 0,
        Url = 1,
        PropertyQuery = 2
    }
}
