/*
 * Wraps one map marker rule element and exposes its children. Scalar settings are read as raw
 * strings straight from the XML on each property access. The bucket and marker collections are
 * built once, on first access, through Lazy fields that call the private builder methods. Every
 * child model gets the same Context and Host as this object, so the whole tree shares them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	public class MapMarkerRuleType : XmlDefinitionBase
	{
		/// <summary>
		/// These Lazy fields only hold factories: nothing is built until MapBuckets or MapMarkers
		/// is first read, so constructing a rule stays cheap however many child elements it has.
		/// </summary>
		private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;
		private readonly Lazy<IEnumerable<MapMarkerType>> m_mapMarkers;

		public MapMarkerRuleType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
			m_mapMarkers = new Lazy<IEnumerable<MapMarkerType>>(GetMapMarkers);
		}

		/// <summary>
		/// The value comes back unparsed as a string, so a caller who wants a number must convert
		/// it, and the XML is queried again on every read rather than cached.
		/// </summary>
		public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + "BucketCount");

		public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

		public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

		public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DataValue");

		/// <summary>
		/// The property reads the element of the same name ("DistributionType"). Keep the element
		/// name when renaming.
		/// </summary>
		public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + "DistributionType");

		public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue");

		public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName");

		public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText");

		public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;
		
		public IEnumerable<MapMarkerType> MapMarkers => m_mapMarkers.Value;

		public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue");

		private IEnumerable<MapBucketType> GetMapBuckets()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapBuckets",
				DefinitionNamespace + "MapBucket",
				x => new MapBucketType(Context, Host, x));
		}

		private IEnumerable<MapMarkerType> GetMapMarkers()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapMarkers",
				DefinitionNamespace + "MapMarker",
				x => new MapMarkerType(Context, Host, x));
		}
	}
}
