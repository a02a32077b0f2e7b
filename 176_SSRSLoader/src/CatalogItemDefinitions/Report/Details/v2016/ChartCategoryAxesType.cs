using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartCategoryAxesType object on the Reporting server definition document.
    /// </summary>
    public class ChartCategoryAxesType : XmlDefinitionBase
    {
        /// <summary>
        /// Only one axis is exposed, even though the type name is plural. See GetChartAxis.
        /// </summary>
        private readonly Lazy<ChartAxisType> m_chartAxis;

        /// <summary>
        /// Creates a new instance of a ChartCategoryAxesType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartCategoryAxesType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition) => m_chartAxis = new Lazy<ChartAxisType>(GetChartAxis);

        /// <summary>
        /// A ChartAxis value that describes the properties of an axis.
        /// </summary>
        public ChartAxisType ChartAxis => m_chartAxis.Value;

        /// <summary>
        /// Element returns the first ChartAxis child only. Further ChartAxis siblings under this
        /// element are not reachable through this type.
        /// </summary>
        private ChartAxisType GetChartAxis()
        {
            // Returns null when no ChartAxis exists. The ChartAxisType is then built over a null
            // element.
            var element = Definition.Element(DefinitionNamespace + "ChartAxis");
            return new ChartAxisType(Context, Host, element);
        }
    }
}
