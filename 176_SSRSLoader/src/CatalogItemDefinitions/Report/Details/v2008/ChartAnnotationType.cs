/*
 * Holds a chart-annotation element together with its context and host but adds no properties, so
 * only the members inherited from XmlDefinitionBase can read it.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartAnnotationType : XmlDefinitionBase
    {
        public ChartAnnotationType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }
    }
}
