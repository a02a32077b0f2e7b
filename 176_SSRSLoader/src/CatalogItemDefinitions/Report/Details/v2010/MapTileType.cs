/*
 * Holds one map tile's name, MIME type and tile data as strings read from child elements on each
 * access. TileData is returned as-is, with no decoding.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    public class MapTileType : XmlDefinitionBase
    {
        public MapTileType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
        }

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        /// <summary>
        /// Name here is a child element, not an attribute as on the layer types.
        /// </summary>
        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");

        public string TileData => Definition.ElementValueRawSafe(DefinitionNamespace + "TileData");
    }
}
