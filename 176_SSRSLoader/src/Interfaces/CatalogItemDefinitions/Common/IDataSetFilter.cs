/*
 * One dataset filter: an expression, an operator and the values it uses.
 */
using System.Collections.Generic;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Common
{
    public interface IDataSetFilter
    {
        string Expression { get; }
        string Operator { get; }
        IEnumerable<string> Values { get; }
    }
}
