using SSRSLoader.Extensions;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// The model for element representing the grouping of a report.
    /// </summary>
    public class GroupType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly System.Lazy<IEnumerable<FilterType>> m_filters;

        private readonly System.Lazy<IEnumerable<string>> m_groupExpressions;

        private readonly System.Lazy<PageBreakType> m_pageBreak;

        private readonly System.Lazy<IEnumerable<string>> m_reGroupExpressions;

        private readonly System.Lazy<VariablesType> m_variables;

        /// <summary>
        /// Creates a new instance of the <see cref="GroupType"/> class.
        /// </summary>
        public GroupType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host,
            XElement definition) : base(context, host, definition)
        {
            // The order of these lines does not matter. Each Lazy only stores a delegate, and
            // nothing is read from the definition until its property is accessed.
            this.m_pageBreak = new System.Lazy<PageBreakType>(this.GetPageBreak);
            this.m_variables = new System.Lazy<VariablesType>(this.GetVariables);
            this.m_filters = new System.Lazy<IEnumerable<FilterType>>(this.GetFilters);
            this.m_groupExpressions = new System.Lazy<IEnumerable<string>>(this.GetGroupExpressions);
            // Regroup expressions get their own Lazy, apart from GroupExpressions, so reading one
            // list does not build the other.
            this.m_reGroupExpressions = new System.Lazy<IEnumerable<string>>(this.GetReGroupExpressions);
        }

        /// <summary>
        /// The data element containing the name for the data element contained on a group.
        /// </summary>
        public string DataElementName
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "DataElementName");
        }

        /// <summary>
        /// The data element containing the option for outputting data on a group.
        /// </summary>
        /// <value>Whether data element outputting is enabled or not.</value>
        public string DataElementOutput
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "DataElementOutput");
        }

        /// <summary>
        /// The group's document map label.
        /// </summary>
        /// <value>A string that will be used as a document map label.</value>
        public string DocumentMapLabel
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "DocumentMapLabel");
        }

        /// <summary>
        /// The group's domain scope.
        /// </summary>
        /// <value>A string that represents the domain scope.</value>
        public string DomainScope
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "DomainScope");
        }

        /// <summary>
        /// Collection of filter definitions to apply on the group.
        /// </summary>
        public IEnumerable<FilterType> Filters
        {
            get => this.m_filters.Value;
        }

        /// <summary>
        /// Collection of expressions to group on.
        /// </summary>
        public IEnumerable<string> GroupExpressions
        {
            get => this.m_groupExpressions.Value;
        }

        /// <summary>
        /// The group's name.
        /// </summary>
        /// <value>A string that represents the name.</value>
        public string Name
        {
            // Name comes from an attribute without a namespace, unlike the child elements, which
            // use DefinitionNamespace. If the attribute is missing, Attribute returns null and
            // reading .Value throws NullReferenceException. The other string properties avoid this
            // through the Safe helper.
            get => Definition.Attribute(XName.Get("Name")).Value;
        }

        /// <summary>
        /// The page break property.
        /// </summary>
        public PageBreakType PageBreak
        {
            get => this.m_pageBreak.Value;
        }

        /// <summary>
        /// The group's page name.
        /// </summary>
        /// <value>A string that represents the page name.</value>
        public string PageName
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "PageName");
        }

        /// <summary>
        /// The group's parent.
        /// </summary>
        /// <value>A string that represents the parent.</value>
        public string Parent
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Parent");
        }

        /// <summary>
        /// Collection of regrouping expressions.
        /// </summary>
        public IEnumerable<string> ReGroupExpressions
        {
            get => this.m_reGroupExpressions.Value;
        }

        /// <summary>
        /// Defined variables for a group.
        /// </summary>
        public VariablesType Variables
        {
            get => this.m_variables.Value;
        }

        /// <summary>
        /// The sequence is built once and cached by the Lazy. If the helper returns a deferred
        /// query, each enumeration still creates new FilterType instances.
        /// </summary>
        private IEnumerable<FilterType> GetFilters()
        {
            // Filter elements are looked up under the Filters wrapper. The "Safe" helper is the
            // one used where the wrapper may be absent.
            return Definition.ElementModelsSafe(this.DefinitionNamespace + "Filters",
                this.DefinitionNamespace + "Filter",
                x => new FilterType(Context, this.Host, x));
        }

        /// <summary>
        /// Expressions are returned as raw strings, one for each GroupExpression child of the
        /// GroupExpressions wrapper.
        /// </summary>
        private IEnumerable<string> GetGroupExpressions()
        {
            return Definition.ElementValuesRawSafe(this.DefinitionNamespace + "GroupExpressions",
                this.DefinitionNamespace + "GroupExpression");
        }

        /// <summary>
        /// PageBreakType receives null when there is no PageBreak child, so PageBreak itself is
        /// never null.
        /// </summary>
        private PageBreakType GetPageBreak()
        {
            var pageBreakElement = Definition.Element(this.DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, this.Host, pageBreakElement);
        }

        /// <summary>
        /// This mirrors GetGroupExpressions, using the ReGroupExpressions wrapper and its
        /// ReGroupExpression items.
        /// </summary>
        private IEnumerable<string> GetReGroupExpressions()
        {
            return Definition.ElementValuesRawSafe(this.DefinitionNamespace + "ReGroupExpressions",
                this.DefinitionNamespace + "ReGroupExpression");
        }

        /// <summary>
        /// A missing Variables element still yields a VariablesType, built over a null definition.
        /// </summary>
        private VariablesType GetVariables()
        {
            var variablesElement = Definition.Element(this.DefinitionNamespace + "Variables");
            return new VariablesType(Context, this.Host, variablesElement);
        }
    }
}
