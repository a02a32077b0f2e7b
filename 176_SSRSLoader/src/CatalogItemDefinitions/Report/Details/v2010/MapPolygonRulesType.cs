/*
 * Wraps a polygon rules element and exposes its color palette, color range and custom color rules
 * as nested models. Each model is built lazily from the matching child element on first access and
 * then cached.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    public class MapPolygonRulesType : XmlDefinitionBase
    {
        private readonly Lazy<MapColorPaletteRuleType> m_mapColorPaletteRule;
        private readonly Lazy<MapColorRangeRuleType> m_mapColorRangeRule;
        private readonly Lazy<MapCustomColorRuleType> m_mapCustomColorRule;

        public MapPolygonRulesType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
            // The three rule models are independent, so reading one does not build the others.
            // Each factory always constructs a model, so a rule property never returns null.
            m_mapColorRangeRule = new Lazy<MapColorRangeRuleType>(GetMapColorRangeRule);
            m_mapColorPaletteRule = new Lazy<MapColorPaletteRuleType>(GetMapColorPaletteRule);
            m_mapCustomColorRule = new Lazy<MapCustomColorRuleType>(GetMapCustomColorRule);
        }

        public MapColorPaletteRuleType MapColorPaletteRule => m_mapColorPaletteRule.Value;

        public MapColorRangeRuleType MapColorRangeRule => m_mapColorRangeRule.Value;

        public MapCustomColorRuleType MapCustomColorRule => m_mapCustomColorRule.Value;

        /// <summary>
        /// The child is looked up by DefinitionNamespace plus the local name, so the name text here
        /// has to match the schema element exactly.
        /// </summary>
        private MapColorPaletteRuleType GetMapColorPaletteRule() =>
            new MapColorPaletteRuleType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapColorPaletteRule"));

        private MapColorRangeRuleType GetMapColorRangeRule() =>
            new MapColorRangeRuleType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapColorRangeRule"));

        private MapCustomColorRuleType GetMapCustomColorRule() =>
            new MapCustomColorRuleType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "MapCustomColorRule"));
    }
}
