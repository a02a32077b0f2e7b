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
	/// Define the map color custom rules.
	/// </summary>
	public class MapCustomColorRuleType
		: XmlDefinitionBase
	{
		#region Fields (2)

		/// <summary>
		/// Buckets and custom colors are cached separately, so reading one never forces parsing of
		/// the other.
		/// </summary>
		private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;

		private readonly Lazy<IEnumerable<string>> m_mapCustomColors;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapCustomColorRuleType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapCustomColorRuleType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
			// Both lookups are deferred until their properties are first read.
			m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
			m_mapCustomColors = new Lazy<IEnumerable<string>>(GetMapCustomColors);
		}

		#endregion

		#region Properties (12)

		/// <summary>
		/// Number of color buckets within the rule.
		/// </summary>
		public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + "BucketCount", null);

		/// <summary>
		/// Data element name for analytical mapping.
		/// </summary>
		public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName", null);

		/// <summary>
		/// Analytical mapping data element output.
		/// </summary>
		public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput", null);

		/// <summary>
		/// The expression to evaluate.
		/// </summary>
		public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DataValue", null);

		/// <summary>
		/// Color bucket distribution type.
		/// </summary>
		public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + "DistributionType", null);

		/// <summary>
		/// The ending point of the range for the rule.
		/// </summary>
		public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue", null);

		/// <summary>
		/// The name of the legend associated with the rule.
		/// </summary>
		public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName", null);

		/// <summary>
		/// The text associated with a custom rule.
		/// </summary>
		public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText", null);

		/// <summary>
		/// A collection of <see cref="MapBucketType"/>.
		/// </summary>
		public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;

		/// <summary>
		/// A collection of custom colors.
		/// </summary>
		public IEnumerable<string> MapCustomColors => m_mapCustomColors.Value;

		/// <summary>
		/// If 'true', custom rule will appear in color scale palette.
		/// </summary>
		public string ShowInColorScale => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowInColorScale", null);

		/// <summary>
		/// The starting point of the range for the rule.
		/// </summary>
		public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue", null);

		#endregion

		#region Methods (2)

		/// <summary>
		/// MapBucket items under MapBuckets are mapped to MapBucketType in document order.
		/// </summary>
		private IEnumerable<MapBucketType> GetMapBuckets()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapBuckets",
				DefinitionNamespace + "MapBucket",
				x => new MapBucketType(Context, Host, x));
		}

		/// <summary>
		/// Custom colors are returned as raw strings from the MapCustomColor children of
		/// MapCustomColors, with no conversion. DistributionType likewise reads the element
		/// DistributionType.
		/// </summary>
		private IEnumerable<string> GetMapCustomColors()
		{
			return Definition.ElementValuesRawSafe(
				DefinitionNamespace + "MapCustomColors",
				DefinitionNamespace + "MapCustomColor");
		}

		#endregion
	}
}

#pragma warning restore CS1591
