/*
 * Exposes one chart axis element of a version-2010 report definition as a read-only object model.
 * Simple settings are looked up in the XML again on every property read and returned as raw
 * strings, so callers parse them themselves. Scalar is the only one converted, to bool. Nested
 * parts such as the title, grid lines, tick marks, scale break, strip lines, custom properties and
 * style are wrapped in child definition objects. Each child is built on first access through a
 * Lazy field and reused after that. Every child gets the same Context and Host as this axis, so
 * the whole subtree shares them.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Definition, DefinitionNamespace, Context and Host are not declared in this class, so they
    /// come from XmlDefinitionBase. Nothing here writes to the XML; the object only reads the
    /// element it was given.
    /// </summary>
    public class ChartAxisType
        : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy field holds a factory for one child object. The factory runs on the first read
        /// of the matching property, and every later read returns that same instance. With the
        /// plain Lazy constructor used here, initialization is thread-safe, and if a factory
        /// throws, the exception is cached and rethrown on later reads.
        /// </summary>
        private readonly Lazy<ChartAxisScaleBreakType> m_chartAxisScaleBreak;
        private readonly Lazy<ChartAxisTitleType> m_chartAxisTitle;
        private readonly Lazy<ChartGridLinesType> m_chartMajorGridLines;
        private readonly Lazy<ChartTickMarksType> m_chartMajorTickMarks;
        private readonly Lazy<ChartGridLinesType> m_chartMinorGridLines;
        private readonly Lazy<ChartTickMarksType> m_chartMinorTickMarks;
        /// <summary>
        /// For the two collection fields, the Lazy caches the sequence object that
        /// ElementModelsSafe returns, not necessarily the items. Whether enumerating it twice
        /// builds new items depends on that method.
        /// </summary>
        private readonly Lazy<IEnumerable<ChartStripLineType>> m_chartStripLines;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// The constructor only registers factories and looks up no child element. Any lookup
        /// happens when a property is first read, which keeps building an axis cheap.
        /// </summary>
        public ChartAxisType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
            // The order of these assignments has no effect, because none of the factories runs
            // during construction.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartAxisTitle = new Lazy<ChartAxisTitleType>(GetChartAxisTitle);
            m_chartMajorGridLines = new Lazy<ChartGridLinesType>(GetChartMajorGridLines);
            m_chartMinorGridLines = new Lazy<ChartGridLinesType>(GetChartMinorGridLines);

            m_chartMajorTickMarks =
                new Lazy<ChartTickMarksType>(GetChartMajorTickMarks);

            m_chartMinorTickMarks =
                new Lazy<ChartTickMarksType>(GetChartMinorTickMarks);

            m_chartAxisScaleBreak =
                new Lazy<ChartAxisScaleBreakType>(GetChartAxisScaleBreak);

            m_chartStripLines =
                new Lazy<IEnumerable<ChartStripLineType>>(GetChartStripLines);

            m_customProperties =
                new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        /// <summary>
        /// Like the other string properties, this one queries the element afresh on every get
        /// instead of caching. Repeated reads in a loop repeat the lookup, and the value comes back
        /// unparsed.
        /// </summary>
        public string AllowLabelRotation
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "AllowLabelRotation");
            }
        }

        /// <summary>
        /// Returned as text. A caller that needs a number must parse it, for example turning the
        /// string "-45" into an integer.
        /// </summary>
        public string Angle
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Angle");
            }
        }

        public string Arrows
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Arrows");
            }
        }

        /// <summary>
        /// Repeated reads return the one ChartAxisScaleBreakType instance that
        /// GetChartAxisScaleBreak created on the first read.
        /// </summary>
        public ChartAxisScaleBreakType ChartAxisScaleBreak
        {
            get { return m_chartAxisScaleBreak.Value; }
        }

        public ChartAxisTitleType ChartAxisTitle
        {
            get { return m_chartAxisTitle.Value; }
        }

        /// <summary>
        /// Major and minor grid lines share ChartGridLinesType. The two properties differ only in
        /// the element name their factories look up.
        /// </summary>
        public ChartGridLinesType ChartMajorGridLines
        {
            get { return m_chartMajorGridLines.Value; }
        }

        /// <summary>
        /// Major and minor tick marks share ChartTickMarksType in the same way. Which one you get
        /// is decided only by the element name in each factory.
        /// </summary>
        public ChartTickMarksType ChartMajorTickMarks
        {
            get { return m_chartMajorTickMarks.Value; }
        }

        public ChartGridLinesType ChartMinorGridLines
        {
            get { return m_chartMinorGridLines.Value; }
        }

        public ChartTickMarksType ChartMinorTickMarks
        {
            get { return m_chartMinorTickMarks.Value; }
        }

        /// <summary>
        /// The same cached sequence reference is returned on every read.
        /// </summary>
        public IEnumerable<ChartStripLineType> ChartStripLines
        {
            get { return m_chartStripLines.Value; }
        }

        /// <summary>
        /// Kept as raw text, so whatever the XML holds is passed on without interpretation.
        /// </summary>
        public string CrossAt
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "CrossAt");
            }
        }

        /// <summary>
        /// The same cached sequence reference is returned on every read.
        /// </summary>
        public IEnumerable<CustomPropertyType> CustomProperties
        {
            get { return m_customProperties.Value; }
        }

        public string HideEndLabels
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "HideEndLabels");
            }
        }

        public string HideLabels
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "HideLabels");
            }
        }

        public string IncludeZero
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "IncludeZero");
            }
        }

        public string Interlaced
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Interlaced");
            }
        }

        public string InterlacedColor
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "InterlacedColor");
            }
        }

        /// <summary>
        /// Interval, IntervalOffset, IntervalOffsetType and IntervalType are four independent raw
        /// strings. Nothing here checks that they agree with one another.
        /// </summary>
        public string Interval
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Interval");
            }
        }

        public string IntervalOffset
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
            }
        }

        public string IntervalOffsetType
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");
            }
        }

        public string IntervalType
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "IntervalType");
            }
        }

        /// <summary>
        /// The label interval settings are read apart from the axis interval settings; neither
        /// group falls back to the other.
        /// </summary>
        public string LabelInterval
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "LabelInterval");
            }
        }

        public string LabelIntervalOffset
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "LabelIntervalOffset");
            }
        }

        public string LabelIntervalOffsetType
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "LabelIntervalOffsetType");
            }
        }

        public string LabelIntervalType
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "LabelIntervalType");
            }
        }

        public string LabelsAutoFitDisabled
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "LabelsAutoFitDisabled");
            }
        }

        public string Location
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Location");
            }
        }

        /// <summary>
        /// LogBase and LogScale are read separately, and nothing here ties the base to whether log
        /// scaling is switched on.
        /// </summary>
        public string LogBase
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "LogBase");
            }
        }

        public string LogScale
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "LogScale");
            }
        }

        public string Margin
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Margin");
            }
        }

        public string MarksAlwaysAtPlotEdge
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "MarksAlwaysAtPlotEdge");
            }
        }

        public string MaxFontSize
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "MaxFontSize");
            }
        }

        /// <summary>
        /// Minimum and Maximum are not compared here. A definition with Minimum above Maximum is
        /// passed through unchanged.
        /// </summary>
        public string Maximum
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Maximum");
            }
        }

        public string MinFontSize
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "MinFontSize");
            }
        }

        public string Minimum
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Minimum");
            }
        }

        /// <summary>
        /// Name comes from an attribute, not a child element, and is looked up without a namespace.
        /// XElement.Attribute returns null when the attribute is absent, and reading Value on that
        /// null throws NullReferenceException.
        /// </summary>
        public string Name
        {
            get
            {
                return Definition
                    .Attribute("Name")
                    .Value;
            }
        }

        public string OffsetLabels
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "OffsetLabels");
            }
        }

        public string PreventFontGrow
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "PreventFontGrow");
            }
        }

        public string PreventFontShrink
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "PreventFontShrink");
            }
        }

        public string PreventLabelOffset
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "PreventLabelOffset");
            }
        }

        public string PreventWordWrap
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "PreventWordWrap");
            }
        }

        public string Reverse
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Reverse");
            }
        }

        /// <summary>
        /// Unlike its neighbours, this value is converted, using bool.Parse. That accepts "true" or
        /// "false" in any letter case with surrounding whitespace, so " TRUE " gives true. It
        /// throws FormatException for other text such as "1".
        /// </summary>
        public bool Scalar
        {
            get
            {
                return Definition
                    .ElementValueSafe(DefinitionNamespace + "Scalar", bool.Parse);
            }
        }

        /// <summary>
        /// The same StyleType instance is returned on every read after the first.
        /// </summary>
        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string VariableAutoInterval
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "VariableAutoInterval");
            }
        }

        /// <summary>
        /// Visible stays a string even though it reads like a flag, so callers compare or parse the
        /// text themselves.
        /// </summary>
        public string Visible
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Visible");
            }
        }

        /// <summary>
        /// Whatever ElementSafe returns is passed straight to the child constructor with no check
        /// here, so the child type decides how to treat it.
        /// </summary>
        private ChartAxisScaleBreakType GetChartAxisScaleBreak()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartAxisScaleBreak");

            return new ChartAxisScaleBreakType(Context, Host, element);
        }

        /// <summary>
        /// The title child is built only when ChartAxisTitle is first read, with this axis's
        /// Context and Host.
        /// </summary>
        private ChartAxisTitleType GetChartAxisTitle()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartAxisTitle");

            return new ChartAxisTitleType(Context, Host, element);
        }

        /// <summary>
        /// This differs from GetChartMinorGridLines only in the element name. Swapping the two
        /// names would swap what the major and minor properties return.
        /// </summary>
        private ChartGridLinesType GetChartMajorGridLines()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartMajorGridLines");

            return new ChartGridLinesType(Context, Host, element);
        }

        /// <summary>
        /// This mirrors GetChartMinorTickMarks; the element name alone selects major over minor.
        /// </summary>
        private ChartTickMarksType GetChartMajorTickMarks()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartMajorTickMarks");

            return new ChartTickMarksType(Context, Host, element);
        }

        private ChartGridLinesType GetChartMinorGridLines()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartMinorGridLines");

            return new ChartGridLinesType(Context, Host, element);
        }

        private ChartTickMarksType GetChartMinorTickMarks()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartMinorTickMarks");

            return new ChartTickMarksType(Context, Host, element);
        }

        /// <summary>
        /// Passes the wrapper element name, the name of each repeated child, and a factory that
        /// wraps one matched element. The lambda captures this object's Context and Host, so every
        /// strip line shares them.
        /// </summary>
        private IEnumerable<ChartStripLineType> GetChartStripLines()
        {
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "ChartStripLines",
                DefinitionNamespace + "ChartStripLine",
                x => new ChartStripLineType(Context, Host, x)
            );
        }

        /// <summary>
        /// Same wrapper, item and factory pattern as the strip lines, applied to the custom
        /// property list.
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
        /// Runs once, on the first Style read, and the result is cached by m_style.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
