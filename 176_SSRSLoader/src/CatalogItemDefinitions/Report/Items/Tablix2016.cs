/*
 * Presents a tablix element from a 2016-schema report definition as typed, read-only properties
 * that satisfy ITablix, using the v2016 detail types. Plain settings are read from Definition each
 * time they are asked for, while the corner, body, row and column hierarchies, page break and
 * filters are each built once, on first use, through Lazy fields. Unlike the scalar reads, the
 * part getters fetch their child with LINQ to XML's Element directly rather than an extension
 * helper. Definition, DefinitionNamespace, Context and Host are inherited from Item2016Base.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public abstract class Tablix2016 : Item2016Base, ITablix
    {
        /// <summary>
        /// Each Lazy defers building its part until the property is first read and then returns
        /// that same instance on every later read, so repeated access does not re-walk the XML.
        /// </summary>
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<PageBreakType> m_pageBreak;
        private readonly Lazy<TablixBodyType> m_tablixBody;
        private readonly Lazy<TablixHierarchyType> m_tablixColumnHierarchy;
        private readonly Lazy<TablixCornerType> m_tablixCorner;
        private readonly Lazy<TablixHierarchyType> m_tablixRowHierarchy;

        /// <summary>
        /// Base construction has set the inherited members before these Lazy fields are created;
        /// nothing is read from the definition during construction.
        /// </summary>
        public Tablix2016(Context context, ICatalogItem host, XElement definition, IItem parent)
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
            // String settings use ElementValueRawSafe with a null fallback and no parser.
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName", null); }
        }

        public IEnumerable<FilterType> Filters
        {
            get { return m_filters.Value; }
        }

        public bool FixedColumnHeaders
        {
            // Boolean settings parse with bool.Parse and fall back to false; they are recomputed
            // from the XML on every read.
            get { return Definition.ElementValueSafe(DefinitionNamespace + "FixedColumnHeaders", bool.Parse, false); }
        }

        public bool FixedRowHeaders
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "FixedRowHeaders", bool.Parse, false); }
        }

        public int GroupsBeforeRowHeaders
        {
            // Parsed with int.Parse and a fallback of 0; a child holding 3 yields 3.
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
            // Reads Filter children under a Filters element and turns each into a FilterType
            // carrying this item's Context and Host.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "Filters",
                DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));
        }

        private PageBreakType GetPageBreak()
        {
            // XContainer.Element returns the first matching child or null when there is none, so a
            // definition with no PageBreak child produces a PageBreakType built around null; the
            // four part getters below behave the same way.
            XElement element = Definition.Element(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, element);
        }

        private TablixBodyType GetTablixBody()
        {
            XElement element = Definition.Element(DefinitionNamespace + "TablixBody");
            return new TablixBodyType(Context, Host, element);
        }

        private TablixHierarchyType GetTablixColumnHierarchy()
        {
            // Row and column hierarchies use the same TablixHierarchyType; only the element name
            // read differs.
            XElement element = Definition.Element(DefinitionNamespace + "TablixColumnHierarchy");
            return new TablixHierarchyType(Context, Host, element);
        }

        private TablixCornerType GetTablixCorner()
        {
            XElement element = Definition.Element(DefinitionNamespace + "TablixCorner");
            return new TablixCornerType(Context, Host, element);
        }

        private TablixHierarchyType GetTablixRowHierarchy()
        {
            XElement element = Definition.Element(DefinitionNamespace + "TablixRowHierarchy");
            return new TablixHierarchyType(Context, Host, element);
        }
    }
}
