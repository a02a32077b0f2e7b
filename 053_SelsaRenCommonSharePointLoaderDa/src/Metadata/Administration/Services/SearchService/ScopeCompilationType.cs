/*
 * Two compilation modes: ConditionalCompile is 0, the default, and AlwaysCompile is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ScopeCompilationType
    {
        ConditionalCompile = 0,
        AlwaysCompile = 1
    }
}
