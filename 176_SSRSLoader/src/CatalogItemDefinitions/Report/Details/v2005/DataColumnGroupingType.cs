/*
 * Wraps a column grouping container from custom data and exposes its DataGrouping items as
 * DataGroupingType wrappers. GetDataGroupings builds the list on the first read of DataGroupings,
 * and later reads return the same sequence object.
 */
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
    public class DataColumnGroupingType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<DataGroupingType>> m_dataGroupings;
        public DataColumnGroupingType(Context context, ICatalogItem host, XElement definition) : base(context,
            host,
            definition)
        {
            m_dataGroupings = new Lazy<IEnumerable<DataGroupingType>>(GetDataGroupings);
        }
        public IEnumerable<DataGroupingType> DataGroupings => m_dataGroupings.Value;

        private IEnumerable<DataGroupingType> GetDataGroupings()
        {
            // The items share this object's Context and Host, so nested groupings stay tied to the
            // same catalog item.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataGroupings",
                DefinitionNamespace + "DataGrouping", x => new DataGroupingType(Context, Host, x));
        }
    }
}
