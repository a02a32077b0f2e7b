/*
 * Supplies, through one read-only property, the ElementFilter a loader applies.
 */
namespace SelsaRen.Common.SsisLoader
{
    public interface IFilterProvider
    {
        ElementFilter Filter { get; }
    }
}
