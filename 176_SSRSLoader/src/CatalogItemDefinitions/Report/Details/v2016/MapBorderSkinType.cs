#pragma warning disable CS1591

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
	using System;
	using System.Xml.Linq;
	using SSRSLoader.CatalogItemDefinitions.Base;
	using SSRSLoader.Extensions;
	using SSRSLoader.Interfaces.CatalogItems.Base;
	
	/// <summary>
	/// Defines the border around a map.
	/// </summary>
	public class MapBorderSkinType
		: XmlDefinitionBase
	{
		#region Fields (1)

		/// <summary>
		/// StyleType is built once, on first read of Style, and then reused for the life of this
		/// object.
		/// </summary>
		private readonly Lazy<StyleType> m_style;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapBorderSkinType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapBorderSkinType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
			// Deferring the lookup keeps construction cheap when only MapBorderSkin is read.
			m_style = new Lazy<StyleType>(GetStyle);
		}

		#endregion

		#region Properties (2)

		/// <summary>
		/// Sets the border skin behavior around the map.
		/// </summary>
		public string MapBorderSkin => Definition.ElementValueRawSafe(DefinitionNamespace + "MapBorderSkin", null);

		/// <summary>
		/// Sets the display properties of the map.
		/// </summary>
		public StyleType Style => m_style.Value;

		#endregion

		#region Methods (1)

		/// <summary>
		/// Definition.Element yields null when no Style child exists, and that null goes straight
		/// to the StyleType constructor.
		/// </summary>
		private StyleType GetStyle()
		{
			var xml = Definition.Element(DefinitionNamespace + "Style");
			return new StyleType(Context, Host, xml);
		}

		#endregion
	}
}

#pragma warning restore CS1591
