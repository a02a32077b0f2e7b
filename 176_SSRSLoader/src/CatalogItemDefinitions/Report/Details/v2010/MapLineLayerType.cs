/*
 * Models a map line layer. Single children (shapefile, spatial data set, spatial data region, line
 * template and line rules) are each wrapped once, on first access. Repeating children (binding
 * field pairs, field definitions and lines) are built by ElementModelsSafe from a container
 * element name, a per-item element name and a factory lambda that wraps each item; the resulting
 * sequence is also held in a Lazy. Every nested wrapper receives this layer's Context and Host,
 * and scalar settings are read as strings on each access.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    #endregion

    public class MapLineLayerType : XmlDefinitionBase
    {
        /// <summary>
        /// The collection fields hold the IEnumerable returned by ElementModelsSafe, so the Lazy
        /// caches that sequence object from its first read.
        /// </summary>
        private readonly Lazy<IEnumerable<MapBindingFieldPairType>> m_mapBindingFieldPairs;
        private readonly Lazy<IEnumerable<MapFieldDefinitionType>> m_mapFieldDefinitions;
        private readonly Lazy<MapLineRulesType> m_mapLineRules;
        private readonly Lazy<IEnumerable<MapLineType>> m_mapLines;
        private readonly Lazy<MapLineTemplateType> m_mapLineTemplate;
        private readonly Lazy<MapShapefileType> m_mapShapefile;
        private readonly Lazy<MapSpatialDataRegionType> m_mapSpatialDataRegion;
        private readonly Lazy<MapSpatialDataSetType> m_mapSpatialDataSet;

        public MapLineLayerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapShapefile = new Lazy<MapShapefileType>(GetMapShapefile);
            m_mapSpatialDataSet = new Lazy<MapSpatialDataSetType>(GetMapSpatialDataSet);
            m_mapSpatialDataRegion = new Lazy<MapSpatialDataRegionType>(GetMapSpatialDataRegion);
            m_mapLineTemplate = new Lazy<MapLineTemplateType>(GetMapLineTemplate);
            m_mapLineRules = new Lazy<MapLineRulesType>(GetMapLineRules);
            // Factories are registered here but none run yet; a layer whose MapLines are never
            // read never touches its MapLines element.
            m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);
            m_mapFieldDefinitions = new Lazy<IEnumerable<MapFieldDefinitionType>>(GetMapFieldDefinitions);
            m_mapLines = new Lazy<IEnumerable<MapLineType>>(GetMapLines);
        }

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;

        public string MapDataRegionName => Definition.ElementValueRawSafe(DefinitionNamespace + "MapDataRegionName");

        public IEnumerable<MapFieldDefinitionType> MapFieldDefinitions => m_mapFieldDefinitions.Value;

        public MapLineRulesType MapLineRules => m_mapLineRules.Value;

        public IEnumerable<MapLineType> MapLines => m_mapLines.Value;

        public MapLineTemplateType MapLineTemplate => m_mapLineTemplate.Value;

        public MapShapefileType MapShapefile => m_mapShapefile.Value;

        public MapSpatialDataRegionType MapSpatialDataRegion => m_mapSpatialDataRegion.Value;

        public MapSpatialDataSetType MapSpatialDataSet => m_mapSpatialDataSet.Value;

        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

        /// <summary>
        /// Name is the unqualified Name attribute of the layer element. When the attribute is
        /// absent, Attribute returns null and reading Name throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute((XName) "Name").Value;

        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

        private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs()
        {
            // The first name is the container element and the second is the element for each pair,
            // for example a MapBindingFieldPairs child holding MapBindingFieldPair items. Each
            // item XElement is handed to the lambda, which captures this layer's Context and Host.
            var mapBindingFieldPairs = Definition.ElementModelsSafe(DefinitionNamespace + "MapBindingFieldPairs", DefinitionNamespace + "MapBindingFieldPair", x => new MapBindingFieldPairType(Context, Host, x));
            return mapBindingFieldPairs;
        }

        private IEnumerable<MapFieldDefinitionType> GetMapFieldDefinitions()
        {
            var mapFieldDefinitions = Definition.ElementModelsSafe(DefinitionNamespace + "MapFieldDefinitions", DefinitionNamespace + "MapFieldDefinition", x => new MapFieldDefinitionType(Context, Host, x));
            return mapFieldDefinitions;
        }

        private MapLineRulesType GetMapLineRules()
        {
            var mapLineRules = Definition.ElementSafe(DefinitionNamespace + "MapLineRules");
            return new MapLineRulesType(Context, Host, mapLineRules);
        }

        private IEnumerable<MapLineType> GetMapLines()
        {
            // Each MapLine item gets its own MapLineType, which can carry its own MapLineTemplate
            // next to the one on this layer.
            var mapLines = Definition.ElementModelsSafe(DefinitionNamespace + "MapLines", DefinitionNamespace + "MapLine", x => new MapLineType(Context, Host, x));
            return mapLines;
        }

        private MapLineTemplateType GetMapLineTemplate()
        {
            // This is the layer's own MapLineTemplate child, distinct from any template inside
            // individual MapLine items.
            var mapLineTemplate = Definition.ElementSafe(DefinitionNamespace + "MapLineTemplate");
            return new MapLineTemplateType(Context, Host, mapLineTemplate);
        }
        private MapShapefileType GetMapShapefile()
        {
            var mapShapefile = Definition.ElementSafe(DefinitionNamespace + "MapShapefile");
            return new MapShapefileType(Context, Host, mapShapefile);
        }

        private MapSpatialDataRegionType GetMapSpatialDataRegion()
        {
            var mapSpatialDataRegion = Definition.ElementSafe(DefinitionNamespace + "MapSpatialDataRegion");
            return new MapSpatialDataRegionType(Context, Host, mapSpatialDataRegion);
        }

        private MapSpatialDataSetType GetMapSpatialDataSet()
        {
            var mapSpatialDataSet = Definition.ElementSafe(DefinitionNamespace + "MapSpatialDataSet");
            return new MapSpatialDataSetType(Context, Host, mapSpatialDataSet);
        }
    }
}
