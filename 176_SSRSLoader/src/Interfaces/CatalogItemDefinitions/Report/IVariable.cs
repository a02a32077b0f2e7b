/*
 * A report variable: its name, its value and whether it is writable.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IVariable
    {
        string Name { get; }
        string Value { get; }
        bool Writable { get; }
    }
}
