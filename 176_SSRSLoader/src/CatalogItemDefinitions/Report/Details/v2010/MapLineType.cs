/*
 * Wraps one line of a map line layer. Its MapFields are built through ElementModelsSafe from a
 * MapFields container of MapField items, and its MapLineTemplate from the child element of that
 * name; both are made on first access and then cached. UseCustomLineTemplate and VectorData are
 * read as strings on each access.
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

        /// <summary>
        /// UseCustomLineTemplate is returned as raw text, and MapLineTemplate is available whatever
        /// this value says, so callers decide whether to use the template.
        /// </summary>
        public string UseCustomLineTemplate => Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomLineTemplate");

        public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");

        private IEnumerable<MapFieldType> GetMapFields()
        {
            // Each MapField item is wrapped with the same Context and Host as this line.
            var mapFields = Definition.ElementModelsSafe(DefinitionNamespace + "MapFields", DefinitionNamespace + "MapField", x => new MapFieldType(Context, Host, x));
            return mapFields;
        }

        private MapLineTemplateType GetMapLineTemplate()
        {
            var mapLineTemplate = Definition.ElementSafe(DefinitionNamespace + "MapLineTemplate");
            return new MapLineTemplateType(Context, Host, mapLineTemplate);
        }

    }
}
