/*
 * Wraps a custom data region's definition. DataSetName is raw text read on every access. The
 * column and row hierarchies, the data rows and the filters are each built once, on first read,
 * through a Lazy, and share this object's Context and Host. Rows come from a DataRows wrapper
 * holding DataRow items, and filters from a Filters wrapper holding Filter items, both through
 * ElementModelsSafe with a factory per item.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <Example>
    ///     <DataSetName>SalesByEmployeeMSblockSet</DataSetName>
    ///     <DataRows>
    ///     <DataRow>
    ///     <DataCells>
    ///     <DataCell>
    ///     <DataValue>=Fields!Subtotal1.Value</DataValue>
    ///     </DataCell>
    ///     <DataCell>
    ///     <DataValue>=Fields!Subtotal2.Value</DataValue>
    ///     </DataCell>
    ///     <DataCell>
    ///     <DataValue>=Fields!Subtotal3.Value</DataValue>
    ///     </DataCell>
    ///     <DataCell>
    ///     <DataValue>=Fields!Subtotal4.Value</DataValue>
    ///     </DataCell>
    ///     </DataCells>
    ///     </DataRow>
    ///     <DataRow>
    ///     <DataCells>
    ///     <DataCell>
    ///     <DataValue>=Fields!employee1.Value</DataValue>
    ///     </DataCell>
    ///     <DataCell>
    ///     <DataValue>=Fields!employee2.Value</DataValue>
    ///     </DataCell>
    ///     <DataCell>
    ///     <DataValue>=Fields!employee3.Value</DataValue>
    ///     </DataCell>
    ///     <DataCell>
    ///     <DataValue>=Fields!employee4.Value</DataValue>
    ///     </DataCell>
    ///     </DataCells>
    ///     </DataRow>
    ///     </DataRows>
    /// </Example>
    public class CustomDataType : XmlDefinitionBase
    {
        public CustomDataType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // There are four independent Lazy fields, so the order of these assignments does not
            // matter. No child is built until its property is read.
            m_dataRows = new System.Lazy<IEnumerable<DataRowType>>(GetDataRows);
            m_dataColumnHierarchy = new System.Lazy<DataColumnHierarchyType>(GetDataColumnHierarchy);
            m_dataRowHierarchy = new System.Lazy<DataRowHierarchyType>(GetDataRowHierarchy);
            m_filters = new System.Lazy<IEnumerable<FilterType>>(GetFilters);
        }

        public DataColumnHierarchyType DataColumnHierarchy => m_dataColumnHierarchy.Value;

        public DataRowHierarchyType DataRowHierarchy => m_dataRowHierarchy.Value;

        public IEnumerable<DataRowType> DataRows => m_dataRows.Value;

        /// <summary>
        /// Returns raw text such as "SalesByEmployeeMSblockSet". Nothing here checks that a data
        /// set by that name exists.
        /// </summary>
        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DataSetName));

        public IEnumerable<FilterType> Filters => m_filters.Value;

        private DataColumnHierarchyType GetDataColumnHierarchy()
        {
            // The element name "DataColumnHierarchy" comes from nameof, so renaming the property
            // changes the lookup.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(DataColumnHierarchy));
            return new DataColumnHierarchyType(Context, Host, element);
        }

        private DataRowHierarchyType GetDataRowHierarchy()
        {
            // The element name "DataRowHierarchy" comes from nameof.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(DataRowHierarchy));
            return new DataRowHierarchyType(Context, Host, element);
        }

        private IEnumerable<DataRowType> GetDataRows()
        {
            // The wrapper and item names are literals here, so renaming DataRows does not affect
            // the lookup. The factory turns each DataRow element it receives into a DataRowType.
            IEnumerable<DataRowType> result =
                Definition.ElementModelsSafe(DefinitionNamespace + "DataRows", DefinitionNamespace + "DataRow",
                    x => new DataRowType(Context, Host, x));
            // The Lazy caches this sequence object. Whether repeated enumeration reuses the same
            // DataRowType instances depends on whether ElementModelsSafe materializes the
            // sequence.
            return result;
        }

        private IEnumerable<FilterType> GetFilters()
        {
            // The wrapper name comes from nameof(Filters), i.e. "Filters", while the item name
            // "Filter" is a literal. Renaming the property changes the first name but not the
            // second.
            IEnumerable<FilterType> result =
                Definition.ElementModelsSafe(DefinitionNamespace + nameof(Filters), DefinitionNamespace + "Filter",
                    x => new FilterType(Context, Host, x));
            return result;
        }

        /// <summary>
        /// These fields are readonly and assigned only in the constructor.
        /// </summary>
        private readonly System.Lazy<DataColumnHierarchyType> m_dataColumnHierarchy;
        private readonly System.Lazy<DataRowHierarchyType> m_dataRowHierarchy;

        private readonly System.Lazy<IEnumerable<DataRowType>> m_dataRows;
        private readonly System.Lazy<IEnumerable<FilterType>> m_filters;
    }
}
