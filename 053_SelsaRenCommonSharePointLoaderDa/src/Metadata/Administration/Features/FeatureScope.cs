/*
 * Scopes run 1 to 4 from Farm to Web, with ScopeInvalid at zero. Site is 3 here but 2 in
 * FeatureDefinitionScope.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features
{
    public enum FeatureScope
    {
        ScopeInvalid = 0,
        Farm = 1,
        WebApplication = 2,
        Site = 3,
        Web = 4
    }
}
