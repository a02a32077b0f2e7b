using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartDataPointType object on the Reporting server definition document.
    /// </summary>
    public class ChartDataPointType : XmlDefinitionBase
    {
        /// <summary>
        /// Seven child parts, each resolved on first read and cached per data point. A data point
        /// whose properties are never read never scans its XML children.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<ChartDataLabelType> m_chartDataLabel;
        private readonly Lazy<ChartDataPointValuesType> m_chartDataPointValues;
        private readonly Lazy<ChartItemInLegendType> m_chartItemInLegend;
        private readonly Lazy<ChartMarkerType> m_chartMarker;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Creates a new instance of a ChartDataPointType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartDataPointType(Context context, ICatalogItem host, XElement definition) : base(
            context, host, definition)
        {
            // Assignment order does not matter. Each factory reads only Definition, Context and
            // Host and none depends on another.
            m_chartDataPointValues = new Lazy<ChartDataPointValuesType>(GetChartDataPointValues);
            m_chartDataLabel = new Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartMarker = new Lazy<ChartMarkerType>(GetChartMarker);
            m_chartItemInLegend = new Lazy<ChartItemInLegendType>(GetChartItemInLegend);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        /// <summary>
        /// A ActionInfo object that contains navigation properties for the data point.
        /// </summary>
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// A System.String value that defines the tick mark label associated with this data point.
        /// </summary>
        public string AxisLabel
            => Definition.ElementValueRawSafe(DefinitionNamespace + "AxisLabel");

        /// <summary>
        /// A ChartDataLabel object that contains properties for the data point label.
        /// </summary>
        public ChartDataLabelType ChartDataLabel => m_chartDataLabel.Value;

        /// <summary>
        /// A ChartDataPointValues object that contains values for high-low-close, bubble, and scatter charts.
        /// </summary>
        public ChartDataPointValuesType ChartDataPointValues => m_chartDataPointValues.Value;

        /// <summary>
        /// A ChartItemInLegend object that contains information for items that appear in the chart legend.
        /// </summary>
        public ChartItemInLegendType ChartItemInLegend => m_chartItemInLegend.Value;

        /// <summary>
        /// A ChartMarker object that contains properties for the data point marker.
        /// </summary>
        public ChartMarkerType ChartMarker => m_chartMarker.Value;

        /// <summary>
        /// A collection of CustomProperty objects.
        /// </summary>
        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        /// <summary>
        /// A System.String value that identifies the custom data point name to use in tooltips and labels.
        /// </summary>
        public string DataElementName
            => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        /// <summary>
        /// A System.String value from the ChartDataElementOutputValues enumeration that specifies the type of
        /// custom data in the data point; for example, a value in a column or a text string.
        /// </summary>
        public string DataElementOutput
            => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        /// <summary>
        /// A Style object that contains style properties for this data point.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// A System.String value that defines the tooltip for this data point.
        /// </summary>
        public string ToolTip
            => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// Element yields null for a missing ActionInfo. The resulting ActionInfoType wraps that
        /// null rather than this property returning null.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var element = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// The label model gets this data point's Host, so it resolves against the same report.
        /// </summary>
        private ChartDataLabelType GetChartDataLabel()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartDataLabel");
            return new ChartDataLabelType(Context, Host, element);
        }

        /// <summary>
        /// Holds the X, Y, High, Low and similar values. It is built even when ChartDataPointValues
        /// is absent.
        /// </summary>
        private ChartDataPointValuesType GetChartDataPointValues()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartDataPointValues");
            return new ChartDataPointValuesType(Context, Host, element);
        }

        /// <summary>
        /// Only the first ChartItemInLegend child is used.
        /// </summary>
        private ChartItemInLegendType GetChartItemInLegend()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartItemInLegend");
            return new ChartItemInLegendType(Context, Host, element);
        }

        /// <summary>
        /// Only the first ChartMarker child is used. A missing marker still yields a
        /// ChartMarkerType over a null element.
        /// </summary>
        private ChartMarkerType GetChartMarker()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartMarker");
            return new ChartMarkerType(Context, Host, element);
        }

        /// <summary>
        /// Reads CustomProperty items from inside a CustomProperties wrapper. The wrapper and item
        /// names must both be in DefinitionNamespace.
        /// </summary>
        private IEnumerable<CustomPropertyType> GetCustomProperties()
            => Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));

        /// <summary>
        /// Builds a StyleType over the Style child, which may be null.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
