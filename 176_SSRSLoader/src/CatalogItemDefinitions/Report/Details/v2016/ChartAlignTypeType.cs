/*
 * Holds four alignment settings of a chart area node as raw strings, read again from child
 * elements on each access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartAlignTypeType : XmlDefinitionBase
    {
        public ChartAlignTypeType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        #region Definition node values

        /// <summary>
        /// None of these is parsed into a boolean or enum, so a caller comparing them must match
        /// the XML text exactly, including case.
        /// </summary>
        public string AxesView => Definition.ElementValueRawSafe(DefinitionNamespace + "AxesView");

        public string Cursor => Definition.ElementValueRawSafe(DefinitionNamespace + "Cursor");

        public string InnerPlotPosition => Definition.ElementValueRawSafe(DefinitionNamespace + "InnerPlotPosition");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        #endregion
    }
}
