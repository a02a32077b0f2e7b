using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.Interfaces.CatalogItems
{
    public interface IDataSource : ICatalogItem
    {
        CatalogItemDetails.DataSource.IDefinition Definition { get; }
    }
}
