/*
 * Represents one chart data point in a version-2010 report definition. Plain text settings such as
 * the axis label, tooltip and data element output are read straight from the XML each time they
 * are requested. The nested values, label, marker, legend entry, action, style and custom
 * properties become child definition objects. Each child is built on first access through a Lazy
 * field and reused afterwards. Every child is created with this point's Context and Host, so they
 * all share them.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartDataPointType
        : XmlDefinitionBase
    {
        /// <summary>
        /// One Lazy field per nested part, seven in all. Each caches its first result, and with the
        /// default Lazy mode a factory exception is cached too and rethrown on later reads.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<ChartDataLabelType> m_chartDataLabel;
        private readonly Lazy<ChartDataPointValuesType> m_chartDataPointValues;
        private readonly Lazy<ChartItemInLegendType> m_chartItemInLegend;
        private readonly Lazy<ChartMarkerType> m_chartMarker;
        /// <summary>
        /// This Lazy caches the sequence object from ElementModelsSafe, not necessarily the items
        /// inside it.
        /// </summary>
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Registering factories has no side effects, so the order below does not matter even
        /// though it differs from the field order. Nothing is read from Definition until a property
        /// is accessed.
        /// </summary>
        public ChartDataPointType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
            m_chartDataPointValues =
                new Lazy<ChartDataPointValuesType>(GetChartDataPointValues);

            m_chartDataLabel = new Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartMarker = new Lazy<ChartMarkerType>(GetChartMarker);

            m_chartItemInLegend =
                new Lazy<ChartItemInLegendType>(GetChartItemInLegend);

            m_customProperties =
                new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string AxisLabel
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "AxisLabel");
            }
        }

        public ChartDataLabelType ChartDataLabel
        {
            get { return m_chartDataLabel.Value; }
        }

        /// <summary>
        /// The point's values, such as X, Y, High and Low, live in this child rather than on the
        /// point itself.
        /// </summary>
        public ChartDataPointValuesType ChartDataPointValues
        {
            get { return m_chartDataPointValues.Value; }
        }

        /// <summary>
        /// Built on first read and then reused, like the other child objects.
        /// </summary>
        public ChartItemInLegendType ChartItemInLegend
        {
            get { return m_chartItemInLegend.Value; }
        }

        public ChartMarkerType ChartMarker
        {
            get { return m_chartMarker.Value; }
        }

        public IEnumerable<CustomPropertyType> CustomProperties
        {
            get { return m_customProperties.Value; }
        }

        /// <summary>
        /// Read as raw text on every access; nothing is cached or validated.
        /// </summary>
        public string DataElementName
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "DataElementName");
            }
        }

        /// <summary>
        /// Also raw text, so an output setting is not mapped to any enumeration here.
        /// </summary>
        public string DataElementOutput
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");
            }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ToolTip
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        /// <summary>
        /// Passes whatever ElementSafe returns for ActionInfo to the child constructor without
        /// checking it.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// The data label child is built only when ChartDataLabel is first read.
        /// </summary>
        private ChartDataLabelType GetChartDataLabel()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartDataLabel");

            return new ChartDataLabelType(Context, Host, element);
        }

        /// <summary>
        /// Wraps the ChartDataPointValues child. ChartDataPointValuesType then reads each value on
        /// demand and keeps no Lazy state of its own.
        /// </summary>
        private ChartDataPointValuesType GetChartDataPointValues()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartDataPointValues");

            return new ChartDataPointValuesType(Context, Host, element);
        }

        private ChartItemInLegendType GetChartItemInLegend()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartItemInLegend");

            return new ChartItemInLegendType(Context, Host, element);
        }

        /// <summary>
        /// The marker child is built on first read of ChartMarker with this point's Context and
        /// Host.
        /// </summary>
        private ChartMarkerType GetChartMarker()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartMarker");

            return new ChartMarkerType(Context, Host, element);
        }

        /// <summary>
        /// Each CustomProperty inside the CustomProperties wrapper becomes a CustomPropertyType
        /// sharing this point's Context and Host.
        /// </summary>
        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x)
            );
        }

        /// <summary>
        /// Runs once, on the first Style read, and m_style keeps the result.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
