/*
 * Models a spatial data region and exposes only its VectorData text, which is read from the XML on
 * every access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapSpatialDataRegionType : XmlDefinitionBase
    {

        public MapSpatialDataRegionType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
        }

        public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");
    }
}
