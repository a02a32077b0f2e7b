using System.Collections.Generic;
using System.Xml.Serialization;

using SelsaRen.Monitor.Reporting.InputOutput;
using Telerik.Reporting;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Node for drawing a chart
    /// </summary>
    public class ChartNode : NodeBase
    {
        /// <summary>
        /// The type of chart
        /// </summary>
        [XmlAttribute]
        public ChartType Type { get; set; }

        /// <summary>
        /// The query that returns all the points of the chart
        /// </summary>
        [XmlText]
        public string DataSourceQuery { get; set; }

        /// <summary>
        /// If true, markers are visible
        /// </summary>
        [XmlAttribute]
        public bool ShowMarkers { get; set; }

        /// <summary>
        /// Title for X axis
        /// </summary>
        [XmlAttribute]
        public string XTitle { get; set; }

        /// <summary>
        /// Title for Y axis
        /// </summary>
        [XmlAttribute]
        public string YTitle { get; set; }

        /// <summary>
        /// Line/Area width
        /// </summary>
        [XmlIgnore]
        public SizeSpecification LineThicknessSpec { get; private set; }

        /// <summary>
        /// Same as LineThicknessSpec
        /// </summary>
        [XmlAttribute]
        public string LineThickness
        {
            // Returns whatever SizeSpecification.ToString yields, so when serialized the attribute
            // reflects the parsed spec rather than the raw string that was set.
            get { return LineThicknessSpec.ToString(); }
            // Every assignment replaces the spec, so LineThicknessSpec is never left holding an
            // earlier value once the attribute is read from XML.
            set { LineThicknessSpec = new SizeSpecification(value); }
        }

        /// <summary>
        /// If true, the axis labels will smartly wrap to next line if they are too long
        /// </summary>
        [XmlAttribute]
        public bool IsMultiline { get; set; }

        /// <summary>
        /// Position of the legend
        /// </summary>
        [XmlAttribute]
        public GraphItemPosition LegendPosition { get; set; }

        /// <summary>
        /// Whether to place legend inside the chart area
        /// </summary>
        [XmlAttribute]
        public bool LegendInsidePlotArea { get; set; }

        /// <summary>
        /// Maximum number of lines to allow in the legend
        /// </summary>
        [XmlAttribute]
        public string LegendLines { get; set; }

        /// <summary>
        /// The X axis type
        /// </summary>
        [XmlAttribute]
        public AxisType XAxisType { get; set; }

        /// <summary>
        /// If true, X tick labels will be shown
        /// </summary>
        [XmlAttribute]
        public bool ShowXLabels { get; set; }

        /// <summary>
        /// If true, Y tick labels will be shown
        /// </summary>
        [XmlAttribute]
        public bool ShowYLabels { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ChartNode()
        {
            Type = ChartType.Line;
            ShowMarkers = false;
            XTitle = null;
            YTitle = null;
            IsMultiline = false;
            // The legend position is set by casting a raw enum value, so it depends on the numeric
            // layout of GraphItemPosition rather than a named member.
            LegendPosition = (GraphItemPosition)2;
            LegendInsidePlotArea = false;
            LegendLines = null;
            // Charts default to a date-time X axis with hidden X tick labels and visible Y tick
            // labels, unless the XML overrides them.
            XAxisType = AxisType.DateTime;
            ShowXLabels = false;
            ShowYLabels = true;
            // Starts with a spec built from null so the LineThickness getter and Validate can read
            // LineThicknessSpec even when the XML has no LineThickness attribute.
            LineThicknessSpec = new SizeSpecification(null);
        }

        /// <summary>
        /// Validates the node to make sure all required info is supplied
        /// </summary>
        public override void Validate()
        {
            // The query is the chart's only source of points, so a missing or blank query is
            // rejected before generation.
            if (string.IsNullOrWhiteSpace(DataSourceQuery))
                throw new System.ApplicationException("Data source cannot be empty");

            // A null Sizes array means no thickness was given and passes; otherwise exactly one
            // size is allowed, so "2" passes and a two-entry spec throws.
            if (LineThicknessSpec.Sizes != null && LineThicknessSpec.Sizes.Length != 1)
                throw new System.ApplicationException("Invalid number of entries in size specification");
        }

        /// <summary>
        /// Delegates controls generation to ChartGenerator.Chart
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override ReportItem Compute(GeneratingContext context, string format)
        {
            // The query is passed explicitly along with the node, and all drawing is left to
            // ChartGenerator.
            return ChartGenerator.Chart(context, this, DataSourceQuery, format);
        }
    }

    /// <summary>
    /// Represents a point in a chart
    /// </summary>
    public class ChartPoint
    {
        /// <summary>
        /// X value
        /// </summary>
        public object X { get; set; }

        /// <summary>
        /// Y value
        /// </summary>
        public object Y { get; set; }
      
        /// <summary>
        /// Series name
        /// </summary>
        public object Series { get; set; }

        /// <summary>
        /// Category name (used to split the chart. Each chart will have a different category)
        /// </summary>
        public object Category { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ChartPoint()
        { }

        /// <summary>
        /// Construct using a dictionary of values
        /// </summary>
        /// <param name="chartPoint">Dictionary with values</param>
        public ChartPoint(Dictionary<string, object> chartPoint)
        {
            // TryGetValue sets value to null when a key is absent, so a missing "X", "Y", "Series"
            // or "Category" key leaves that property null instead of throwing.
            object value;
            chartPoint.TryGetValue("X", out value);
            X = value;

            chartPoint.TryGetValue("Y", out value);
            Y = value;

            chartPoint.TryGetValue("Series", out value);
            Series = value;

            chartPoint.TryGetValue("Category", out value);
            Category = value;
        }
    }
}
