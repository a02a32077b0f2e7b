/*
 * Models one chart area node. Flat settings such as alignment, font sizing and Hidden are read as
 * raw strings each time, and Name comes from an attribute. Seven nested parts are each wrapped in
 * a Lazy that builds the child model from the matching child element on first read and caches it.
 * Two of those parts share the ChartElementPositionType class but load from different elements,
 * ChartElementPosition and ChartInnerPlotPosition. Every child receives this area's Context and
 * Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartAreaType : XmlDefinitionBase
    {
        private readonly Lazy<ChartAlignTypeType> m_chartAlignType;
        private readonly Lazy<ChartCategoryAxesType> m_chartCategoryAxes;
        private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        /// <summary>
        /// Shares its type with m_chartElementPosition but is filled from the
        /// ChartInnerPlotPosition element, which keeps the two positions apart.
        /// </summary>
        private readonly Lazy<ChartElementPositionType> m_chartInnerPlotPosition;
        private readonly Lazy<ChartThreeDPropertiesType> m_chartThreeDProperties;
        private readonly Lazy<ChartValueAxesType> m_chartValueAxes;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Only factories are registered here and no child element is looked up. Building a chart
        /// area therefore stays cheap when most parts are never read, and the assignment order has
        /// no effect.
        /// </summary>
        public ChartAreaType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_chartCategoryAxes = new Lazy<ChartCategoryAxesType>(GetChartCategoryAxes);
            m_chartValueAxes = new Lazy<ChartValueAxesType>(GetChartValueAxes);
            m_chartThreeDProperties = new Lazy<ChartThreeDPropertiesType>(GetChartThreeDProperties);
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartAlignType = new Lazy<ChartAlignTypeType>(GetChartAlignType);
            m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
            m_chartInnerPlotPosition = new Lazy<ChartElementPositionType>(GetChartInnerPlotPosition);
        }

        #region Definition node values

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
        /// Hidden stays a string, so text such as "true" is returned as it is, not converted to a
        /// bool.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        /// <summary>
        /// Unlike the element-based values, this reads an attribute. If the Name attribute is
        /// absent, Attribute returns null and reading Value throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public StyleType Style => m_style.Value;

        #endregion

        /// <summary>
        /// Element returns null when ChartAlignType is missing, and that null is passed as the
        /// child's definition. The same holds for the other child getters below.
        /// </summary>
        private ChartAlignTypeType GetChartAlignType()
        {
            var chartAlignTypeNode = Definition.Element(DefinitionNamespace + "ChartAlignType");
            return new ChartAlignTypeType(Context, Host, chartAlignTypeNode);
        }

        private ChartCategoryAxesType GetChartCategoryAxes()
        {
            var chartCategoryAxesNode = Definition.Element(DefinitionNamespace + "ChartCategoryAxes");
            return new ChartCategoryAxesType(Context, Host, chartCategoryAxesNode);
        }

        private ChartElementPositionType GetChartElementPosition()
        {
            var chartElementPositionNode = Definition.Element(DefinitionNamespace + "ChartElementPosition");
            return new ChartElementPositionType(Context, Host, chartElementPositionNode);
        }

        /// <summary>
        /// ChartElementPositionType is reused for the inner plot position, so both position
        /// properties offer the same members.
        /// </summary>
        private ChartElementPositionType GetChartInnerPlotPosition()
        {
            var chartElementPositionNode = Definition.Element(DefinitionNamespace + "ChartInnerPlotPosition");
            return new ChartElementPositionType(Context, Host, chartElementPositionNode);
        }

        private ChartThreeDPropertiesType GetChartThreeDProperties()
        {
            var chartThreeDPropertiesNode = Definition.Element(DefinitionNamespace + "ChartThreeDProperties");
            return new ChartThreeDPropertiesType(Context, Host, chartThreeDPropertiesNode);
        }

        private ChartValueAxesType GetChartValueAxes()
        {
            var chartValueAxesNode = Definition.Element(DefinitionNamespace + "ChartValueAxes");
            return new ChartValueAxesType(Context, Host, chartValueAxesNode);
        }

        private StyleType GetStyle()
        {
            var styleNode = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleNode);
        }
    }
}
