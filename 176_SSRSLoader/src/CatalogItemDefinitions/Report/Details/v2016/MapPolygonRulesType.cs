/*
 * Models the rules block of a polygon layer, exposing three color rules: a range rule, a palette
 * rule and a custom color rule. Each rule is built lazily from its matching child element on first
 * access and then cached. Nothing here chooses one rule over another; all three are exposed side
 * by side.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapPolygonRulesType : XmlDefinitionBase
    {

        public MapPolygonRulesType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            // The order in which these Lazy fields are created has no effect, because no factory
            // runs until its property is read.
            m_mapColorRangeRule = new Lazy<MapColorRangeRuleType>(GetMapColorRangeRule);
            m_mapColorPaletteRule = new Lazy<MapColorPaletteRuleType>(GetMapColorPaletteRule);
            m_mapCustomColorRule = new Lazy<MapCustomColorRuleType>(GetMapCustomColorRule);
        }

        public MapColorPaletteRuleType MapColorPaletteRule => m_mapColorPaletteRule.Value;

        public MapColorRangeRuleType MapColorRangeRule => m_mapColorRangeRule.Value;

        public MapCustomColorRuleType MapCustomColorRule => m_mapCustomColorRule.Value;

        #region Private Members
        private readonly Lazy<MapColorPaletteRuleType> m_mapColorPaletteRule;
        private readonly Lazy<MapColorRangeRuleType> m_mapColorRangeRule;
        private readonly Lazy<MapCustomColorRuleType> m_mapCustomColorRule;

        private MapColorPaletteRuleType GetMapColorPaletteRule()
        {
            // If the MapColorPaletteRule child is missing, Element yields null and the constructor
            // receives that null; the other two getters work the same way.
            var definition = Definition.Element(DefinitionNamespace + "MapColorPaletteRule");
            return new MapColorPaletteRuleType(Context, Host, definition);
        }

        private MapColorRangeRuleType GetMapColorRangeRule()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapColorRangeRule");
            return new MapColorRangeRuleType(Context, Host, definition);
        }

        private MapCustomColorRuleType GetMapCustomColorRule()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapCustomColorRule");
            return new MapCustomColorRuleType(Context, Host, definition);
        }
        #endregion
    }
}
