/*
 * Models the shapefile source of a polygon layer. Source is read from the XML on each access,
 * while the list of map field names is read once and cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapShapefileType : XmlDefinitionBase
    {

        public MapShapefileType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            m_mapFieldNames = new Lazy<IEnumerable<string>>(GetMapFieldNames);
        }

        public IEnumerable<string> MapFieldNames => m_mapFieldNames.Value;

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        #region Private Members
        private readonly Lazy<IEnumerable<string>> m_mapFieldNames;

        private IEnumerable<string> GetMapFieldNames()
        {
            // ElementValuesRawSafe is given the MapFieldNames container and MapFieldName item
            // names and yields plain strings instead of wrapper models.
            return Definition.ElementValuesRawSafe(DefinitionNamespace + "MapFieldNames", DefinitionNamespace + "MapFieldName");
        }
        #endregion
    }
}
