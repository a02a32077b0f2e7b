#region

using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Wraps one data cell; its values are exposed as a sequence.
    /// </summary>
    public class DataCellType : XmlDefinitionBase
    {
        public DataCellType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_dataValue = new System.Lazy<IEnumerable<DataValueType>>(GetDataValue);
        }

        public IEnumerable<DataValueType> DataValue => m_dataValue.Value;

        private IEnumerable<DataValueType> GetDataValue()
        {
            // The same name is given as both container and item, so this reads DataValue children
            // that sit inside a DataValue element, not DataValue elements placed directly in the
            // cell.
            IEnumerable<DataValueType> result = Definition.ElementModelsSafe(DefinitionNamespace + "DataValue",
                DefinitionNamespace + "DataValue", x => new DataValueType(Context, Host, x));

            return result;
        }

        private readonly System.Lazy<IEnumerable<DataValueType>> m_dataValue;
    }
}
