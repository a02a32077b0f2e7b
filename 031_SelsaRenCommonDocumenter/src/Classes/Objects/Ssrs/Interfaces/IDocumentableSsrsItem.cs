namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces
{
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
    using SelsaRen.Common.Documenter.Classes.Options;

    /// <summary>
    /// Contract for a reporting item that writes its own page and can be linked from other pages.
    /// </summary>
    public interface IDocumentableSsrsItem
    {
        /// <summary>
        /// Documents SSRS item
        /// </summary>
        void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode,
            ChmIndex index);
        /// <summary>
        /// Returns a reference to the item's page; isUrl picks the web URL form instead of the
        /// help-file form.
        /// </summary>
        string GetRefer(bool isUrl);

        /// <summary>
        /// Returns key of the item
        /// </summary>
        string DictKey { get; }

        /// <summary>
        /// Returns type of the item
        /// </summary>
        SsrsItemType ItemType { get; }

        /// <summary>
        /// Returns name of the item
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Name of the node under the parent's top node that holds this item.
        /// </summary>
        string PageName { get; }

        /// <summary>
        /// Returns path of SSRS item
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Web output URL of the item page.
        /// </summary>
        string Url { get; }
    }
}
