#pragma warning disable CS1591

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
	using System;
	using System.Xml.Linq;
	using SSRSLoader.CatalogItemDefinitions.Base;
	using SSRSLoader.Extensions;
	using SSRSLoader.Interfaces.CatalogItems.Base;
	
	/// <summary>
	/// Define map color scale title properties.
	/// </summary>
	public class MapColorScaleTitleType
		: XmlDefinitionBase
	{
		#region Fields (1)

		/// <summary>
		/// The title style is built lazily and cached after the first read.
		/// </summary>
		private readonly Lazy<StyleType> m_style;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapColorScaleTitleType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapColorScaleTitleType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
			// Nothing is parsed at construction. Caption is read straight from the XML on every
			// access, while Style is cached.
			m_style = new Lazy<StyleType>(GetStyle);
		}

		#endregion

		#region Properties (2)

		/// <summary>
		/// Gets the map color scale caption.
		/// </summary>
		public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption", null);

		/// <summary>
		/// Gets the map color scale title style.
		/// </summary>
		public StyleType Style => m_style.Value;

		#endregion

		#region Methods (1)

		/// <summary>
		/// A missing Style child gives null from Element, and that null is passed to StyleType as
		/// it is.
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
