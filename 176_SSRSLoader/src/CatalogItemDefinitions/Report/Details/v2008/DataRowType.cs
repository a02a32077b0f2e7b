using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps one data row, exposing its cells.
    /// </summary>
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

        private IEnumerable<DataCellType> GetDataCell()
        {
            // Container and item share the name DataCell, so cells are read as DataCell elements
            // inside a DataCell element.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataCell", DefinitionNamespace + "DataCell", x => new DataCellType(Context, Host, x));
        }

        #endregion
    }
}
