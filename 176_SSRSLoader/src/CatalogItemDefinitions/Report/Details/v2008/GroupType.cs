/*
 * Wraps a group definition XElement and exposes its scalar settings, expression lists and nested
 * wrappers. Strings such as DataElementName are read from child elements in DefinitionNamespace on
 * every access. Filters, GroupExpressions and ReGroupExpressions come from container-and-item
 * element pairs. PageBreak and Variables are single child wrappers. All five are produced once, on
 * first read, through Lazy fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type GroupType.
	/// </summary>
	public class GroupType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		private readonly Lazy<IEnumerable<FilterType>> m_filters;
		/// <summary>
		/// Group and regroup expressions are plain strings, because their factories use
		/// ElementValuesRawSafe rather than a lambda that builds model objects.
		/// </summary>
		private readonly Lazy<IEnumerable<string>> m_groupExpressions;
		private readonly Lazy<PageBreakType> m_pageBreak;
		private readonly Lazy<IEnumerable<string>> m_reGroupExpressions;
		private readonly Lazy<VariablesType> m_variables;

		#endregion [Fields]

		#region [Construction]

		public GroupType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_pageBreak = new Lazy<PageBreakType>(GetPageBreak);
			m_variables = new Lazy<VariablesType>(GetVariables);
			m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
			m_groupExpressions = new Lazy<IEnumerable<string>>(GetGroupExpressions);
			m_reGroupExpressions = new Lazy<IEnumerable<string>>(GetReGroupExpressions);
		}

		#endregion [Construction]

		#region [Properties]

		public string DataElementName
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "DataElementName");
			}
		}

		public string DataElementOutput
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "DataElementOutput");
			}
		}

		public string DocumentMapLabel
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "DocumentMapLabel");
			}
		}

		public IEnumerable<FilterType> Filters{ get { return m_filters.Value; } }

		public IEnumerable<string> GroupExpressions{ get { return m_groupExpressions.Value; } }

		public string Name
		{
			get
			{
				// Name is required. If the attribute is missing, Attribute returns null and
				// reading Value throws NullReferenceException.
				return Definition.Attribute("Name").Value;
			}
		}

		public PageBreakType PageBreak{ get { return m_pageBreak.Value; } }

		public string Parent
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Parent");
			}
		}

		public IEnumerable<string> ReGroupExpressions{ get { return m_reGroupExpressions.Value; } }

		public VariablesType Variables{ get { return m_variables.Value; } }

		#endregion [Properties]

		#region [Methods]

		private IEnumerable<FilterType> GetFilters()
		{
			// Looks in a Filters container for Filter items and wraps each one with the lambda.
			// The Lazy caches the resulting sequence for later reads of Filters.
			return Definition.ElementModelsSafe(this.DefinitionNamespace + "Filters"
				, this.DefinitionNamespace + "Filter"
				, x => new FilterType(this.Context, this.Host, x));
		}

		private IEnumerable<string> GetGroupExpressions()
		{
			// The container and item names differ only by the plural s. Passing them in swapped
			// order would look for GroupExpressions items inside a GroupExpression element.
			return Definition.ElementValuesRawSafe(this.DefinitionNamespace + "GroupExpressions", this.DefinitionNamespace + "GroupExpression");
		}

		private PageBreakType GetPageBreak()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "PageBreak");
			return new PageBreakType(this.Context, this.Host, element);
		}

		private IEnumerable<string> GetReGroupExpressions()
		{
			return Definition.ElementValuesRawSafe(this.DefinitionNamespace + "ReGroupExpressions", this.DefinitionNamespace + "ReGroupExpression");
		}

		private VariablesType GetVariables()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "Variables");
			return new VariablesType(this.Context, this.Host, element);
		}

		#endregion [Methods]
	}
}
