#pragma warning disable CS1591

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
	using System.Xml.Linq;
	using SSRSLoader.CatalogItemDefinitions.Base;
	using SSRSLoader.Extensions;
	using SSRSLoader.Interfaces.CatalogItems.Base;
	
	/// <summary>
	/// Define the map buckets.
	/// </summary>
	public class MapBucketType
		: XmlDefinitionBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapBucketType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapBucketType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
		}

		#endregion

		#region Properties (2)

		/// <summary>
		/// Value at which the bucket value range ends.
		/// </summary>
		public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue", null);

		/// <summary>
		/// Value at which the bucket value range starts.
		/// </summary>
		public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue", null);

		#endregion
	}
}

#pragma warning restore CS1591
