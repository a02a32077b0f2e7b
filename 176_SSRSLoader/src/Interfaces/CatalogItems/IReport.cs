using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.Interfaces.CatalogItems
{
    public interface IReport : ICatalogItem
    {
        CatalogItemDetails.Report.IDefinition Definition { get; }
    }
}
