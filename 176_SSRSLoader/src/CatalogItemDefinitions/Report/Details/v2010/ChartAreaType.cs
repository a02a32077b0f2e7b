/*
 * Models one chart area from a report definition. Scalar settings such as AlignOrientation and
 * Hidden are read as raw strings on each access, and Name comes from an attribute rather than a
 * child element. Seven nested parts (alignment, category axes, value axes, 3D properties, style
 * and two positions) are wrapped in their own types through Lazy fields. Each wrapper is built
 * only when its property is first read, and the same instance is returned afterwards. Every
 * wrapper receives this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartAreaType : XmlDefinitionBase
    {
        private readonly Lazy<ChartAlignTypeType> m_chartAlignType;
        private readonly Lazy<ChartCategoryAxesType> m_chartCategoryAxes;
        private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        /// <summary>
        /// Both position fields use ChartElementPositionType but are filled from different child
        /// elements, ChartElementPosition and ChartInnerPlotPosition, so they must not be swapped.
        /// </summary>
        private readonly Lazy<ChartElementPositionType> m_chartInnerPlotPosition;
        private readonly Lazy<ChartThreeDPropertiesType> m_chartThreeDProperties;
        private readonly Lazy<ChartValueAxesType> m_chartValueAxes;
        private readonly Lazy<StyleType> m_style;

        public ChartAreaType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // The order of these assignments does not matter, because creating a Lazy runs none of
            // the getters; a getter runs only when its property is first read.
            m_chartCategoryAxes = new Lazy<ChartCategoryAxesType>(GetChartCategoryAxes);
            m_chartValueAxes = new Lazy<ChartValueAxesType>(GetChartValueAxes);
            m_chartThreeDProperties = new Lazy<ChartThreeDPropertiesType>(GetChartThreeDProperties);
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartAlignType = new Lazy<ChartAlignTypeType>(GetChartAlignType);
            m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
            m_chartInnerPlotPosition = new Lazy<ChartElementPositionType>(GetChartInnerPlotPosition);
        }

        public string AlignOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "AlignOrientation");

        public string AlignWithChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + "AlignWithChartArea");

        public ChartAlignTypeType ChartAlignType => m_chartAlignType.Value;

        public ChartCategoryAxesType ChartCategoryAxes => m_chartCategoryAxes.Value;

        public ChartElementPositionType ChartElementPosition => m_chartElementPosition.Value;

        public ChartElementPositionType ChartInnerPlotPosition => m_chartInnerPlotPosition.Value;

        public ChartThreeDPropertiesType ChartThreeDProperties => m_chartThreeDProperties.Value;

        public ChartValueAxesType ChartValueAxes => m_chartValueAxes.Value;

        public string EquallySizedAxesFont => Definition.ElementValueRawSafe(DefinitionNamespace + "EquallySizedAxesFont");

        /// <summary>
        /// Hidden stays a string, not a bool; callers parse it themselves.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        /// <summary>
        /// Name is an attribute on the element itself. XElement.Attribute returns null when the
        /// attribute is absent, and reading Value on that null throws NullReferenceException, so
        /// every chart area needs a Name attribute.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public StyleType Style => m_style.Value;

        #region Lazy Reference Retrieval Methods
        /// <summary>
        /// Each getter below follows one pattern: look up a single child in DefinitionNamespace,
        /// then wrap it with the shared Context and Host.
        /// </summary>
        private ChartAlignTypeType GetChartAlignType()
        {
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "ChartAlignType");
            return new ChartAlignTypeType(Context, Host, defElement);
        }
        private ChartCategoryAxesType GetChartCategoryAxes()
        {
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "ChartCategoryAxes");
            return new ChartCategoryAxesType(Context, Host, defElement);
        }
        private ChartElementPositionType GetChartElementPosition()
        {
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "ChartElementPosition");
            return new ChartElementPositionType(Context, Host, defElement);
        }
        /// <summary>
        /// Reads ChartInnerPlotPosition but builds the same ChartElementPositionType as
        /// GetChartElementPosition; only the element name differs.
        /// </summary>
        private ChartElementPositionType GetChartInnerPlotPosition()
        {
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "ChartInnerPlotPosition");
            return new ChartElementPositionType(Context, Host, defElement);
        }
        private ChartThreeDPropertiesType GetChartThreeDProperties()
        {
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "ChartThreeDProperties");
            return new ChartThreeDPropertiesType(Context, Host, defElement);
        }
        private ChartValueAxesType GetChartValueAxes()
        {
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "ChartValueAxes");
            return new ChartValueAxesType(Context, Host, defElement);
        }
        private StyleType GetStyle()
        {
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, defElement);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
