using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// One data row; exposes its cells, read lazily on first access.
    /// </summary>
    public class DataRowType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<DataCellType>> m_dataCell;

        public DataRowType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_dataCell = new Lazy<IEnumerable<DataCellType>>(GetDataCell);
        }

        public IEnumerable<DataCellType> DataCell
        {
            get { return m_dataCell.Value; }
        }

        /// <summary>
        /// Wrapper and item names are both DataCell here, so cells are sought as DataCell children
        /// of a DataCell element, unlike the other collections, which use a plural wrapper.
        /// </summary>
        private IEnumerable<DataCellType> GetDataCell()
        {
            return Definition
                .ElementModelsSafe<DataCellType>(
                    DefinitionNamespace + "DataCell",
                    DefinitionNamespace + "DataCell",
                    x => new DataCellType(Context, Host, x));
        }
    }
}
