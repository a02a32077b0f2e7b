using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.Interfaces.CatalogItems
{
    public interface ISharedDataSet : ICatalogItem
    {
        CatalogItemDetails.SharedDataSet.IDefinition Definition { get; }
    }
}
