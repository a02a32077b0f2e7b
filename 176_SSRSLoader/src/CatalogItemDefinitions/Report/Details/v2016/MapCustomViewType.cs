/*
 * Wraps one XML element of a map's custom view and exposes its CenterX, CenterY and Zoom child
 * values as strings, looked up in the definition namespace on every read rather than cached.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;
using System.Xml.XPath;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapCustomViewType : XmlDefinitionBase
    {
        public MapCustomViewType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string CenterX => Definition.ElementValueRawSafe(DefinitionNamespace + "CenterX");

        public string CenterY => Definition.ElementValueRawSafe(DefinitionNamespace + "CenterY");

        public string Zoom => Definition.ElementValueRawSafe(DefinitionNamespace + "Zoom");
    }
}
