/*
 * Wraps a chart's empty-points XML element so callers read its settings on demand. Text values
 * such as the axis label and tooltip are read from the element again on every property access. The
 * nested parts (action info, data label, marker, style and custom properties) are each built once,
 * on first access, through a Lazy field and its private Get method. Every nested wrapper receives
 * the same Context and Host, so the whole tree shares them.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartEmptyPointsType : XmlDefinitionBase
    {
        readonly Lazy<ActionInfoType> m_actionInfo;
        readonly Lazy<ChartDataLabelType> m_chartDataLabel;
        readonly Lazy<ChartMarkerType> m_chartMarker;
        readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        readonly Lazy<StyleType> m_style;

        public ChartEmptyPointsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // The constructor parses nothing: each Lazy only stores its Get method, which runs the
            // first time the matching public property is read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartMarker = new Lazy<ChartMarkerType>(GetChartMarker);
            m_chartDataLabel = new Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;
        /// <summary>
        /// Not cached: each read queries Definition again, so later changes to the element show
        /// through.
        /// </summary>
        public string AxisLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "AxisLabel");
        public ChartDataLabelType ChartDataLabel => m_chartDataLabel.Value;
        public ChartMarkerType ChartMarker => m_chartMarker.Value;
        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;
        public StyleType Style => m_style.Value;
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// Element returns null when there is no ActionInfo child; the wrapper is then built around
        /// null rather than skipped, so the ActionInfo property itself is never null.
        /// </summary>
        ActionInfoType GetActionInfo()
        {
            var element = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, this.Host, element);
        }

        ChartDataLabelType GetChartDataLabel()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartDataLabel");
            return new ChartDataLabelType(Context, this.Host, element);
        }

        ChartMarkerType GetChartMarker()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartMarker");
            return new ChartMarkerType(Context, this.Host, element);
        }

        /// <summary>
        /// Reads items nested as CustomProperties/CustomProperty, wrapping each one with this
        /// object's Context and Host.
        /// </summary>
        IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty", x => new CustomPropertyType(Context, Host, x));
        }

        StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, element);
        }
    }
}
