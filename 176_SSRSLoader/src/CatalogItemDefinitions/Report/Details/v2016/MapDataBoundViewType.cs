/*
 * Wraps one XML element and exposes only the text of its Zoom child, qualified with the definition
 * namespace and read again on each access without being parsed into a number.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;
using System.Xml.XPath;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapDataBoundViewType : XmlDefinitionBase
    {
        public MapDataBoundViewType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Zoom => Definition.ElementValueRawSafe(DefinitionNamespace + "Zoom");
    }
}
