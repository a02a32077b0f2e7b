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
    /// <summary>
    /// A data cell; its values come as a list built on first access.
    /// </summary>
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
        /// The container and item names are both DataValue, so items are matched as DataValue
        /// children of a DataValue element.
        /// </summary>
        private IEnumerable<DataValueType> GetDataValue()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataValue", DefinitionNamespace + "DataValue",
                x => new DataValueType(Context, Host, x));
        }
    }
}
