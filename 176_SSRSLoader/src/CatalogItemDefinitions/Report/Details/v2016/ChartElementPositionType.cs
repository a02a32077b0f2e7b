using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartElementPositionType object on the Reporting server definition document.
    /// </summary>
    public class ChartElementPositionType : XmlDefinitionBase
    {
        /// <summary>
        /// Creates a new instance of a ChartElementPositionType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartElementPositionType(Context context, ICatalogItem host, XElement definition) : base(
            context, host, definition)
        {
        }

        /// <summary>
        /// A System.String value that specifies the height for the chart element position, in units indicated by the
        /// associated Unit value.
        /// </summary>
        public string Height
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        /// <summary>
        /// A System.String value that specifies the distance between the chart element and the left (west) edge
        /// of the chart image, in units indicated by the associated Unit value.
        /// </summary>
        public string Left
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        /// <summary>
        /// A System.String value that specifies the distance between the chart element and the top (north) edge
        /// of the chart image, in units indicated by the associated Unit value.
        /// </summary>
        public string Top
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");

        /// <summary>
        /// A System.String value that specifies the width for the chart element position, in units indicated by the
        /// associated Unit value.
        /// </summary>
        public string Width
            => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
    }
}
