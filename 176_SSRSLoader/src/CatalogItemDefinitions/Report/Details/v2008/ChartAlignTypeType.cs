/*
 * Exposes four alignment settings of a chart-alignment element as raw strings, each read again
 * from the element on every access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartAlignTypeType : XmlDefinitionBase
    {
        public ChartAlignTypeType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string AxesView => Definition.ElementValueRawSafe(DefinitionNamespace + "AxesView");

        public string Cursor => Definition.ElementValueRawSafe(DefinitionNamespace + "Cursor");

        /// <summary>
        /// InnerPlotPosition is plain text here, whereas ChartAreaType reads its
        /// ChartInnerPlotPosition child as a full ChartElementPositionType wrapper.
        /// </summary>
        public string InnerPlotPosition => Definition.ElementValueRawSafe(DefinitionNamespace + "InnerPlotPosition");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");
    }
}
