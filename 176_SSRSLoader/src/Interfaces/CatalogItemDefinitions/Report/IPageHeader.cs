/*
 * Page header with the same members as IPageFooter: items, background colour and image, border,
 * height, and flags for first-page, last-page and between-section printing.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IPageHeader : Base.IItemContainer
    {
        string BackgroundColor { get; }
        IBackgroundImage BackgroundImage { get; }
        IBorder Border { get; }
        string Height { get; }
        bool PrintBetweenSections { get; }
        bool PrintOnFirstPage { get; }
        bool PrintOnLastPage { get; }
    }
}
