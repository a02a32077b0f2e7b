/*
 * Wraps a spatial data region element and exposes only its VectorData child, read as text on each
 * access with no caching or conversion.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    public class MapSpatialDataRegionType : XmlDefinitionBase
    {
        public MapSpatialDataRegionType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
        }

        public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");
    }
}
