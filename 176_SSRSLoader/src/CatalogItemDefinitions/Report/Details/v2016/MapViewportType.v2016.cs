/*
 * Wraps a map viewport element and exposes its layout, projection, zoom, view and grid settings.
 * Plain settings are returned as raw strings read from the XML on every access, so they follow
 * later edits to the element. Nested parts are built lazily by the private Get methods: the
 * custom, data-bound and element views, limits, location, size, style, and the meridian and
 * parallel grid lines. Each Get method finds one namespaced child element and wraps it with this
 * object's Context and Host. A built child is cached in its Lazy field and returned unchanged on
 * later reads.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapViewportType : XmlDefinitionBase
    {
        private readonly Lazy<MapCustomViewType> m_mapCustomView;
        private readonly Lazy<MapDataBoundViewType> m_mapDataBoundView;
        private readonly Lazy<MapElementViewType> m_mapElementView;
        private readonly Lazy<MapLimitsType> m_mapLimits;
        private readonly Lazy<MapLocationType> m_mapLocation;
        /// <summary>
        /// Meridians and parallels share MapGridLinesType; only the element name each Get method
        /// looks up tells them apart.
        /// </summary>
        private readonly Lazy<MapGridLinesType> m_mapMeridians;
        private readonly Lazy<MapGridLinesType> m_mapParallels;
        private readonly Lazy<MapSizeType> m_mapSize;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// The constructor only registers the factories and searches for no child element yet. Each
        /// child is built when its property is first read, so any failure while building it
        /// surfaces at that read rather than during construction.
        /// </summary>
        public MapViewportType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
            m_mapSize = new Lazy<MapSizeType>(GetMapSize);
            m_mapCustomView = new Lazy<MapCustomViewType>(GetMapCustomView);
            m_mapElementView = new Lazy<MapElementViewType>(GetMapElementView);
            m_mapDataBoundView = new Lazy<MapDataBoundViewType>(GetMapDataBoundView);
            m_mapLimits = new Lazy<MapLimitsType>(GetMapLimits);
            m_mapMeridians = new Lazy<MapGridLinesType>(GetMapMeridians);
            m_mapParallels = new Lazy<MapGridLinesType>(GetMapParallels);
        }
        
        /// <summary>
        /// Returned as the element's raw text with no parsing; converting margins, zoom or
        /// resolution values to numbers is left to callers.
        /// </summary>
        public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "BottomMargin");

        public string ContentMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "ContentMargin");

        public string GridUnderContent => Definition.ElementValueRawSafe(DefinitionNamespace + "GridUnderContent");

        public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "LeftMargin");

        public string MapCoordinateSystem => Definition.ElementValueRawSafe(DefinitionNamespace + "MapCoordinateSystem");

        /// <summary>
        /// Each view property builds its wrapper independently, so reading MapCustomView does not
        /// build MapDataBoundView or MapElementView.
        /// </summary>
        public MapCustomViewType MapCustomView => m_mapCustomView.Value;

        public MapDataBoundViewType MapDataBoundView => m_mapDataBoundView.Value;

        public MapElementViewType MapElementView => m_mapElementView.Value;

        public MapLimitsType MapLimits => m_mapLimits.Value;

        public MapLocationType MapLocation => m_mapLocation.Value;

        public MapGridLinesType MapMeridians => m_mapMeridians.Value;

        public MapGridLinesType MapParallels => m_mapParallels.Value;

        public string MapProjection => Definition.ElementValueRawSafe(DefinitionNamespace + "MapProjection");

        public MapSizeType MapSize => m_mapSize.Value;

        public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

        public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

        /// <summary>
        /// ProjectionCenterX and ProjectionCenterY are read as two independent strings from
        /// separate child elements.
        /// </summary>
        public string ProjectionCenterX => Definition.ElementValueRawSafe(DefinitionNamespace + "ProjectionCenterX");

        public string ProjectionCenterY => Definition.ElementValueRawSafe(DefinitionNamespace + "ProjectionCenterY");

        public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "RightMargin");

        public string SimplificationResolution => Definition.ElementValueRawSafe(DefinitionNamespace + "SimplificationResolution");

        public StyleType Style => m_style.Value;

        public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "TopMargin");

        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        /// <summary>
        /// Like the other Get methods, this looks up one child by its namespaced name. It passes
        /// whatever XElement.Element returns to the wrapper's constructor, including null when the
        /// child is absent.
        /// </summary>
        private MapCustomViewType GetMapCustomView()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapCustomView");

            return new MapCustomViewType(Context, Host, definition);
        }

        private MapDataBoundViewType GetMapDataBoundView()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapDataBoundView");

            return new MapDataBoundViewType(Context, Host, definition);
        }

        private MapElementViewType GetMapElementView()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapElementView");

            return new MapElementViewType(Context, Host, definition);
        }

        private MapLimitsType GetMapLimits()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapLimits");

            return new MapLimitsType(Context, Host, definition);
        }

        private MapLocationType GetMapLocation()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapLocation");

            return new MapLocationType(Context, Host, definition);
        }

        private MapGridLinesType GetMapMeridians()
        {
            // Reads the MapMeridians child; GetMapParallels below differs only in reading
            // MapParallels, so swapping the names would swap the two properties.
            var definition = Definition.Element(DefinitionNamespace + "MapMeridians");

            return new MapGridLinesType(Context, Host, definition);
        }

        private MapGridLinesType GetMapParallels()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapParallels");

            return new MapGridLinesType(Context, Host, definition);
        }

        private MapSizeType GetMapSize()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapSize");

            return new MapSizeType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
