/*
 * Names four layout choices, numbered implicitly from 0 in declaration order.
 */
namespace SelsaRen.Common.DependencyExplorer.Model.Types
{
    public enum LayoutType
    {
        Organic,
        Circular,
        Orthogonal,
        Hierarchical
    }
}
