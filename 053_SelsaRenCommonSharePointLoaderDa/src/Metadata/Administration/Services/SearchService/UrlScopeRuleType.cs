/*
 * URL rule kinds: Folder is 0, HostName is 1 and Domain is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum UrlScopeRuleType
    {
        Folder = 0,
        HostName = 1,
        Domain = 2
    }
}
