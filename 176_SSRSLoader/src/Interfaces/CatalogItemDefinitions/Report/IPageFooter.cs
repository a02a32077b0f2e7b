/*
 * Page footer: a container of items with background, border and height, plus flags for printing on
 * the first page, on the last page and between sections.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IPageFooter : Base.IItemContainer
    {
        string BackgroundColor { get; }
        Details.Common.IBackgroundImage BackgroundImage { get; }
        Details.Common.IBorder Border { get; }
        string Height { get; }
        bool PrintBetweenSections { get; }
        bool PrintOnFirstPage { get; }
        bool PrintOnLastPage { get; }
    }
}
