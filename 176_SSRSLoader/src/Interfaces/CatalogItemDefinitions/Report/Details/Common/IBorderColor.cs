/*
 * Border colour as a default plus optional per-side values, each held as text.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common
{
    public interface IBorderColor
    {
        string Bottom { get; }
        string Default { get; }
        string Left { get; }
        string Right { get; }
        string Top { get; }
    }
}
