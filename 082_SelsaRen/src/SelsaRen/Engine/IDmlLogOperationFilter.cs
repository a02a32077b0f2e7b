/*
 * Defines a predicate that implementers use to accept or reject a DmlLogOperation.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Engine
{
    public interface IDmlLogOperationFilter
    {
        bool Passes(DmlLogOperation operation);
    }
}
