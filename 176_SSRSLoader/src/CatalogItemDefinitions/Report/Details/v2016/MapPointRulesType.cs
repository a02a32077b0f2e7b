/*
 * Models the rules element that a map point layer exposes through MapPointRules. It offers five
 * rule children: the color palette, color range, custom color and size rules, plus a marker rule.
 * Each child is looked up by namespaced name and wrapped on first access, then cached in its Lazy
 * field. The five are independent and may coexist, and this class does not pick which one applies.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapPointRulesType : XmlDefinitionBase
    {
        private readonly Lazy<MapColorPaletteRuleType> m_mapColorPaletteRule;
        private readonly Lazy<MapColorRangeRuleType> m_mapColorRangeRule;
        private readonly Lazy<MapCustomColorRuleType> m_mapCustomColorRule;
        private readonly Lazy<MapMarkerRuleType> m_mapMarkerRule;
        private readonly Lazy<MapSizeRuleType> m_mapSizeRule;
    
        /// <summary>
        /// Registers five factories without reading any XML. The assignment order differs from the
        /// field order but has no effect, since each factory runs only when its own property is
        /// first read.
        /// </summary>
        public MapPointRulesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapColorRangeRule = new Lazy<MapColorRangeRuleType>(GetMapColorRangeRule);
            m_mapColorPaletteRule = new Lazy<MapColorPaletteRuleType>(GetMapColorPaletteRule);
            m_mapCustomColorRule = new Lazy<MapCustomColorRuleType>(GetMapCustomColorRule);
            m_mapSizeRule = new Lazy<MapSizeRuleType>(GetMapSizeRule);
            m_mapMarkerRule = new Lazy<MapMarkerRuleType>(GetMapMarkerRule);
        }

        public MapColorPaletteRuleType MapColorPaletteRule => m_mapColorPaletteRule.Value;

        public MapColorRangeRuleType MapColorRangeRule => m_mapColorRangeRule.Value;

        public MapCustomColorRuleType MapCustomColorRule => m_mapCustomColorRule.Value;

        /// <summary>
        /// MapMarkerRule is the only rule here that carries lists of buckets and markers. Those
        /// lists are built later still, when read through the returned MapMarkerRuleType.
        /// </summary>
        public MapMarkerRuleType MapMarkerRule => m_mapMarkerRule.Value;

        public MapSizeRuleType MapSizeRule => m_mapSizeRule.Value;

        /// <summary>
        /// Element picks the first direct MapColorPaletteRule child. When none exists, the model is
        /// built from a null definition, so MapColorPaletteRule does not return null.
        /// </summary>
        private MapColorPaletteRuleType GetMapColorPaletteRule()
        {
            var maybeMapColorPaletteRule = Definition.Element(DefinitionNamespace + "MapColorPaletteRule");
            var mapColorPaletteRule = new MapColorPaletteRuleType(Context, Host, maybeMapColorPaletteRule);
    
            return mapColorPaletteRule;
        }

        private MapColorRangeRuleType GetMapColorRangeRule()
        {
            var maybeMapColorRangeRule = Definition.Element(DefinitionNamespace + "MapColorRangeRule");
            var mapColorRangeRule = new MapColorRangeRuleType(Context, Host, maybeMapColorRangeRule);
    
            return mapColorRangeRule;
        }

        private MapCustomColorRuleType GetMapCustomColorRule()
        {
            var maybeMapCustomColorRule = Definition.Element(DefinitionNamespace + "MapCustomColorRule");
            var mapCustomColorRule = new MapCustomColorRuleType(Context, Host, maybeMapCustomColorRule);
    
            return mapCustomColorRule;
        }

        /// <summary>
        /// Runs only once, through m_mapMarkerRule. If this factory throws, the Lazy caches the
        /// exception and each later read of MapMarkerRule rethrows it.
        /// </summary>
        private MapMarkerRuleType GetMapMarkerRule()
        {
            var maybeMapMarkerRule = Definition.Element(DefinitionNamespace + "MapMarkerRule");
            var mapMarkerRule = new MapMarkerRuleType(Context, Host, maybeMapMarkerRule);
    
            return mapMarkerRule;
        }

        /// <summary>
        /// The size rule is looked up separately from the color rules, so an element may define
        /// both without either replacing the other.
        /// </summary>
        private MapSizeRuleType GetMapSizeRule()
        {
            var maybeMapSizeRule = Definition.Element(DefinitionNamespace + "MapSizeRule");
            var mapSizeRule = new MapSizeRuleType(Context, Host, maybeMapSizeRule);
    
            return mapSizeRule;
        }
    }
}
