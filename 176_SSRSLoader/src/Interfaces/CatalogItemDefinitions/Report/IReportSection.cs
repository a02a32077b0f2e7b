/*
 * One report section: its page settings, body and width.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IReportSection
    {
        IPage Page { get; }
        IPageBody PageBody { get; }
        string Width { get; }
    }
}
