/*
 * Models a single polygon from a polygon layer's MapPolygons list. It carries its own polygon
 * template, marker template and field list, each built lazily and cached. Its flags and its
 * VectorData text are read from the XML on every access. No code here reads a UseCustom flag to
 * decide whether a template is used; flags and templates are just exposed side by side.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapPolygonType : XmlDefinitionBase
    {

        public MapPolygonType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            m_mapPolygonTemplate = new Lazy<MapPolygonTemplateType>(GetMapPolygonTemplate);
            m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
            m_mapFields = new Lazy<IEnumerable<MapFieldType>>(GetMapFields);
        }

        public IEnumerable<MapFieldType> MapFields => m_mapFields.Value;

        public MapMarkerTemplateType MapMarkerTemplate => m_mapMarkerTemplate.Value;

        public MapPolygonTemplateType MapPolygonTemplate => m_mapPolygonTemplate.Value;

        /// <summary>
        /// Both UseCustom flags are returned as raw text, not bool.
        /// </summary>
        public string UseCustomCenterPointTemplate => Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomCenterPointTemplate");

        public string UseCustomPolygonTemplate => Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomPolygonTemplate");

        public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");

        #region Private Members
        private readonly Lazy<IEnumerable<MapFieldType>> m_mapFields;
        private readonly Lazy<MapMarkerTemplateType> m_mapMarkerTemplate;
        private readonly Lazy<MapPolygonTemplateType> m_mapPolygonTemplate;

        private IEnumerable<MapFieldType> GetMapFields()
        {
            // Uses the same MapFields and MapField names as MapPointType, producing MapFieldType
            // items that share this polygon's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapFields", DefinitionNamespace + "MapField", x => new MapFieldType(Context, Host, x));
        }

        private MapMarkerTemplateType GetMapMarkerTemplate()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapMarkerTemplate");
            return new MapMarkerTemplateType(Context, Host, definition);
        }

        private MapPolygonTemplateType GetMapPolygonTemplate()
        {
            // This template is read from the polygon's own element, so it is always a different
            // object from the layer's MapPolygonTemplate, even when the XML content is the same.
            var definition = Definition.Element(DefinitionNamespace + "MapPolygonTemplate");
            return new MapPolygonTemplateType(Context, Host, definition);
        }
        #endregion
    }
}
