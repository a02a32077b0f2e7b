/*
 * Models a spatial data set source for a map layer. The data set name and spatial field are text
 * read on each access, while the map field name list is built once through a Lazy field and then
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapSpatialDataSetType : XmlDefinitionBase
    {

        public MapSpatialDataSetType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            m_mapFieldNames = new Lazy<IEnumerable<string>>(GetMapFieldNames);
        }

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public IEnumerable<string> MapFieldNames => m_mapFieldNames.Value;

        public string SpatialField => Definition.ElementValueRawSafe(DefinitionNamespace + "SpatialField");
        
        #region Private Members
        private readonly Lazy<IEnumerable<string>> m_mapFieldNames;

        private IEnumerable<string> GetMapFieldNames()
        {
            // Uses the same MapFieldNames and MapFieldName pair as MapShapefileType, so both
            // sources expose their field names the same way.
            return Definition.ElementValuesRawSafe(DefinitionNamespace + "MapFieldNames", DefinitionNamespace + "MapFieldName");
        }
        #endregion

    }
}
