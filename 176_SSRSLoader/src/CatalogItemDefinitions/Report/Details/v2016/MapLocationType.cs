/*
 * Exposes a map location element's Left, Top and Unit children as raw strings, re-read from the
 * XML on each access. Nothing is cached or converted, so Left and Top stay text and combining them
 * with Unit is left to the caller.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLocationType : XmlDefinitionBase
    {
        public MapLocationType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");

        public string Unit => Definition.ElementValueRawSafe(DefinitionNamespace + "Unit");
    }
}
