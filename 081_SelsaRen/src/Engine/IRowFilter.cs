/*
 * Predicate contract for deciding whether a single row is kept.
 */
namespace SelsaRen.Engine
{
    public interface IRowFilter
    {
        bool Passes(IRow row);
    }
}
