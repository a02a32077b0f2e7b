/*
 * Exposes a map item from a 2016-schema report definition as typed properties over its XML
 * element. Simple settings such as AntiAliasing or PageName are read from child elements each time
 * they are accessed. Nested parts (layers, viewport, scales, border skin, page break) and repeated
 * parts (data regions, legends, titles) are wrapped in model objects that are built once, on first
 * access, through Lazy fields. Each model gets the same Context and Host as the map, so nested
 * objects stay tied to the same catalog item. Definition, DefinitionNamespace, Context and Host
 * come from the base class.
 */
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Map2016 : Item2016Base, IMap
    {
        /// <summary>
        /// Each Lazy holder is filled by its matching Get method the first time its property is
        /// read. With the default Lazy constructor, the factory runs at most once even under
        /// concurrent reads, and an exception it throws is cached and rethrown on later reads.
        /// </summary>
        private readonly System.Lazy<MapBorderSkinType> m_mapBorderSkin;
        private readonly System.Lazy<MapColorScaleType> m_mapColorScale;
        private readonly System.Lazy<IEnumerable<MapDataRegionType>> m_mapDataRegions;
        private readonly System.Lazy<MapDistanceScaleType> m_mapDistanceScale;
        private readonly System.Lazy<MapLayersType> m_mapLayers;
        private readonly System.Lazy<IEnumerable<MapLegendType>> m_mapLegends;
        private readonly System.Lazy<IEnumerable<MapTitleType>> m_mapTitles;
        private readonly System.Lazy<MapViewportType> m_mapViewport;
        private readonly System.Lazy<PageBreakType> m_pageBreak;

        /// <summary>
        /// The Lazy fields only store delegates here, so no XML is parsed during construction and
        /// the order of these assignments has no effect on the results.
        /// </summary>
        public Map2016(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
            m_pageBreak = new System.Lazy<PageBreakType>(GetPageBreak);
            m_mapLayers = new System.Lazy<MapLayersType>(GetMapLayers);
            m_mapViewport = new System.Lazy<MapViewportType>(GetMapViewport);
            m_mapDistanceScale = new System.Lazy<MapDistanceScaleType>(GetMapDistanceScale);
            m_mapColorScale = new System.Lazy<MapColorScaleType>(GetMapColorScale);
            m_mapBorderSkin = new System.Lazy<MapBorderSkinType>(GetMapBorderSkin);

            m_mapDataRegions = new System.Lazy<IEnumerable<MapDataRegionType>>(GetMapDataRegions);
            m_mapLegends = new System.Lazy<IEnumerable<MapLegendType>>(GetMapLegends);
            m_mapTitles = new System.Lazy<IEnumerable<MapTitleType>>(GetMapTitles);
        }

        /// <summary>
        /// This is the raw text of the AntiAliasing child, looked up in the definition's namespace;
        /// it is read again on every access and not cached.
        /// </summary>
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
        /// int.Parse is passed to the extension as the converter for the element text, with no
        /// explicit default value given.
        /// </summary>
        public int MaximumSpatialElementCount => Definition.ElementValueSafe(DefinitionNamespace + "MaximumSpatialElementCount", int.Parse);

        public int MaximumTotalPointCount => Definition.ElementValueSafe(DefinitionNamespace + "MaximumTotalPointCount", int.Parse);

        public PageBreakType PageBreak => m_pageBreak.Value;

        public string PageName => Definition.ElementValueRawSafe(DefinitionNamespace + "PageName");

        public string ShadowIntensity => Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowIntensity");

        public string TextAntiAliasingQuality => Definition.ElementValueRawSafe(DefinitionNamespace + "TextAntiAliasingQuality");

        public string TileLanguage => Definition.ElementValueRawSafe(DefinitionNamespace + "TileLanguage");

        /// <summary>
        /// XContainer.Element returns null when MapBorderSkin is absent, so the model can be built
        /// around a null element; the other single-element getters in this class use the same
        /// pattern.
        /// </summary>
        private MapBorderSkinType GetMapBorderSkin()
        {
            var e = Definition.Element(DefinitionNamespace + "MapBorderSkin");
            return new MapBorderSkinType(Context, Host, e);
        }

        private MapColorScaleType GetMapColorScale()
        {
            var e = Definition.Element(DefinitionNamespace + "MapColorScale");
            return new MapColorScaleType(Context, Host, e);
        }

        private IEnumerable<MapDataRegionType> GetMapDataRegions()
        {
            // Both the wrapper name MapDataRegions and the per-item name MapDataRegion are passed,
            // and the lambda turns each matching child into a model that shares this map's Context
            // and Host.
            return Definition.ElementModelsSafe<MapDataRegionType>(DefinitionNamespace + "MapDataRegions", DefinitionNamespace + "MapDataRegion", x => new MapDataRegionType(Context, Host, x));
        }

        private MapDistanceScaleType GetMapDistanceScale()
        {
            var e = Definition.Element(DefinitionNamespace + "MapDistanceScale");
            return new MapDistanceScaleType(Context, Host, e);
        }

        private MapLayersType GetMapLayers()
        {
            var e = Definition.Element(DefinitionNamespace + "MapLayers");
            return new MapLayersType(Context, Host, e);
        }

        private IEnumerable<MapLegendType> GetMapLegends()
        {
            return Definition.ElementModelsSafe<MapLegendType>(DefinitionNamespace + "MapLegends", DefinitionNamespace + "MapLegend", x => new MapLegendType(Context, Host, x));
        }

        private IEnumerable<MapTitleType> GetMapTitles()
        {
            return Definition.ElementModelsSafe<MapTitleType>(DefinitionNamespace + "MapTitles", DefinitionNamespace + "MapTitle", x => new MapTitleType(Context, Host, x));
        }

        private MapViewportType GetMapViewport()
        {
            var e = Definition.Element(DefinitionNamespace + "MapViewport");
            return new MapViewportType(Context, Host, e);
        }

        private PageBreakType GetPageBreak()
        {
            var e = Definition.Element(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, e);
        }
    }
}
