/*
 * Models a map tile layer: zoom limits, tile style, transparency, visibility, the secure
 * connection setting and the layer name, plus a list of embedded tiles built once through a Lazy
 * field. Settings are read from the XML as strings on each access, except Name, which comes from
 * an attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapTileLayerType : XmlDefinitionBase
    {

        public MapTileLayerType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            m_mapTiles = new Lazy<IEnumerable<MapTileType>>(GetMapTiles);
        }

        public IEnumerable<MapTileType> MapTiles => m_mapTiles.Value;

        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

        /// <summary>
        /// Requires a Name attribute; without one, Attribute returns null and reading Value throws
        /// NullReferenceException. MapTileType.Name, by contrast, reads a child element.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string TileStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "TileStyle");

        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public string UseSecureConnection => Definition.ElementValueRawSafe(DefinitionNamespace + "UseSecureConnection");

        public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

        #region Private Members
        private readonly Lazy<IEnumerable<MapTileType>> m_mapTiles;

        private IEnumerable<MapTileType> GetMapTiles()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapTiles", DefinitionNamespace + "MapTile", x => new MapTileType(Context, Host, x));
        }
        #endregion
    }
}
