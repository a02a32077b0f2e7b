/*
 * Describes a spatial data set source. DataSetName and SpatialField are re-read as strings on each
 * access, while the MapFieldNames list of plain strings is fetched once, lazily, and cached.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapSpatialDataSetType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<string>> m_mapFieldNames;

        public MapSpatialDataSetType(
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

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public IEnumerable<string> MapFieldNames => m_mapFieldNames.Value;

        public string SpatialField => Definition.ElementValueRawSafe(DefinitionNamespace + "SpatialField");


        /// <summary>
        /// Uses the same MapFieldNames and MapFieldName lookup as MapShapefileType and returns text
        /// values, not models.
        /// </summary>
        private IEnumerable<string> GetMapFieldNames() =>
            Definition.ElementValuesRawSafe(
                DefinitionNamespace + "MapFieldNames",
                DefinitionNamespace + "MapFieldName");
    }
}
