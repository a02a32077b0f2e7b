/*
 * Wraps a chart alignment element and returns its AxesView, Cursor, InnerPlotPosition and Position
 * children as raw strings, each looked up in DefinitionNamespace on every read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartAlignTypeType : XmlDefinitionBase
    {

        public ChartAlignTypeType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string AxesView => Definition.ElementValueRawSafe(DefinitionNamespace + "AxesView");

        public string Cursor => Definition.ElementValueRawSafe(DefinitionNamespace + "Cursor");

        /// <summary>
        /// This is plain text, unlike ChartAreaType.ChartInnerPlotPosition, which is a
        /// ChartElementPositionType wrapper.
        /// </summary>
        public string InnerPlotPosition => Definition.ElementValueRawSafe(DefinitionNamespace + "InnerPlotPosition");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

    }
}
