/*
 * Wraps one chart series element of a report definition and exposes its parts. Plain settings such
 * as axis, area, legend and type names are returned as raw element text, read again from the XML
 * on every property access. Nested parts (style, empty points, legend item, smart label, data
 * label, marker, data points and custom properties) are built once, on first access, through Lazy
 * fields. Each Lazy is bound to a private Get method that finds the child element under the
 * definition namespace and hands it to the child type's constructor with this series' own Context
 * and Host. The constructor only registers these factories, so child wrappers are created only for
 * the parts that are actually read.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Examples 
    /// Example 1
    /// <CategoryAxisName>EmployeesBySalesAmount</CategoryAxisName>
    /// <ChartAreaName>MainPlotArea</ChartAreaName>
    /// <ChartDataPoints>
    /// <ChartDataPoint>
    /// <ChartDataPointValues>
    /// <X>=Fields!HireDate.Value</X>
    /// <Y>=Sum(Fields!SalesAmount.Value)</Y>
    /// </ChartDataPointValues>
    /// <ChartDataLabel>
    /// <Style>
    /// <Color>Black</Color>
    /// </Style>
    /// </ChartDataLabel>
    /// <Marker>
    /// <Type>Circle</Type>
    /// <Style>
    /// <Color>LawnGreen</Color>
    /// <BackgroundHatchType>BackwardDiagonal40Percent</BackgroundHatchType>
    /// </Style>
    /// </Marker>
    /// <ActionInfo>
    /// <Actions>
    /// <Action>
    /// <DrillthroughReport>
    /// <DrillthroughReportName>SalesByEmployeeDetail</DrillthroughReportName>
    /// </DrillthroughReport>
    /// </Action>
    /// </Actions>
    /// </ActionInfo>
    /// </ChartDataPoint>
    /// </ChartDataPoints>
    /// <CustomProperties>
    /// <CustomProperty>
    /// <Name>DrawSideBySide</Name>
    /// <Value>False</Value>
    /// </CustomProperty>
    /// </CustomProperties>
    /// <Hidden>false</Hidden>
    /// <LegendName>SalesAmounts</LegendName>
    /// <Name>EmployeeSalesAmount</Name>
    /// <Style>
    /// <Color>Orange</Color>
    /// </Style>
    /// <Subtype>Stacked</Subtype>
    /// <Type>Column</Type>
    /// <ValueAxisName>SalesAmountValue</ValueAxisName>
    /// </Example>
    /// <Example>
    /// Example 2:
    /// <CategoryAxisName>EmployeeFirstName</CategoryAxisName>
    /// <ChartAreaName>MainPlotArea</ChartAreaName>
    /// <ChartDataPoints>
    /// <ChartDataPoint>
    /// <ChartDataPointValues>
    /// <X />
    /// <Y>=Sum(Fields!SalesAmount.Value,"SalesAmounts")</Y>
    /// </ChartDataPointValues>
    /// <ChartDataLabel>
    /// <Style>
    /// <Color>Black</Color>
    /// </Style>
    /// </ChartDataLabel>
    /// <Marker>
    /// <Size>Auto</Size>
    /// <Type>Auto</Type>
    /// <Style>
    /// <Color>SteelBlue</Color>
    /// </Style>
    /// </Marker>
    /// <ActionInfo>
    /// <Actions>
    /// <Action>
    /// <DrillthroughReport>
    /// <DrillthroughReportName>SalesByEmployeeDetail</DrillthroughReportName>
    /// </DrillthroughReport>
    /// </Action>
    /// </Actions>
    /// </ActionInfo>
    /// </ChartDataPoint>
    ///</ChartDataPoints>
    /// <ChartEmptyPoints>
    /// <AxisLabel />
    /// <ChartDataLabel>
    /// <Style />
    /// </ChartDataLabel>
    /// <Marker>
    /// <Size>Auto</Size>
    /// <Type>Auto</Type>
    /// <Style />
    /// </Marker>
    /// <ChartItemInLegend>
    /// <LegendText />
    /// </ChartItemInLegend>
    /// </ChartEmptyPoints>
    /// <CustomProperties>
    /// <CustomProperty>
    /// <Name>DrawingStyle</Name>
    /// <Value>Emboss</Value>
    /// </CustomProperty>
    /// </CustomProperties>
    /// <Hidden>false</Hidden>
    /// <LegendName>SalesAmounts</LegendName>
    /// <Name>SalesPerson</Name>
    /// <PlotEmptyPoints>false</PlotEmptyPoints>
    /// <Style>
    /// <Color>CornflowerBlue</Color>
    /// </Style>
    /// <Subtype>PercentStacked</Subtype>
    /// <Type>Line</Type>
    /// <ValueAxisName>SalesAmountValue</ValueAxisName>
    /// </Example>
    /// </summary>
    public class ChartSeriesType : XmlDefinitionBase
    {
        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public ChartSeriesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Each Lazy built from a factory uses the default thread-safe mode. If several threads
            // make the first read at once, the factory still runs once and every later read
            // returns the same cached wrapper. An exception thrown by the factory is cached too,
            // and is rethrown on later reads.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartEmptyPoints = new Lazy<ChartEmptyPointsType>(GetChartEmptyPoints);
            m_chartItemInLegend = new Lazy<ChartItemInLegendType>(GetChartItemInLegend);
            m_chartSmartLabel = new Lazy<ChartSmartLabelType>(GetChartSmartLabel);
            m_chartDataLabel = new Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_chartMarker = new Lazy<ChartMarkerType>(GetChartMarker);
            m_chartDataPoints = new Lazy<IEnumerable<ChartDataPointType>>(GetChartDataPoints);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        #endregion

        #region Properties

        /// <summary>
        /// String properties like this one are not cached; each read goes back to Definition. If a
        /// child element is replaced after a Lazy-backed wrapper has been built, that cached
        /// wrapper still points at the old element.
        /// </summary>
        public string CategoryAxisName => Definition.ElementValueRawSafe(DefinitionNamespace + "CategoryAxisName");

        public string ChartAreaName => Definition.ElementValueRawSafe(DefinitionNamespace + "ChartAreaName");

        /// <summary>
        /// The first read runs GetChartDataLabel, and later reads return that same instance.
        /// </summary>
        public ChartDataLabelType ChartDataLabel => m_chartDataLabel.Value;

        public IEnumerable<ChartDataPointType> ChartDataPoints => m_chartDataPoints.Value;

        public ChartEmptyPointsType ChartEmptyPoints => m_chartEmptyPoints.Value;

        public ChartItemInLegendType ChartItemInLegend => m_chartItemInLegend.Value;

        public ChartMarkerType ChartMarker => m_chartMarker.Value;

        public ChartSmartLabelType ChartSmartLabel => m_chartSmartLabel.Value;

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        /// <summary>
        /// Returned as the raw element text, such as "false" in the examples. Nothing here converts
        /// it to bool, so callers must parse it.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName");

        /// <summary>
        /// Name is read from an unqualified Name attribute, not from a child element. If the
        /// attribute is absent, Attribute returns null and reading Value then throws
        /// NullReferenceException, so callers depend on the attribute being present.
        /// </summary>
        public string Name => Definition.Attribute(nameof(Name)).Value;

        public StyleType Style => m_style.Value;

        public string Subtype => Definition.ElementValueRawSafe(DefinitionNamespace + "Subtype");

        /// <summary>
        /// Raw text such as "Column", read alongside Subtype ("Stacked" in the first example); no
        /// check is made that the two fit together.
        /// </summary>
        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        public string ValueAxisName => Definition.ElementValueRawSafe(DefinitionNamespace + "ValueAxisName");

        #endregion Properties

        #region Methods

        /// <summary>
        /// The local name comes from nameof(ChartDataLabel), i.e. "ChartDataLabel". Renaming the
        /// property silently changes which XML element is looked up, and the same holds for every
        /// nameof-based lookup in this class.
        /// </summary>
        private ChartDataLabelType GetChartDataLabel()
        {
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartDataLabel));
            // The element from ElementSafe is passed on as is, and the new wrapper shares this
            // series' Context and Host.
            return new ChartDataLabelType(Context, Host, element);
        }

        private IEnumerable<ChartDataPointType> GetChartDataPoints()
        {
            // Passes ElementModelsSafe the name of the ChartDataPoints wrapper element, the name
            // of the ChartDataPoint items, and a factory that wraps each item with this series'
            // Context and Host.
            IEnumerable<ChartDataPointType> result =
                Definition.ElementModelsSafe(DefinitionNamespace + "ChartDataPoints",
                    DefinitionNamespace + "ChartDataPoint", x => new ChartDataPointType(Context, Host, x));

            // The Lazy caches this sequence object itself. Whether enumerating it twice gives back
            // the same ChartDataPointType instances depends on whether ElementModelsSafe
            // materializes the sequence.
            return result;
        }

        private ChartEmptyPointsType GetChartEmptyPoints()
        {
            // The element name "ChartEmptyPoints" comes from nameof. The second example above
            // shows this element with nested label, marker and legend parts.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartEmptyPoints));
            return new ChartEmptyPointsType(Context, Host, element);
        }

        private ChartItemInLegendType GetChartItemInLegend()
        {
            // The element name "ChartItemInLegend" comes from nameof, so it is looked up directly
            // under the series element.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartItemInLegend));
            return new ChartItemInLegendType(Context, Host, element);
        }

        private ChartMarkerType GetChartMarker()
        {
            // The element name comes from nameof(ChartMarker), so the element looked up is
            // "ChartMarker".
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartMarker));
            return new ChartMarkerType(Context, Host, element);
        }

        private ChartSmartLabelType GetChartSmartLabel()
        {
            // The element name "ChartSmartLabel" comes from nameof, and the resulting
            // ChartSmartLabelType builds its own nested part lazily in turn.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartSmartLabel));
            return new ChartSmartLabelType(Context, Host, element);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Same pattern as the data points, using a CustomProperties wrapper with
            // CustomProperty items. Each resulting CustomPropertyType reads Name and Value from
            // child elements, e.g. DrawSideBySide and False in the first example.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            // The element name "Style" comes from nameof. The Color values in the examples are
            // read by StyleType, not here.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, element);
        }

        #endregion

        #region Members

        /// <summary>
        /// There is one readonly Lazy per nested part. Each is assigned only in the constructor and
        /// bound to its matching Get method.
        /// </summary>
        private readonly Lazy<ChartDataLabelType> m_chartDataLabel;
        private readonly Lazy<IEnumerable<ChartDataPointType>> m_chartDataPoints;
        private readonly Lazy<ChartEmptyPointsType> m_chartEmptyPoints;
        private readonly Lazy<ChartItemInLegendType> m_chartItemInLegend;
        private readonly Lazy<ChartMarkerType> m_chartMarker;
        private readonly Lazy<ChartSmartLabelType> m_chartSmartLabel;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        #endregion
    }
}
