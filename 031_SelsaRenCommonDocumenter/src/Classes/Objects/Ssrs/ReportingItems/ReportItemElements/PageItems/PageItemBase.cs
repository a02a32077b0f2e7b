/*
 * Provides the shared base for report page items: it wraps an item's loader metadata and the
 * report that owns it, and builds the item's child tree when it is constructed. Each child is
 * wrapped in a Textbox, Tablix, Rectangle or Chart, and each of those constructors builds its own
 * children in turn, so one top-level construction yields the whole nested tree. Path and Url come
 * from SsrsItemUtil, based on a page name that the report's owner computes from DictKey and Name.
 * Subclasses set PageItemType and implement Document to write their own page.
 */
using System;
using System.Collections.Generic;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    public abstract class PageItemBase : IPageItem, IDocumentableSsrsItem
    {
        #region Properties

        /// <summary>
        /// The key joins the owning report's key, the item type and the name with dots. For
        /// example, report key "R1", type Rectangle and name "Box1" give "R1.Rectangle.Box1".
        /// </summary>
        public string DictKey
        {
            get
            {
                return $"{ParentReport.DictKey}.{PageItemType}.{Name}";
            }
        }

        public string GetRefer(bool isUrl)
        {
            return SsrsItemUtil.GetRefer(isUrl, PageName);
        }

        public SsrsItemType ItemType { get; private set; }

        public string Name
        {
            get
            {
                return Metadata.Name;
            }
        }

        /// <summary>
        /// Caches the page name after the first lookup that returns a non-empty value. An empty
        /// result is not cached, so the owner is asked again on the next read.
        /// </summary>
        string m_pageName = String.Empty;
        public string PageName
        {
            get
            {
                if (String.IsNullOrEmpty(m_pageName))
                {
                    // The lookup uses DictKey, which includes PageItemType, so this getter should
                    // be read only after the subclass constructor has set the type.
                    m_pageName = ParentReport.ParentSsrsItem.Parent.GetObjectPageName(DictKey, Name);
                }
                return m_pageName;
            }
        }

        public string Path
        {
            get { return GetRefer(false); }
        }

        public string Url
        {
            get { return GetRefer(true); }
        }

        public List<IPageItem> ChildrenItems { get; private set; }

        public string ChildrenItemsCount
        {
            get
            {
                return ChildrenItems.Count.ToString();
            }
        }

        public IItem Metadata { get; }

        public PageItemType PageItemType { get; protected set; }

        public IPageItem ParentItem { get; }

        public ReportItem ParentReport { get; }
        #endregion Properties

        #region CTOR

        /// <summary>
        /// The fields are assigned before InitChildrenItems runs, because the children are given
        /// this report and this object as their parent. PageItemType is still unset at this point,
        /// since the subclass sets it after this constructor returns.
        /// </summary>
        protected PageItemBase(IItem metadata, ReportItem parentReport, IPageItem parentItem)
        {
            this.ParentReport = parentReport;
            this.ParentItem = parentItem;
            this.Metadata = metadata;
            this.InitChildrenItems();
        }
        #endregion CTOR

        #region Methods
        private void InitChildrenItems()
        {
            ChildrenItems = new List<IPageItem>();
            // The metadata must implement IItemContainer, or the cast throws during construction.
            // Items matching none of the four interfaces are skipped.
            foreach (IItem item in ((IItemContainer)Metadata).Items)
            {
                // These checks are separate ifs rather than else-ifs, so an item that matched more
                // than one interface would be added once for each match.
                if (item is ITextbox textbox)
                {
                    ChildrenItems.Add(new Textbox(textbox, ParentReport, this));
                }
                if (item is ITablix tablix)
                {
                    ChildrenItems.Add(new Tablix(tablix, ParentReport, this));
                }
                if (item is IRectangle rectangle)
                {
                    ChildrenItems.Add(new Rectangle(rectangle, ParentReport, this));
                }
                if (item is IChart chart)
                {
                    ChildrenItems.Add(new Chart(chart, ParentReport, this));
                }
            }
        }
        #endregion Methods

        #region Abstarct
        public abstract void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index);
        #endregion Abstarct
    }
}
