/*
 * Models a 2005 table report item over its XML definition. Text and flag settings are read
 * straight from child elements each time their property is read, with bool.Parse turning flag text
 * into values. The header, details, footer and the filter, column and group lists are each built
 * by a private Get method only when their property is first read. The result is then cached in a
 * Lazy field, and every such part is given the table's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using DetailsType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.DetailsType;
using FilterType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.FilterType;
using FooterType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.FooterType;
using HeaderType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.HeaderType;
using IItem = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
	public class Table2005 : Base.Item2005Base, ITable
	{
		#region Fields

		/// <summary>
		/// Each Lazy below is bound to a Get method in the constructor; the value is created on
		/// first access and that same instance is returned on later reads.
		/// </summary>
		private readonly Lazy<DetailsType> m_details;
		private readonly Lazy<IEnumerable<FilterType>> m_filters;
		private readonly Lazy<FooterType> m_footer;
		private readonly Lazy<HeaderType> m_header;
		private readonly Lazy<IEnumerable<TableColumnType>> m_tableColumns;
		private readonly Lazy<IEnumerable<TableGroupType>> m_tableGroups;

		#endregion

		#region Constructors

		public Table2005(Context context, ICatalogItem host, XElement definition, IItem parent)
			: base(context, host, definition, parent)
		{
			// Only delegates are stored here, so constructing a table touches none of these child
			// elements, and the order of these assignments has no effect on the results.
			m_header = new Lazy<HeaderType>(GetHeader);
			m_details = new Lazy<DetailsType>(GetDetails);
			m_footer = new Lazy<FooterType>(GetFooter);
			m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
			m_tableColumns = new Lazy<IEnumerable<TableColumnType>>(GetTableColumns);
			m_tableGroups = new Lazy<IEnumerable<TableGroupType>>(GetTableGroups);
		}

		#endregion

		#region Properties

		public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

		public string DetailDataCollectionName => Definition.ElementValueRawSafe(DefinitionNamespace + "DetailDataCollectionName");

		public string DetailDataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DetailDataElementName");

		public string DetailDataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DetailDataElementOutput");

		public DetailsType Details => m_details.Value;

		/// <summary>
		/// bool.Parse accepts True or False in any letter case, ignoring surrounding white space,
		/// and throws FormatException on any other text.
		/// </summary>
		public bool FillPage
			=> Definition.ElementValueSafe(DefinitionNamespace + "FillPage", bool.Parse);

		public IEnumerable<FilterType> Filters => m_filters.Value;

		public FooterType Footer => m_footer.Value;

		public HeaderType Header => m_header.Value;

		public bool KeepTogether => Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

		public string LinkToChild => Definition.ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

		public string NoRows => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRows");

		public bool PageBreakAtEnd => Definition.ElementValueSafe(DefinitionNamespace + "PageBreakAtEnd", bool.Parse);

		public bool PageBreakAtStart => Definition.ElementValueSafe(DefinitionNamespace + "PageBreakAtStart", bool.Parse);

		public IEnumerable<TableColumnType> TableColumns => m_tableColumns.Value;

		public IEnumerable<TableGroupType> TableGroups => m_tableGroups.Value;

		#endregion

		#region Methods

		private DetailsType GetDetails()
		{
			// XContainer.Element returns null when there is no Details child, and that null is
			// handed to the DetailsType constructor as is; GetFooter and GetHeader do the same for
			// Footer and Header.
			var definitionElement = Definition.Element(DefinitionNamespace + "Details");

			return new DetailsType(Context, Host, definitionElement);
		}

		private IEnumerable<FilterType> GetFilters()
		{
			// Filter children are looked up under a Filters wrapper element, and the lambda turns
			// each one into a FilterType.
			return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter", x => new FilterType(Context, Host, x));
		}

		private FooterType GetFooter()
		{
			var definitionElement = Definition.Element(DefinitionNamespace + "Footer");

			return new FooterType(Context, Host, definitionElement);
		}

		private HeaderType GetHeader()
		{
			var definitionElement = Definition.Element(DefinitionNamespace + "Header");

			return new HeaderType(Context, Host, definitionElement);
		}

		/// <summary>
		/// Columns and groups follow the same wrapper-then-child pattern: TableColumns holds
		/// TableColumn elements and TableGroups holds TableGroup elements.
		/// </summary>
		private IEnumerable<TableColumnType> GetTableColumns()
		{
			return Definition.ElementModelsSafe(DefinitionNamespace + "TableColumns", DefinitionNamespace + "TableColumn", x => new TableColumnType(Context, Host, x));
		}

		private IEnumerable<TableGroupType> GetTableGroups()
		{
			return Definition.ElementModelsSafe(DefinitionNamespace + "TableGroups", DefinitionNamespace + "TableGroup", x => new TableGroupType(Context, Host, x));
		}

		#endregion
	}
}
