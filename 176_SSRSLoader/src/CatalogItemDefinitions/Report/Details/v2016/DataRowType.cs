using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// One data row whose cells are built on first access.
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

        private IEnumerable<DataCellType> GetDataCell()
        {
            // The same name is used for the container element and for the item element. Any change
            // to either argument must keep that pairing in mind.
            return Definition.ElementModelsSafe(DefinitionNamespace + nameof(DataCell),
                DefinitionNamespace + nameof(DataCell),
                x => new DataCellType(Context, Host, x));
        }
    }
}
