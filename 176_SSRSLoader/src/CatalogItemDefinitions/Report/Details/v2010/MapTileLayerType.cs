/*
 * Exposes a map tile layer element as string settings, such as name, zoom range, tile style,
 * transparency, secure connection and visibility. Its MapTile items form a lazily built list of
 * MapTileType models that share this layer's Context and Host.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapTileLayerType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapTileType>> m_mapTiles;

        public MapTileLayerType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
            m_mapTiles = new Lazy<IEnumerable<MapTileType>>(GetMapTiles);
        }

        public IEnumerable<MapTileType> MapTiles => m_mapTiles.Value;

        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

        /// <summary>
        /// The layer Name is an attribute, unlike MapTileType.Name, which is a child element.
        /// XElement.Attribute returns null when the attribute is missing, so this getter then
        /// throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string TileStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "TileStyle");

        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        /// <summary>
        /// Returned as text, such as "true", not as a bool.
        /// </summary>
        public string UseSecureConnection => Definition.ElementValueRawSafe(DefinitionNamespace + "UseSecureConnection");

        public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

        private IEnumerable<MapTileType> GetMapTiles() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "MapTiles",
                DefinitionNamespace + "MapTile",
                x => new MapTileType(
                    Context,
                    Host,
                    x));
    }
}
