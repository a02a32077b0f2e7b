/*
 * Models a map line element. The line template child and the list of map fields are built on first
 * access and cached. UseCustomLineTemplate and VectorData are read as raw strings on each access.
 * The template model is created whether or not UseCustomLineTemplate is set, since nothing here
 * consults that flag.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLineType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapFieldType>> m_mapFields;
        private readonly Lazy<MapLineTemplateType> m_mapLineTemplate;
    
        public MapLineType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapLineTemplate = new Lazy<MapLineTemplateType>(GetMapLineTemplate);
            m_mapFields = new Lazy<IEnumerable<MapFieldType>>(GetMapFields);
        }

        public IEnumerable<MapFieldType> MapFields => m_mapFields.Value;

        public MapLineTemplateType MapLineTemplate => m_mapLineTemplate.Value;

        public string UseCustomLineTemplate => Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomLineTemplate");

        public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");

        /// <summary>
        /// Delegates to ElementModelsSafe with the wrapper name MapFields and the item name
        /// MapField. The factory wraps each item element in a MapFieldType that shares this
        /// object's Context and Host. The resulting sequence is stored by m_mapFields, so later
        /// reads of MapFields return that same object.
        /// </summary>
        private IEnumerable<MapFieldType> GetMapFields()
        {
            var maybeMapFields = Definition.ElementModelsSafe(
                DefinitionNamespace + "MapFields",
                DefinitionNamespace + "MapField",
                x => new MapFieldType(Context, Host, x));
    
            return maybeMapFields;
        }

        private MapLineTemplateType GetMapLineTemplate()
        {
            var maybeMapLineTemplate = Definition.Element(DefinitionNamespace + "MapLineTemplate");
            var mapLineTemplate = new MapLineTemplateType(Context, Host, maybeMapLineTemplate);
    
            return mapLineTemplate;
        }
    }
}
