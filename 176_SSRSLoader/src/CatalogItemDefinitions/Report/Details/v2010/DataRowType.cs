using System;
using System.Collections.Generic;
using System.Linq;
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
        /// The cells are the DataCell elements placed directly in the row, with no wrapper,
        /// unlike the other collections, which use a plural wrapper.
        /// </summary>
        private IEnumerable<DataCellType> GetDataCell()
        {
            return Definition
                .ElementsSafe(DefinitionNamespace + "DataCell")
                .Select(x => new DataCellType(Context, Host, x)).ToList();
        }
    }
}
