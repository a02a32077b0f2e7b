/*
 * One named catalog item property, held as a string.
 */
namespace SSRSLoader.Interfaces.CatalogItemDetails.Common
{
    public interface IProperty
    {
        string Name { get; }
        string Value { get; }
    }
}
