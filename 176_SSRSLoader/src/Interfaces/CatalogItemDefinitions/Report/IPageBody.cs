/*
 * The report body: an item container with background colour and image, border and height.
 * IPageHeader and IPageFooter share this shape and add print flags.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IPageBody : Base.IItemContainer
    {
        string BackgroundColor { get; }
        IBackgroundImage BackgroundImage { get; }
        IBorder Border { get; }
        string Height { get; }
    }
}
