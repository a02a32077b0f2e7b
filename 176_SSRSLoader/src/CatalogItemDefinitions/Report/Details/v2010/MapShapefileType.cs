/*
 * Describes a shapefile source for a map layer. Source is read as text on each access, while the
 * MapFieldNames list is fetched once, lazily, as plain strings rather than models.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapShapefileType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<string>> m_mapFieldNames;

        public MapShapefileType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
            m_mapFieldNames = new Lazy<IEnumerable<string>>(GetMapFieldNames);
        }

        public IEnumerable<string> MapFieldNames => m_mapFieldNames.Value;

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");


        /// <summary>
        /// Reads text values instead of building models. The container is MapFieldNames and each
        /// item is a MapFieldName element.
        /// </summary>
        private IEnumerable<string> GetMapFieldNames() =>
            Definition.ElementValuesRawSafe(
                DefinitionNamespace + "MapFieldNames",
                DefinitionNamespace + "MapFieldName");
    }
}
