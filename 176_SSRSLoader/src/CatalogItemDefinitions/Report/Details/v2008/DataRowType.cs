/*
 * Wraps a data row and exposes its DataCell children as DataCellType wrappers, built once on first
 * read of DataCell and then kept.
 */
using System.Collections.Generic;
using System.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class DataRowType : XmlDefinitionBase
    {
        #region Constructors

        public DataRowType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_dataCell = new System.Lazy<IEnumerable<DataCellType>>(GetDataCell);
        }

        #endregion

        #region Properties

        public IEnumerable<DataCellType> DataCell => m_dataCell.Value;

        #endregion

        #region Instance Members

        private readonly System.Lazy<IEnumerable<DataCellType>> m_dataCell;

        /// <summary>
        /// ToList fixes the list of wrappers at first access. Later enumerations reuse the same
        /// DataCellType objects, and with them their cached DataValue lists, instead of re-running
        /// the Select.
        /// </summary>
        private IEnumerable<DataCellType> GetDataCell()
        {
            // The cells are the DataCell elements placed directly in the row.
            return Definition.ElementsSafe(DefinitionNamespace + "DataCell").Select(x => new DataCellType(Context, Host, x)).ToList();
        }

        #endregion
    }
}
