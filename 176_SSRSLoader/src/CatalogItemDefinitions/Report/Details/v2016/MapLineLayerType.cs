/*
 * Models a map line layer element, the largest wrapper here. Eight nested parts are held in Lazy
 * fields: three lists built by ElementModelsSafe from a container element and its items, and five
 * single wrappers built from one child each. Each part is created on the first read of its
 * property and reused afterwards, and every nested object receives this layer's Context and Host.
 * Scalar settings such as zoom range, transparency and visibility mode are read from the XML as
 * strings on each access.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLineLayerType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapBindingFieldPairType>> m_mapBindingFieldPairs;
        private readonly Lazy<IEnumerable<MapFieldDefinitionType>> m_mapFieldDefinitions;
        private readonly Lazy<MapLineRulesType> m_mapLineRules;
        private readonly Lazy<IEnumerable<MapLineType>> m_mapLines;
        private readonly Lazy<MapLineTemplateType> m_mapLineTemplate;
        private readonly Lazy<MapShapefileType> m_mapShapefile;
        private readonly Lazy<MapSpatialDataRegionType> m_mapSpatialDataRegion;
        private readonly Lazy<MapSpatialDataSetType> m_mapSpatialDataSet;

        /// <summary>
        /// Only the Lazy fields are set here; the XML is not searched until a property is read, so
        /// building a layer whose parts are never used stays cheap.
        /// </summary>
        public MapLineLayerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapShapefile = new Lazy<MapShapefileType>(GetMapShapefile);
            m_mapSpatialDataSet = new Lazy<MapSpatialDataSetType>(GetMapSpatialDataSet);
            m_mapSpatialDataRegion = new Lazy<MapSpatialDataRegionType>(GetMapSpatialDataRegion);
            m_mapLineTemplate = new Lazy<MapLineTemplateType>(GetMapLineTemplate);
            m_mapLineRules = new Lazy<MapLineRulesType>(GetMapLineRules);
            m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);
            m_mapFieldDefinitions = new Lazy<IEnumerable<MapFieldDefinitionType>>(GetMapFieldDefinitions);
            m_mapLines = new Lazy<IEnumerable<MapLineType>>(GetMapLines);
        }

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");
        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");
        public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;

        /// <summary>
        /// MapDataRegionName is only the text naming a data region; no link to a MapDataRegionType
        /// object is made here.
        /// </summary>
        public string MapDataRegionName => Definition.ElementValueRawSafe(DefinitionNamespace + "MapDataRegionName");
        public IEnumerable<MapFieldDefinitionType> MapFieldDefinitions => m_mapFieldDefinitions.Value;
        public MapLineRulesType MapLineRules => m_mapLineRules.Value;
        public IEnumerable<MapLineType> MapLines => m_mapLines.Value;
        public MapLineTemplateType MapLineTemplate => m_mapLineTemplate.Value;
        public MapShapefileType MapShapefile => m_mapShapefile.Value;
        public MapSpatialDataRegionType MapSpatialDataRegion => m_mapSpatialDataRegion.Value;
        public MapSpatialDataSetType MapSpatialDataSet => m_mapSpatialDataSet.Value;
        /// <summary>
        /// MinimumZoom and MaximumZoom are separate raw strings, and their order or range is not
        /// checked.
        /// </summary>
        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");
        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");
        /// <summary>
        /// Requires a Name attribute; without it Attribute returns null and this property throws
        /// NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;
        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");
        public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

        private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs()
        {
            // Each item element is turned into a MapBindingFieldPairType by the lambda, which
            // closes over this layer's Context and Host.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "MapBindingFieldPairs",
                DefinitionNamespace + "MapBindingFieldPair",
                x => new MapBindingFieldPairType(Context, Host, x));
        }

        private IEnumerable<MapFieldDefinitionType> GetMapFieldDefinitions()
        {
            // Same pattern, with MapFieldDefinitions as the container and MapFieldDefinition as
            // each item, producing MapFieldDefinitionType objects.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "MapFieldDefinitions",
                DefinitionNamespace + "MapFieldDefinition",
                x => new MapFieldDefinitionType(Context, Host, x));
        }

        private MapLineRulesType GetMapLineRules()
        {
            var element = Definition.Element(DefinitionNamespace + "MapLineRules");
            return new MapLineRulesType(Context, Host, element);
        }

        private IEnumerable<MapLineType> GetMapLines()
        {
            // MapLines holds the line items; each MapLine element becomes one MapLineType, and
            // Lazy caches the returned sequence.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "MapLines",
                DefinitionNamespace + "MapLine",
                x => new MapLineType(Context, Host, x));
        }

        private MapLineTemplateType GetMapLineTemplate()
        {
            var element = Definition.Element(DefinitionNamespace + "MapLineTemplate");
            return new MapLineTemplateType(Context, Host, element);
        }

        private MapShapefileType GetMapShapefile()
        {
            // Element yields null when the layer has no MapShapefile child, but the wrapper is
            // still created, so MapShapefile never returns null.
            var element = Definition.Element(DefinitionNamespace + "MapShapefile");
            return new MapShapefileType(Context, Host, element);
        }

        private MapSpatialDataRegionType GetMapSpatialDataRegion()
        {
            // MapSpatialDataRegion, MapSpatialDataSet, MapLineTemplate and MapLineRules follow the
            // same rule: a missing child gives a wrapper around null, not a null property.
            var element = Definition.Element(DefinitionNamespace + "MapSpatialDataRegion");
            return new MapSpatialDataRegionType(Context, Host, element);
        }

        private MapSpatialDataSetType GetMapSpatialDataSet()
        {
            var element = Definition.Element(DefinitionNamespace + "MapSpatialDataSet");
            return new MapSpatialDataSetType(Context, Host, element);
        }
    }
}
