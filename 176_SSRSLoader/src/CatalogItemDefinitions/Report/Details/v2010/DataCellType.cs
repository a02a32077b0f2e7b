/*
 * Wraps a data cell and exposes its DataValue children as DataValueType wrappers. The list is
 * built once, on first read, and every wrapper shares the cell's Context and Host.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class DataCellType : XmlDefinitionBase
    {
        public DataCellType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // This is the only Lazy. It is bound to GetDataValue, which runs on the first read of
            // DataValue.
            m_dataValue = new System.Lazy<IEnumerable<DataValueType>>(GetDataValue);
        }

        public IEnumerable<DataValueType> DataValue => m_dataValue.Value;

        private IEnumerable<DataValueType> GetDataValue()
        {
            // Reads the DataValue elements placed directly in the cell.
            IEnumerable<DataValueType> result = Definition.ElementsSafe(DefinitionNamespace + "DataValue")
                .Select(x => new DataValueType(Context, Host, x)).ToList();

            // ToList runs the Select immediately, so the Lazy caches a fixed list and every
            // enumeration returns the same DataValueType instances. For a cell like those in the
            // CustomDataType example, with a single DataValue, the list has one entry.
            return result;
        }

        private readonly System.Lazy<IEnumerable<DataValueType>> m_dataValue;
    }
}
