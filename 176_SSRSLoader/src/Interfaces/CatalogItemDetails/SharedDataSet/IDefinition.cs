/*
 * A shared dataset definition: the raw XML plus the single dataset it declares.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;

namespace SSRSLoader.Interfaces.CatalogItemDetails.SharedDataSet
{
    public interface IDefinition : Common.IDefinition
    {
        IDataSet DataSet { get; }
    }
}
