using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.Interfaces.CatalogItems
{
    public interface IFolder : ICatalogItem
    {
    }
}
