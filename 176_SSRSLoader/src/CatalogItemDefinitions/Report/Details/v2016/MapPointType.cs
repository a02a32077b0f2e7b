/*
 * Wraps one map point element from a report definition as a read-only model. Scalar settings such
 * as VectorData are looked up in the XML on every read. The nested marker template and the field
 * list are built once, on first access, through Lazy fields set up in the constructor, and are
 * then reused. Each lookup qualifies the element name with DefinitionNamespace, so a child in any
 * other namespace is not matched.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapPointType : XmlDefinitionBase
    {

        public MapPointType(Context context, ICatalogItem host, XElement definition) :
            base(context, host, definition)
        {
            m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
            m_mapFields = new Lazy<IEnumerable<MapFieldType>>(GetMapFields);
        }

        public IEnumerable<MapFieldType> MapFields => m_mapFields.Value;

        public MapMarkerTemplateType MapMarkerTemplate => m_mapMarkerTemplate.Value;

        public string UseCustomPointTemplate => Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomPointTemplate");

        public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");
        
        #region Private Members
        private readonly Lazy<IEnumerable<MapFieldType>> m_mapFields;
        private readonly Lazy<MapMarkerTemplateType> m_mapMarkerTemplate;

        private IEnumerable<MapFieldType> GetMapFields()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapFields", DefinitionNamespace + "MapField", x => new MapFieldType(Context, Host, x));
        }

        private MapMarkerTemplateType GetMapMarkerTemplate()
        {
            // XElement.Element returns null when there is no MapMarkerTemplate child, and that
            // null is passed to the MapMarkerTemplateType constructor unchanged.
            var definition = Definition.Element(DefinitionNamespace + "MapMarkerTemplate");
            return new MapMarkerTemplateType(Context, Host, definition);
        }
        #endregion
    }
}
