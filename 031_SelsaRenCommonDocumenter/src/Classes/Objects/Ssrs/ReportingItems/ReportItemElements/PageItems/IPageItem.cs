namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    using System.Collections.Generic;
    using Enums;
    using Interfaces;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

    /// <summary>
    /// A report body element that can hold nested elements, forming a tree below its report.
    /// </summary>
    public interface IPageItem : IDocumentableSsrsItem
    {
        /// <summary>
        /// Returns list with children items of a page item
        /// </summary>
        List<IPageItem> ChildrenItems { get; }

        /// <summary>
        /// Returns count of children items in string type
        /// </summary>
        string ChildrenItemsCount { get; }

        /// <summary>
        /// Returns type of the page item
        /// </summary>
        PageItemType PageItemType { get; }

        /// <summary>
        /// Returns object representing parent object
        /// </summary>
        IPageItem ParentItem { get; }

        /// <summary>
        /// Returns parent report item of the page item
        /// </summary>
        ReportItem ParentReport { get; }

        /// <summary>
        /// Parsed report definition element behind this page item.
        /// </summary>
        IItem Metadata { get; }
    }
}
