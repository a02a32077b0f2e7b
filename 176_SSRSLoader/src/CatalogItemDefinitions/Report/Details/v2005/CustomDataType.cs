/*
 * Models a custom data block made of a dataset name, column and row grouping definitions, a list
 * of data rows and a list of filters. Each nested part is held in its own Lazy field and built by
 * a private Get method on first access, then cached; DataSetName is the only value read from the
 * XML on every call. The row and column groupings each wrap one element, while DataRows and
 * Filters map a container's items to one wrapper each.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class CustomDataType : XmlDefinitionBase
    {
        private readonly Lazy<DataColumnGroupingType> m_dataColumnGroupings;
        private readonly Lazy<DataRowGroupingType> m_dataRowGroupings;
        private readonly Lazy<IEnumerable<DataRowType>> m_dataRows;
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        /// <summary>
        /// Only the Lazy wrappers are created here. Their order has no effect, because no factory
        /// runs until its property is read.
        /// </summary>
        public CustomDataType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_dataColumnGroupings = new Lazy<DataColumnGroupingType>(GetDataColumnGroupings);
            m_dataRowGroupings = new Lazy<DataRowGroupingType>(GetDataRowGroupings);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_dataRows = new Lazy<IEnumerable<DataRowType>>(GetDataRows);
        }
        public DataColumnGroupingType DataColumnGroupings => m_dataColumnGroupings.Value;

        public DataRowGroupingType DataRowGroupings => m_dataRowGroupings.Value;

        public IEnumerable<DataRowType> DataRows => m_dataRows.Value;

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public IEnumerable<FilterType> Filters => m_filters.Value;


        /// <summary>
        /// Reads the plural DataColumnGroupings element, matching the property name.
        /// </summary>
        private DataColumnGroupingType GetDataColumnGroupings()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "DataColumnGroupings");

            return new DataColumnGroupingType(Context, Host, element);
        }

        /// <summary>
        /// Reads the plural DataRowGroupings element, matching the column case.
        /// </summary>
        private DataRowGroupingType GetDataRowGroupings()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "DataRowGroupings");

            return new DataRowGroupingType(Context, Host, element);
        }

        private IEnumerable<DataRowType> GetDataRows()
        {
            // The container name is DataRows and the item name is DataRow; each item becomes a
            // DataRowType carrying this object's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataRows", DefinitionNamespace + "DataRow",
                x => new DataRowType(Context, Host, x));
        }

        private IEnumerable<FilterType> GetFilters()
        {
            // Filters uses the same container-and-item call as DataRows, here with Filter items
            // mapped to FilterType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));
        }
    }
}
