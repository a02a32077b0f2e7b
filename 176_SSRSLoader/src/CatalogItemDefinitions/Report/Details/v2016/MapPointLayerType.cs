/*
 * Models a map point layer. Layer settings (zoom range, transparency, visibility mode, data
 * element and data region names) are raw strings read on each access, and Name comes from an
 * attribute. Eight children are built lazily: five single models (shapefile, spatial data set,
 * spatial data region, marker template, point rules) and three lists built through
 * ElementModelsSafe from a wrapper element and its items. Each single child is constructed even
 * when its element is absent, so its property never returns null and cannot be used to test for
 * presence.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapPointLayerType : XmlDefinitionBase
    {
        /// <summary>
        /// These are five single-child and three list-valued Lazy fields. Each is filled at most
        /// once, on the first read of its property.
        /// </summary>
        private readonly Lazy<IEnumerable<MapBindingFieldPairType>> m_mapBindingFieldPairs;
        private readonly Lazy<IEnumerable<MapFieldDefinitionType>> m_mapFieldDefinitions;
        private readonly Lazy<MapMarkerTemplateType> m_mapMarkerTemplate;
        private readonly Lazy<MapPointRulesType> m_mapPointRules;
        private readonly Lazy<IEnumerable<MapPointType>> m_mapPoints;
        private readonly Lazy<MapShapefileType> m_mapShapefile;
        private readonly Lazy<MapSpatialDataRegionType> m_mapSpatialDataRegion;
        private readonly Lazy<MapSpatialDataSetType> m_mapSpatialDataSet;
    
        /// <summary>
        /// The order of the eight assignments does not matter. Nothing runs until a property is
        /// read, and no factory depends on another.
        /// </summary>
        public MapPointLayerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapShapefile = new Lazy<MapShapefileType>(GetMapShapefile);
            m_mapSpatialDataSet = new Lazy<MapSpatialDataSetType>(GetMapSpatialDataSet);
            m_mapSpatialDataRegion = new Lazy<MapSpatialDataRegionType>(GetMapSpatialDataRegion);
            m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
            m_mapPointRules = new Lazy<MapPointRulesType>(GetMapPointRules);
            m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);
            m_mapFieldDefinitions = new Lazy<IEnumerable<MapFieldDefinitionType>>(GetMapFieldDefinitions);
            m_mapPoints = new Lazy<IEnumerable<MapPointType>>(GetMapPoints);
        }

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;

        /// <summary>
        /// MapDataRegionName is returned as text and is not resolved to a data region here.
        /// </summary>
        public string MapDataRegionName => Definition.ElementValueRawSafe(DefinitionNamespace + "MapDataRegionName");

        public IEnumerable<MapFieldDefinitionType> MapFieldDefinitions => m_mapFieldDefinitions.Value;

        public MapMarkerTemplateType MapMarkerTemplate => m_mapMarkerTemplate.Value;

        public MapPointRulesType MapPointRules => m_mapPointRules.Value;

        public IEnumerable<MapPointType> MapPoints => m_mapPoints.Value;

        public MapShapefileType MapShapefile => m_mapShapefile.Value;

        public MapSpatialDataRegionType MapSpatialDataRegion => m_mapSpatialDataRegion.Value;

        public MapSpatialDataSetType MapSpatialDataSet => m_mapSpatialDataSet.Value;

        /// <summary>
        /// MaximumZoom and MinimumZoom are separate raw strings whose order is never checked, so a
        /// minimum above the maximum passes through unchanged.
        /// </summary>
        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

        /// <summary>
        /// Unlike the element-backed properties, this reads the unqualified Name attribute directly
        /// and is not cached. If the attribute is absent, Attribute returns null and reading Value
        /// throws a NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

        /// <summary>
        /// Each MapBindingFieldPair under MapBindingFieldPairs becomes a MapBindingFieldPairType
        /// with this layer's Context and Host. This runs only once, through m_mapBindingFieldPairs.
        /// </summary>
        private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs()
        {
            var maybeMapBindingFieldPairs = Definition.ElementModelsSafe(
                DefinitionNamespace + "MapBindingFieldPairs",
                DefinitionNamespace + "MapBindingFieldPair",
                x => new MapBindingFieldPairType(Context, Host, x));
    
            return maybeMapBindingFieldPairs;
        }

        /// <summary>
        /// MapFieldDefinition items are read from under the MapFieldDefinitions wrapper. The
        /// sequence is kept by m_mapFieldDefinitions for every later read.
        /// </summary>
        private IEnumerable<MapFieldDefinitionType> GetMapFieldDefinitions()
        {
            var maybeMapFieldDefinitions = Definition.ElementModelsSafe(
                DefinitionNamespace + "MapFieldDefinitions",
                DefinitionNamespace + "MapFieldDefinition",
                x => new MapFieldDefinitionType(Context, Host, x));
    
            return maybeMapFieldDefinitions;
        }

        /// <summary>
        /// The marker template is taken from the first direct MapMarkerTemplate child. Its Style,
        /// ActionInfo and MapMarker are deferred further until read.
        /// </summary>
        private MapMarkerTemplateType GetMapMarkerTemplate()
        {
            var maybeMapMarkerTemplate = Definition.Element(DefinitionNamespace + "MapMarkerTemplate");
            var mapMarkerTemplate = new MapMarkerTemplateType(Context, Host, maybeMapMarkerTemplate);
    
            return mapMarkerTemplate;
        }

        private MapPointRulesType GetMapPointRules()
        {
            var maybeMapPointRules = Definition.Element(DefinitionNamespace + "MapPointRules");
            var mapPointRules = new MapPointRulesType(Context, Host, maybeMapPointRules);
    
            return mapPointRules;
        }

        /// <summary>
        /// MapPoints follows the same wrapper-and-item pattern. Each point model shares Context and
        /// Host, and whatever sequence ElementModelsSafe returns is kept for every later read.
        /// </summary>
        private IEnumerable<MapPointType> GetMapPoints()
        {
            var maybeMapPoints = Definition.ElementModelsSafe(
                DefinitionNamespace + "MapPoints",
                DefinitionNamespace + "MapPoint",
                x => new MapPointType(Context, Host, x));
    
            return maybeMapPoints;
        }

        /// <summary>
        /// The three spatial sources (shapefile, spatial data region and spatial data set) are
        /// looked up independently. If several are present, each gets its own model and none is
        /// preferred here.
        /// </summary>
        private MapShapefileType GetMapShapefile()
        {
            var maybeMapShapefile = Definition.Element(DefinitionNamespace + "MapShapefile");
            var mapShapefile = new MapShapefileType(Context, Host, maybeMapShapefile);
    
            return mapShapefile;
        }

        private MapSpatialDataRegionType GetMapSpatialDataRegion()
        {
            var maybeMapSpatialDataRegion = Definition.Element(DefinitionNamespace + "MapSpatialDataRegion");
            var mapSpatialDataRegion = new MapSpatialDataRegionType(Context, Host, maybeMapSpatialDataRegion);
    
            return mapSpatialDataRegion;
        }

        private MapSpatialDataSetType GetMapSpatialDataSet()
        {
            var maybeMapSpatialDataSet = Definition.Element(DefinitionNamespace + "MapSpatialDataSet");
            var mapSpatialDataSet = new MapSpatialDataSetType(Context, Host, maybeMapSpatialDataSet);
    
            return mapSpatialDataSet;
        }
    }
}
