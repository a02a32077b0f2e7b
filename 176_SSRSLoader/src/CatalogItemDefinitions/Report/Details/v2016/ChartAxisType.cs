using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartAxisType object on the Reporting server definition document.
    /// </summary>
    public class ChartAxisType : XmlDefinitionBase
    {
        /// <summary>
        /// Each child part is built only on first read of its property and then cached for the life
        /// of this object. The default Lazy mode runs each factory at most once, even under
        /// concurrent reads.
        /// </summary>
        private readonly Lazy<ChartAxisScaleBreakType> m_chartAxisScaleBreak;
        private readonly Lazy<ChartAxisTitleType> m_chartAxisTitle;
        private readonly Lazy<ChartGridLinesType> m_chartMajorGridLines;
        private readonly Lazy<ChartTickMarksType> m_chartMajorTickMarks;
        private readonly Lazy<ChartGridLinesType> m_chartMinorGridLines;
        private readonly Lazy<ChartTickMarksType> m_chartMinorTickMarks;
        /// <summary>
        /// The collection is cached as returned by ElementModelsSafe. Repeat reads get that same
        /// instance.
        /// </summary>
        private readonly Lazy<IEnumerable<ChartStripLineType>> m_chartStripLines;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Creates a new instance of a ChartAxisType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartAxisType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // These assignments can go in any order. No factory runs here; each runs only when its
            // property is first read. Because the default Lazy mode is used, an exception thrown
            // by a factory is cached and rethrown on every later read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartAxisTitle = new Lazy<ChartAxisTitleType>(GetChartAxisTitle);
            m_chartMajorGridLines = new Lazy<ChartGridLinesType>(GetChartMajorGridLines);
            m_chartMinorGridLines = new Lazy<ChartGridLinesType>(GetChartMinorGridLines);
            m_chartMajorTickMarks = new Lazy<ChartTickMarksType>(GetChartMajorTickMarks);
            m_chartMinorTickMarks = new Lazy<ChartTickMarksType>(GetChartMinorTickMarks);
            // Major and minor grid lines share ChartGridLinesType, and major and minor tick marks
            // share ChartTickMarksType. Only the element name passed by the factory tells them
            // apart.
            m_chartAxisScaleBreak = new Lazy<ChartAxisScaleBreakType>(GetChartAxisScaleBreak);
            m_chartStripLines = new Lazy<IEnumerable<ChartStripLineType>>(GetChartStripLines);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        /// <summary>
        /// A System.Boolean value that indicates whether the chart allows rotation of axis labels.
        /// </summary>
        public string AllowLabelRotation
            => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowLabelRotation");

        /// <summary>
        /// A System.Int32 value that indicates the rotation angle of the tick mark labels, in degrees.
        /// </summary>
        public string Angle
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Angle");

        /// <summary>
        /// A value from the ChartAxisArrow enumeration that indicates where on the axis to show arrows;
        /// that is, pointing in the direction of increasing value.
        /// </summary>
        public string Arrows
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Arrows");

        /// <summary>
        /// A ChartAxisScaleBreak that contains the scale break properties for the axis.
        /// </summary>
        public ChartAxisScaleBreakType ChartAxisScaleBreak => m_chartAxisScaleBreak.Value;

        /// <summary>
        /// A ChartAxisTitle that contains the title of the axis.
        /// </summary>
        public ChartAxisTitleType ChartAxisTitle => m_chartAxisTitle.Value;

        /// <summary>
        /// A ChartGridLines that contains the major gridline settings for the axis.
        /// </summary>
        public ChartGridLinesType ChartMajorGridLines => m_chartMajorGridLines.Value;

        /// <summary>
        /// A ChartTickMarks that contains the major tick marks for the axis.
        /// </summary>
        public ChartTickMarksType ChartMajorTickMarks => m_chartMajorTickMarks.Value;

        /// <summary>
        /// A ChartGridLines that contains the minor gridline settings for the axis.
        /// </summary>
        public ChartGridLinesType ChartMinorGridLines => m_chartMinorGridLines.Value;

        /// <summary>
        /// A ChartTickMarks that contains the minor tick marks for the axis.
        /// </summary>
        public ChartTickMarksType ChartMinorTickMarks => m_chartMinorTickMarks.Value;

        /// <summary>
        /// A collection of ChartStripLine objects that contain strip line properties for the axis.
        /// </summary>
        public IEnumerable<ChartStripLineType> ChartStripLines => m_chartStripLines.Value;

        /// <summary>
        /// A System.Double value where the axis crosses another axis, starting with tick mark 0.
        /// Can also be a System.String value from the ChartAxisCrossAtValues enumeration.
        /// </summary>
        public string CrossAt
            => Definition.ElementValueRawSafe(DefinitionNamespace + "CrossAt");

        /// <summary>
        /// A collection of CustomProperty objects.
        /// </summary>
        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        /// <summary>
        /// A System.Boolean value that indicates whether ends of the axis hide their labels.
        /// </summary>
        public string HideEndLabels
            => Definition.ElementValueRawSafe(DefinitionNamespace + "HideEndLabels");

        /// <summary>
        /// A System.Boolean value that indicates whether to hide the tick mark labels on the axis.
        /// </summary>
        public string HideLabels
            => Definition.ElementValueRawSafe(DefinitionNamespace + "HideLabels");

        /// <summary>
        /// A System.Boolean value that indicates whether to include 0 on the value axis.
        /// </summary>
        public string IncludeZero
            => Definition.ElementValueRawSafe(DefinitionNamespace + "IncludeZero");

        /// <summary>
        /// A System.Boolean value that indicates whether to show interlaced stripes.
        /// </summary>
        public string Interlaced
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Interlaced");

        /// <summary>
        /// A System.String value from the ThemeColor enumeration that indicates the color of the interlaced strip,
        /// or a Expression String that evaluates to a value from the ThemeColor enumeration.
        /// </summary>
        public string InterlacedColor
            => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedColor");

        /// <summary>
        /// A System.Double value that indicates the value of each tick mark on the axis.
        /// </summary>
        public string Interval
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        /// <summary>
        /// A System.Double value that indicates an offset to the first interval.
        /// </summary>
        public string IntervalOffset
            => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");

        /// <summary>
        /// A ChartIntervalOffsetType enumeration value that identifies how the value of IntervalOffset is to be
        /// interpreted.
        /// </summary>
        public string IntervalOffsetType
            => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");

        /// <summary>
        /// A ChartIntervalType enumeration value that identifies how the value of Interval is to be interpreted.
        /// </summary>
        public string IntervalType
            => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");

        /// <summary>
        /// A System.Double value that indicates the interval between tick mark labels.
        /// </summary>
        public string LabelInterval
            => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelInterval");

        /// <summary>
        /// A System.Double value that indicates the offset between tick mark labels and their associated tick
        /// mark.
        /// </summary>
        public string LabelIntervalOffset
            => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelIntervalOffset");

        /// <summary>
        /// A ChartIntervalOffsetType value that identifies how the value of LabelIntervalOffset is to be
        /// interpreted.
        /// </summary>
        public string LabelIntervalOffsetType
            => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelIntervalOffsetType");

        /// <summary>
        /// A ChartIntervalType enumeration value that identifies how the value of LabelInterval is to be interpreted.
        /// </summary>
        public string LabelIntervalType
            => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelIntervalType");

        /// <summary>
        /// A System.Boolean value that indicates whether to prevent a chart axis label from auto-fitting.
        /// </summary>
        public string LabelsAutoFitDisabled
            => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelsAutoFitDisabled");

        /// <summary>
        /// A ChartAxisLocation enumeration value that identifies where the axis is located.
        /// </summary>
        public string Location
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Location");

        /// <summary>
        /// A System.Double value that indicates the base for the logarithmic transform of the plot area. A value
        /// of 0 disables logarithmic transformation.
        /// </summary>
        public string LogBase
            => Definition.ElementValueRawSafe(DefinitionNamespace + "LogBase");

        /// <summary>
        /// A System.Boolean value that indicates whether to use logarithmic transformation of the values on this
        /// axis.
        /// </summary>
        public string LogScale
            => Definition.ElementValueRawSafe(DefinitionNamespace + "LogScale");

        /// <summary>
        /// A System.Boolean value that indicates whether to use margin gaps on this axis.
        /// </summary>
        public string Margin
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Margin");

        /// <summary>
        /// A System.Boolean value that indicates whether the marks on this axis are always placed at the edge of
        /// plot area.
        /// </summary>
        public string MarksAlwaysAtPlotEdge
            => Definition.ElementValueRawSafe(DefinitionNamespace + "MarksAlwaysAtPlotEdge");

        /// <summary>
        /// An System.Int32 value that indicates the maximum font size, in points.
        /// </summary>
        public string MaxFontSize
            => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxFontSize");

        /// <summary>
        /// A System.Double value that indicates the maximum value of the scale range on this axis. If not
        /// specified, the value is set automatically based on the data.
        /// </summary>
        public string Maximum
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Maximum");

        /// <summary>
        /// An System.Int32 value that indicates the minimum font size, in points.
        /// </summary>
        public string MinFontSize
            => Definition.ElementValueRawSafe(DefinitionNamespace + "MinFontSize");

        /// <summary>
        /// A System.Double value that indicates the minimum value of the scale range on this axis. If not
        /// specified, the value is set automatically based on the data.
        /// </summary>
        public string Minimum
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Minimum");

        /// <summary>
        /// The name of the axis.
        /// </summary>
        public string Name
            => Definition.Attribute("Name").Value;

        /// <summary>
        /// A System.Boolean value that indicates whether to place the first and last labels on the axis outside the
        /// plot area.
        /// </summary>
        public string OffsetLabels
            => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetLabels");

        /// <summary>
        /// A System.Boolean value that indicates whether the chart prevents font growth on this axis.
        /// </summary>
        public string PreventFontGrow
            => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventFontGrow");

        /// <summary>
        /// A System.Boolean value that indicates whether the chart prevents font shrink on this axis.
        /// </summary>
        public string PreventFontShrink
            => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventFontShrink");

        /// <summary>
        /// A System.Boolean value that indicates whether the chart prevents shifting labels away from tick marks.
        /// </summary>
        public string PreventLabelOffset
            => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventLabelOffset");

        /// <summary>
        /// A System.Boolean value that indicates whether the chart prevents word wrapping on the labels.
        /// </summary>
        public string PreventWordWrap
            => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventWordWrap");

        /// <summary>
        /// A System.Boolean value that indicates whether the axis scale is reversed.
        /// </summary>
        public string Reverse
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Reverse");

        /// <summary>
        /// A System.Boolean value that indicates whether the axis is scalar; False when not specified.
        /// </summary>
        public bool Scalar
            => Definition.ElementValueSafe(DefinitionNamespace + "Scalar", bool.Parse, false);

        /// <summary>
        /// A Style object that contains style properties for the axis.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// A System.Boolean value that indicates whether to automatically calculate an interval value for the axis.
        /// </summary>
        public string VariableAutoInterval
            => Definition.ElementValueRawSafe(DefinitionNamespace + "VariableAutoInterval");

        /// <summary>
        /// A System.Boolean value that indicates whether to display the axis.
        /// </summary>
        public string Visible
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Visible");

        /// <summary>
        /// XContainer.Element returns null when no ChartAxisScaleBreak child exists. That null is
        /// passed to the constructor unchanged, so this property yields an object whether or not
        /// the element is present.
        /// </summary>
        private ChartAxisScaleBreakType GetChartAxisScaleBreak()
        {
            // The name is qualified with DefinitionNamespace. A child in any other namespace, or
            // with no namespace, is not matched.
            var element = Definition.Element(DefinitionNamespace + "ChartAxisScaleBreak");
            return new ChartAxisScaleBreakType(Context, Host, element);
        }

        /// <summary>
        /// Like the other single-child factories, this builds the model even when ChartAxisTitle is
        /// absent. In that case the model gets a null element.
        /// </summary>
        private ChartAxisTitleType GetChartAxisTitle()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartAxisTitle");
            return new ChartAxisTitleType(Context, Host, element);
        }

        /// <summary>
        /// The major and minor grid-line factories differ only in the element name. Mixing up the
        /// two names would quietly swap the properties.
        /// </summary>
        private ChartGridLinesType GetChartMajorGridLines()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartMajorGridLines");
            return new ChartGridLinesType(Context, Host, element);
        }

        /// <summary>
        /// The major and minor tick-mark factories differ only in the element name. Keep them
        /// paired with the matching Lazy field.
        /// </summary>
        private ChartTickMarksType GetChartMajorTickMarks()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartMajorTickMarks");
            return new ChartTickMarksType(Context, Host, element);
        }

        private ChartGridLinesType GetChartMinorGridLines()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartMinorGridLines");
            return new ChartGridLinesType(Context, Host, element);
        }

        private ChartTickMarksType GetChartMinorTickMarks()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartMinorTickMarks");
            return new ChartTickMarksType(Context, Host, element);
        }

        /// <summary>
        /// The strip lines are the ChartStripLine children of a ChartStripLines wrapper element,
        /// both in DefinitionNamespace. Each child becomes its own model that shares this axis's
        /// Context and Host.
        /// </summary>
        private IEnumerable<ChartStripLineType> GetChartStripLines()
            => Definition.ElementModelsSafe(DefinitionNamespace + "ChartStripLines",
                DefinitionNamespace + "ChartStripLine",
                x => new ChartStripLineType(Context, Host, x));

        /// <summary>
        /// Reads CustomProperty children under a CustomProperties wrapper. This is the same shape
        /// used by ChartDataPointType.
        /// </summary>
        private IEnumerable<CustomPropertyType> GetCustomProperties()
            => Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));

        /// <summary>
        /// Element returns only the first Style child. Any later Style siblings are ignored.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
