/*
 * A data source declared in a report: id, name, referenced shared source, security type and
 * transaction flag.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IDataSource
    {
        string Id { get; }
        string Name { get; }
        string ReferencedDataSource { get; }
        string SecurityType { get; }
        bool UseSingleTransaction { get; }
    }
}
