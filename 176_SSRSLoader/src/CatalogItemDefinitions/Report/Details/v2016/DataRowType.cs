/*
 * Wraps one data row element and exposes the DataCell elements it holds as DataCellType wrappers,
 * built once on first access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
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
        /// ToList materializes the wrappers, so the Lazy caches fixed instances rather than a query
        /// that would build new DataCellType objects on each enumeration; the element name comes
        /// from nameof(DataCell).
        /// </summary>
        private IEnumerable<DataCellType> GetDataCell()
        {
            // The cells are the DataCell elements placed directly in the row.
            return Definition.ElementsSafe(DefinitionNamespace + nameof(DataCell))
                .Select(x => new DataCellType(Context, Host, x)).ToList();
        }
    }
}
