/*
 * Entry point for reading a catalog: all items, root items, or the items under a path.
 */
namespace SSRSLoader.Interfaces
{
    public interface IAgent
    {
        ICatalogItemSet AllCatalogItems { get; }
        ICatalogItemSet RootCatalogItems { get; }

        ICatalogItemSet GetCatalogItemsByPath(string path);
    }
}
