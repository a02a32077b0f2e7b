/*
 * Wraps one group element of a report definition and exposes its parts. Plain text settings are
 * read from the XML again on every property access. The page break, variables, filters and both
 * expression lists are built once, on first read, through Lazy fields whose factories are the
 * private Get methods below. Each nested wrapper receives this object's Context and Host, so the
 * whole subtree shares them.
 */
using Interfaces = SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class GroupType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<IEnumerable<String>> m_groupExpressions;
        private readonly Lazy<PageBreakType> m_pageBreak;
        private readonly Lazy<IEnumerable<String>> m_reGroupExpressions;
        private readonly Lazy<VariablesType> m_variables;

        /// <summary>
        /// The Lazy factories use instance members such as Definition, which the base constructor
        /// has already set when this body runs. The order of these assignments has no effect,
        /// because no factory runs until its property is first read.
        /// </summary>
        public GroupType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_pageBreak = new Lazy<PageBreakType>(GetPageBreak);
            m_variables = new Lazy<VariablesType>(GetVariables);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_groupExpressions = new Lazy<IEnumerable<String>>(GetGroupExpressions);
            m_reGroupExpressions = new Lazy<IEnumerable<String>>(GetReGroupExpressions);
        }

        public String DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public String DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public String DocumentMapLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DocumentMapLabel");

        public String DomainScope => Definition.ElementValueRawSafe(DefinitionNamespace + "DomainScope");

        public IEnumerable<FilterType> Filters => m_filters.Value;

        public IEnumerable<String> GroupExpressions => m_groupExpressions.Value;

        /// <summary>
        /// Name is an attribute without a namespace, unlike the child elements, which are qualified
        /// by DefinitionNamespace. XElement.Attribute returns null when the attribute is absent, so
        /// the Value access needs it to be present.
        /// </summary>
        public String Name => Definition.Attribute(nameof(Name)).Value;

        public PageBreakType PageBreak => m_pageBreak.Value;

        public String PageName => Definition.ElementValueRawSafe(DefinitionNamespace + "PageName");

        public String Parent => Definition.ElementValueRawSafe(DefinitionNamespace + "Parent");

        public IEnumerable<String> ReGroupExpressions => m_reGroupExpressions.Value;

        public VariablesType Variables => m_variables.Value;

        /// <summary>
        /// The lambda wraps each filter element in a FilterType that shares this group's Context
        /// and Host.
        /// </summary>
        private IEnumerable<FilterType> GetFilters()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter", x => new FilterType(Context, Host, x));
        }

        private IEnumerable<String> GetGroupExpressions()
        {
            // The container name comes first and the item name second, so GroupExpressions holds
            // the GroupExpression entries, which come back as raw strings.
            return Definition.ElementValuesRawSafe(DefinitionNamespace + "GroupExpressions", DefinitionNamespace + "GroupExpression");
        }

        private PageBreakType GetPageBreak()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, el);
        }

        private IEnumerable<String> GetReGroupExpressions()
        {
            return Definition.ElementValuesRawSafe(DefinitionNamespace + "ReGroupExpressions", DefinitionNamespace + "ReGroupExpression");
        }

        private VariablesType GetVariables()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "Variables");
            return new VariablesType(Context, Host, el);
        }
    }
}
