/*
 * Models a map marker. MapMarkerStyle is read as a raw string on each access, and the
 * MapMarkerImage child is wrapped in a MapMarkerImageType on first access and cached. The image
 * model is created whatever MapMarkerStyle holds, since the style value is never consulted here.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapMarkerType : XmlDefinitionBase
    {
        private readonly Lazy<MapMarkerImageType> m_mapMarkerImage;
    
        public MapMarkerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapMarkerImage = new Lazy<MapMarkerImageType>(GetMapMarkerImage);
        }

        public MapMarkerImageType MapMarkerImage => m_mapMarkerImage.Value;

        public string MapMarkerStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "MapMarkerStyle");

        /// <summary>
        /// Uses the first direct MapMarkerImage child, or null when there is none. The image model
        /// is constructed in either case.
        /// </summary>
        private MapMarkerImageType GetMapMarkerImage()
        {
            var maybeMapMarkerImage = Definition.Element(DefinitionNamespace + "MapMarkerImage");
            var mapMarkerImage = new MapMarkerImageType(Context, Host, maybeMapMarkerImage);
    
            return mapMarkerImage;
        }
    }
}
