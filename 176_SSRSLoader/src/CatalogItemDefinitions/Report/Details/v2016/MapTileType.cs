/*
 * Models one embedded map tile with its name, MIME type and tile data, each read as text from a
 * child element on every access; here Name is an element, not an attribute as on the tile layer.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapTileType : XmlDefinitionBase
    {

        public MapTileType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
        }

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");

        public string TileData => Definition.ElementValueRawSafe(DefinitionNamespace + "TileData");
    }
}
