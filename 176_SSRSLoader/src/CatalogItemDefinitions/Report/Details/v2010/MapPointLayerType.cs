/*
 * Models a point layer of a map, the largest node here. It combines plain string settings read
 * straight from the XML (zoom limits, transparency, visibility mode, data element settings) with
 * eight child models held in Lazy fields. Single children come from ElementSafe on the named
 * element. The binding field pairs, field definitions and points are read through
 * ElementModelsSafe from a wrapper element name and an item element name, for example MapPoints
 * and MapPoint. The constructor parses nothing; each child is built on first read, reused
 * afterwards, and shares this layer's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	public class MapPointLayerType : XmlDefinitionBase
	{
		/// <summary>
		/// Three collections and five single models are kept in Lazy fields, so a branch of the
		/// layer that is never read, such as the point list, is never built.
		/// </summary>
		private readonly Lazy<IEnumerable<MapBindingFieldPairType>> m_mapBindingFieldPairs;
		private readonly Lazy<IEnumerable<MapFieldDefinitionType>> m_mapFieldDefinitions;
		private readonly Lazy<MapMarkerTemplateType> m_mapMarkerTemplate;
		private readonly Lazy<MapPointRulesType> m_mapPointRules;
		private readonly Lazy<IEnumerable<MapPointType>> m_mapPoints;
		private readonly Lazy<MapShapefileType> m_mapShapefile;
		private readonly Lazy<MapSpatialDataRegionType> m_mapSpatialDataRegion;
		private readonly Lazy<MapSpatialDataSetType> m_mapSpatialDataSet;

		public MapPointLayerType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_mapShapefile = new Lazy<MapShapefileType>(GetMapShapefile);
			m_mapSpatialDataSet = new Lazy<MapSpatialDataSetType>(GetMapSpatialDataSet);
			m_mapSpatialDataRegion = new Lazy<MapSpatialDataRegionType>(GetMapSpatialDataRegion);
			m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
			m_mapPointRules = new Lazy<MapPointRulesType>(GetMapPointRules);
			m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);
			m_mapFieldDefinitions = new Lazy<IEnumerable<MapFieldDefinitionType>>(GetMapFieldDefinitions);
			m_mapPoints = new Lazy<IEnumerable<MapPointType>>(GetMapPoints);
		}

		/// <summary>
		/// Like the other string properties, this returns the raw element text and queries the XML
		/// again on every access instead of caching.
		/// </summary>
		public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

		public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

		public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;

		public string MapDataRegionName => Definition.ElementValueRawSafe(DefinitionNamespace + "MapDataRegionName");

		public IEnumerable<MapFieldDefinitionType> MapFieldDefinitions => m_mapFieldDefinitions.Value;
		
		public MapMarkerTemplateType MapMarkerTemplate => m_mapMarkerTemplate.Value;

		public MapPointRulesType MapPointRules => m_mapPointRules.Value;

		public IEnumerable<MapPointType> MapPoints => m_mapPoints.Value;

		public MapShapefileType MapShapefile => m_mapShapefile.Value;
		
		public MapSpatialDataRegionType MapSpatialDataRegion => m_mapSpatialDataRegion.Value;

		public MapSpatialDataSetType MapSpatialDataSet => m_mapSpatialDataSet.Value;

		public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumZoom");

		public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumZoom");

		/// <summary>
		/// Unlike the element-based properties, the name is an attribute, looked up without the
		/// definition namespace and read through Value directly. A layer element with no Name
		/// attribute therefore makes this getter throw a NullReferenceException.
		/// </summary>
		public string Name => Definition.Attribute("Name").Value;

		public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

		public string VisibilityMode => Definition.ElementValueRawSafe(DefinitionNamespace + "VisibilityMode");

		/// <summary>
		/// Passes the wrapper and item element names separately; the lambda captures this layer's
		/// Context and Host, so every pair model it creates shares them.
		/// </summary>
		private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapBindingFieldPairs",
				DefinitionNamespace + "MapBindingFieldPair",
				x => new MapBindingFieldPairType(Context, Host, x));
		}

		private IEnumerable<MapFieldDefinitionType> GetMapFieldDefinitions()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapFieldDefinitions",
				DefinitionNamespace + "MapFieldDefinition",
				x => new MapFieldDefinitionType(Context, Host, x));
		}

		private MapMarkerTemplateType GetMapMarkerTemplate()
		{
			var mapMarkerTemplateElement = Definition.ElementSafe(DefinitionNamespace + "MapMarkerTemplate");

			return new MapMarkerTemplateType(Context, Host, mapMarkerTemplateElement);
		}

		/// <summary>
		/// This child gathers the color, size and marker rules for the layer's points; it is parsed
		/// only when MapPointRules is first read.
		/// </summary>
		private MapPointRulesType GetMapPointRules()
		{
			var mapPointRulesElement = Definition.ElementSafe(DefinitionNamespace + "MapPointRules");

			return new MapPointRulesType(Context, Host, mapPointRulesElement);
		}

		private IEnumerable<MapPointType> GetMapPoints()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapPoints",
				DefinitionNamespace + "MapPoint",
				x => new MapPointType(Context, Host, x));
		}

		private MapShapefileType GetMapShapefile()
		{
			var mapShapefileElement = Definition.ElementSafe(DefinitionNamespace + "MapShapefile");

			return new MapShapefileType(Context, Host, mapShapefileElement);
		}

		private MapSpatialDataRegionType GetMapSpatialDataRegion()
		{
			var mapSpatialDataRegionElement = Definition.ElementSafe(DefinitionNamespace + "MapSpatialDataRegion");

			return new MapSpatialDataRegionType(Context, Host, mapSpatialDataRegionElement);
		}

		private MapSpatialDataSetType GetMapSpatialDataSet()
		{
			var mapSpatialDataSetElement = Definition.ElementSafe(DefinitionNamespace + "MapSpatialDataSet");

			return new MapSpatialDataSetType(Context, Host, mapSpatialDataSetElement);
		}
	}
}
