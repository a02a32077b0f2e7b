/*
 * Gives access to the four layer children of a map layers element: line, point, polygon and tile.
 * Each layer property is backed by its own Lazy, so a layer wrapper is created only when the
 * property is first read. It is made by looking up the matching child element in
 * DefinitionNamespace and wrapping it with this object's Context and Host. Once created, the same
 * wrapper instance is returned on later reads.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    #endregion

    public class MapLayersType : XmlDefinitionBase
    {
        /// <summary>
        /// A Lazy built from just a factory uses thread-safe one-time creation by default, so
        /// concurrent first reads still produce a single wrapper per layer.
        /// </summary>
        private readonly Lazy<MapLineLayerType> m_mapLineLayer;
        private readonly Lazy<MapPointLayerType> m_mapPointLayer;
        private readonly Lazy<MapPolygonLayerType> m_mapPolygonLayer;
        private readonly Lazy<MapTileLayerType> m_mapTileLayer;

        /// <summary>
        /// The Lazy fields are assigned in a different order from their declaration, which has no
        /// effect, because no factory runs until its property is read.
        /// </summary>
        public MapLayersType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapTileLayer = new Lazy<MapTileLayerType>(GetMapTileLayer);
            m_mapPolygonLayer = new Lazy<MapPolygonLayerType>(GetMapPolygonLayer);
            m_mapPointLayer = new Lazy<MapPointLayerType>(GetMapPointLayer);
            m_mapLineLayer = new Lazy<MapLineLayerType>(GetMapLineLayer);
        }

        public MapLineLayerType MapLineLayer => m_mapLineLayer.Value;

        public MapPointLayerType MapPointLayer => m_mapPointLayer.Value;

        public MapPolygonLayerType MapPolygonLayer => m_mapPolygonLayer.Value;

        public MapTileLayerType MapTileLayer => m_mapTileLayer.Value;

        private MapLineLayerType GetMapLineLayer()
        {
            var mapLineLayer = Definition.ElementSafe(DefinitionNamespace + "MapLineLayer");
            return new MapLineLayerType(Context, Host, mapLineLayer);
        }

        private MapPointLayerType GetMapPointLayer()
        {
            var mapPointLayer = Definition.ElementSafe(DefinitionNamespace + "MapPointLayer");
            return new MapPointLayerType(Context, Host, mapPointLayer);
        }

        private MapPolygonLayerType GetMapPolygonLayer()
        {
            var mapPolygonLayer = Definition.ElementSafe(DefinitionNamespace + "MapPolygonLayer");
            return new MapPolygonLayerType(Context, Host, mapPolygonLayer);
        }

        private MapTileLayerType GetMapTileLayer()
        {
            var mapTileLayer = Definition.ElementSafe(DefinitionNamespace + "MapTileLayer");
            return new MapTileLayerType(Context, Host, mapTileLayer);
        }
    }
}
