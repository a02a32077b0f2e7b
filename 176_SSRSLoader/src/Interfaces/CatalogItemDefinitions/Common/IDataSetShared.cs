/*
 * A dataset's link to a shared dataset: the reference plus the parameters passed along with it.
 */
using System.Collections.Generic;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Common
{
    public interface IDataSetShared
    {
        IEnumerable<IDataSetQueryParameter> Parameters { get; }
        string SharedDataSetReference { get; }
    }
}
