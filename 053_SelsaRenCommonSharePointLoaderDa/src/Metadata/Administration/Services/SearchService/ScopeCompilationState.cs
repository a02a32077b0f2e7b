/*
 * Compilation states numbered 0 to 5. Empty is zero, Compiled is 4 and NeedsRecompile is 5.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ScopeCompilationState
    {
        Empty = 0,
        Invalid = 1,
        QueryExpanded = 2,
        NeedsCompile = 3,
        Compiled = 4,
        NeedsRecompile = 5
    }
}
