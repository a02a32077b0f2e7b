using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartDataType object on the Reporting server definition document.
    /// </summary>
    public class ChartDataType : XmlDefinitionBase
    {
        /// <summary>
        /// Both series collections are cached separately. Reading one never enumerates the other's
        /// XML.
        /// </summary>
        private readonly Lazy<IEnumerable<ChartDerivedSeriesType>> m_chartDerivedSeriesCollection;
        private readonly Lazy<IEnumerable<ChartSeriesType>> m_chartSeriesCollection;

        /// <summary>
        /// Creates a new instance of a ChartDataType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartDataType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Regular series and derived series are kept apart. Each has its own wrapper element
            // and item element.
            m_chartSeriesCollection = new Lazy<IEnumerable<ChartSeriesType>>(GetChartSeriesCollection);
            m_chartDerivedSeriesCollection = new Lazy<IEnumerable<ChartDerivedSeriesType>>(GetChartDerivedSeriesCollection);
        }

        /// <summary>
        /// A collection of ChartDerivedSeries objects that describe the chart series.
        /// </summary>
        public IEnumerable<ChartDerivedSeriesType> ChartDerivedSeriesCollection => m_chartDerivedSeriesCollection.Value;

        /// <summary>
        /// A collection of ChartSeries objects that describe the chart series.
        /// </summary>
        public IEnumerable<ChartSeriesType> ChartSeriesCollection => m_chartSeriesCollection.Value;

        /// <summary>
        /// Reads ChartDerivedSeries items under ChartDerivedSeriesCollection. Each item becomes a
        /// ChartDerivedSeriesType sharing this Context and Host.
        /// </summary>
        private IEnumerable<ChartDerivedSeriesType> GetChartDerivedSeriesCollection()
            => Definition.ElementModelsSafe(DefinitionNamespace + "ChartDerivedSeriesCollection",
                DefinitionNamespace + "ChartDerivedSeries",
                x => new ChartDerivedSeriesType(Context, Host, x));

        /// <summary>
        /// Reads ChartSeries items under ChartSeriesCollection. This is the same ChartSeriesType
        /// that a derived series exposes for its own series.
        /// </summary>
        private IEnumerable<ChartSeriesType> GetChartSeriesCollection()
            => Definition.ElementModelsSafe(DefinitionNamespace + "ChartSeriesCollection",
                DefinitionNamespace + "ChartSeries",
                x => new ChartSeriesType(Context, Host, x));
    }
}
