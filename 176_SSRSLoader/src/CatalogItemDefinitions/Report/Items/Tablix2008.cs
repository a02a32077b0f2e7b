/*
 * Serves as the abstract base for tablix items from a 2008-schema definition, exposing the XML
 * element as typed properties. Scalar settings such as DataSetName, the fixed and repeat header
 * flags, and GroupsBeforeRowHeaders are parsed from child elements on every access. The corner,
 * body, row and column hierarchies, page break, sort expressions and filters are wrapped in models
 * created once, on first access, through Lazy fields. Every model receives this tablix's Context
 * and Host. Concrete tablix variants derive from this class and inherit all of this reading logic.
 */
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public abstract class Tablix2008 : Item2008Base, ITablix
    {
        /// <summary>
        /// Each Lazy holder defers building its model until the matching property is first read.
        /// After that, the same instance is returned on every read, and with the default Lazy
        /// constructor the Get method runs at most once even across threads.
        /// </summary>
        private readonly System.Lazy<IEnumerable<FilterType>> m_filters;
        private readonly System.Lazy<PageBreakType> m_pageBreak;
        private readonly System.Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;
        private readonly System.Lazy<TablixBodyType> m_tablixBody;
        private readonly System.Lazy<TablixHierarchyType> m_tablixColumnHierarchy;
        private readonly System.Lazy<TablixCornerType> m_tablixCorner;
        private readonly System.Lazy<TablixHierarchyType> m_tablixRowHierarchy;

        /// <summary>
        /// The base constructor runs first, so Definition, Context and Host are available by the
        /// time any Lazy factory is invoked later. Only delegates are stored here, so the
        /// assignment order does not matter.
        /// </summary>
        public Tablix2008(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
            m_tablixCorner = new System.Lazy<TablixCornerType>(GetTablixCorner);
            m_tablixBody = new System.Lazy<TablixBodyType>(GetTablixBody);
            m_tablixColumnHierarchy = new System.Lazy<TablixHierarchyType>(GetTablixColumnHierarchy);
            m_tablixRowHierarchy = new System.Lazy<TablixHierarchyType>(GetTablixRowHierarchy);
            m_pageBreak = new System.Lazy<PageBreakType>(GetPageBreak);
            m_sortExpressions = new System.Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
            m_filters = new System.Lazy<IEnumerable<FilterType>>(GetFilters);
        }

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");
        public IEnumerable<FilterType> Filters => m_filters.Value;
        /// <summary>
        /// Each boolean flag parses the element text with bool.Parse and passes false to the
        /// extension as the default value.
        /// </summary>
        public bool FixedColumnHeaders => Definition.ElementValueSafe(DefinitionNamespace + "FixedColumnHeaders", bool.Parse, defaultValue: false);
        public bool FixedRowHeaders => Definition.ElementValueSafe(DefinitionNamespace + "FixedRowHeaders", bool.Parse, defaultValue: false);
        /// <summary>
        /// No explicit default is passed here, so the value for a missing or empty element depends
        /// on the extension's own default.
        /// </summary>
        public int GroupsBeforeRowHeaders => Definition.ElementValueSafe(DefinitionNamespace + "GroupsBeforeRowHeaders", int.Parse);
        public bool KeepTogether => Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse, defaultValue: false);
        public string LayoutDirection => Definition.ElementValueRawSafe(DefinitionNamespace + "LayoutDirection");
        public string NoRowsMessage => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");
        public bool OmitBorderOnPageBreak => Definition.ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse, defaultValue: false);
        public PageBreakType PageBreak => m_pageBreak.Value;
        public bool RepeatColumnHeaders => Definition.ElementValueSafe(DefinitionNamespace + "RepeatColumnHeaders", bool.Parse, defaultValue: false);
        public bool RepeatRowHeaders => Definition.ElementValueSafe(DefinitionNamespace + "RepeatRowHeaders", bool.Parse, defaultValue: false);
        public IEnumerable<SortExpressionType> SortExpressions => m_sortExpressions.Value;
        public TablixBodyType TablixBody => m_tablixBody.Value;
        public TablixHierarchyType TablixColumnHierarchy => m_tablixColumnHierarchy.Value;
        public TablixCornerType TablixCorner => m_tablixCorner.Value;
        public TablixHierarchyType TablixRowHierarchy => m_tablixRowHierarchy.Value;

        private IEnumerable<FilterType> GetFilters()
        {
            // The wrapper name Filters and the item name Filter are both passed, and the lambda
            // turns each Filter child into a FilterType sharing this tablix's Context and Host.
            return Definition.ElementModelsSafe<FilterType>(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter", x => new FilterType(Context, Host, x));
        }

        private PageBreakType GetPageBreak()
        {
            // The element is looked up through the ElementSafe extension rather than
            // XContainer.Element; every single-part getter in this class does the same before
            // wrapping the result.
            var e = Definition.ElementSafe(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, e);
        }

        private IEnumerable<SortExpressionType> GetSortExpressions()
        {
            return Definition.ElementModelsSafe<SortExpressionType>(DefinitionNamespace + "SortExpressions", DefinitionNamespace + "SortExpression", x => new SortExpressionType(Context, Host, x));
        }

        private TablixBodyType GetTablixBody()
        {
            var e = Definition.ElementSafe(DefinitionNamespace + "TablixBody");
            return new TablixBodyType(Context, Host, e);
        }

        private TablixHierarchyType GetTablixColumnHierarchy()
        {
            // The column and row hierarchies share TablixHierarchyType and differ only in which
            // element name is read: TablixColumnHierarchy here and TablixRowHierarchy in
            // GetTablixRowHierarchy.
            var e = Definition.ElementSafe(DefinitionNamespace + "TablixColumnHierarchy");
            return new TablixHierarchyType(Context, Host, e);
        }

        private TablixCornerType GetTablixCorner()
        {
            var e = Definition.ElementSafe(DefinitionNamespace + "TablixCorner");
            return new TablixCornerType(Context, Host, e);
        }

        private TablixHierarchyType GetTablixRowHierarchy()
        {
            var e = Definition.ElementSafe(DefinitionNamespace + "TablixRowHierarchy");
            return new TablixHierarchyType(Context, Host, e);
        }
    }
}
