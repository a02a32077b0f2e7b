/*
 * Wraps a data cell element and exposes its DataValue children as DataValueType wrappers, built
 * once on the first access of DataValue and then cached.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class DataCellType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<DataValueType>> m_dataValue;
        public DataCellType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_dataValue = new Lazy<IEnumerable<DataValueType>>(GetDataValue);
        }
        public IEnumerable<DataValueType> DataValue => m_dataValue.Value;

        /// <summary>
        /// Items are the DataValue elements placed directly in the cell.
        /// </summary>
        private IEnumerable<DataValueType> GetDataValue()
        {
            // ToList forces the Select to run inside the Lazy factory, so the cached value is a
            // fixed list of wrappers. Without it, each enumeration of DataValue would build new
            // DataValueType objects.
            return Definition.ElementsSafe(DefinitionNamespace + "DataValue")
                .Select(x => new DataValueType(Context, Host, x)).ToList();
        }
    }
}
