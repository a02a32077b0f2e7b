/*
 * Wraps a data cell and exposes its DataValue children as a list of DataValueType wrappers, built
 * once on first access.
 */
using System.Collections.Generic;
using System.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class DataCellType : XmlDefinitionBase
    {
        #region Constructors

        public DataCellType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_dataValue = new System.Lazy<IEnumerable<DataValueType>>(GetDataValue);
        }

        #endregion

        #region Properties

        public IEnumerable<DataValueType> DataValue => m_dataValue.Value;

        #endregion

        #region Instance Members

        private readonly System.Lazy<IEnumerable<DataValueType>> m_dataValue;

        /// <summary>
        /// ToList inside the factory matters because it materializes the wrappers, so the Lazy
        /// caches fixed objects. Without it, the Lazy would hold a deferred Select, and every
        /// enumeration would create new DataValueType instances.
        /// </summary>
        private IEnumerable<DataValueType> GetDataValue()
        {
            // Items are the DataValue elements placed directly in the cell.
            return Definition.ElementsSafe(DefinitionNamespace + "DataValue").Select(x => new DataValueType(Context, Host, x)).ToList();
        }

        #endregion
    }
}
