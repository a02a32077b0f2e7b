/*
 * Wraps a map limits element and exposes its four bounds (MinimumX, MinimumY, MaximumX and
 * MaximumY) as strings read from namespaced children on every access; they are neither parsed nor
 * compared with each other.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLimitsType : XmlDefinitionBase
    {
        public MapLimitsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string MaximumX => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumX");

        public string MaximumY => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumY");

        public string MinimumX => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumX");

        public string MinimumY => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumY");
    }
}
