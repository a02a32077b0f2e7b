/*
 * Wraps the rule settings of a map line layer, with one typed wrapper per rule kind: color
 * palette, color range, custom color and size. Each wrapper is created on first access from the
 * child element of the same name in DefinitionNamespace and then cached, so repeated reads return
 * the same object. All of them share this object's Context and Host. The four properties are
 * independent, so reading one neither builds nor inspects the others.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    #endregion

    public class MapLineRulesType : XmlDefinitionBase
    {
        private readonly Lazy<MapColorPaletteRuleType> m_mapColorPaletteRule;
        private readonly Lazy<MapColorRangeRuleType> m_mapColorRangeRule;
        private readonly Lazy<MapCustomColorRuleType> m_mapCustomColorRule;
        private readonly Lazy<MapSizeRuleType> m_mapSizeRule;

        public MapLineRulesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Registration order differs from declaration order and does not matter, since each
            // Lazy runs only its own factory.
            m_mapColorRangeRule = new Lazy<MapColorRangeRuleType>(GetMapColorRangeRule);
            m_mapColorPaletteRule = new Lazy<MapColorPaletteRuleType>(GetMapColorPaletteRule);
            m_mapCustomColorRule = new Lazy<MapCustomColorRuleType>(GetMapCustomColorRule);
            m_mapSizeRule = new Lazy<MapSizeRuleType>(GetMapSizeRule);
        }

        public MapColorPaletteRuleType MapColorPaletteRule => m_mapColorPaletteRule.Value;

        public MapColorRangeRuleType MapColorRangeRule => m_mapColorRangeRule.Value;

        public MapCustomColorRuleType MapCustomColorRule => m_mapCustomColorRule.Value;

        public MapSizeRuleType MapSizeRule => m_mapSizeRule.Value;

        private MapColorPaletteRuleType GetMapColorPaletteRule()
        {
            var mapColorPaletteRule = Definition.ElementSafe(DefinitionNamespace + "MapColorPaletteRule");
            return new MapColorPaletteRuleType(Context, Host, mapColorPaletteRule);
        }

        private MapColorRangeRuleType GetMapColorRangeRule()
        {
            var mapColorRangeRule = Definition.ElementSafe(DefinitionNamespace + "MapColorRangeRule");
            return new MapColorRangeRuleType(Context, Host, mapColorRangeRule);
        }

        private MapCustomColorRuleType GetMapCustomColorRule()
        {
            var mapCustomColorRule = Definition.ElementSafe(DefinitionNamespace + "MapCustomColorRule");
            return new MapCustomColorRuleType(Context, Host, mapCustomColorRule);
        }

        /// <summary>
        /// The size rule is looked up the same way as the color rules, as a sibling child under
        /// this same parent element.
        /// </summary>
        private MapSizeRuleType GetMapSizeRule()
        {
            var mapSizeRule = Definition.ElementSafe(DefinitionNamespace + "MapSizeRule");
            return new MapSizeRuleType(Context, Host, mapSizeRule);
        }
    }
}
