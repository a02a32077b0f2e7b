using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartDataPointValuesType object on the Reporting server definition document.
    /// </summary>
    public class ChartDataPointValuesType : XmlDefinitionBase
    {
        /// <summary>
        /// Creates a new instance of a ChartDataPointValuesType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartDataPointValuesType(Context context, ICatalogItem host, XElement definition) : base(
            context, host, definition)
        {
        }

        /// <summary>
        /// A System.String value that defines the ending Y value of a bar in a Gantt chart.
        /// </summary>
        public string End
            => Definition.ElementValueRawSafe(DefinitionNamespace + "End");

        /// <summary>
        /// A System.String value that defines the Y value of the high point of a high-low-close, stock, or candlestick
        /// chart.
        /// </summary>
        public string High
            => Definition.ElementValueRawSafe(DefinitionNamespace + "High");

        /// <summary>
        /// A System.String value that defines the Y value of the low point in a high-low-close, stock, or candlestick
        /// chart.
        /// </summary>
        public string Low
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Low");

        /// <summary>
        /// A System.String value that defines the Y value of the mean line in statistical chart types.
        /// </summary>
        public string Mean
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Mean");

        /// <summary>
        /// A System.String value that defines the Y value of the midpoint in a high-low-close, stock, or candlestick
        /// chart.
        /// </summary>
        public string Median
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Median");

        /// <summary>
        /// A System.String value that defines the Size value of a bubble chart.
        /// </summary>
        public string Size
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Size");

        /// <summary>
        /// A System.String value that defines the starting Y value of a bar in a Gantt chart.
        /// </summary>
        public string Start
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Start");

        /// <summary>
        /// A System.String value that defines the X value (independent, or category value) of a data point.
        /// </summary>
        public string X
            => Definition.ElementValueRawSafe(DefinitionNamespace + "X");

        /// <summary>
        /// A System.String value that defines the Y value (dependent, or data point value).
        /// </summary>
        public string Y
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Y");
    }
}
