/*
 * Filter behaviours: Include is 0 and the default, Require is 1 and Exclude is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ScopeRuleFilterBehavior
    {
        Include = 0,
        Require = 1,
        Exclude = 2
    }
}
