#pragma warning disable CS1591

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
	using System;
	using System.Xml.Linq;
	using System.Collections.Generic;
	using SSRSLoader.CatalogItemDefinitions.Base;
	using SSRSLoader.Extensions;
	using SSRSLoader.Interfaces.CatalogItems.Base;
	
	/// <summary>
	/// Defines the map color range rules.
	/// </summary>
	public class MapColorRangeRuleType
		: XmlDefinitionBase
	{
		#region Fields (1)

		/// <summary>
		/// Each range rule holds its own lazily built bucket sequence, separate from those of
		/// palette and custom rules.
		/// </summary>
		private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapColorRangeRuleType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapColorRangeRuleType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
			// The bucket lookup is deferred until MapBuckets is first read, so construction
			// touches no child elements.
			m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
		}

		#endregion

		#region Properties (14)

		/// <summary>
		/// Specifies the number of buckets in a map color range rule.
		/// </summary>
		public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + "BucketCount", null);

		/// <summary>
		/// Indicates the data element name that contains the expression to be evaluated.
		/// </summary>
		public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName", null);

		/// <summary>
		/// Indicates the data element label that contains the expression evaluation result.
		/// </summary>
		public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput", null);

		/// <summary>
		/// Indicates a value or expression generating a value to evaluate.
		/// </summary>
		public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DataValue", null);

		/// <summary>
		/// Indicates the map color palette rule bucket distribution type.
		/// </summary>
		public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + "DistributionType", null);

		/// <summary>
		/// Ending gradient color.
		/// </summary>
		public string EndColor => Definition.ElementValueRawSafe(DefinitionNamespace + "EndColor", null);

		/// <summary>
		/// Indicates the palette rule ending point.
		/// </summary>
		public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue", null);

		/// <summary>
		/// Indicates the map color range legend name.
		/// </summary>
		public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName", null);

		/// <summary>
		/// Indicates the map color range legend text.
		/// </summary>
		public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText", null);

		/// <summary>
		/// A collection of <see cref="MapBucketType"/>.
		/// </summary>
		public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;

		/// <summary>
		/// A gradient middle color.
		/// </summary>
		public string MiddleColor => Definition.ElementValueRawSafe(DefinitionNamespace + "MiddleColor", null);

		/// <summary>
		/// Indicates whether to show the color range rule in a color scale.
		/// </summary>
		public string ShowInColorScale => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowInColorScale", null);

		/// <summary>
		/// Starting gradient color.
		/// </summary>
		public string StartColor => Definition.ElementValueRawSafe(DefinitionNamespace + "StartColor", null);

		/// <summary>
		/// Indicates the color range rule starting point.
		/// </summary>
		public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue", null);

		#endregion

		#region Methods (1)

		/// <summary>
		/// MapBucket children of MapBuckets are wrapped in document order. As with the other rule
		/// types, DistributionType maps to the XML element DistributionType.
		/// </summary>
		private IEnumerable<MapBucketType> GetMapBuckets()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapBuckets",
				DefinitionNamespace + "MapBucket",
				x => new MapBucketType(Context, Host, x));
		}

		#endregion
	}
}

#pragma warning restore CS1591
