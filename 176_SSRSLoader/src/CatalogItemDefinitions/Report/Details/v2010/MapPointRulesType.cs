/*
 * Groups the rules that can apply to map points: color palette, color range, custom color, size
 * and marker rules. Each is exposed as a typed model built lazily from the child element of the
 * same name, so reading one rule never parses the others. Every model shares this object's Context
 * and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	public class MapPointRulesType : XmlDefinitionBase
	{
		private readonly Lazy<MapColorPaletteRuleType> m_mapColorPaletteRule;
		private readonly Lazy<MapColorRangeRuleType> m_mapColorRangeRule;
		private readonly Lazy<MapCustomColorRuleType> m_mapCustomColorRule;
		private readonly Lazy<MapMarkerRuleType> m_mapMarkerRule;
		private readonly Lazy<MapSizeRuleType> m_mapSizeRule;

		public MapPointRulesType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// The Lazy fields are created in a different order from the properties below; this
			// does no harm because no getter runs until its property is first read.
			m_mapColorRangeRule = new Lazy<MapColorRangeRuleType>(GetMapColorRangeRule);
			m_mapColorPaletteRule = new Lazy<MapColorPaletteRuleType>(GetMapColorPaletteRule);
			m_mapCustomColorRule = new Lazy<MapCustomColorRuleType>(GetMapCustomColorRule);
			m_mapSizeRule = new Lazy<MapSizeRuleType>(GetMapSizeRule);
			m_mapMarkerRule = new Lazy<MapMarkerRuleType>(GetMapMarkerRule);
		}

		public MapColorPaletteRuleType MapColorPaletteRule => m_mapColorPaletteRule.Value;
		
		public MapColorRangeRuleType MapColorRangeRule => m_mapColorRangeRule.Value;

		public MapCustomColorRuleType MapCustomColorRule => m_mapCustomColorRule.Value;

		public MapMarkerRuleType MapMarkerRule => m_mapMarkerRule.Value;

		public MapSizeRuleType MapSizeRule => m_mapSizeRule.Value;
		
		/// <summary>
		/// Each getter follows the same two steps: fetch the child through ElementSafe, then wrap
		/// it. A new rule kind needs a field, a Lazy in the constructor, a property and a getter
		/// like this one.
		/// </summary>
		private MapColorPaletteRuleType GetMapColorPaletteRule()
		{
			var mapColorPaletteRuleElement = Definition.ElementSafe(DefinitionNamespace + "MapColorPaletteRule");

			return new MapColorPaletteRuleType(Context, Host, mapColorPaletteRuleElement);
		}

		private MapColorRangeRuleType GetMapColorRangeRule()
		{
			var mapColorRangeRuleElement = Definition.ElementSafe(DefinitionNamespace + "MapColorRangeRule");

			return new MapColorRangeRuleType(Context, Host, mapColorRangeRuleElement);
		}

		private MapCustomColorRuleType GetMapCustomColorRule()
		{
			var mapCustomColorRuleElement = Definition.ElementSafe(DefinitionNamespace + "MapCustomColorRule");

			return new MapCustomColorRuleType(Context, Host, mapCustomColorRuleElement);
		}

		/// <summary>
		/// The marker rule model in turn exposes its bucket and marker collections lazily.
		/// </summary>
		private MapMarkerRuleType GetMapMarkerRule()
		{
			var mapMarkerRuleElement = Definition.ElementSafe(DefinitionNamespace + "MapMarkerRule");

			return new MapMarkerRuleType(Context, Host, mapMarkerRuleElement);
		}

		private MapSizeRuleType GetMapSizeRule()
		{
			var mapSizeRuleElement = Definition.ElementSafe(DefinitionNamespace + "MapSizeRule");

			return new MapSizeRuleType(Context, Host, mapSizeRuleElement);
		}
	}
}
