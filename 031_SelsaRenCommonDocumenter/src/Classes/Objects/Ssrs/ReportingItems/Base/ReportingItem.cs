/*
 * Common base for SSRS items that sit under a parent SsrsItem and, optionally, under another
 * reporting item. It derives the display name from the metadata name plus a type extension, and a
 * dotted dictionary key from the parent chain. It also derives a page name, fetched from the
 * parent SsrsItem's own Parent, and turns it into a path or URL rooted at SSRS. Subclasses must
 * set ItemType, on which all of these values depend, and must implement Document.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.Base
{
    public abstract class ReportingItem<TBaseMeta> : IReportingItem<TBaseMeta>, IDocumentableSsrsItem where TBaseMeta : ICatalogItem
    {
        /// <summary>
        /// Cache for PageName; an empty value means it has not been fetched yet.
        /// </summary>
        private string m_pageName = string.Empty;

        protected ReportingItem(TBaseMeta baseMetadata, SsrsItem parentSsrsItem, IReportingItem<ICatalogItem> parent)
        {
            Metadata = baseMetadata;
            ParentSsrsItem = parentSsrsItem;
            Parent = parent;
        }

        protected TBaseMeta Metadata { get; }

        public string DictKey
        {
            get
            {
                // The reporting-item parent, when present, supplies the key prefix; otherwise the
                // owning SsrsItem does. A parent key K and a Report whose metadata name is Sales
                // give K.Report.Sales.rdl, because Name already carries the extension.
                var item = Parent == null ? ParentSsrsItem.DictKey : Parent.DictKey;
                return item + "." + SsrsItemUtil.GetSsrsItemTypeStringNoSpace(ItemType) + "." + Name;
            }
        }

        /// <summary>
        /// Unlike the overload that takes a page name, this one appends PageName without encoding
        /// it.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);
            var result = new StringBuilder(string.Empty);
            var server = "SSRS";

            result.Append(DocFiles.EncodeFileName(server));
            result.Append(delimiter);
            result.Append(PageName);

            return result.ToString();
        }

        /// <summary>
        /// Must be set in the subclass constructor before DictKey, Name or PageName are read. All
        /// three depend on it, and PageName caches its first result.
        /// </summary>
        public SsrsItemType ItemType { get; protected set; }

        public string Name => Metadata.Name + SsrsItemUtil.GetSsrsItemTypeExtension(ItemType);

        public string PageName
        {
            get
            {
                // The lookup needs DictKey and Name, so it relies on ItemType already being set.
                // An empty result is not cached, so the lookup repeats on the next read.
                if (string.IsNullOrEmpty(m_pageName)) m_pageName = ParentSsrsItem.Parent.GetObjectPageName(DictKey, Name);
                return m_pageName;
            }
        }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        public IReportingItem<ICatalogItem> Parent { get; }

        public SsrsItem ParentSsrsItem { get; }

        public string GetRefer(bool isUrl, string pageName)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);
            var result = new StringBuilder(string.Empty);
            var server = "SSRS";

            result.Append(DocFiles.EncodeFileName(server));
            result.Append(delimiter);
            result.Append(DocFiles.EncodeFileName(pageName));

            return result.ToString();
        }

        public abstract void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index);
    }
}
