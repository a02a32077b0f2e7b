/*
 * Exposes a custom-data definition as typed child objects. The dataset name is a string read on
 * each access, and the two hierarchy wrappers are built from single child elements. There are also
 * three collections, built from container elements whose items each become a wrapper. All five
 * nested results sit in Lazy fields, so nothing under the element is wrapped until a property asks
 * for it, and each is built once per instance.
 */
using System;
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class CustomDataType : XmlDefinitionBase
    {
        #region Constructors

        public CustomDataType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_dataColumnHierarchy = new Lazy<DataColumnHierarchyType>(GetDataColumnHierarchy);
            m_dataRowHierarchy = new Lazy<DataRowHierarchyType>(GetDataRowHierarchy);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_sortExpressions = new Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
            // The order of these assignments does not matter, because no factory runs here; each
            // one runs on the first read of its property.
            m_dataRows = new Lazy<IEnumerable<DataRowType>>(GetDataRows);
        }

        #endregion

        #region Properties

        public DataColumnHierarchyType DataColumnHierarchy => m_dataColumnHierarchy.Value;

        public DataRowHierarchyType DataRowHierarchy => m_dataRowHierarchy.Value;

        public IEnumerable<DataRowType> DataRows => m_dataRows.Value;

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public IEnumerable<FilterType> Filters => m_filters.Value;

        public IEnumerable<SortExpressionType> SortExpressions => m_sortExpressions.Value;

        #endregion

        #region Instance Members

        private readonly Lazy<DataColumnHierarchyType> m_dataColumnHierarchy;
        private readonly Lazy<DataRowHierarchyType> m_dataRowHierarchy;
        private readonly Lazy<IEnumerable<DataRowType>> m_dataRows;
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;

        /// <summary>
        /// Both hierarchy getters wrap whatever ElementSafe returns for their child. The two
        /// hierarchy types build their DataMembers the same way, so rows and columns share one
        /// DataMemberType tree shape.
        /// </summary>
        private DataColumnHierarchyType GetDataColumnHierarchy()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "DataColumnHierarchy");
            return new DataColumnHierarchyType(Context, Host, xml);
        }

        private DataRowHierarchyType GetDataRowHierarchy()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "DataRowHierarchy");
            return new DataRowHierarchyType(Context, Host, xml);
        }

        private IEnumerable<DataRowType> GetDataRows()
        {
            // DataRows are taken from DataRow items inside a DataRows container, not from direct
            // children. DataRowType differs: it collects its DataCell elements directly.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataRows", DefinitionNamespace + "DataRow", x => new DataRowType(Context, Host, x));
        }

        private IEnumerable<FilterType> GetFilters()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter", x => new FilterType(Context, Host, x));
        }

        private IEnumerable<SortExpressionType> GetSortExpressions()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "SortExpressions", DefinitionNamespace + "SortExpression", x => new SortExpressionType(Context, Host, x));
        }

        #endregion
    }

}
