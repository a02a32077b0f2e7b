/*
 * Wraps one chart-axis element. Most settings are returned as raw text, read again on each access;
 * Scalar is parsed to bool, and Name comes from an attribute. Nine nested parts sit behind Lazy
 * fields: seven single children become wrapper objects, and two repeated groups, strip lines and
 * custom properties, become sequences of wrappers. Every wrapper receives this object's Context
 * and Host, so nested reads stay within the same catalog item. The constructor only registers
 * factories, so no child is looked up until its property is read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartAxisType : XmlDefinitionBase
    {
        /// <summary>
        /// Major and minor grid lines share ChartGridLinesType, and major and minor tick marks
        /// share ChartTickMarksType. Only the child name used in each factory tells the pair apart.
        /// </summary>
        private readonly Lazy<ChartAxisScaleBreakType> m_chartAxisScaleBreak;
        private readonly Lazy<ChartAxisTitleType> m_chartAxisTitle;
        private readonly Lazy<ChartGridLinesType> m_chartMajorGridLines;
        private readonly Lazy<ChartTickMarksType> m_chartMajorTickMarks;
        private readonly Lazy<ChartGridLinesType> m_chartMinorGridLines;
        private readonly Lazy<ChartTickMarksType> m_chartMinorTickMarks;
        /// <summary>
        /// The two sequence fields cache whatever IEnumerable the helper returns, computed on the
        /// first read of ChartStripLines or CustomProperties.
        /// </summary>
        private readonly Lazy<IEnumerable<ChartStripLineType>> m_chartStripLines;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        public ChartAxisType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Registering the factories does no XML work. A failure in any factory surfaces on the
            // first read of its property, and because Lazy caches exceptions in its default mode,
            // it surfaces again on every later read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartAxisTitle = new Lazy<ChartAxisTitleType>(GetChartAxisTitle);
            m_chartMajorGridLines = new Lazy<ChartGridLinesType>(GetChartMajorGridLines);
            m_chartMinorGridLines = new Lazy<ChartGridLinesType>(GetChartMinorGridLines);
            m_chartMajorTickMarks = new Lazy<ChartTickMarksType>(GetChartMajorTickMarks);
            m_chartMinorTickMarks = new Lazy<ChartTickMarksType>(GetChartMinorTickMarks);
            m_chartAxisScaleBreak = new Lazy<ChartAxisScaleBreakType>(GetChartAxisScaleBreak);
            m_chartStripLines = new Lazy<IEnumerable<ChartStripLineType>>(GetChartStripLines);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        /// <summary>
        /// Flags such as AllowLabelRotation stay strings rather than bools, so their text reaches
        /// callers unchanged. Only Scalar is converted.
        /// </summary>
        public string AllowLabelRotation => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowLabelRotation");

        public string Angle => Definition.ElementValueRawSafe(DefinitionNamespace + "Angle");

        public string Arrows => Definition.ElementValueRawSafe(DefinitionNamespace + "Arrows");

        /// <summary>
        /// Reading ChartAxisScaleBreak builds its wrapper, whose own Style is deferred again inside
        /// it, so deep reads touch only the elements actually requested.
        /// </summary>
        public ChartAxisScaleBreakType ChartAxisScaleBreak => m_chartAxisScaleBreak.Value;

        public ChartAxisTitleType ChartAxisTitle => m_chartAxisTitle.Value;

        public ChartGridLinesType ChartMajorGridLines => m_chartMajorGridLines.Value;

        public ChartTickMarksType ChartMajorTickMarks => m_chartMajorTickMarks.Value;

        public ChartGridLinesType ChartMinorGridLines => m_chartMinorGridLines.Value;

        public ChartTickMarksType ChartMinorTickMarks => m_chartMinorTickMarks.Value;

        /// <summary>
        /// After the first read, the cached sequence is returned, so repeated reads give the same
        /// IEnumerable instance.
        /// </summary>
        public IEnumerable<ChartStripLineType> ChartStripLines => m_chartStripLines.Value;

        public string CrossAt => Definition.ElementValueRawSafe(DefinitionNamespace + "CrossAt");

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public string HideEndLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "HideEndLabels");

        public string HideLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "HideLabels");

        public string IncludeZero => Definition.ElementValueRawSafe(DefinitionNamespace + "IncludeZero");

        public string Interlaced => Definition.ElementValueRawSafe(DefinitionNamespace + "Interlaced");

        public string InterlacedColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedColor");

        /// <summary>
        /// Interval, IntervalOffset and their Type companions are separate raw values; nothing here
        /// combines them or validates them as pairs.
        /// </summary>
        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");

        public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");

        public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");

        public string LabelInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelInterval");

        public string LabelIntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelIntervalOffset");

        public string LabelIntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelIntervalOffsetType");

        public string LabelIntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelIntervalType");

        public string LabelsAutoFitDisabled => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelsAutoFitDisabled");

        public string Location => Definition.ElementValueRawSafe(DefinitionNamespace + "Location");

        /// <summary>
        /// LogBase and LogScale are independent raw strings, and this class does not check that a
        /// base is set when a log scale is.
        /// </summary>
        public string LogBase => Definition.ElementValueRawSafe(DefinitionNamespace + "LogBase");

        public string LogScale => Definition.ElementValueRawSafe(DefinitionNamespace + "LogScale");

        public string Margin => Definition.ElementValueRawSafe(DefinitionNamespace + "Margin");

        public string MarksAlwaysAtPlotEdge => Definition.ElementValueRawSafe(DefinitionNamespace + "MarksAlwaysAtPlotEdge");

        public string MaxFontSize => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxFontSize");

        public string Maximum => Definition.ElementValueRawSafe(DefinitionNamespace + "Maximum");

        public string MinFontSize => Definition.ElementValueRawSafe(DefinitionNamespace + "MinFontSize");

        public string Minimum => Definition.ElementValueRawSafe(DefinitionNamespace + "Minimum");
        
        /// <summary>
        /// As in ChartAreaType, the Name attribute must be present and unqualified. If it is
        /// missing, Attribute returns null and reading .Value throws.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string OffsetLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetLabels");

        public string PreventFontGrow => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventFontGrow");

        public string PreventFontShrink => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventFontShrink");

        public string PreventLabelOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventLabelOffset");

        public string PreventWordWrap => Definition.ElementValueRawSafe(DefinitionNamespace + "PreventWordWrap");

        public string Reverse => Definition.ElementValueRawSafe(DefinitionNamespace + "Reverse");

        /// <summary>
        /// This is the only typed setting. bool.Parse accepts "true" or "false" in any letter case,
        /// with surrounding whitespace, so "True" gives true, while "1" or "yes" throw a
        /// FormatException. No third argument is passed here, unlike the int properties in
        /// CellContentsType.
        /// </summary>
        public bool Scalar => Definition.ElementValueSafe(DefinitionNamespace + "Scalar", bool.Parse);

        public StyleType Style => m_style.Value;

        public string VariableAutoInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "VariableAutoInterval");

        public string Visible => Definition.ElementValueRawSafe(DefinitionNamespace + "Visible");

        /// <summary>
        /// Each single-child Get method looks up its child by namespace-qualified name and passes
        /// the result straight to the wrapper constructor with the shared Context and Host.
        /// </summary>
        private ChartAxisScaleBreakType GetChartAxisScaleBreak()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartAxisScaleBreak");
            return new ChartAxisScaleBreakType(Context, Host, element);
        }

        private ChartAxisTitleType GetChartAxisTitle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartAxisTitle");
            return new ChartAxisTitleType(Context, Host, element);
        }

        private ChartGridLinesType GetChartMajorGridLines()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartMajorGridLines");
            return new ChartGridLinesType(Context, Host, element);
        }

        /// <summary>
        /// Reads the major tick-marks child. GetChartMinorTickMarks differs only in the child name,
        /// so crossing the two would mix up major and minor marks.
        /// </summary>
        private ChartTickMarksType GetChartMajorTickMarks()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartMajorTickMarks");
            return new ChartTickMarksType(Context, Host, element);
        }

        private ChartGridLinesType GetChartMinorGridLines()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartMinorGridLines");
            return new ChartGridLinesType(Context, Host, element);
        }

        private ChartTickMarksType GetChartMinorTickMarks()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ChartMinorTickMarks");
            return new ChartTickMarksType(Context, Host, element);
        }

        /// <summary>
        /// Passes the container name ChartStripLines, the item name ChartStripLine and a factory.
        /// The factory wraps each element it receives as a ChartStripLineType that shares this
        /// object's Context and Host.
        /// </summary>
        private IEnumerable<ChartStripLineType> GetChartStripLines()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartStripLines",
                DefinitionNamespace + "ChartStripLine",
                x => new ChartStripLineType(Context, Host, x));
        }

        /// <summary>
        /// Follows the same container-and-item pattern as the strip lines, here for a
        /// CustomProperties container holding CustomProperty elements.
        /// </summary>
        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty", x => new CustomPropertyType(Context, Host, x));
        }

        /// <summary>
        /// Style is built like the other single children, and m_style caches it after the first
        /// read.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
