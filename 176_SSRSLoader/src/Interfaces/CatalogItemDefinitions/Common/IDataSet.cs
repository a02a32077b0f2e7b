/*
 * A dataset read from a definition: name, fields, filters, query and shared dataset reference.
 */
using System.Collections.Generic;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Common
{
    public interface IDataSet
    {
        IEnumerable<IDataSetField> Fields { get; }
        IEnumerable<IDataSetFilter> Filters { get; }
        string Name { get; }
        IDataSetQuery Query { get; }
        IDataSetShared SharedDataSet { get; }
    }
}
