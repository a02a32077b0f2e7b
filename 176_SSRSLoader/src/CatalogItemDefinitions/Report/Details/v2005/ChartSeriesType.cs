/*
 * Wraps one chart series element, giving its PlotType as raw text and its data points as
 * DataPointType wrappers. The point list is produced once, on the first read of DataPoints, and
 * the same sequence object is returned afterwards, while PlotType is read from the XML each time.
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
    public class ChartSeriesType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<DataPointType>> m_dataPoints;
        public ChartSeriesType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_dataPoints = new Lazy<IEnumerable<DataPointType>>(GetDataPoints);
        }

        public IEnumerable<DataPointType> DataPoints => m_dataPoints.Value;

        public string PlotType => Definition.ElementValueRawSafe(DefinitionNamespace + "PlotType");


        private IEnumerable<DataPointType> GetDataPoints()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataPoints",
                DefinitionNamespace + "DataPoint", x => new DataPointType(Context, Host, x));
        }
    }
}
