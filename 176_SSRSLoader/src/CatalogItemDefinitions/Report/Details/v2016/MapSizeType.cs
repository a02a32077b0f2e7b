/*
 * Models a width, height and unit read from a map size element; each value is read from the XML as
 * a string on every access, with nothing cached and no unit conversion.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapSizeType : XmlDefinitionBase
    {

        public MapSizeType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
        }

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public string Unit => Definition.ElementValueRawSafe(DefinitionNamespace + "Unit");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
    }
}
