/*
 * The name and catalog path of a data source that an item refers to.
 */
namespace SSRSLoader.Interfaces.CatalogItemDetails.Common
{
    public interface IDataSourceRef
    {
        string Name { get; }
        string Path { get; }
    }
}
