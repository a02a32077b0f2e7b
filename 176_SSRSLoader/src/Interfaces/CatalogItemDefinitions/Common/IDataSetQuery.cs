/*
 * The query of a dataset. Timeout and UseGenericDesigner are nullable, so an absent value can stay
 * null instead of becoming 0 or false.
 */
using System.Collections.Generic;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Common
{
    public interface IDataSetQuery
    {
        string CommandText { get; }
        string CommandType { get; }
        string DataSourceName { get; }
        IEnumerable<IDataSetQueryParameter> Parameters { get; }
        int? Timeout { get; }
        bool? UseGenericDesigner { get; }
    }
}
