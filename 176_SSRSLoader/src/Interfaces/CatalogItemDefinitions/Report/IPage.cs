/*
 * Page layout of a report: size, margins, and column count and spacing. Lengths are kept as
 * strings, while the column count is an int.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IPage
    {
        string BottomMargin { get; }
        int Columns { get; }
        string ColumnSpacing { get; }
        string Height { get; }
        string LeftMargin { get; }
        string RightMargin { get; }
        string TopMargin { get; }
        string Width { get; }
    }
}
