/*
 * Wraps one map line rules XML element and exposes four rule children as typed models: color
 * palette, color range, custom color and size. Each child is looked up by its namespaced element
 * name on first access through a Lazy field. Later reads return that same instance. Every child
 * model is handed this object's Context and Host.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLineRulesType : XmlDefinitionBase
    {
        /// <summary>
        /// A Lazy given only a factory runs the factory at most once across threads and caches the
        /// result. An exception thrown by the factory is also cached and rethrown on every later
        /// read.
        /// </summary>
        private readonly Lazy<MapColorPaletteRuleType> m_mapColorPaletteRule;
        private readonly Lazy<MapColorRangeRuleType> m_mapColorRangeRule;
        private readonly Lazy<MapCustomColorRuleType> m_mapCustomColorRule;
        private readonly Lazy<MapSizeRuleType> m_mapSizeRule;
    
        /// <summary>
        /// The constructor only registers factories and reads no XML, so construction stays cheap.
        /// The order of the four assignments has no effect, because no factory runs until its own
        /// property is read.
        /// </summary>
        public MapLineRulesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapColorRangeRule = new Lazy<MapColorRangeRuleType>(GetMapColorRangeRule);
            m_mapColorPaletteRule = new Lazy<MapColorPaletteRuleType>(GetMapColorPaletteRule);
            m_mapCustomColorRule = new Lazy<MapCustomColorRuleType>(GetMapCustomColorRule);
            m_mapSizeRule = new Lazy<MapSizeRuleType>(GetMapSizeRule);
        }

        public MapColorPaletteRuleType MapColorPaletteRule => m_mapColorPaletteRule.Value;

        public MapColorRangeRuleType MapColorRangeRule => m_mapColorRangeRule.Value;

        public MapCustomColorRuleType MapCustomColorRule => m_mapCustomColorRule.Value;

        public MapSizeRuleType MapSizeRule => m_mapSizeRule.Value;

        /// <summary>
        /// Element returns the first direct child with this name, or null when there is none. The
        /// rule model is still constructed in that case, from a null definition, so
        /// MapColorPaletteRule itself never returns null.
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

        private MapSizeRuleType GetMapSizeRule()
        {
            var maybeMapSizeRule = Definition.Element(DefinitionNamespace + "MapSizeRule");
            var mapSizeRule = new MapSizeRuleType(Context, Host, maybeMapSizeRule);
    
            return mapSizeRule;
        }
    }
}
