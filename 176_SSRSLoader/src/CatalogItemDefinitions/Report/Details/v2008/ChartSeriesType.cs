/*
 * Wraps one chart series element, gathering its data label, marker, smart label, empty-point
 * handling, legend entry, style and data points. Six single nested parts and two collections (data
 * points and custom properties) are each built on first access through a Lazy field and then
 * reused. The axis, area and legend names and the other scalars come back as raw strings read from
 * the XML each time. All nested wrappers share this series' Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartSeriesType : XmlDefinitionBase
    {
        /// <summary>
        /// The order of these eight assignments does not matter, because none of the factories runs
        /// until its property is read.
        /// </summary>
        public ChartSeriesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartEmptyPoints = new Lazy<ChartEmptyPointsType>(GetChartEmptyPoints);
            m_chartItemInLegend = new Lazy<ChartItemInLegendType>(GetChartItemInLegend);
            m_chartSmartLabel = new Lazy<ChartSmartLabelType>(GetChartSmartLabel);
            m_chartDataLabel = new Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_chartMarker = new Lazy<ChartMarkerType>(GetChartMarker);
            m_chartDataPoints = new Lazy<IEnumerable<ChartDataPointType>>(GetChartDataPoints);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        /// <summary>
        /// CategoryAxisName, ChartAreaName, LegendName and ValueAxisName are returned as stored
        /// text; nothing here checks that a matching axis, area or legend exists.
        /// </summary>
        public string CategoryAxisName => Definition.ElementValueRawSafe(DefinitionNamespace + "CategoryAxisName");

        public string ChartAreaName => Definition.ElementValueRawSafe(DefinitionNamespace + "ChartAreaName");

        public ChartDataLabelType ChartDataLabel => m_chartDataLabel.Value;

        public IEnumerable<ChartDataPointType> ChartDataPoints => m_chartDataPoints.Value;

        public ChartEmptyPointsType ChartEmptyPoints => m_chartEmptyPoints.Value;

        public ChartItemInLegendType ChartItemInLegend => m_chartItemInLegend.Value;

        public ChartMarkerType ChartMarker => m_chartMarker.Value;

        public ChartSmartLabelType ChartSmartLabel => m_chartSmartLabel.Value;

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName");

        /// <summary>
        /// Same attribute read as a legend's Name: a series element without a Name attribute makes
        /// this property throw NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public StyleType Style => m_style.Value;

        public string Subtype => Definition.ElementValueRawSafe(DefinitionNamespace + "Subtype");

        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        public string ValueAxisName => Definition.ElementValueRawSafe(DefinitionNamespace + "ValueAxisName");

        private readonly Lazy<ChartDataLabelType> m_chartDataLabel;
        private readonly Lazy<IEnumerable<ChartDataPointType>> m_chartDataPoints;
        private readonly Lazy<ChartEmptyPointsType> m_chartEmptyPoints;
        private readonly Lazy<ChartItemInLegendType> m_chartItemInLegend;
        private readonly Lazy<ChartMarkerType> m_chartMarker;
        private readonly Lazy<ChartSmartLabelType> m_chartSmartLabel;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        private ChartDataLabelType GetChartDataLabel()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartDataLabel");

            return new ChartDataLabelType(Context, Host, definition);
        }

        /// <summary>
        /// Each ChartDataPoint child under the ChartDataPoints container becomes one
        /// ChartDataPointType; the result is produced once and then held by m_chartDataPoints.
        /// </summary>
        private IEnumerable<ChartDataPointType> GetChartDataPoints()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartDataPoints", DefinitionNamespace + "ChartDataPoint",
                x => new ChartDataPointType(Context, Host, x));
        }

        private ChartEmptyPointsType GetChartEmptyPoints()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartEmptyPoints");

            return new ChartEmptyPointsType(Context, Host, definition);
        }

        private ChartItemInLegendType GetChartItemInLegend()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartItemInLegend");

            return new ChartItemInLegendType(Context, Host, definition);
        }

        /// <summary>
        /// The ChartMarkerType built here defers its own Style the same way, so reading ChartMarker
        /// does not yet build the marker's StyleType.
        /// </summary>
        private ChartMarkerType GetChartMarker()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartMarker");

            return new ChartMarkerType(Context, Host, definition);
        }

        private ChartSmartLabelType GetChartSmartLabel()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartSmartLabel");

            return new ChartSmartLabelType(Context, Host, definition);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
