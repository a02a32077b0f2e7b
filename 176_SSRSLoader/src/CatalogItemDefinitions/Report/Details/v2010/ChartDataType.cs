/*
 * Exposes the chart data element as two collections, the ordinary series and the derived series.
 * Each collection is built by ElementModelsSafe from a wrapper element and its repeated children
 * on the first read of the matching property. A Lazy field then caches the resulting sequence. The
 * two collections are built independently, so reading one never triggers the other.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartDataType
        : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<ChartDerivedSeriesType>> m_chartDerivedSeriesCollection;
        private readonly Lazy<IEnumerable<ChartSeriesType>> m_chartSeriesCollection;

        /// <summary>
        /// The constructor only sets up the two factories; neither collection is looked up yet.
        /// </summary>
        public ChartDataType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
            m_chartSeriesCollection =
                new Lazy<IEnumerable<ChartSeriesType>>(GetChartSeriesCollection);

            m_chartDerivedSeriesCollection = new Lazy<IEnumerable<ChartDerivedSeriesType>>(
                GetChartDerivedSeriesCollection
            );
        }

        public IEnumerable<ChartDerivedSeriesType> ChartDerivedSeriesCollection
        {
            get { return m_chartDerivedSeriesCollection.Value; }
        }

        public IEnumerable<ChartSeriesType> ChartSeriesCollection
        {
            get { return m_chartSeriesCollection.Value; }
        }

        /// <summary>
        /// Each ChartDerivedSeries element inside ChartDerivedSeriesCollection becomes a
        /// ChartDerivedSeriesType sharing this Context and Host. The local variable adds no
        /// processing before the return.
        /// </summary>
        private IEnumerable<ChartDerivedSeriesType> GetChartDerivedSeriesCollection()
        {
            var collection = Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "ChartDerivedSeriesCollection",
                    DefinitionNamespace + "ChartDerivedSeries",
                    x => new ChartDerivedSeriesType(Context, Host, x)
                );

            return collection;
        }

        /// <summary>
        /// Same pattern for ordinary series, using the ChartSeriesCollection wrapper and its
        /// ChartSeries children.
        /// </summary>
        private IEnumerable<ChartSeriesType> GetChartSeriesCollection()
        {
            var collection = Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "ChartSeriesCollection",
                    DefinitionNamespace + "ChartSeries",
                    x => new ChartSeriesType(Context, Host, x)
                );

            return collection;
        }
    }
}
