/*
 * Models one polygon layer of a report map, read from its XML element. Ten nested parts are each
 * held in a Lazy field, so constructing the layer does no XML work, and each part is created once
 * on first access and then cached. These parts are the three spatial sources, the polygon and
 * marker templates, the polygon and center point rules, and the binding field pair, field
 * definition and polygon collections. The string settings are read from the XML on every access
 * instead, so they follow later edits to the element while the cached parts do not. Every child
 * model gets this layer's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapPolygonLayerType : XmlDefinitionBase
    {

        /// <summary>
        /// Only factories are registered here, and none runs until its property is first read, so
        /// any failure in building a child shows up at that read. A Lazy created this way caches an
        /// exception thrown by its factory and rethrows it on every later read.
        /// </summary>
        public MapPolygonLayerType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            m_mapShapefile = new Lazy<MapShapefileType> (GetMapShapefile);
            m_mapSpatialDataSet = new Lazy<MapSpatialDataSetType>(GetMapSpatialDataSet);
            m_mapSpatialDataRegion = new Lazy<MapSpatialDataRegionType>(GetMapSpatialDataRegion);
            m_mapPolygonTemplate = new Lazy<MapPolygonTemplateType>(GetMapPolygonTemplate);
            m_mapPolygonRules = new Lazy<MapPolygonRulesType>(GetMapPolygonRules);
            m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
            m_mapCenterPointRules = new Lazy<MapPointRulesType>(GetMapCenterPointRules);
            m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);
            m_mapFieldDefinitions = new Lazy<IEnumerable<MapFieldDefinitionType>>(GetMapFieldDefinitions);
            m_mapPolygons = new Lazy<IEnumerable<MapPolygonType>>(GetMapPolygons);
        }

        /// <summary>
        /// Returned as a string, with no conversion, so callers parse it themselves when they need
        /// an enum or a number.
        /// </summary>
        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;

        /// <summary>
        /// The center point rules are read from the MapCenterPointRules element, which matches the
        /// property name.
        /// </summary>
        public MapPointRulesType MapCenterPointRules => m_mapCenterPointRules.Value;

        public string MapDataRegionName => Definition.ElementValueRawSafe(DefinitionNamespace + "MapDataRegionName");

        public IEnumerable<MapFieldDefinitionType> MapFieldDefinitions => m_mapFieldDefinitions.Value;
        
        public MapMarkerTemplateType MapMarkerTemplate => m_mapMarkerTemplate.Value;

        public MapPolygonRulesType MapPolygonRules => m_mapPolygonRules.Value;

        public IEnumerable<MapPolygonType> MapPolygons => m_mapPolygons.Value;

        public MapPolygonTemplateType MapPolygonTemplate => m_mapPolygonTemplate.Value;

        public MapShapefileType MapShapefile => m_mapShapefile.Value;

        public MapSpatialDataRegionType MapSpatialDataRegion => m_mapSpatialDataRegion.Value;

        public MapSpatialDataSetType MapSpatialDataSet => m_mapSpatialDataSet.Value;

        /// <summary>
        /// MinimumZoom and MaximumZoom both come back as text, so parse them before comparing: as
        /// strings "10" sorts before "9", but as numbers 10 is greater than 9.
        /// </summary>
        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

        /// <summary>
        /// Requires a Name attribute; if it is missing, Attribute returns null and reading Value
        /// throws NullReferenceException. The attribute name has no namespace, unlike the child
        /// element lookups.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

        #region Private Members
        private readonly Lazy<IEnumerable<MapBindingFieldPairType>> m_mapBindingFieldPairs;
        private readonly Lazy<MapPointRulesType> m_mapCenterPointRules;
        private readonly Lazy<IEnumerable<MapFieldDefinitionType>> m_mapFieldDefinitions;
        private readonly Lazy<MapMarkerTemplateType> m_mapMarkerTemplate;
        private readonly Lazy<MapPolygonRulesType> m_mapPolygonRules;
        private readonly Lazy<IEnumerable<MapPolygonType>> m_mapPolygons;
        private readonly Lazy<MapPolygonTemplateType> m_mapPolygonTemplate;
        private readonly Lazy<MapShapefileType> m_mapShapefile;
        private readonly Lazy<MapSpatialDataRegionType> m_mapSpatialDataRegion;
        private readonly Lazy<MapSpatialDataSetType> m_mapSpatialDataSet;

        private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs()
        {
            // ElementModelsSafe receives the container name, the item name and a factory that
            // wraps each item element in a MapBindingFieldPairType sharing this layer's Context
            // and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapBindingFieldPairs", DefinitionNamespace + "MapBindingFieldPair", x => new MapBindingFieldPairType(Context, Host, x));
        }

        private MapPointRulesType GetMapCenterPointRules()
        {
            // The element searched for is MapCenterPointRules.
            var definition = Definition.Element(DefinitionNamespace + "MapCenterPointRules");
            return new MapPointRulesType(Context, Host, definition);
        }

        private IEnumerable<MapFieldDefinitionType> GetMapFieldDefinitions()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapFieldDefinitions", DefinitionNamespace + "MapFieldDefinition", x => new MapFieldDefinitionType(Context, Host, x));
        }

        private MapMarkerTemplateType GetMapMarkerTemplate()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapMarkerTemplate");
            return new MapMarkerTemplateType(Context, Host, definition);
        }

        private MapPolygonRulesType GetMapPolygonRules()
        {
            // Element returns only the first matching child, or null when there is none, and the
            // result is passed on unchanged; the other single-child getters behave the same way.
            var definition = Definition.Element(DefinitionNamespace + "MapPolygonRules");
            return new MapPolygonRulesType(Context, Host, definition);
        }

        private IEnumerable<MapPolygonType> GetMapPolygons()
        {
            // Each MapPolygonType has lazy members of its own, so the tree below this layer is
            // built level by level, only as far as callers read it.
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapPolygons", DefinitionNamespace + "MapPolygon", x => new MapPolygonType(Context, Host, x));
        }

        private MapPolygonTemplateType GetMapPolygonTemplate()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapPolygonTemplate");
            return new MapPolygonTemplateType(Context, Host, definition);
        }

        private MapShapefileType GetMapShapefile()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapShapefile");
            return new MapShapefileType(Context, Host, definition);
        }

        private MapSpatialDataRegionType GetMapSpatialDataRegion()
        {
            var definition  = Definition.Element(DefinitionNamespace + "MapSpatialDataRegion");
            return new MapSpatialDataRegionType(Context, Host, definition);
        }

        private MapSpatialDataSetType GetMapSpatialDataSet()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapSpatialDataSet");
            return new MapSpatialDataSetType(Context, Host, definition);
        }
        #endregion
    }
}
