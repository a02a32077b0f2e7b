/*
 * Wraps the XML definition of a chart's empty-point settings. Its text values, AxisLabel and
 * ToolTip, are read from namespaced child elements on each access. The nested ActionInfo,
 * ChartDataLabel, ChartMarker, Style and CustomProperties models are each built once, on first
 * access, through a Lazy field whose factory is one of the private Get methods. Every nested model
 * receives this object's Context and Host, so the chart models below share them.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartEmptyPointsType : XmlDefinitionBase
    {
        #region Fields

        /// <summary>
        /// A Lazy&lt;T&gt; built with only a factory runs that factory once, guards a concurrent
        /// first read, and caches the result; if the factory throws, that exception is cached and
        /// rethrown on later reads.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<ChartDataLabelType> m_chartDataLabel;
        private readonly Lazy<ChartMarkerType> m_chartMarker;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        #endregion

        #region Constructors

        public ChartEmptyPointsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Only the wrappers are created here, so construction looks up no child element; each
            // lookup waits until its property is first read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartMarker = new Lazy<ChartMarkerType>(GetChartMarker);
            m_chartDataLabel = new Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        #endregion

        #region Properties

        public ActionInfoType ActionInfo
        {
            get
            {
                return m_actionInfo.Value;
            }
        }

        /// <summary>
        /// Unlike the model-valued properties, string properties are not cached and query the XML
        /// again on every call.
        /// </summary>
        public string AxisLabel
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "AxisLabel");
            }
        }

        public ChartDataLabelType ChartDataLabel
        {
            get
            {
                return m_chartDataLabel.Value;
            }
        }

        public ChartMarkerType ChartMarker
        {
            get
            {
                return m_chartMarker.Value;
            }
        }

        public IEnumerable<CustomPropertyType> CustomProperties
        {
            get
            {
                return m_customProperties.Value;
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        #endregion

        #region Methods

        private ActionInfoType GetActionInfo()
        {
            // Looks up the child by its namespaced name and hands it on as returned; what a
            // missing ActionInfo element yields depends on ElementSafe and the ActionInfoType
            // constructor.
            var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        private ChartDataLabelType GetChartDataLabel()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartDataLabel");

            return new ChartDataLabelType(Context, Host, definition);
        }

        private ChartMarkerType GetChartMarker()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartMarker");

            return new ChartMarkerType(Context, Host, definition);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Pairs a container name with an item name: CustomProperty elements are sought under
            // CustomProperties, and the lambda maps each one found to a CustomPropertyType sharing
            // this object's Context and Host.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }

        #endregion
    }
}
