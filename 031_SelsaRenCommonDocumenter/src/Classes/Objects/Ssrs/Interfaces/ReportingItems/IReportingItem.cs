namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces.ReportingItems
{
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
    using SSRSLoader.Interfaces.CatalogItems.Base;

    /// <summary>
    /// Covariant in T, so an item over a derived catalog type can be used as
    /// IReportingItem&lt;ICatalogItem&gt;, which is also the type of Parent.
    /// </summary>
    public interface IReportingItem<out T>
        : IDocumentableSsrsItem where T : ICatalogItem
    {
        /// <summary>
        /// Reference to parent item
        /// </summary>
        IReportingItem<ICatalogItem> Parent { get; }

        /// <summary>
        /// Reference to <see cref="SsrsItem"/> object that holds this item
        /// </summary>
        SsrsItem ParentSsrsItem { get; }
    }
}
