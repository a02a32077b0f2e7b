/*
 * One dataset field: name, source data field, type name and value.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Common
{
    public interface IDataSetField
    {
        string DataField { get; }
        string Name { get; }
        string TypeName { get; }
        string Value { get; }
    }
}
