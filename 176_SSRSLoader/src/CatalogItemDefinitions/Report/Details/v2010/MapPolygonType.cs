/*
 * Models a single polygon item inside a polygon layer. Its vector data and template flags are
 * string properties read on demand. Its own polygon template, marker template and MapField list
 * are built lazily from child elements and cached. MapPolygonLayerType creates one instance per
 * MapPolygon element and hands down its Context and Host.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapPolygonType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapFieldType>> m_mapFields;
        private readonly Lazy<MapMarkerTemplateType> m_mapMarkerTemplate;
        private readonly Lazy<MapPolygonTemplateType> m_mapPolygonTemplate;

        public MapPolygonType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
            m_mapPolygonTemplate = new Lazy<MapPolygonTemplateType>(GetMapPolygonTemplate);
            m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
            m_mapFields = new Lazy<IEnumerable<MapFieldType>>(GetMapFields);
        }

        public IEnumerable<MapFieldType> MapFields => m_mapFields.Value;

        public MapMarkerTemplateType MapMarkerTemplate => m_mapMarkerTemplate.Value;

        public MapPolygonTemplateType MapPolygonTemplate => m_mapPolygonTemplate.Value;

        /// <summary>
        /// These flags are plain text, and no code here chooses between this polygon's templates
        /// and the layer's. That choice falls to the caller.
        /// </summary>
        public string UseCustomCenterPointTemplate =>
            Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomCenterPointTemplate");

        public string UseCustomPolygonTemplate => Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomPolygonTemplate");

        /// <summary>
        /// VectorData is returned as the element's text, and nothing here decodes it.
        /// </summary>
        public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");

        /// <summary>
        /// MapFields is the container name and MapField the item name. Each item is wrapped as a
        /// MapFieldType with this polygon's Context and Host.
        /// </summary>
        private IEnumerable<MapFieldType> GetMapFields() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "MapFields",
                DefinitionNamespace + "MapField",
                x => new MapFieldType(
                    Context,
                    Host,
                    x));

        private MapMarkerTemplateType GetMapMarkerTemplate() =>
            new MapMarkerTemplateType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapMarkerTemplate"));

        private MapPolygonTemplateType GetMapPolygonTemplate() =>
            new MapPolygonTemplateType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapPolygonTemplate"));
    }
}
