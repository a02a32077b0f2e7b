/*
 * Exposes one map polygon layer element of a report definition as a read-only object model. Scalar
 * settings such as zoom limits, transparency and visibility are string properties that query the
 * element each time they are read. Nested parts such as the shapefile, spatial data set or region,
 * templates, rules and the polygon, field and binding lists sit behind Lazy fields, so each is
 * built at most once, on first access. Every nested model receives this layer's Context and Host
 * along with its child element, so the whole tree shares one context and one owning catalog item.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapPolygonLayerType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy uses the default thread-safe mode, so concurrent first reads still run the
        /// factory once and every later read returns the same cached object. If a factory throws,
        /// that same exception is rethrown on every later read of the property.
        /// </summary>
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

        public MapPolygonLayerType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
            // Only factories are registered here, and no child element is looked up until its
            // property is first read. The order of the assignments below therefore has no effect
            // on behaviour.
            m_mapShapefile = new Lazy<MapShapefileType>(GetMapShapefile);
            m_mapSpatialDataSet = new Lazy<MapSpatialDataSetType>(GetMapSpatialDataSet);
            m_mapSpatialDataRegion = new Lazy<MapSpatialDataRegionType>(GetMapSpatialDataRegion);
            m_mapPolygonTemplate = new Lazy<MapPolygonTemplateType>(GetMapPolygonTemplate);
            m_mapPolygonRules = new Lazy<MapPolygonRulesType>(GetMapPolygonRules);
            m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
            // The center point rules are read from the MapCenterPointRules child element, which is
            // named after the property, so renaming either side breaks the link.
            m_mapCenterPointRules = new Lazy<MapPointRulesType>(GetMapCenterPointRules);
            m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);
            m_mapFieldDefinitions = new Lazy<IEnumerable<MapFieldDefinitionType>>(GetMapFieldDefinitions);
            m_mapPolygons = new Lazy<IEnumerable<MapPolygonType>>(GetMapPolygons);
        }

        /// <summary>
        /// Scalar properties are not cached: each read queries Definition again and returns the
        /// text as a string, leaving any conversion to the caller.
        /// </summary>
        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;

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
        /// Both zoom values come back as unparsed text, so "50" stays the string "50". Comparing
        /// MinimumZoom with MaximumZoom needs a numeric conversion by the caller.
        /// </summary>
        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

        /// <summary>
        /// Name comes from an XML attribute, not a child element, and uses the attribute's Value
        /// directly. XElement.Attribute returns null when the attribute is absent, so reading Name
        /// on such an element throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

        /// <summary>
        /// The first name is the collection element and the second the item element. The lambda
        /// wraps each item element it receives in a MapBindingFieldPairType that shares this
        /// layer's Context and Host.
        /// </summary>
        private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "MapBindingFieldPairs",
                DefinitionNamespace + "MapBindingFieldPair",
                x => new MapBindingFieldPairType(
                    Context,
                    Host,
                    x));

        /// <summary>
        /// Reads MapCenterPointRules to back MapCenterPointRules; the Safe lookup passes whatever it
        /// finds, possibly nothing, to the nested model.
        /// </summary>
        private MapPointRulesType GetMapCenterPointRules() =>
            new MapPointRulesType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapCenterPointRules"));

        /// <summary>
        /// Follows the same collection pattern as GetMapBindingFieldPairs, for the
        /// MapFieldDefinitions and MapFieldDefinition pair.
        /// </summary>
        private IEnumerable<MapFieldDefinitionType> GetMapFieldDefinitions() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "MapFieldDefinitions",
                DefinitionNamespace + "MapFieldDefinition",
                x => new MapFieldDefinitionType(
                    Context,
                    Host,
                    x));

        /// <summary>
        /// The layer-level marker and polygon templates are separate objects from the ones each
        /// MapPolygonType builds from its own child elements.
        /// </summary>
        private MapMarkerTemplateType GetMapMarkerTemplate() =>
            new MapMarkerTemplateType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapMarkerTemplate"));

        private MapPolygonRulesType GetMapPolygonRules() =>
            new MapPolygonRulesType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapPolygonRules"));

        /// <summary>
        /// Each MapPolygon item becomes a MapPolygonType, which in turn lazily builds its own
        /// templates and field list when they are read.
        /// </summary>
        private IEnumerable<MapPolygonType> GetMapPolygons() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "MapPolygons",
                DefinitionNamespace + "MapPolygon",
                x => new MapPolygonType(
                    Context,
                    Host,
                    x));

        private MapPolygonTemplateType GetMapPolygonTemplate() =>
            new MapPolygonTemplateType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapPolygonTemplate"));

        /// <summary>
        /// Shapefile, spatial data set and spatial data region are looked up and wrapped
        /// independently of one another. Because each factory always calls a constructor, the
        /// property never returns null, whichever child the element actually holds.
        /// </summary>
        private MapShapefileType GetMapShapefile() =>
            new MapShapefileType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapShapefile"));

        private MapSpatialDataRegionType GetMapSpatialDataRegion() =>
            new MapSpatialDataRegionType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapSpatialDataRegion"));

        private MapSpatialDataSetType GetMapSpatialDataSet() =>
            new MapSpatialDataSetType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapSpatialDataSet"));
    }
}
