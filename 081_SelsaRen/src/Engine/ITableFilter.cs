/*
 * Predicate contract for choosing which tables are included.
 */
namespace SelsaRen.Engine
{
    public interface ITableFilter
    {
        bool Passes(ITable table);
    }
}
