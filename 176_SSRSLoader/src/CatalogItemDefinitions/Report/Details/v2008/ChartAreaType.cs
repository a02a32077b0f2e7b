/*
 * Wraps one chart-area element. Flat settings are read as raw text on every access, and Name comes
 * from an attribute. Seven nested parts are built as wrapper objects on first read and then
 * reused. Each nested wrapper receives this object's Context and Host, so walking down through
 * ChartValueAxes and its children stays in the same definition tree. The constructor only
 * registers factories; no child element is looked up until a property is read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartAreaType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy runs its Get method once, on the first read of the matching property, and
        /// caches the wrapper it returns. In the default thread-safe mode, an exception thrown by a
        /// factory is cached as well.
        /// </summary>
        private readonly Lazy<ChartAlignTypeType> m_chartAlignType;
        private readonly Lazy<ChartCategoryAxesType> m_chartCategoryAxes;
        private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        /// <summary>
        /// This field and m_chartElementPosition share the ChartElementPositionType type but come
        /// from different child elements. Swapping their factories would silently swap the outer
        /// and inner plot positions.
        /// </summary>
        private readonly Lazy<ChartElementPositionType> m_chartInnerPlotPosition;
        private readonly Lazy<ChartThreeDPropertiesType> m_chartThreeDProperties;
        private readonly Lazy<ChartValueAxesType> m_chartValueAxes;
        private readonly Lazy<StyleType> m_style;

        public ChartAreaType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The order of these assignments does not matter, because no factory runs until a
            // Value is read.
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

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        /// <summary>
        /// The element must carry an unqualified Name attribute; unlike the child values, it is
        /// looked up without a namespace. If the attribute is absent, XElement.Attribute returns
        /// null and reading .Value throws a NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public StyleType Style => m_style.Value;

        /// <summary>
        /// Each Get method pairs one child name with one wrapper type. The element it finds is
        /// passed straight to that wrapper's constructor along with the shared Context and Host.
        /// </summary>
        private ChartAlignTypeType GetChartAlignType()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartAlignType");
            return new ChartAlignTypeType(Context, Host, element);
        }

        private ChartCategoryAxesType GetChartCategoryAxes()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartCategoryAxes");
            return new ChartCategoryAxesType(Context, Host, element);
        }

        private ChartElementPositionType GetChartElementPosition()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartElementPosition");
            return new ChartElementPositionType(Context, Host, element);
        }

        /// <summary>
        /// Builds the same wrapper type as GetChartElementPosition, but from the
        /// ChartInnerPlotPosition child instead.
        /// </summary>
        private ChartElementPositionType GetChartInnerPlotPosition()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartInnerPlotPosition");
            return new ChartElementPositionType(Context, Host, element);
        }

        private ChartThreeDPropertiesType GetChartThreeDProperties()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartThreeDProperties");
            return new ChartThreeDPropertiesType(Context, Host, element);
        }

        private ChartValueAxesType GetChartValueAxes()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartValueAxes");
            return new ChartValueAxesType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
