/*
 * Enumerates five display choices, each pinned to an explicit integer from 0 to 4.
 */
namespace SelsaRen.Common.DependencyExplorer.Model.Types
{
    public enum DependencyDisplayType
    {
        All = 0,
        ParentsAndDescendents = 1,
        ParentsAndChildrenOnly = 2,
        Descendents = 3,
        ChildrenOnly = 4
    }
}
