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
	/// Defines the map color palettes.
	/// </summary>
	public class MapColorPaletteRuleType
		: XmlDefinitionBase
	{
		#region Fields (1)

		/// <summary>
		/// Buckets are mapped once, on the first read of MapBuckets, and the same sequence instance
		/// is returned afterwards.
		/// </summary>
		private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapColorPaletteRuleType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapColorPaletteRuleType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
			// No XML is read here. The bucket lookup waits until MapBuckets is accessed.
			m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
		}

		#endregion

		#region Properties (12)

		/// <summary>
		/// Specifies the number of buckets in a map color palette rule.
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
		/// Specifies a value or expression generating a value to evaluate.
		/// </summary>
		public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DataValue", null);

		/// <summary>
		/// Indicates the map color palette rule bucket distribution type.
		/// </summary>
		public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + "DistributionType", null);

		/// <summary>
		/// Indicates the palette rule ending point.
		/// </summary>
		public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue", null);

		/// <summary>
		/// Indicates the map color palette legend name.
		/// </summary>
		public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName", null);

		/// <summary>
		/// Indicates the map color palette legend text.
		/// </summary>
		public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText", null);

		/// <summary>
		/// A collection of <see cref="MapBucketType"/>.
		/// </summary>
		public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;

		/// <summary>
		/// The palette name for the map color palette rule.
		/// </summary>
		public string Palette => Definition.ElementValueRawSafe(DefinitionNamespace + "Palette", null);

		/// <summary>
		/// Indicates whether to show the palette rule in a color scale.
		/// </summary>
		public string ShowInColorScale => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowInColorScale", null);

		/// <summary>
		/// Indicates the palette rule starting point.
		/// </summary>
		public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue", null);

		#endregion

		#region Methods (1)

		/// <summary>
		/// Only MapBucket elements nested in a MapBuckets container are mapped, each as a
		/// MapBucketType sharing this rule's context and host. The DistributionType property above
		/// reads the element named DistributionType.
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
