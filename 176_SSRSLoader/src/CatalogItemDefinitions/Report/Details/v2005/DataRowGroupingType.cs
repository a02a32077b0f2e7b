/*
 * Wraps a row grouping container from custom data and exposes its DataGrouping items as
 * DataGroupingType wrappers, with the same structure as DataColumnGroupingType. The list is
 * produced on the first read of DataGroupings, and the same sequence object is returned
 * afterwards.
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
    public class DataRowGroupingType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<DataGroupingType>> m_dataGroupings;
        public DataRowGroupingType(Context context, ICatalogItem host, XElement definition) : base(context,
            host,
            definition)
        {
            m_dataGroupings = new Lazy<IEnumerable<DataGroupingType>>(GetDataGroupings);
        }

        public IEnumerable<DataGroupingType> DataGroupings => m_dataGroupings.Value;

        private IEnumerable<DataGroupingType> GetDataGroupings()
        {
            // Each item receives this object's Context and Host, the same ones that were passed to
            // this grouping.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataGroupings",
                DefinitionNamespace + "DataGrouping", x => new DataGroupingType(Context, Host, x));
        }
    }
}
