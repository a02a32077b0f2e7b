/*
 * Presents a tablix element from a 2010-schema report definition as typed, read-only properties
 * that satisfy ITablix. Scalar settings such as DataSetName or RepeatRowHeaders are read from
 * child elements of Definition on every access, each with a fixed fallback value. The nested parts
 * (corner, body, both hierarchies, page break and filters) are built once on first use through
 * Lazy fields and then reused. Definition, DefinitionNamespace, Context and Host are inherited
 * from Item2010Base, and every detail object created here gets the same Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public abstract class Tablix2010 : Item2010Base, ITablix
    {
        /// <summary>
        /// Each Lazy runs its factory at most once, on the first read of the matching property;
        /// later reads return the cached object, and with Lazy's default mode an exception thrown
        /// by the factory is cached and rethrown too.
        /// </summary>
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<PageBreakType> m_pageBreak;
        private readonly Lazy<TablixBodyType> m_tablixBody;
        private readonly Lazy<TablixHierarchyType> m_tablixColumnHierarchy;
        private readonly Lazy<TablixCornerType> m_tablixCorner;
        private readonly Lazy<TablixHierarchyType> m_tablixRowHierarchy;

        /// <summary>
        /// The base constructor runs before this body, so the inherited members the factories use
        /// are already set; the order of the Lazy assignments does not matter because none of them
        /// is evaluated here.
        /// </summary>
        public Tablix2010(Context context, ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        {
            m_tablixCorner = new Lazy<TablixCornerType>(GetTablixCorner);
            m_tablixBody = new Lazy<TablixBodyType>(GetTablixBody);
            m_tablixColumnHierarchy = new Lazy<TablixHierarchyType>(GetTablixColumnHierarchy);
            m_tablixRowHierarchy = new Lazy<TablixHierarchyType>(GetTablixRowHierarchy);
            m_pageBreak = new Lazy<PageBreakType>(GetPageBreak);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
        }

        public string DataSetName
        {
            // Text properties pass null as the fallback to ElementValueRawSafe and apply no
            // parser, unlike the flag and number properties below.
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName", null); }
        }

        public IEnumerable<FilterType> Filters
        {
            get { return m_filters.Value; }
        }

        public bool FixedColumnHeaders
        {
            // Flag properties hand bool.Parse to ElementValueSafe with false as the fallback;
            // nothing is cached, so each read goes back to the XML.
            get { return Definition.ElementValueSafe(DefinitionNamespace + "FixedColumnHeaders", bool.Parse, false); }
        }

        public bool FixedRowHeaders
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "FixedRowHeaders", bool.Parse, false); }
        }

        public int GroupsBeforeRowHeaders
        {
            // Uses int.Parse with 0 as the fallback, so a child whose text is 2 comes back as 2.
            get { return Definition.ElementValueSafe(DefinitionNamespace + "GroupsBeforeRowHeaders", int.Parse, 0); }
        }

        public bool KeepTogether
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse, false); }
        }

        public string LayoutDirection
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "LayoutDirection", null); }
        }

        public string NoRowsMessage
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage", null); }
        }

        public bool OmitBorderOnPageBreak
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse, false); }
        }

        public PageBreakType PageBreak
        {
            get { return m_pageBreak.Value; }
        }

        public string PageName
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "PageName", null); }
        }

        public bool RepeatColumnHeaders
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "RepeatColumnHeaders", bool.Parse, false); }
        }

        public bool RepeatRowHeaders
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "RepeatRowHeaders", bool.Parse, false); }
        }

        public TablixBodyType TablixBody
        {
            get { return m_tablixBody.Value; }
        }

        public TablixHierarchyType TablixColumnHierarchy
        {
            get { return m_tablixColumnHierarchy.Value; }
        }

        public TablixCornerType TablixCorner
        {
            get { return m_tablixCorner.Value; }
        }

        public TablixHierarchyType TablixRowHierarchy
        {
            get { return m_tablixRowHierarchy.Value; }
        }

        private IEnumerable<FilterType> GetFilters()
        {
            // Filter children of the Filters element are each wrapped in their own FilterType that
            // shares this item's Context and Host.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "Filters",
                DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));
        }

        private PageBreakType GetPageBreak()
        {
            // The child is fetched through ElementSafe with null as the fallback argument and
            // passed straight to PageBreakType, which has to cope with whatever ElementSafe
            // returns; the four tablix-part getters below follow the same two steps.
            XElement element = Definition.ElementSafe(DefinitionNamespace + "PageBreak", null);
            return new PageBreakType(Context, Host, element);
        }

        private TablixBodyType GetTablixBody()
        {
            XElement element = Definition.ElementSafe(DefinitionNamespace + "TablixBody", null);
            return new TablixBodyType(Context, Host, element);
        }

        private TablixHierarchyType GetTablixColumnHierarchy()
        {
            // Column and row hierarchies share TablixHierarchyType and differ only in which child
            // element is read.
            XElement element = Definition.ElementSafe(DefinitionNamespace + "TablixColumnHierarchy", null);
            return new TablixHierarchyType(Context, Host, element);
        }

        private TablixCornerType GetTablixCorner()
        {
            XElement element = Definition.ElementSafe(DefinitionNamespace + "TablixCorner", null);
            return new TablixCornerType(Context, Host, element);
        }

        private TablixHierarchyType GetTablixRowHierarchy()
        {
            XElement element = Definition.ElementSafe(DefinitionNamespace + "TablixRowHierarchy", null);
            return new TablixHierarchyType(Context, Host, element);
        }
    }
}
