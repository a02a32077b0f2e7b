/*
 * Groups the four layer kinds a map can hold (line, point, polygon and tile), each reached through
 * a Lazy field, so a layer wrapper is built only when its property is first read. Each lookup
 * takes just the first child of that kind, because Element returns the first match. A second layer
 * of the same kind is therefore not reachable through this class.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLayersType : XmlDefinitionBase
    {
        private readonly Lazy<MapLineLayerType> m_mapLineLayer;
        private readonly Lazy<MapPointLayerType> m_mapPointLayer;
        private readonly Lazy<MapPolygonLayerType> m_mapPolygonLayer;
        private readonly Lazy<MapTileLayerType> m_mapTileLayer;

        public MapLayersType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // No factory runs in the constructor, so creating this object costs no XML lookups,
            // and the order of these assignments does not matter.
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
            // Element returns null if no MapLineLayer child is present, but the wrapper is still
            // created, so a null check on MapLineLayer cannot detect a missing layer; the same
            // holds for the other three.
            var element = Definition.Element(DefinitionNamespace + "MapLineLayer");
            return new MapLineLayerType(Context, Host, element);
        }

        private MapPointLayerType GetMapPointLayer()
        {
            var element = Definition.Element(DefinitionNamespace + "MapPointLayer");
            return new MapPointLayerType(Context, Host, element);
        }

        private MapPolygonLayerType GetMapPolygonLayer()
        {
            var element = Definition.Element(DefinitionNamespace + "MapPolygonLayer");
            return new MapPolygonLayerType(Context, Host, element);
        }

        private MapTileLayerType GetMapTileLayer()
        {
            var element = Definition.Element(DefinitionNamespace + "MapTileLayer");
            return new MapTileLayerType(Context, Host, element);
        }
    }
}
