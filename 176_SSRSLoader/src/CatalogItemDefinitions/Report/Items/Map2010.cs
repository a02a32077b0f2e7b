/*
 * Presents a map report item from its XML definition as typed properties. Text settings are read
 * as raw strings on each access, and the two element-count limits are parsed to integers on each
 * access. The layers, viewport, scales, border skin and page break sections, plus the data region,
 * legend and title lists, are built into models on first request and then cached through Lazy<T>.
 * The constructor only registers the factories, so no child element is inspected until its
 * property is used, and every model shares this item's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Not abstract, so it can be instantiated directly.
    /// </summary>
    public class Map2010 : Item2010Base, IMap
    {
        /// <summary>
        /// Each field caches one built section or list; a factory runs at most once, and later
        /// reads reuse its result or its exception.
        /// </summary>
        private readonly Lazy<MapBorderSkinType> m_mapBorderSkin;
        private readonly Lazy<MapColorScaleType> m_mapColorScale;
        private readonly Lazy<IEnumerable<MapDataRegionType>> m_mapDataRegions;
        private readonly Lazy<MapDistanceScaleType> m_mapDistanceScale;
        private readonly Lazy<MapLayersType> m_mapLayers;
        private readonly Lazy<IEnumerable<MapLegendType>> m_mapLegends;
        private readonly Lazy<IEnumerable<MapTitleType>> m_mapTitles;
        private readonly Lazy<MapViewportType> m_mapViewport;
        private readonly Lazy<PageBreakType> m_pageBreak;

        public Map2010(Context context, ICatalogItem host, XElement definition, IItem parent) :
            base(context, host, definition, parent)
        {
            // Assignment order does not matter, because none of these factories is invoked during
            // construction.
            m_pageBreak = new Lazy<PageBreakType>(GetPageBreak);
            m_mapLayers = new Lazy<MapLayersType>(GetMapLayers);
            m_mapViewport = new Lazy<MapViewportType>(GetMapViewport);
            m_mapDistanceScale = new Lazy<MapDistanceScaleType>(GetMapDistanceScale);
            m_mapColorScale = new Lazy<MapColorScaleType>(GetMapColorScale);
            m_mapBorderSkin = new Lazy<MapBorderSkinType>(GetMapBorderSkin);
            m_mapDataRegions = new Lazy<IEnumerable<MapDataRegionType>>(GetMapDataRegions);
            m_mapLegends = new Lazy<IEnumerable<MapLegendType>>(GetMapLegends);
            m_mapTitles = new Lazy<IEnumerable<MapTitleType>>(GetMapTitles);
        }

        public string AntiAliasing => Definition.ElementValueRawSafe(DefinitionNamespace + "AntiAliasing");

        public MapBorderSkinType MapBorderSkin => m_mapBorderSkin.Value;

        public MapColorScaleType MapColorScale => m_mapColorScale.Value;

        public IEnumerable<MapDataRegionType> MapDataRegions => m_mapDataRegions.Value;

        public MapDistanceScaleType MapDistanceScale => m_mapDistanceScale.Value;

        public MapLayersType MapLayers => m_mapLayers.Value;

        public IEnumerable<MapLegendType> MapLegends => m_mapLegends.Value;

        public IEnumerable<MapTitleType> MapTitles => m_mapTitles.Value;

        public MapViewportType MapViewport => m_mapViewport.Value;

        /// <summary>
        /// Not cached: every read looks the element up again and converts its text with int.Parse.
        /// For example, a value of 5000 yields 5000, and repeated reads repeat the parse.
        /// </summary>
        public int MaximumSpatialElementCount =>
            Definition.ElementValueSafe(DefinitionNamespace + "MaximumSpatialElementCount", int.Parse);

        public int MaximumTotalPointCount =>
            Definition.ElementValueSafe(DefinitionNamespace + "MaximumTotalPointCount", int.Parse);

        public PageBreakType PageBreak => m_pageBreak.Value;

        /// <summary>
        /// PageName, ShadowIntensity, TextAntiAliasingQuality and TileLanguage stay raw strings
        /// with no validation or conversion.
        /// </summary>
        public string PageName => Definition.ElementValueRawSafe(DefinitionNamespace + "PageName");

        public string ShadowIntensity => Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowIntensity");

        public string TextAntiAliasingQuality =>
            Definition.ElementValueRawSafe(DefinitionNamespace + "TextAntiAliasingQuality");

        public string TileLanguage => Definition.ElementValueRawSafe(DefinitionNamespace + "TileLanguage");

        private MapBorderSkinType GetMapBorderSkin()
        {
            // Single sections are found with ElementSafe rather than a plain Element lookup, and
            // whatever it returns goes unchanged to the model constructor.
            var mapBorderSkinTypeElement = Definition.ElementSafe(DefinitionNamespace + "MapBorderSkin");
            return new MapBorderSkinType(Context, Host, mapBorderSkinTypeElement);
        }

        private MapColorScaleType GetMapColorScale()
        {
            var mapColorScaleTypeElement = Definition.ElementSafe(DefinitionNamespace + "MapColorScale");
            return new MapColorScaleType(Context, Host, mapColorScaleTypeElement);
        }

        private IEnumerable<MapDataRegionType> GetMapDataRegions()
        {
            // Takes the MapDataRegions container name and the per-entry MapDataRegion name,
            // creating one MapDataRegionType per entry with the shared Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapDataRegions", DefinitionNamespace + "MapDataRegion",
                x => new MapDataRegionType(Context, Host, x));
        }

        private MapDistanceScaleType GetMapDistanceScale()
        {
            var mapDistanceScaleTypeElement = Definition.ElementSafe(DefinitionNamespace + "MapDistanceScale");
            return new MapDistanceScaleType(Context, Host, mapDistanceScaleTypeElement);
        }

        private MapLayersType GetMapLayers()
        {
            var mapLayersTypeElement = Definition.ElementSafe(DefinitionNamespace + "MapLayers");
            // MapLayers is modelled as a single section object rather than a list, so the
            // individual layers are reached through MapLayersType, not through this class.
            return new MapLayersType(Context, Host, mapLayersTypeElement);
        }

        private IEnumerable<MapLegendType> GetMapLegends()
        {
            // Legends and titles follow the same container-plus-entry pattern as data regions;
            // each resulting list is computed once and then held by its Lazy field.
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapLegends", DefinitionNamespace + "MapLegend",
                x => new MapLegendType(Context, Host, x));
        }

        private IEnumerable<MapTitleType> GetMapTitles()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapTitles", DefinitionNamespace + "MapTitle", x => new MapTitleType(Context, Host, x));
        }

        private MapViewportType GetMapViewport()
        {
            var mapViewportTypeElement = Definition.ElementSafe(DefinitionNamespace + "MapViewport");
            return new MapViewportType(Context, Host, mapViewportTypeElement);
        }

        private PageBreakType GetPageBreak()
        {
            var pageBreakTypeElement = Definition.ElementSafe(DefinitionNamespace + "PageBreak");
            // m_pageBreak caches this, so the model is built once however often PageBreak is read.
            return new PageBreakType(Context, Host, pageBreakTypeElement);
        }
    }
}
